/*
 * On Awake and on every enable, sets this object's Text to the localized game-over reason taken
 * from the Data flags. When several flags are set, the last one checked (fuel) wins, and with none
 * set the text is left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_StartFailedText : MonoBehaviour
{
    void Awake ()
    {
        if (Data.GO_TimeOff) gameObject.GetComponent<Text>().text = TextLocalizerFunctions.GetText("GO_TimeOff"); // "TIME IS OFF!";
        if (Data.GO_WaterOff) gameObject.GetComponent<Text>().text = TextLocalizerFunctions.GetText("GO_WaterOff"); // "TANKS ARE EMPTY!";
        if (Data.GO_FuelOff) gameObject.GetComponent<Text>().text = TextLocalizerFunctions.GetText("GO_FuelOff"); // "NO FUEL!";
    }

    void OnEnable()
    {
        Awake ();
    }
}
