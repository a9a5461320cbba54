/*
 * Uses the same three-array renderer culling as LODMeshRenderControllerV3, but measures distance
 * in 3D from a Camera found at start instead of on the ground plane from the player's car.
 * Renderers beyond SwitchDistance are disabled and parked by index, with far ones in the long
 * array. They move back toward the enabled array as the camera approaches. The long threshold is
 * derived in Start as SwitchDistance times 1.5, so the default 150 gives 225, replacing the
 * initial 250.
 */
using UnityEngine;

public class LODMeshRenderControllerV3forCamera : MonoBehaviour
{
    private MeshRenderer[] MeshContainer;
    private MeshRenderer[] DisableMeshContainer;
    private MeshRenderer[] LongDisableMeshContainer;
    private MeshRenderer[] TempMeshContainer;
    private float CurrentDistance;
    private int i;
    private int e;
    private int l;
    private Camera Camera;

    public float SwitchDistance = 150;
    private float LongSwitchDistance = 250;

    void Start()
    {
        MeshContainer    = FindObjectsOfType(typeof(MeshRenderer)) as MeshRenderer[];
           DisableMeshContainer = new MeshRenderer[MeshContainer.Length];
           LongDisableMeshContainer = new MeshRenderer[MeshContainer.Length];

        // FindObjectOfType returns one active Camera; when there are several, this code does not
        // choose which.
        Camera = FindObjectOfType(typeof(Camera)) as Camera;

        // Start runs after the Inspector value is applied, so changing SwitchDistance there also
        // moves the long threshold.
        LongSwitchDistance = SwitchDistance * 1.5f;
    }

    /// <summary>
    /// Per frame this makes 3 disable checks, 12 near re-enable checks and 11 far promotion checks,
    /// each on one slot.
    /// </summary>
    void Update()
    {
        //Refresh
        DiactivateMeshRender();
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
        ActivateMeshRender();
        ActivateMeshRender();

        LongActivateMeshRender();
        LongActivateMeshRender();
        LongActivateMeshRender();
        LongActivateMeshRender();
        LongActivateMeshRender();
        LongActivateMeshRender();
        LongActivateMeshRender();
        LongActivateMeshRender();
        LongActivateMeshRender();
        LongActivateMeshRender();
        LongActivateMeshRender();
    }

    void DiactivateMeshRender()
    {
        // Stops skipping at the second-to-last index, so the landing slot may still be empty; the
        // null check below covers that.
        while (MeshContainer[i] == null && i < MeshContainer.Length - 2)
        {
            i++;
        }

        if (MeshContainer[i] != null)
        {
            CurrentDistance = Vector3.Distance(Camera.transform.position, MeshContainer[i].transform.position);
            if (CurrentDistance > SwitchDistance)
            {
                MeshContainer[i].enabled = false;

                // Example with the defaults: at 200 the renderer is parked in the near array, at
                // 240 in the long array.
                if (CurrentDistance > LongSwitchDistance)
                {
                    LongDisableMeshContainer[i] = MeshContainer[i];
                }
                else
                {
                    DisableMeshContainer[i] = MeshContainer[i];
                }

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
            CurrentDistance = Vector3.Distance(Camera.transform.position, DisableMeshContainer[e].transform.position);
            if (CurrentDistance < SwitchDistance)
            {
                DisableMeshContainer[e].enabled = true;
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

    void LongActivateMeshRender()
    {

        while (LongDisableMeshContainer[l] == null && l < LongDisableMeshContainer.Length - 2)
        {
            l++;
        }

        if (LongDisableMeshContainer[l] != null)
        {
            CurrentDistance = Vector3.Distance(Camera.transform.position, LongDisableMeshContainer[l].transform.position);
            if (CurrentDistance < LongSwitchDistance)
            {
                // Moved while still disabled; ActivateMeshRender enables it once it is within
                // SwitchDistance.
                DisableMeshContainer[l] = LongDisableMeshContainer[l];
                LongDisableMeshContainer[l] = null;
            }
        }

        l++;

        if (l > LongDisableMeshContainer.Length - 1)
        {
            l = 0;
        }
    }
}
