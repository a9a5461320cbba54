/*
 * Gives a character a random material from its list on Awake and can switch it to an index shared
 * by all instances through the static Argument, which must be valid for this instance's array.
 * With Destroy_ped set, the object is destroyed once more than 3000 fixed steps have been counted.
 */
using UnityEngine;

public class CharacterRandomTexture : MonoBehaviour {

	public GameObject mash;
	public Material[] material;
	public static int Argument;
	public int Argumentpub;
	public bool Destroy_ped;
	public int timerDestroy;
	public Transform[] AllRoot_jnt;

	public void Awake (){
		
		Argumentpub = Mathf.Abs(Random.Range(0, material.Length));
		mash.GetComponent<Renderer>().material = material[Argumentpub];
	}

	public void FixedUpdate (){
		if(Destroy_ped){
			timerDestroy ++;
			if(timerDestroy > 3000){
				Destroy(gameObject);
			}
		}
	}

	public void CharacterChangeMaterial(){
		Argumentpub = Argument;
		mash.GetComponent<Renderer>().material = material[Argument];
	}

	public void CharacterChangeArgument(){
		Argument = Mathf.Abs (Random.Range(0, material.Length));
		mash.GetComponent<Renderer>().material = material[Argument];
		Argumentpub = Argument;
	}
}
