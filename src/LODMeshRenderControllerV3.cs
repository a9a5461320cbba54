/*
 * Disables MeshRenderers far from the player's car and re-enables them as it comes close,
 * spreading the work over frames. Start gathers every active MeshRenderer and makes two parallel
 * arrays of the same length. A renderer at index k sits in at most one of three arrays at that
 * same k: MeshContainer (enabled), DisableMeshContainer (off, beyond SwitchDistance) or
 * LongDisableMeshContainer (off, beyond LongSwitchDistance). Three cursors, i, e and l, walk the
 * arrays independently, one slot per call, and Update runs each step a fixed number of times per
 * frame.
 */
using UnityEngine;

public class LODMeshRenderControllerV3 : MonoBehaviour
{
    public MeshRenderer[] MeshContainer;
    public MeshRenderer[] DisableMeshContainer;
    public MeshRenderer[] LongDisableMeshContainer;
    public MeshRenderer[] TempMeshContainer;
    public float CurrentDistance;
    private float CurrentDistanceX;
    private float CurrentDistanceZ;
    public int i;
    public int e;
    public int l;

    public float SwitchDistance = 150;
    public float LongSwitchDistance = 250;

    void Start()
    {
        MeshContainer = FindObjectsOfType(typeof(MeshRenderer)) as MeshRenderer[];
        DisableMeshContainer = new MeshRenderer[MeshContainer.Length];
        LongDisableMeshContainer = new MeshRenderer[MeshContainer.Length];
    }
    /// <summary>
    /// Per frame this makes 4 disable checks, 14 near re-enable checks and 14 far promotion checks.
    /// </summary>
    void Update()
    {
        //Refresh
        DiactivateMeshRender(); DiactivateMeshRender(); DiactivateMeshRender(); DiactivateMeshRender();

        ActivateMeshRender(); ActivateMeshRender(); ActivateMeshRender(); ActivateMeshRender();
        ActivateMeshRender(); ActivateMeshRender(); ActivateMeshRender(); ActivateMeshRender();
        ActivateMeshRender(); ActivateMeshRender(); ActivateMeshRender(); ActivateMeshRender();
        ActivateMeshRender(); ActivateMeshRender();

        LongActivateMeshRender();
        LongActivateMeshRender(); LongActivateMeshRender(); LongActivateMeshRender(); LongActivateMeshRender();
        LongActivateMeshRender(); LongActivateMeshRender(); LongActivateMeshRender(); LongActivateMeshRender();
        LongActivateMeshRender(); LongActivateMeshRender(); LongActivateMeshRender(); LongActivateMeshRender();
        LongActivateMeshRender(); 
    }

    void DiactivateMeshRender()
    {
        // Skips empty slots but stops at the second-to-last index, so the landing slot can still
        // be empty. Example with 5 slots: starting at 2 with slots 2 and 3 empty, it stops at 3,
        // finds nothing and moves on to 4.
        while (MeshContainer[i] == null && i < MeshContainer.Length - 2)
        {
            i++;
        }

        // A destroyed renderer compares equal to null in Unity, so it is skipped too.
        if (MeshContainer[i] != null)
        {
            CurrentDistanceX = Data.PlayerCarTransormForCamera.transform.position.x - MeshContainer[i].transform.position.x;
            CurrentDistanceZ = Data.PlayerCarTransormForCamera.transform.position.z - MeshContainer[i].transform.position.z;
            CurrentDistance = Mathf.Sqrt((Mathf.Abs(CurrentDistanceX) * Mathf.Abs(CurrentDistanceX)) + (Mathf.Abs(CurrentDistanceZ) * Mathf.Abs(CurrentDistanceZ)));

            if (CurrentDistance > SwitchDistance)
            {
                MeshContainer[i].enabled = false;

                // Example with the defaults: at 200 from the player the renderer goes to the near
                // array, at 300 to the long array.
                if (CurrentDistance > LongSwitchDistance)
                {
                    LongDisableMeshContainer[i] = MeshContainer[i];
                }
                else
                {
                    DisableMeshContainer[i] = MeshContainer[i];
                }

                // Clearing this slot keeps each renderer in exactly one of the three arrays.
                MeshContainer[i] = null;
            }
        }

        i++;

        if (i > MeshContainer.Length - 1)
        {
            i = 0;
        }
    }

    /// <summary>
    /// Returns a parked renderer to the enabled array, at the same index, once it is within
    /// SwitchDistance.
    /// </summary>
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

    /// <summary>
    /// A long entry within LongSwitchDistance moves to the near array still disabled, and
    /// ActivateMeshRender enables it once it is within SwitchDistance. The near array therefore
    /// holds only renderers closer than LongSwitchDistance.
    /// </summary>
    void LongActivateMeshRender()
    {
        while (LongDisableMeshContainer[l] == null && l < LongDisableMeshContainer.Length - 2)
        {
            l++;
        }

        if (LongDisableMeshContainer[l] != null)
        {
            CurrentDistanceX = Data.PlayerCarTransormForCamera.transform.position.x - LongDisableMeshContainer[l].transform.position.x;
            CurrentDistanceZ = Data.PlayerCarTransormForCamera.transform.position.z - LongDisableMeshContainer[l].transform.position.z;
            CurrentDistance = Mathf.Sqrt((Mathf.Abs(CurrentDistanceX) * Mathf.Abs(CurrentDistanceX)) + (Mathf.Abs(CurrentDistanceZ) * Mathf.Abs(CurrentDistanceZ)));

            if (CurrentDistance < LongSwitchDistance)
            {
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
