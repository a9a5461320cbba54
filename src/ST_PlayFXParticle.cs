/*
 * Each physics step casts a ray of length distanceToHit from the object's position along the
 * chosen axis, and plays the particle system when the hit is tagged "Destroy"; none turns the cast
 * off.
 */
using UnityEngine;

public class ST_PlayFXParticle : MonoBehaviour
{
    public enum directionWay
    {
        none,
        fwdX,
        fwdY,
        fwdZ
    }

    public ParticleSystem FX_particleSystem;
    public directionWay setDirectionWay;
    public float distanceToHit = 0.4f;

    Vector3 direction;
    bool noRaycaste = false;

    void Start()
    {
        switch (setDirectionWay)
        {
            case directionWay.none:
                direction = Vector3.zero;
                noRaycaste = true;
                break;
            case directionWay.fwdX:
                // Vector3.right, up and forward are world axes, so rotating the object does not
                // turn the ray.
                direction = Vector3.right;
                break;
            case directionWay.fwdY:
                direction = Vector3.up;
                break;
            case directionWay.fwdZ:
                direction = Vector3.forward;
                break;
        }
    }

    void FixedUpdate()
    {
        RaycastHit hit;

        if (!noRaycaste && Physics.Raycast(gameObject.transform.position, direction, out hit, distanceToHit))
        {
            // The raycast reports only the nearest collider, so a tagged object behind another one
            // is not seen.
            if (hit.collider.gameObject.tag == "Destroy")
            {
                if (FX_particleSystem != null)
                {
                    FX_particleSystem.Play();
                }
            }
        }
    }
}
