/*
 * Holds the two alternative objects that LODGameobjectChanger switches between.
 */
using UnityEngine;

public class LODGameobjectContainer : MonoBehaviour

{

    [Header("Use only 2 elements (0 and 1)")]
    public GameObject[] LOD;
}
