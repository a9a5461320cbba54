/*
 * Copies the inspector values into the Animator's parameters once in Start, but only when an
 * Animator is on the object and Animation is true; later changes to these fields are not sent.
 */
using UnityEngine;

public class MoveAnimation : MonoBehaviour {

	public Animator animator; 
	public bool Animation = true;
	public int Animation_int;
	public int WeaponType_int;
	public float Body_Horizontal_f;
	public float Body_Vertical_f;
	public float Head_Vertical_f;
	public float Head_Horizontal_f;
	public bool Death_b;
	public int DeathType_int;

	public void Start(){
		animator = GetComponent<Animator>();

		if(animator != null && Animation){

		animator.SetFloat("Body_Horizontal_f", Body_Horizontal_f);
		animator.SetFloat("Body_Vertical_f", Body_Vertical_f);
		animator.SetFloat("Head_Vertical_f", Head_Vertical_f);
		animator.SetFloat("Head_Horizontal_f", Head_Horizontal_f);
		animator.SetInteger("Animation_int", Animation_int);
		animator.SetInteger("WeaponType_int", WeaponType_int);
		animator.SetBool("Death_b", Death_b);
		animator.SetInteger("DeathType_int", DeathType_int);
		}
	}
}
