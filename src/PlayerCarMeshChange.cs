using UnityEngine;

public class PlayerCarMeshChange : MonoBehaviour {
	public MeshFilter PlayerBodyMesh;
	public MeshFilter[] PlayerWheels;
	public CarsMesh[] AllCarsMesh;
	int CarMeshNum;

	[System.Serializable]
	public class CarsMesh{
		public Mesh CarMesh;
		public Mesh[] wheelMesh = new Mesh[4];
	}

	void Awake(){
		// Random.Range with int arguments excludes the upper bound, so CarMeshNum is a valid index whenever
		// the array is not empty.
		CarMeshNum = Random.Range (0, AllCarsMesh.Length);
		if(AllCarsMesh.Length > 0){
			if(AllCarsMesh[CarMeshNum] != null){
				PlayerBodyMesh.mesh = AllCarsMesh[CarMeshNum].CarMesh;
				for (int i = 0; i < PlayerWheels.Length; i++)
					PlayerWheels[i].mesh = AllCarsMesh[CarMeshNum].wheelMesh[i];
			}
		}
	}

}
