using UnityEngine;

public class RandomMesh : MonoBehaviour {

	public Mesh[] mesh;

	void Awake() {
		// With an empty array temp is 0, and the length check stops it from being used.
		int temp = Random.Range (0, mesh.Length);
		if (mesh.Length > 0 && mesh[temp] != null){
			gameObject.GetComponent<MeshFilter>().mesh = mesh [temp];
		}
	}
}
