/*
 * Slides a menu display between positions copied from MovePoints, one step per request. The
 * starting page is Data.SelectedCarsGroupNum / 2, which is also written to
 * UI_CarsShop_Menu.UI_CarsShop_Menu_PageNum, and both segment ends start at that page so nothing
 * moves. Offset keeps running in the current direction even while idle. NextPoint and
 * PreviousPoint set up one segment and clear IsWorking, so setting IsWorking true again makes
 * Update take one more step once Offset has passed its end, turning at either end of the path.
 * SetPosotion and SetPosotionBeckButton instead retarget from the current page.
 */
using UnityEngine;

public class ST_MoveMenuCarsForPoints : MonoBehaviour
{
    public Transform[] MovePoints;
    Vector3[] MovePositions;

    public bool IsWorking = false;

    public int StartPoint = 0;
    public int TargetPointNum = 1;

    public float Offset = 0;

    Vector3 TargetPoint;
    Vector3 CurrentPoint;

    public bool MoveForwardDirection = true;

    public float MoveTime = 5;

    float x, y, z;

    ChangeModelForCarsShop[] ChangeModelForCarsShop;


    private void Awake()
    {
        MovePositions = new Vector3[MovePoints.Length];

        for (int i = 0; i < MovePoints.Length; i++)
        {
            MovePositions[i] = MovePoints[i].position;
        }

        ChangeModelForCarsShop = gameObject.GetComponentsInChildren<ChangeModelForCarsShop>();

        // Running Start here sets the page and position as soon as the object wakes.
        Start();
    }

    void Start()
    {
        GetUI_CarsShop_Menu_PageNum();

        CurrentPoint = MovePositions[UI_CarsShop_Menu.UI_CarsShop_Menu_PageNum];
        TargetPoint = MovePositions[UI_CarsShop_Menu.UI_CarsShop_Menu_PageNum];
        TargetPointNum = UI_CarsShop_Menu.UI_CarsShop_Menu_PageNum;
    }

    int GetUI_CarsShop_Menu_PageNum()
    {
        int RetValue = 0;

        // Integer division puts two groups on each page: groups 2 and 3 give page 1, and group 5
        // gives page 2.
        UI_CarsShop_Menu.UI_CarsShop_Menu_PageNum = RetValue = Data.SelectedCarsGroupNum / 2;

        return RetValue;
    }

    void Update()
    {

        if (MoveForwardDirection == true)
        {
            Offset += Time.deltaTime / MoveTime;

            if (Offset > 1)
            {
                if (TargetPointNum < MovePositions.Length - 1)
                {
                    if (IsWorking == true)
                    {
                        NextPoint();
                    }
                }
                else
                {
                    if (IsWorking == true)
                    {
                        PreviousPoint();
                    }
                }
            }
        }

        if (MoveForwardDirection == false)
        {
            Offset -= Time.deltaTime / MoveTime;

            if (Offset < 0)
            {
                if (TargetPointNum > 0)
                {
                    if (IsWorking == true)
                    {
                        PreviousPoint();
                    }

                }
                else
                {
                    if (IsWorking == true)
                    {
                        NextPoint();
                    }
                }
            }
        }

        // Mathf.Lerp clamps Offset, so while idle with Offset past 1 or below 0 the display rests
        // at the end it was heading to.
        x = Mathf.Lerp(CurrentPoint.x, TargetPoint.x, Offset);
        y = Mathf.Lerp(CurrentPoint.y, TargetPoint.y, Offset);
        z = Mathf.Lerp(CurrentPoint.z, TargetPoint.z, Offset);

        transform.position =  new Vector3(x, y, z);

    }

    public void NextPoint()
    {
        Offset = 0;
        CurrentPoint = MovePositions[TargetPointNum];
        TargetPoint = MovePositions[TargetPointNum + 1];
        MoveForwardDirection = true;
        TargetPointNum++;
        IsWorking = false;
    }

    public void PreviousPoint()
    {
        Offset = 1;
        CurrentPoint = MovePositions[TargetPointNum - 1];
        TargetPoint = MovePositions[TargetPointNum];
        MoveForwardDirection = false;
        TargetPointNum--;
        IsWorking = false;
    }

    public void StrartPosotion()
    {
        // CurrentPoint and Offset are left as they are, so the move toward point 0 continues from
        // the present Offset.
        TargetPointNum = 0;
        TargetPoint = MovePositions[TargetPointNum];
        MoveForwardDirection = true;
        IsWorking = false;
    }

    public void SetPosotion(int TargetPointStart)
    {
        // Read before TargetPointNum changes, so the segment runs from the previous page to the
        // requested one; Offset and MoveForwardDirection are not touched.
        CurrentPoint = MovePositions[TargetPointNum];
        TargetPointNum = TargetPointStart;
        TargetPoint = MovePositions[TargetPointNum];
    }

    public void SetPosotionBeckButton()
    {
        for (int i = 0; i < ChangeModelForCarsShop.Length; i++)
        {
            // Each ChangeModelForCarsShop child is told to show the car selected in Data before
            // the display moves back.
            ChangeModelForCarsShop[i].ChangeMesh(Data.SelectedCarsGroupNum, Data.SelectedCarIconNum);

        }

        CurrentPoint = MovePositions[TargetPointNum];
        TargetPointNum = GetUI_CarsShop_Menu_PageNum();
        TargetPoint = MovePositions[TargetPointNum];
    }

}
