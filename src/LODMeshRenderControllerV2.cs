/*
 * Hides mesh renderers farther than SwitchDistance from the player car and shows them again when
 * the car comes closer. Each renderer found at start sits at the same index in one of two arrays:
 * MeshContainer while shown, DisableMeshContainer while hidden, with null in the other.
 * FixedUpdate moves cursor i over shown renderers twice per step and cursor e over hidden ones ten
 * times per step, so showing keeps up faster than hiding.
 */
using UnityEngine;

public class LODMeshRenderControllerV2 : MonoBehaviour {

    public MeshRenderer[] MeshContainer;
    public MeshRenderer[] DisableMeshContainer;
    public float SwitchDistance = 120;
    public float CurrentDistance;
    float CurrentDistanceX;
    float CurrentDistanceZ;
    public int i;
    public int e;

    void Start()
    {
        MeshContainer = FindObjectsOfType(typeof(MeshRenderer)) as MeshRenderer[];
        // Starts empty: nothing is hidden until a pass finds a renderer out of range.
        DisableMeshContainer = new MeshRenderer[MeshContainer.Length];
    }

    void FixedUpdate()
    {
        DiactivateMeshRender();
        DiactivateMeshRender();
        ActivateMeshRender();
        ActivateMeshRender();
        ActivateMeshRender();
        ActivateMeshRender();
        ActivateMeshRender();
        ActivateMeshRender();
        ActivateMeshRender();
        ActivateMeshRender();
        ActivateMeshRender();
        ActivateMeshRender();
    }
    void DiactivateMeshRender()
    {
        // Skips empty slots but stops one short of the last index, so the slot it lands on may
        // still be null; the check below covers that.
        while (MeshContainer[i] == null && i < MeshContainer.Length - 2)
        {
            i++;
        }

        if (MeshContainer[i] != null)
        {
            CurrentDistanceX = Data.PlayerCarTransormForCamera.transform.position.x - MeshContainer[i].transform.position.x;
            CurrentDistanceZ = Data.PlayerCarTransormForCamera.transform.position.z - MeshContainer[i].transform.position.z;
            CurrentDistance = Mathf.Sqrt((Mathf.Abs(CurrentDistanceX) * Mathf.Abs(CurrentDistanceX)) + (Mathf.Abs(CurrentDistanceZ) * Mathf.Abs(CurrentDistanceZ)));

            if (CurrentDistance > SwitchDistance)
            {
                // Moving the renderer to the other array at the same index lets ActivateMeshRender
                // find it later, and keeps this pass from checking it again.
                MeshContainer[i].enabled = false;
                DisableMeshContainer[i] = MeshContainer[i];
                MeshContainer[i] = null;
            }
        }


        i++;
        if (i > MeshContainer.Length - 1)
        {
            i = 0;
        }
    }

    void ActivateMeshRender()
    {
        while (DisableMeshContainer[e] == null && e < DisableMeshContainer.Length - 2)
        {
            e++;
        }


        if (DisableMeshContainer[e] != null)
        {
            CurrentDistanceX = Data.PlayerCarTransormForCamera.transform.position.x - DisableMeshContainer[e].transform.position.x;
            CurrentDistanceZ = Data.PlayerCarTransormForCamera.transform.position.z - DisableMeshContainer[e].transform.position.z;
            CurrentDistance = Mathf.Sqrt((Mathf.Abs(CurrentDistanceX) * Mathf.Abs(CurrentDistanceX)) + (Mathf.Abs(CurrentDistanceZ) * Mathf.Abs(CurrentDistanceZ)));

            if (CurrentDistance < SwitchDistance)
            {
                DisableMeshContainer[e].enabled = true;
                // Hands the renderer back to the shown array at the same index, mirroring
                // DiactivateMeshRender.
                MeshContainer[e] = DisableMeshContainer[e];
                DisableMeshContainer[e] = null;
            }
        }

        e++;
        if (e > DisableMeshContainer.Length - 1)
        {
            e = 0;
        }

    }
}
