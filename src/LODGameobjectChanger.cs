/*
 * Swaps between two versions of each LODGameobjectContainer in the scene by the player's ground
 * distance. Start collects the containers. Each FixedUpdate handles the one container at cursor i,
 * activating LOD[0] when near and LOD[1] otherwise, then advances the cursor and wraps it to 0.
 */
using UnityEngine;

public class LODGameobjectChanger : MonoBehaviour
{
    public LODGameobjectContainer[] LODContainer;
    public float CurrentDistance;
    private float CurrentDistanceX;
    private float CurrentDistanceZ;
    private int i;

    public float SwitchDistance = 20;

    void Start()
    {
        LODContainer = FindObjectsOfType(typeof(LODGameobjectContainer)) as LODGameobjectContainer[];
    }

    void FixedUpdate()
    {
        CurrentDistanceX = Data.PlayerCarTransormForCamera.transform.position.x - LODContainer[i].transform.position.x;
        CurrentDistanceZ = Data.PlayerCarTransormForCamera.transform.position.z - LODContainer[i].transform.position.z;
        // Height is ignored; only x and z count. Example: dx 12 and dz 16 give 20, which is not
        // below SwitchDistance 20, so LOD[1] shows.
        CurrentDistance = Mathf.Sqrt((Mathf.Abs(CurrentDistanceX) * Mathf.Abs(CurrentDistanceX)) + (Mathf.Abs(CurrentDistanceZ) * Mathf.Abs(CurrentDistanceZ)));

        if (CurrentDistance < SwitchDistance)
        {
            LODContainer[i].LOD[0].gameObject.SetActive(true);
            LODContainer[i].LOD[1].gameObject.SetActive(false);
        }
        else
        {
            LODContainer[i].LOD[0].gameObject.SetActive(false);
            LODContainer[i].LOD[1].gameObject.SetActive(true);
        }

        i ++;

        if (i > LODContainer.Length - 1)
        {
            i = 0;
        }
    }
}
