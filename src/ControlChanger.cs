/*
 * Lets the player switch between button, steering-wheel and accelerometer driving controls,
 * showing the matching UI panel for the value in Data.ControlType. Start loads the saved type from
 * PlayerPrefs, defaulting to 1, and CheckControl applies it. Update polls Data.ControlType, so a
 * change made elsewhere, such as by ControlTypeSwitch, is applied on the next frame. Types 2 and 3
 * go through coroutines that close the other panel's animator before opening their own. Type 1
 * shows the buttons, and 0 hides every panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControlChanger : MonoBehaviour
{
    public GameObject ButtonControl;
    public GameObject AccControl;
    public GameObject SteeringWheelControl;

    int CurrentControl;

    int AutoTransmission;
    int AutoRevers;

    public Animator AnAccControl;
    public Animator AnSteeringWheelControl;

    void Start()
    {
        if (!PlayerPrefs.HasKey("ControlType"))
            PlayerPrefs.SetInt("ControlType", 1);

        CurrentControl = Data.ControlType = PlayerPrefs.GetInt("ControlType", 1);
        CheckControl();

        if (AnAccControl != null && AnSteeringWheelControl != null)
            AnSteeringWheelControl.speed = AnAccControl.speed = 1/Time.timeScale;
    }

    void OnEnable()
    {
        Start();
    }

    void Update()
    {
        // Only reapplies when the shared value differs from the one last applied, so CheckControl
        // runs once per change.
        if (CurrentControl != Data.ControlType)
            CheckControl();

        // While the buttons panel is active, both animators are held closed.
        if (ButtonControl.activeSelf && AnAccControl != null && AnSteeringWheelControl != null)
        {
            AnAccControl.SetBool("Open", false);
            AnSteeringWheelControl.SetBool("Open", false);
        }
    }

    void CheckControl()
    {

        if (Data.ControlType == 2)
            StartCoroutine("Open_SteeringWheel");
        if (Data.ControlType == 3)
            StartCoroutine("Open_AccControl");

        if (Data.ControlType == 1)
        {
            ButtonControl.SetActive(true);
            AccControl.SetActive(false);
            SteeringWheelControl.SetActive(false);

            if (AnAccControl != null && AnSteeringWheelControl != null)
            {
                AnAccControl.SetBool("Open", false);
                AnSteeringWheelControl.SetBool("Open", false);
            }
        }
        if(Data.ControlType == 0)
        {
            ButtonControl.SetActive(false);
            AccControl.SetActive(false);
            SteeringWheelControl.SetActive(false);
        }

        CurrentControl = Data.ControlType;
    }

    IEnumerator Open_SteeringWheel()
    {
        SteeringWheelControl.SetActive(true);
        ButtonControl.SetActive(false);
        AccControl.SetActive(false);

        if (AnAccControl != null && AnSteeringWheelControl != null)
        {
            AnAccControl.SetBool("Open", false);

            // Waits, one frame per loop, until the accelerometer panel's y position is exactly
            // -100 before opening the wheel panel.
            while (AnAccControl.gameObject.GetComponent<RectTransform>().anchoredPosition.y != -100)
                yield return true;

            AnSteeringWheelControl.SetBool("Open", true);

            // Refreshes the sensitivity label so it reads the factor that belongs to the newly
            // selected control type.
            SwitchText();
        }
    }

    IEnumerator Open_AccControl()
    {
        AccControl.SetActive(true);
        ButtonControl.SetActive(false);
        SteeringWheelControl.SetActive(false);

        if (AnAccControl != null && AnSteeringWheelControl != null)
        {
            AnSteeringWheelControl.SetBool("Open", false);

            while (AnSteeringWheelControl.gameObject.GetComponent<RectTransform>().anchoredPosition.y != -100)
                yield return true;

            AnAccControl.SetBool("Open", true);

            SwitchText();
        }
    }

    void SwitchText()
    {
        SteeringWheelSwitch switchWheelValue = FindObjectOfType(typeof(SteeringWheelSwitch)) as SteeringWheelSwitch;

        // Start reloads the factor for the current ControlType from PlayerPrefs, and Save clamps
        // it and writes it back.
        switchWheelValue.Start();
        switchWheelValue.Save();
    }
}
