/*
 * Pressure-sensitive touch driving. When the device reports touch pressure and the saved
 * 3dTouch_Control setting is 1, it builds screen rectangles from five UI images. A coroutine then
 * turns each frame's touch pressure inside those rectangles into throttle, brake, steering and
 * handbrake values in Data. CheckOrientation rebuilds the rectangles every two seconds, so they
 * follow the images if the layout moves. On devices without pressure support, the component zeroes
 * touch steering and removes itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class _dTouchControll : MonoBehaviour
{
    public Image TouchUpImag;
    public Image TouchDownImag;
    public Image TouchLeftImag;
    public Image TouchRighitImag;
    public Image TouchHandBrakeImag;

    Rect TouchUpRect;
    Rect TouchDownRect;
    Rect TouchLeftRect;
    Rect TouchRighitRect;
    Rect TouchHandBrakeRect;
    Rect TouchHandBrakeRectTest;

    /// <summary>
    /// Screen width relative to 1280, used to scale the images' preferred sizes into pixels; a
    /// 1920-wide screen gives 1.5.
    /// </summary>
    float ScreenRes; //Зададим формулу для расчета резрешения

    bool  CurrentScreenLeft;

    public void Start()
    {
        ScreenRes = Screen.width / 1280f;

        // Reset before reading the setting, so a later Start through OnEnable with the setting at
        // 0 ends a running coroutine's loop.
        Data._dTouch_Control = 0;

        if (Input.touchPressureSupported)
        {
            Data._dTouch_Control = PlayerPrefs.GetInt("3dTouch_Control", 0);

            if (Data._dTouch_Control == 1)
            {
                // The left edge is the image centre minus half the scaled width, but the width is
                // only 90% of it. With x 1000, width 100 and scale 1.5, the rectangle spans 925 to
                // 1060, and the height is 80%.
                TouchUpRect = new Rect(TouchUpImag.rectTransform.position.x - TouchUpImag.preferredWidth * ScreenRes / 2, TouchUpImag.rectTransform.position.y - TouchUpImag.preferredHeight * ScreenRes / 2,
                                       TouchUpImag.preferredWidth * ScreenRes * 0.9f, TouchUpImag.preferredHeight * ScreenRes * 0.8f);
                TouchDownRect = new Rect(TouchDownImag.rectTransform.position.x - TouchDownImag.preferredWidth * ScreenRes / 2, TouchDownImag.rectTransform.position.y - TouchDownImag.preferredHeight / 2 * ScreenRes,
                                       TouchDownImag.preferredWidth * ScreenRes * 0.9f, TouchDownImag.preferredHeight * ScreenRes * 0.8f);
                TouchLeftRect = new Rect(TouchLeftImag.rectTransform.position.x - TouchLeftImag.preferredWidth * ScreenRes / 2, TouchLeftImag.rectTransform.position.y - TouchLeftImag.preferredHeight * ScreenRes / 2,
                                       TouchLeftImag.preferredWidth * ScreenRes * 0.9f, TouchLeftImag.preferredHeight * ScreenRes * 0.9f);
                TouchRighitRect = new Rect(TouchRighitImag.rectTransform.position.x - TouchRighitImag.preferredWidth / 2 * ScreenRes, TouchRighitImag.rectTransform.position.y - TouchRighitImag.preferredHeight * ScreenRes / 2,
                                       TouchRighitImag.preferredWidth * ScreenRes * 0.9f, TouchRighitImag.preferredHeight * ScreenRes * 0.9f);
                // The handbrake area is built from the brake image, moved left by 1.25 scaled
                // widths. With x 1000, width 100 and scale 1, it spans 875 to 965, overlapping the
                // brake rectangle at 950 to 1040. Brake is tested first, so the overlap counts as
                // brake.
                TouchHandBrakeRect = new Rect(TouchDownImag.rectTransform.position.x - TouchDownImag.preferredWidth * 1.25f * ScreenRes, TouchDownImag.rectTransform.position.y - TouchDownImag.preferredHeight * ScreenRes / 2,
                                       TouchDownImag.preferredWidth * ScreenRes * 0.9f, TouchDownImag.preferredHeight * ScreenRes * 0.8f);

                // The coroutine keeps running for as long as Data._dTouch_Control stays 1.
                StartCoroutine("_dTouch_Control");

                // First call after 1 second, then every 2 seconds.
                InvokeRepeating("CheckOrientation", 1, 2);
            }
        }
        else
        {
            Data.TouchSteerGS = 0;
            // Steering is zeroed before removal so no touch steering value is left behind.
            Destroy(this);
        }
    }

    void OnEnable()
    {
        Start();
    }

    void CheckOrientation()
    {
        if (Data._dTouch_Control == 1)
        {
            TouchUpRect = new Rect(TouchUpImag.rectTransform.position.x - TouchUpImag.preferredWidth * ScreenRes / 2, TouchUpImag.rectTransform.position.y - TouchUpImag.preferredHeight * ScreenRes / 2,
                                       TouchUpImag.preferredWidth * ScreenRes * 0.9f, TouchUpImag.preferredHeight * ScreenRes * 0.8f);
            TouchDownRect = new Rect(TouchDownImag.rectTransform.position.x - TouchDownImag.preferredWidth * ScreenRes / 2, TouchDownImag.rectTransform.position.y - TouchDownImag.preferredHeight / 2 * ScreenRes,
                                   TouchDownImag.preferredWidth * ScreenRes * 0.9f, TouchDownImag.preferredHeight * ScreenRes * 0.8f);
            TouchLeftRect = new Rect(TouchLeftImag.rectTransform.position.x - TouchLeftImag.preferredWidth * ScreenRes / 2, TouchLeftImag.rectTransform.position.y - TouchLeftImag.preferredHeight * ScreenRes / 2,
                                   TouchLeftImag.preferredWidth * ScreenRes * 0.9f, TouchLeftImag.preferredHeight * ScreenRes * 0.9f);
            TouchRighitRect = new Rect(TouchRighitImag.rectTransform.position.x - TouchRighitImag.preferredWidth / 2 * ScreenRes, TouchRighitImag.rectTransform.position.y - TouchRighitImag.preferredHeight * ScreenRes / 2,
                                   TouchRighitImag.preferredWidth * ScreenRes * 0.9f, TouchRighitImag.preferredHeight * ScreenRes * 0.9f);
            TouchHandBrakeRect = new Rect(TouchDownImag.rectTransform.position.x - TouchDownImag.preferredWidth * 1.25f * ScreenRes, TouchDownImag.rectTransform.position.y - TouchDownImag.preferredHeight * ScreenRes / 2,
                                   TouchDownImag.preferredWidth * ScreenRes * 0.9f, TouchDownImag.preferredHeight * ScreenRes * 0.8f);
        }
    }

    //Значения для TouchControl
    IEnumerator _dTouch_Control()
    {
        while (Data._dTouch_Control == 1)
        {
            // All outputs are zeroed each frame, so releasing a touch drops its control to 0 on
            // that frame.
            float _ZeroTouch = 0f;
            Data.TouchHBrakeGS = _ZeroTouch;
            Data.TouchSteerGS = _ZeroTouch;
            Data.TouchBrakeGS = _ZeroTouch;
            Data.TouchThrottleGS = _ZeroTouch;

            if (Input.touchCount > 0)
            {
                Touch[] myTouches = Input.touches;


                // Each touch is tested against the areas in a fixed order, and only the first
                // match counts. If two touches land in one area, or on left and right, the later
                // touch in the array sets the value.
                for (int i = 0; i < Input.touchCount; i++)
                {
                    // Pressure is divided by 6.66 and clamped to 0..1 below: a pressure of 3.33
                    // gives 0.5, and anything at or above 6.66 gives 1.
                    float _Pressure = myTouches[i].pressure / 6.66f;

                    if (TouchUpRect.Contains(myTouches[i].position))
                    {
                        Data.TouchThrottleGS = Mathf.Clamp(_Pressure, 0f, 1f);
                    }
                    else if (TouchDownRect.Contains(myTouches[i].position))
                    {
                        Data.TouchBrakeGS = Mathf.Clamp(_Pressure, 0f, 1f);
                    }
                    else if (TouchLeftRect.Contains(myTouches[i].position))
                    {
                        // Left steering is the negative of the pressure value.
                        Data.TouchSteerGS = -Mathf.Clamp(_Pressure, 0f, 1f);
                    }
                    else if (TouchRighitRect.Contains(myTouches[i].position))
                    {
                        Data.TouchSteerGS = Mathf.Clamp(_Pressure, 0f, 1f);
                    }
                    else if (TouchHandBrakeRect.Contains(myTouches[i].position))
                        Data.TouchHBrakeGS = Mathf.Clamp(_Pressure, 0f, 1f);
                }
            }
            // Waits one frame before sampling the touches again.
            yield return null;
        }
    }
}
