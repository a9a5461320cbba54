using UnityEngine;

/// <summary>
/// Trigger sensor: TrigerActivate is true while a collider is inside, and objectCollider is the
/// last collider seen. Any collider counts; the callers check tags themselves. Owners clear
/// TrigerActivate when they reuse the object.
/// </summary>
public class TrigerCheck : MonoBehaviour
{
    public bool TrigerActivate;
    public Collider objectCollider;

    void OnTriggerEnter(Collider other)
    {
        TrigerActivate = true;
        objectCollider = other;
    }

    void OnTriggerStay(Collider other)
    {
        TrigerActivate = true;
        objectCollider = other;
    }

    void OnTriggerExit(Collider other)
    {
        TrigerActivate = false;
    }
}
