using UnityEngine;

public class RandomMesh : MonoBehaviour {

	public Mesh[] mesh;

	void Awake() {
		// With an empty array meshIndex is 0, and the length check stops it from being used.
		int meshIndex = Random.Range (0, mesh.Length);
		if (mesh.Length > 0 && mesh[meshIndex] != null){
			gameObject.GetComponent<MeshFilter>().mesh = mesh [meshIndex];
		}
	}
}
