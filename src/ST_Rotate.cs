/*
 * Rotates the object by RotateX, RotateY and RotateZ degrees each physics step, about its local
 * axes.
 */
using UnityEngine;

public class ST_Rotate : MonoBehaviour
{
    public float RotateX;
    public float RotateY;
    public float RotateZ;

    void FixedUpdate()
    {
        transform.Rotate(RotateX, RotateY, RotateZ);
    }

}
