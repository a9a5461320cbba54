using UnityEngine;

public class PlayerCarMeshChange : MonoBehaviour {
	public MeshFilter PlayerBodyMesh;
	public MeshFilter[] PlayerWheels;
	public CarsMesh[] AllCarsMesh;
	int s;

	[System.Serializable]
	public class CarsMesh{
		public Mesh CarMesh;
		public Mesh[] wheelMesh = new Mesh[4];
	}

	void Awake(){
		// Random.Range with int arguments excludes the upper bound, so s is a valid index whenever
		// the array is not empty.
		s = Random.Range (0, AllCarsMesh.Length);
		if(AllCarsMesh.Length > 0){
			if(AllCarsMesh[s] != null){
				PlayerBodyMesh.mesh = AllCarsMesh[s].CarMesh;
				for (int i = 0; i < PlayerWheels.Length; i++)
					PlayerWheels[i].mesh = AllCarsMesh[s].wheelMesh[i];
			}
		}
	}

}
