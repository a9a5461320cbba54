/*
 * Enables the MeshRenderer of any object entering this trigger, when that object has one.
 */
using UnityEngine;

public class LODCOlider : MonoBehaviour
{


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<MeshRenderer>())
        {

            other.gameObject.GetComponent<MeshRenderer>().enabled = true;
        }
    }

}
