using UnityEngine;

public class Speed : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        // Runs game time at a third of normal; it stays until something else sets Time.timeScale.
        Time.timeScale = 0.33f;
	}
	
	// Update is called once per frame
	void Update ()
    {
	    	
	}
}
