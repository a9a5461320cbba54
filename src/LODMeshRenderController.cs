/*
 * Shows mesh renderers near the player car and hides distant ones. It checks seven renderers per
 * fixed step in turn, so the whole scene is covered over several steps.
 */
using UnityEngine;

public class LODMeshRenderController : MonoBehaviour
{

    public MeshRenderer[] MeshContainer;
    public MeshRenderer[] DisableMeshContainer;
    public float SwitchDistance = 120;
    public float CurrentDistance;
    float CurrentDistanceX;
    float CurrentDistanceZ;
    public int i;

    void Start()
    {
        MeshContainer = FindObjectsOfType(typeof(MeshRenderer)) as MeshRenderer[];
        // Both fields refer to one array, so enabling through one field and disabling through the
        // other acts on the same renderer.
        DisableMeshContainer = MeshContainer;
    }

    void FixedUpdate()
    {
        CheckMeshRender();
        CheckMeshRender();
        CheckMeshRender();
        CheckMeshRender();
        CheckMeshRender();
        CheckMeshRender();
        CheckMeshRender();
    }

    void CheckMeshRender()
    {
        // Distance is measured in the XZ plane only and height is ignored. A renderer 30 to the
        // side and 40 ahead is 50 away, so it stays on with the default 120.
        CurrentDistanceX = Data.PlayerCarTransormForCamera.transform.position.x - MeshContainer[i].transform.position.x;
        CurrentDistanceZ = Data.PlayerCarTransormForCamera.transform.position.z - MeshContainer[i].transform.position.z;
        CurrentDistance = Mathf.Sqrt((Mathf.Abs(CurrentDistanceX) * Mathf.Abs(CurrentDistanceX)) + (Mathf.Abs(CurrentDistanceZ) * Mathf.Abs(CurrentDistanceZ)));

        if (CurrentDistance < SwitchDistance)
        {
            DisableMeshContainer[i].enabled = true;
        }
        else
        {
            MeshContainer[i].enabled = false;
        }
        // The cursor wraps to 0, so with 700 renderers each one is rechecked every 100 fixed
        // steps.
        i++;
        if (i > MeshContainer.Length - 1)
        {
            i = 0;
        }
    }
}
