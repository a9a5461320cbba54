/*
 * Tags this object and its active children "Destroy" at start; ST_ExplodeWhenFall reacts to that
 * tag.
 */
using UnityEngine;

public class SetDestroyTagOnStart : MonoBehaviour
{

    void Start()
    {
        Transform[] AllChildren = GetComponentsInChildren<Transform>();
        Debug.Log("Objects = " + AllChildren.Length);
        for (int i = 0; i < AllChildren.Length; i++)
        {
            AllChildren[i].tag = "Destroy";
        }
    }

}
