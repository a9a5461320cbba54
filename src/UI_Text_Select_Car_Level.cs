/*
 * Replaces its Text with the localized "SelectCar" string once, in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Text_Select_Car_Level : MonoBehaviour {
    Text thisText;

    void Start () {
        thisText = GetComponent<Text> ();
        thisText.text = TextLocalizerFunctions.GetText ("SelectCar"); // "SELECT CAR";
    }

}
