/*
 * While IsWorking is set, in edit mode as well as play, strips TrigerCheck, RandomFinishWaypoint
 * and RandomWaypoints components from the GameObjects found in Start and prints each object's
 * name. Only objects present when Start ran are scanned, and each Update removes one of each
 * component per object, so duplicates go on later frames.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ComponentRemover : MonoBehaviour {

	public GameObject[] Objects;
	public RandomWaypoints Temp;
	public bool IsWorking = false;

	void Start () {
		Objects = FindObjectsOfType (typeof(GameObject)) as GameObject[];


	}
	
	// Update is called once per frame
	void Update () {


		if (IsWorking) {
			
			for (int i = 0; i < Objects.Length; i++) {
				
				if (Objects [i].GetComponent<TrigerCheck> () != null) {
					DestroyImmediate (Objects [i].GetComponent<TrigerCheck> ());
					print (Objects[i].name);
				}
				if (Objects [i].GetComponent<RandomFinishWaypoint> () != null) {
					DestroyImmediate (Objects [i].GetComponent<RandomFinishWaypoint> ());
					print (Objects[i].name);
				}
				if (Objects [i].GetComponent<RandomWaypoints> () != null) {
					DestroyImmediate (Objects [i].GetComponent<RandomWaypoints> ());
					print (Objects[i].name);
				}
			}

		}
	}
}
