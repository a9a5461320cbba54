/*
 * Keeps one entry of Cars active, the one at LevelManager_Data.MissionGroupNum, and checks for a
 * change on each fixed step; that index must lie within Cars.
 */
using UnityEngine;

public class SelectUpgradeCars : MonoBehaviour {

	public GameObject[] Cars;
	int ShownGroupNum;

	void Start(){

		for (int i=0; i<Cars.Length; i++){
			Cars[i].SetActive (false);
		}

		Cars[LevelManager_Data.MissionGroupNum].SetActive (true);
		ShownGroupNum = LevelManager_Data.MissionGroupNum;
	}

	void OnEnable()
	{	
		Start ();
	}

	void FixedUpdate(){
		if(ShownGroupNum != LevelManager_Data.MissionGroupNum){

			for (int i=0; i<Cars.Length; i++){
				Cars[i].SetActive (false);
			}

			Cars[LevelManager_Data.MissionGroupNum].SetActive (true);
			ShownGroupNum = LevelManager_Data.MissionGroupNum;

		}
	}


}
