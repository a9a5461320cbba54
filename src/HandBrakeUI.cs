/*
 * Turns a handbrake button's on/off state into a 0 or 1 copied each frame to Data.TouchHBrakeGS,
 * which is forced to 0 once Data.LevelFinished is set; HBrakeOn and HBrakeOff tint the image and
 * change the state only while Data._dTouch_Control is 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HandBrakeUI : MonoBehaviour {

	public Image image;
	public Color colorimage;
	float buttonpress;

	private EventTrigger _EventTrigger;

	void Awake()
	{
		_EventTrigger = GetComponent<EventTrigger>();
		// Defaults to 0, so the saved setting is read only on devices reporting touch pressure.
		Data._dTouch_Control = 0;
		if (Input.touchPressureSupported)
		{
			Data._dTouch_Control = PlayerPrefs.GetInt("3dTouch_Control", 0);
		}
	}

	void OnEnable()
	{
		_EventTrigger.enabled = true;
		Data._dTouch_Control = 0;
		if (Input.touchPressureSupported)
		{
			Data._dTouch_Control = PlayerPrefs.GetInt("3dTouch_Control", 0);
		}
	}

	void OnDisable()
	{
		// Releases the brake so it cannot stay held while the button is disabled.
		HBrakeOff();
		Data.TouchHBrakeGS = 0;
		_EventTrigger.enabled = false;
	}

	public void HBrakeOn()
	{
		image.color = colorimage;
		if (Data._dTouch_Control == 0)
		{
			buttonpress = 1;
		}
	}

	public void HBrakeOff()
	{
		image.color = Color.white;
		if (Data._dTouch_Control == 0)
		{
			buttonpress = 0;
		}
	}

	private void Update()
	{
		if (!Data.LevelFinished)
		{
			Data.TouchHBrakeGS = buttonpress;
		}
		else
		{
			Data.TouchHBrakeGS = 0.0f;
		}
	}

}
