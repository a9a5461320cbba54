/*
 * Every frame, shows Data.SoundEffects as a rounded percentage in this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundEffectsVolumeCoefText : MonoBehaviour
{
	private Text text;
	private float coef;


	private void Start()
	{
		text = gameObject.GetComponent<Text>();
	}


	private void Update()
	{
		coef = Mathf.Round(Data.SoundEffects * 100);
		text.text = coef.ToString() + "%";
	}
}
