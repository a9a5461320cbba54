/*
 * Slides gg along its local z axis toward the position of the current page, reading page and speed
 * each physics step from static LevelManager_Data. It speeds up over long distances and slows near
 * the target, and sets x and y to 0 on every move.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class moveTransform : MonoBehaviour
{
    public GameObject gg;
    public int AnimOffset;
    public int PageStep = 20;
    public int PageChangeSpeed;
    public int CurrentPage;
    public int TargerRectPosY;
    public int AminRectPosY;
    private float CurrentRectPosY;

    void Start()
    {
    }
    void FixedUpdate()
    {
        PageChangeSpeed = LevelManager_Data.LevelManager_SpeedPageSpeed;
        CurrentPage = LevelManager_Data.LevelManager_Page;
        // Page 3 with a PageStep of 20 and no overshoot gives 40; AminRectPosY holds the overshoot
        // set on the previous step.
        TargerRectPosY = CurrentPage * PageStep - PageStep + AminRectPosY;

        CurrentRectPosY = gg.transform.localPosition.z;
        if (!LevelManager_Data.LevelManager_OverMoveBool)
        {
            LevelManager_Data.LevelManager_SpeedPageSpeed = 5;
        }
        // While OverMoveBool is set, the overshoot points the way the object is moving:
        // +AnimOffset below the target and -AnimOffset above it.
        if (CurrentRectPosY < TargerRectPosY && LevelManager_Data.LevelManager_OverMoveBool)
        {
            AminRectPosY = AnimOffset;
        }
        else
        {
            AminRectPosY = 0;
        }

        if (CurrentRectPosY > TargerRectPosY && LevelManager_Data.LevelManager_OverMoveBool)
        {
            AminRectPosY = -AnimOffset;
        }

        if (CurrentRectPosY != TargerRectPosY)
        {
            if (CurrentRectPosY > TargerRectPosY)
            {
                CurrentRectPosY = CurrentRectPosY - LevelManager_Data.LevelManager_SpeedPageSpeed * .05f;
                gg.transform.localPosition = new Vector3(0, 0, CurrentRectPosY);
            }
            if (CurrentRectPosY < TargerRectPosY)
            {
                CurrentRectPosY = CurrentRectPosY + LevelManager_Data.LevelManager_SpeedPageSpeed * .05f;
                gg.transform.localPosition = new Vector3(0, 0, CurrentRectPosY);
            }
            // Within 1 unit the position snaps to the target and clears OverMoveBool, which resets
            // the speed to 5 on the next step.
            if (Mathf.Abs(CurrentRectPosY - TargerRectPosY) < 1)
            {
                CurrentRectPosY = TargerRectPosY;
                gg.transform.localPosition = new Vector3(0, 0, CurrentRectPosY);
                LevelManager_Data.LevelManager_OverMoveBool = false;

            }

            // More than half a page away (10 with a PageStep of 20) the speed rises by 1 per step;
            // closer in, it falls by 1 per step while it is above 20.
            if (Mathf.Abs(TargerRectPosY - CurrentRectPosY) > PageStep / 2)
            {
                LevelManager_Data.LevelManager_SpeedPageSpeed++;
            }
            else
            {
                if (LevelManager_Data.LevelManager_SpeedPageSpeed * .1f > 2)
                {
                    LevelManager_Data.LevelManager_SpeedPageSpeed--;
                }

            }

        }


    }
}
