/*
 * Fades an object out while its public hit flag is set and fades it back in after the flag clears.
 * A hit swaps in the Transparency material and drives its _Transparency value down; after a delay,
 * the value climbs back to 1 and the simpleTownes material is restored. The component removes
 * itself after staying fully opaque for long enough.
 */
using UnityEngine;

public class Renderer_Transparency : MonoBehaviour
{
    public bool hit;
    int timer;
    int DestroyTime;
    float Renderer_ProgressFloat = 1;
    Renderer Rendererobject;
    public Material simpleTownes;
    public Material Transparency;
    public Material oldMaterial;
    int changeMaterialOne;

    // Use this for initialization
    void Start()
    {
        Renderer_ProgressFloat = 1;
        changeMaterialOne = 0;
        // Prefers a Renderer found from this object upward. oldMaterial is captured only in the
        // fallback path.
        Rendererobject = gameObject.GetComponentInParent<Renderer>();
        if (Rendererobject == null)
        {
            Rendererobject = gameObject.GetComponent<Renderer>();
            oldMaterial = Rendererobject.material;
        }


    }

    // Update is called once per frame
    void Update()
    {
        if (hit == true)
        {
            if (changeMaterialOne != 1)
            {
                Rendererobject.material = Transparency;
                changeMaterialOne = 1;
            }
            if (Renderer_ProgressFloat > 0)
            {
                // A full fade-out takes 0.5 seconds, while fading back in takes 1
                // second.
                Renderer_ProgressFloat -= 2 * Time.deltaTime;
            }
            if (Renderer_ProgressFloat <= 0)
            {
                Renderer_ProgressFloat = 0;
            }

            // While hit is set, both counters restart, so fading back in and self-removal wait
            // until hit stays clear.
            DestroyTime = 0;
            timer = 0;
        }
        else
        {
            if (Renderer_ProgressFloat != 1)
            {
                timer++;
            }

        }


        // Fading back in waits 75 Update frames after hit clears, which is about 1.25 seconds at
        // 60 frames per second.
        if (timer >= 75)
        {
            Renderer_ProgressFloat += 1 * Time.deltaTime;
            // Any overshoot past 1 is clamped, and the opaque material is restored once per fade
            // cycle.
            if (Renderer_ProgressFloat > 1 && timer != 0 && changeMaterialOne != 0)
            {
                Renderer_ProgressFloat = 1;
                timer = 0;

                Rendererobject.material = simpleTownes;

                changeMaterialOne = 0;
            }

        }



        if (Rendererobject != null && Renderer_ProgressFloat != 1)
        {
            Rendererobject.material.SetFloat("_Transparency", Renderer_ProgressFloat);
        }

        if (Renderer_ProgressFloat == 1)
        {
            DestroyTime++;
        }

        // Destroy(this) removes only this component, after more than 1000 frames at full opacity.
        if (DestroyTime > 1000)
        {
            Destroy(this);
        }

    }

}
