/*
 * Sets a tiny nonzero motor torque on this object's WheelCollider at start and destroys itself
 * when disabled.
 */
using UnityEngine;

public class WheelPush : MonoBehaviour {

	WheelCollider WheelCollider;

	public void Start (){

		WheelCollider = gameObject.GetComponent<WheelCollider>();
		WheelCollider.motorTorque = 0.0000000001f;
	}

	void OnDisable(){
		Destroy(this);
	}
}
