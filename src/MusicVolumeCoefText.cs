/*
 * Every frame, shows Data.MusicVolume as a rounded percentage in this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;


public class MusicVolumeCoefText : MonoBehaviour
{
	private Text text;
	private float coef;


	private void Start()
	{
		text = gameObject.GetComponent<Text>();
	}


	private void Update()
	{
		coef = Mathf.Round(Data.MusicVolume * 100);
		text.text = coef.ToString() + "%";
	}
}
