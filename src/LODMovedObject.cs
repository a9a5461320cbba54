/*
 * Keeps a hand-assigned set of objects active only within 220 of the main camera. Start switches
 * them all off. Each FixedUpdate then checks the one object at cursor i and toggles it only when
 * its activeSelf differs from what the distance calls for.
 */
using UnityEngine;

public class LODMovedObject : MonoBehaviour {
    private GameObject GameCamera;
    public GameObject[] Object;
    private int i;
    private float SwitchDistance = 220;

    void Start()
    {
        GameCamera = GameObject.FindGameObjectWithTag("MainCamera");

        // An empty list removes this component; Destroy is deferred, so the loop below simply does
        // nothing.
        if (Object.Length == 0)
        {
            Destroy(this);
        }


        while (Object.Length >= i + 1)
        {
            if (Object[i] != null)
            {
                Object[i].gameObject.SetActive(false);
            }

            i++;
        }


        i = 0;
    }



    void FixedUpdate()
    {
        // Looks the camera up again if it was destroyed or missing at start.
        if (GameCamera == null)
        {
            GameCamera = GameObject.FindGameObjectWithTag("MainCamera");
        }

        if (i < Object.Length && Object[i] != null && GameCamera != null)
        {
            if (Vector3.Distance(GameCamera.transform.position, Object[i].transform.position) > SwitchDistance)
            {
                if (Object[i].activeSelf)
                {
                    Object[i].SetActive(false);
                }

            }
            else
            {
                if (!Object[i].activeSelf)
                {
                    Object[i].SetActive(true);
                }
            }
        }

        i++;

        if (i > Object.Length - 1)
        {
            i = 0;
        }
    }
}
