/*
 * Hides the default model and turns on one random entry of Models, which must not be empty.
 */
using UnityEngine;

public class RandomCharacterChangeForSynty : MonoBehaviour {
    public GameObject DefaultModels;
    public GameObject[] Models;
	void Awake ()
	{
        DefaultModels.SetActive(false);
        int modelIndex = Random.Range(0, Models.Length);

        Models[modelIndex].SetActive(true);
	}

}
