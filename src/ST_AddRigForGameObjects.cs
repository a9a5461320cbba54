/*
 * When an object tagged Player enters this trigger, the next physics step gives each listed object
 * that has no Rigidbody one with the configured Mass and Drag. Objects that already have a
 * Rigidbody are left as they are.
 */
using UnityEngine;

public class ST_AddRigForGameObjects : MonoBehaviour
{
    public GameObject[] objects;
    bool IsTriggerEnter;
    public float Mass = 10;
    public float Drag = 0.1f;
    void Start()
    {
        IsTriggerEnter = false;
    }

    void FixedUpdate()
    {
        if (IsTriggerEnter)
        {
            for (int i = 0; i < objects.Length; i++)
            {

                if (objects[i].gameObject.GetComponent<Rigidbody>() == null)
                {
                    objects[i].gameObject.AddComponent<Rigidbody>();
                    objects[i].gameObject.GetComponent<Rigidbody>().mass = Mass;
                    objects[i].gameObject.GetComponent<Rigidbody>().drag = Drag;
                }
            }


            // Cleared so the list is processed once per entry.
            IsTriggerEnter = false;
        }
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            IsTriggerEnter = true;
        }
    }
}
