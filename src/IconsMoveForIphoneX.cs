/*
 * Repositions or rescales a UI element on very wide screens depending on which landscape side the
 * device is turned to. It checks again every two seconds for orientation changes.
 * CurrentScreenLeft records the last applied side, so a change is only reapplied when the side
 * flips.
 */
using UnityEngine;

public class IconsMoveForIphoneX : MonoBehaviour
{
    public bool UsePosition=true;
    public bool UseScale ;
    public float LeftOrientationScale=1f;
    public float RightOrientationScale=1f;

    public Transform LeftOrientationPosX;
    public Transform RightOrientationPosX;

    private bool CurrentScreenLeft;
    
    void Start()
    {
        int x = Screen.width;
        int y = Screen.height;

        // This is integer division. For example, 2436 by 1125 gives 2, so the component stays;
        // 1920 by 1080 gives 1, and any portrait size gives 0, so the component removes itself.
        if (x / y < 2)
        {
            Destroy(this);
            return;
        }

        if (Screen.orientation == ScreenOrientation.LandscapeLeft)
        {

            if (UsePosition)
            {
                transform.position = LeftOrientationPosX.position;
            }

            if (UseScale)
            {
                transform.localScale = new Vector3(LeftOrientationScale, LeftOrientationScale, LeftOrientationScale);
            }
            CurrentScreenLeft = true;
        }

        if (Screen.orientation == ScreenOrientation.LandscapeRight)
        {
            if (UsePosition)
            {
                transform.position = RightOrientationPosX.position;
            }

            if (UseScale)
            {
                transform.localScale = new Vector3(RightOrientationScale, RightOrientationScale, RightOrientationScale);
            }
            CurrentScreenLeft = false;
        }

        // Any orientation other than the two landscape sides leaves the element untouched.
        // CurrentScreenLeft stays false, so a later left turn is still applied.
        CheckOrientation();

        // The first recheck comes after one second, and later ones follow every two seconds.
        InvokeRepeating("CheckOrientation", 1f, 2f);

    }
    void CheckOrientation()
    {
        if (Screen.orientation == ScreenOrientation.LandscapeLeft && !CurrentScreenLeft)
        {
            if (UsePosition)
            {
                transform.position = LeftOrientationPosX.position;
            }

            if (UseScale)
            {
                transform.localScale = new Vector3(LeftOrientationScale, LeftOrientationScale, LeftOrientationScale);
            }
            CurrentScreenLeft = true;
        }

        if (Screen.orientation == ScreenOrientation.LandscapeRight && CurrentScreenLeft)
        {
            if (UsePosition)
            {
                transform.position = RightOrientationPosX.position;
            }

            if (UseScale)
            {
                transform.localScale = new Vector3(RightOrientationScale, RightOrientationScale, RightOrientationScale);
            }
            CurrentScreenLeft = false;
        }

    }
}
