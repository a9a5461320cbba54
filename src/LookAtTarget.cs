using UnityEngine;

public class LookAtTarget : MonoBehaviour
{


    public Transform target;
    Transform StartTransform;
    // Use this for initialization
    void Start ()
    {
        StartTransform = target;
    }
	
	// Update is called once per frame
	void Update () {
        // Turns this object each frame so its forward axis points at target.
        transform.LookAt(target);
	}
}
