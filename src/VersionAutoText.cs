/*
 * Sets the Text on this object to V, a space and Application.version.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionAutoText : MonoBehaviour
{
	void Start ()
    {
        Text VersionText = gameObject.GetComponent<Text>();
        VersionText.text = "V" + " " + Application.version; 
    }
}
