// Stand-in for the car physics package: body deformation on impact; it holds the meshes it would deform.
using UnityEngine;

public class CarDamage : MonoBehaviour
{
    public MeshFilter[] meshFilters;
    public MeshCollider meshCollider;
}
