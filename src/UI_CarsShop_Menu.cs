/*
 * Drives a paged car shop in which each page holds two scrolls: index 0 for body paint and index 1
 * for stickers, switched by a pair of toggles. OnEnable derives the page and tab from the saved
 * group number, marks the saved car icon and calls ToggleActive. ToggleActive shows the one active
 * scroll and publishes group and selection state to Data and to static fields. FixedUpdate keeps
 * the rewarded-ad button, the loot box window and the unlocked-car counter in step with Data on
 * every physics step. PageNext and PagePrev move by one page and re-run ToggleActive.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class UI_CarsShop_Menu : MonoBehaviour
{
    public Toggle BodyPaint_Toggle;
    public Toggle Stikers_Toggle;
    public Image BodyPaint_Warning_Image, Stikers_Warning_Image;

    [System.Serializable]
    public class Scrolls_ObjectClass
    {
        public GameObject[] Scrolls_Object;
        public ShopCars_Scroll[] ShopCars_Scroll_new;
    }
    /// <summary>
    /// There is one entry per page. Every page is indexed at [0] and [1], so each entry needs at
    /// least two scroll roots, and Awake fills ShopCars_Scroll_new in the same order as
    /// Scrolls_Object.
    /// </summary>
    public Scrolls_ObjectClass[] AllScrolls_Object;
    /// <summary>
    /// The current page index is static, so it is shared by every instance and survives disabling.
    /// OnEnable recomputes it from the saved group.
    /// </summary>
    public static int UI_CarsShop_Menu_PageNum = 0;

    public GameObject AdsButtonUnloked;
    public GameObject Panel_Image;
    Button AdsButtonUnloked_Button;
    public Text ShowNumAdsButtonUnloked_text;
    public Text countScroll_Object_Text;
    public Button NextButton, PrevButton;
    Animator NextButtonAnimator, PrevButtonAnimator;
    public Image NextButton_Warning_Image, PrevButton_Warning_Image;


    public IconCarsButton SelectedCarsButton;
    /// <summary>
    /// This cached count feeds the "unlocked/total" counter text. ToggleActive refreshes it, and so
    /// does a completed ad unlock.
    /// </summary>
    int SumUnlokedCars_forPlayerPrefs;

    public static bool RotationActiveCar_bool;

    Cars_Parameters_MeshAndIcon Cars_Parameters_MeshAndIcon;

    public GameObject LootBox_Windows;
    UI_LootBox_Windows ScriptLootBox_Windows;

    ST_MoveMenuCarsForPoints ST_MoveMenuCarsForPoints;
        

     ShopCars_Scroll[] ShopCars_Scroll;
    void Awake()
    {

       
        // Each ShopCars_Scroll_new slot is filled with the first ShopCars_Scroll found under the
        // matching scroll root, so later code can reach GroupNum and IconButtons without
        // searching.
        for (int I = 0; I < AllScrolls_Object.Length; I++)
        {
            AllScrolls_Object[I].ShopCars_Scroll_new = new ShopCars_Scroll[AllScrolls_Object[I].Scrolls_Object.Length];
            for (int j = 0; j < AllScrolls_Object[I].Scrolls_Object.Length; j++)
            {
                AllScrolls_Object[I].ShopCars_Scroll_new[j] = AllScrolls_Object[I].Scrolls_Object[j].gameObject.GetComponentInChildren<ShopCars_Scroll>();
            }
        }
        ST_MoveMenuCarsForPoints = Object.FindObjectOfType(typeof(ST_MoveMenuCarsForPoints)) as ST_MoveMenuCarsForPoints;
        ShopCars_Scroll = Object.FindObjectsOfType(typeof(ShopCars_Scroll)) as ShopCars_Scroll[];

        Cars_Parameters_MeshAndIcon = Resources.Load("Cars_Parameters_MeshAndIcon", typeof(Cars_Parameters_MeshAndIcon)) as Cars_Parameters_MeshAndIcon;

        ScriptLootBox_Windows = LootBox_Windows.GetComponent<UI_LootBox_Windows>();

        // The loot box window starts hidden. FixedUpdate shows it only once
        // Data.OpenLootBoxWinodwsForCarsShop is set.
        LootBox_Windows.SetActive(false);
        RotationActiveCar_bool = false;
        AdsButtonUnloked_Button = AdsButtonUnloked.GetComponent<Button>();

        NextButtonAnimator = NextButton.GetComponent<Animator>();
        PrevButtonAnimator = PrevButton.GetComponent<Animator>();

       

        // Awake calls OnEnable directly after every reference is cached. Unity also calls OnEnable
        // right after Awake on an active object, so on first activation this state is applied
        // twice.
        OnEnable();


    }
    public void OnEnable()
    {
           if (Cars_Parameters_MeshAndIcon == null) {
           Cars_Parameters_MeshAndIcon = Resources.Load("Cars_Parameters_MeshAndIcon", typeof(Cars_Parameters_MeshAndIcon)) as Cars_Parameters_MeshAndIcon;
       }
             


        // Two groups share a page. For example, saved group 5 gives page 5 / 2 = 2, and 5 % 2 = 1
        // selects the stickers scroll below.
        UI_CarsShop_Menu_PageNum = Data.SelectedCarsGroupNum / 2;
        if (UI_CarsShop_Menu_PageNum == 0)
        {
            PrevButton.interactable = false;
            PrevButton.GetComponentInChildren<Text>().color = Color.gray;
            PrevButtonAnimator.SetBool("Play_hide", true);

        }
        else
        {
            PrevButton.interactable = true;
            PrevButton.GetComponentInChildren<Text>().color = Color.white;
            PrevButtonAnimator.SetBool("Play_hide", false);

        }

        // The last page is the final entry of AllScrolls_Object, so Next is greyed out and hidden
        // there.
        if (UI_CarsShop_Menu_PageNum == AllScrolls_Object.Length - 1)
        {
            NextButton.interactable = false;
            NextButton.GetComponentInChildren<Text>().color = Color.gray;
            NextButtonAnimator.SetBool("Play_hide", true);
        }
        else
        {
            NextButton.interactable = true;
            NextButton.GetComponentInChildren<Text>().color = Color.white;
            NextButtonAnimator.SetBool("Play_hide", false);
        }


        // The mover is placed straight at the page here, while paging itself uses single NextPoint
        // and PreviousPoint steps.
        ST_MoveMenuCarsForPoints.SetPosotion(UI_CarsShop_Menu_PageNum);

        if (Data.SelectedCarsGroupNum % 2 == 0)
        {
         
            BodyPaint_Toggle.isOn = true;
            Stikers_Toggle.isOn = false;

            // SelectedCarIconNum must be a valid index into that scroll's IconButtons. The
            // scroll's Start is run again afterwards so it picks up the newly marked button.
            AllScrolls_Object[UI_CarsShop_Menu_PageNum].ShopCars_Scroll_new[0].IconButtons[Data.SelectedCarIconNum].GetComponent<IconCarsButton>().Selected = true;
            AllScrolls_Object[UI_CarsShop_Menu_PageNum].ShopCars_Scroll_new[0].IconButtons[Data.SelectedCarIconNum].GetComponent<IconCarsButton>().SelectionFrame.gameObject.SetActive(true);
            Data.SelectedIconCars_Button = AllScrolls_Object[UI_CarsShop_Menu_PageNum].ShopCars_Scroll_new[0].IconButtons[Data.SelectedCarIconNum].gameObject;

            AllScrolls_Object[UI_CarsShop_Menu_PageNum].ShopCars_Scroll_new[0].Start();
        }
        else
        {
            BodyPaint_Toggle.isOn = false;
            Stikers_Toggle.isOn = true;

            AllScrolls_Object[UI_CarsShop_Menu_PageNum].ShopCars_Scroll_new[1].IconButtons[Data.SelectedCarIconNum].GetComponent<IconCarsButton>().Selected = true;
            AllScrolls_Object[UI_CarsShop_Menu_PageNum].ShopCars_Scroll_new[1].IconButtons[Data.SelectedCarIconNum].GetComponent<IconCarsButton>().SelectionFrame.gameObject.SetActive(true);
            Data.SelectedIconCars_Button = AllScrolls_Object[UI_CarsShop_Menu_PageNum].ShopCars_Scroll_new[1].IconButtons[Data.SelectedCarIconNum].gameObject;


            AllScrolls_Object[UI_CarsShop_Menu_PageNum].ShopCars_Scroll_new[1].Start();
        }



        ToggleActive();
    }
    /// <summary>
    /// This group number keeps its last value when a page's scroll has no icons. The counter and
    /// the unlocked sum then go on using the previous group.
    /// </summary>
    int SelectedCarsGroupNumNoPublic;
    public static int corentSelectedCarsGroupNum, corentSelectedCarIconNum;
    public static bool changeMeshNoSave;

    public void ToggleActive()
    {
        // The ad button is hidden on every tab or page change. FixedUpdate shows it again while
        // Data.SelectedUnlocedCarsForAds is above zero.
        AdsButtonUnloked.SetActive(false);

        ChangeWarningPageButton();
        ChangeWarning();

       

        // Every scroll on every page is hidden first, so exactly the chosen one is left visible.
        for (int i = 0; i < AllScrolls_Object.Length; i++)
        {
            for (int j = 0; j < AllScrolls_Object[i].Scrolls_Object.Length; j++)
            {
                AllScrolls_Object[i].Scrolls_Object[j].SetActive(false);
            }
        }
        if (BodyPaint_Toggle.isOn)
        {
            AllScrolls_Object[UI_CarsShop_Menu_PageNum].Scrolls_Object[0].SetActive(true);

            // A scroll with no icon buttons switches the panel to "Coming Soon" and leaves the
            // group number untouched.
            if (AllScrolls_Object[UI_CarsShop_Menu_PageNum].ShopCars_Scroll_new[0].IconButtons.Length == 0)
            {
                Data.OpenComingSoonForCarsShop = true;
                Data.NoOpenCrasInGroup = false;
            }
            else
            {
                SelectedCarsGroupNumNoPublic = AllScrolls_Object[UI_CarsShop_Menu_PageNum].ShopCars_Scroll_new[0].GroupNum;
             
                if (Cars_Parameters_MeshAndIcon.OpenNumCarInGroup(SelectedCarsGroupNumNoPublic) == 0)
                {
                    Data.NoOpenCrasInGroup = true;
                }
                else
                {
                    Data.NoOpenCrasInGroup = false;

                    // Browsing a group other than the saved one sets changeMeshNoSave and points
                    // at that group's last open car. For example, 3 open cars give
                    // corentSelectedCarIconNum 2. The saved choice itself is not touched.
                    if (SelectedCarsGroupNumNoPublic != Data.SelectedCarsGroupNum)
                    {
                        changeMeshNoSave = true;
                        corentSelectedCarIconNum = Cars_Parameters_MeshAndIcon.OpenNumCarInGroup(SelectedCarsGroupNumNoPublic) - 1;
                    }
                    else
                    {
                        changeMeshNoSave = false;
                    }
                }

                Data.OpenComingSoonForCarsShop = false;
                 corentSelectedCarsGroupNum = SelectedCarsGroupNumNoPublic;
            }        


            BodyPaint_Toggle.graphic.gameObject.GetComponentInChildren<Text>().enabled = true;
            Stikers_Toggle.graphic.gameObject.GetComponentInChildren<Text>().enabled = false;

        }
        // This is a separate check rather than an else, so if both toggles were on, the stickers
        // scroll and its state would be applied last.
        if (Stikers_Toggle.isOn)
        {
            AllScrolls_Object[UI_CarsShop_Menu_PageNum].Scrolls_Object[1].SetActive(true);

            if (AllScrolls_Object[UI_CarsShop_Menu_PageNum].ShopCars_Scroll_new[1].IconButtons.Length == 0)
            {
                Data.OpenComingSoonForCarsShop = true;
                Data.NoOpenCrasInGroup = false;
            }
            else
            {
                SelectedCarsGroupNumNoPublic = AllScrolls_Object[UI_CarsShop_Menu_PageNum].ShopCars_Scroll_new[1].GroupNum;
              
                if (Cars_Parameters_MeshAndIcon.OpenNumCarInGroup(SelectedCarsGroupNumNoPublic) == 0)
                {
                    Data.NoOpenCrasInGroup = true;
                }
                else
                {
                    Data.NoOpenCrasInGroup = false;

                    if (SelectedCarsGroupNumNoPublic != Data.SelectedCarsGroupNum)
                    {
                        changeMeshNoSave = true;
                        corentSelectedCarIconNum = Cars_Parameters_MeshAndIcon.OpenNumCarInGroup(SelectedCarsGroupNumNoPublic) - 1;
                    }
                    else
                    {
                        changeMeshNoSave = false;
                    }
                }             

                corentSelectedCarsGroupNum = SelectedCarsGroupNumNoPublic;

                Data.OpenComingSoonForCarsShop = false;
            }
  



    
            BodyPaint_Toggle.graphic.gameObject.GetComponentInChildren<Text>().enabled = false;
            Stikers_Toggle.graphic.gameObject.GetComponentInChildren<Text>().enabled = true;

        }

        // The sum is taken for whichever group the toggle branches left in
        // SelectedCarsGroupNumNoPublic.
        SumUnlokedCars_forPlayerPrefs = Cars_Parameters_MeshAndIcon.GetSumUnlokedCars_forPlayerPrefs(SelectedCarsGroupNumNoPublic);

    }
    public void ChangeWarningPageButton()
    {
        NextButton_Warning_Image.enabled = PrevButton_Warning_Image.enabled = false;

        for (int i = 0; i < UI_CarsShop_Menu_PageNum; i++)          //есть ли неоткрытые машины на прошлых страницах
        {
            // The prev warning is set if any earlier page has a group with a car marked "*". The
            // loop keeps scanning, but one match is enough.
            if (CheckedWarning_Image(AllScrolls_Object[i].ShopCars_Scroll_new[0].GroupNum) || CheckedWarning_Image(AllScrolls_Object[i].ShopCars_Scroll_new[1].GroupNum))
            {
                PrevButton_Warning_Image.enabled = true;

            }
        }
        for (int i = UI_CarsShop_Menu_PageNum+1; i < AllScrolls_Object.Length; i++)          //есть ли неоткрытые машины на следующих страницах
        {
            if (CheckedWarning_Image(AllScrolls_Object[i].ShopCars_Scroll_new[0].GroupNum) || CheckedWarning_Image(AllScrolls_Object[i].ShopCars_Scroll_new[1].GroupNum))
            {
                NextButton_Warning_Image.enabled = true;

            }
        }


    }
    public void ChangeWarning()
    {
        BodyPaint_Warning_Image.enabled = false;
        Stikers_Warning_Image.enabled = false;

        if (CheckedWarning_Image(AllScrolls_Object[UI_CarsShop_Menu_PageNum].ShopCars_Scroll_new[0].GroupNum))
        {
            BodyPaint_Warning_Image.enabled = true;
        }
        if (CheckedWarning_Image(AllScrolls_Object[UI_CarsShop_Menu_PageNum].ShopCars_Scroll_new[1].GroupNum))
        {
            Stikers_Warning_Image.enabled = true;
        }

    }

    /// <summary>
    /// Returns true when at least one car in the group has "*" as its stored unlock value. A group
    /// with no cars returns false.
    /// </summary>
    private bool CheckedWarning_Image(int GroupCarsNum)
    {
        bool Warning_bool = false;

        for (int j = 0; j < Cars_Parameters_MeshAndIcon.AllGroup[GroupCarsNum].Cars.Count; j++)
        {

            if (Cars_Parameters_MeshAndIcon.GetUnlokedCars_forPlayerPrefs(GroupCarsNum, j) == "*")
            {
                Warning_bool = true;
            }
        }

        return Warning_bool;
    }

    void FixedUpdate()
    {
        // This is the same test as a count above zero. The button is clickable only while a
        // rewarded video is loaded, and it shows how many views remain.
        if (Data.SelectedUnlocedCarsForAds + 1 > 1)
        {
            AdsButtonUnloked.SetActive(true);
            if (Data.RewardedVideoIsLoaded)
            {
                AdsButtonUnloked_Button.interactable = true;
            }
            else
            {
                AdsButtonUnloked_Button.interactable = false;
            }
            ShowNumAdsButtonUnloked_text.text = Data.SelectedUnlocedCarsForAds.ToString();
        }
        else
        {
            AdsButtonUnloked.SetActive(false);
        }

        if (Data.OpenLootBoxWinodwsForCarsShop && ScriptLootBox_Windows != null)
        {
            ScriptLootBox_Windows.gameObject.SetActive(true);
        }
        if (!Data.OpenComingSoonForCarsShop)
        {

            // Shows unlocked over total for the tracked group, for example "3/10", and keeps the
            // panel animator in its up state.
            countScroll_Object_Text.text = (SumUnlokedCars_forPlayerPrefs) + "/" + Cars_Parameters_MeshAndIcon.AllGroup[SelectedCarsGroupNumNoPublic].Cars.Count;


            Panel_Image.GetComponent<Animator>().SetBool("Play_DOWN", false);
        }
        else
        {
            countScroll_Object_Text.text = "Coming Soon";

            Panel_Image.GetComponent<Animator>().SetBool("Play_DOWN", true);

        }



        // These checks re-clamp the page each physics step. The upper bound here is a fixed 8,
        // separate from the page count used by PageNext.
        if (UI_CarsShop_Menu_PageNum <= 0 && PrevButton.interactable)
        {
            UI_CarsShop_Menu_PageNum = 0;
            PrevButton.interactable = false;
            PrevButton.GetComponentInChildren<Text>().color = Color.gray;
            PrevButtonAnimator.SetBool("Play_hide", true);
        }

        if (UI_CarsShop_Menu_PageNum >= 8 && NextButton.interactable)
        {
            UI_CarsShop_Menu_PageNum = 8;
            NextButton.interactable = false;
            NextButton.GetComponentInChildren<Text>().color = Color.gray;
            NextButtonAnimator.SetBool("Play_hide", true);
        }
    }


    public void PageNext()
    {
        // The page is incremented before clamping, so a press on the last page is clamped back.
        // NextPoint is still called in that case.
        UI_CarsShop_Menu_PageNum++;

        PrevButton.interactable = true;
        PrevButton.GetComponentInChildren<Text>().color = Color.white;
        PrevButtonAnimator.SetBool("Play_hide", false);

        if (UI_CarsShop_Menu_PageNum >= AllScrolls_Object.Length - 1)
        {
            UI_CarsShop_Menu_PageNum = AllScrolls_Object.Length - 1;
            NextButton.interactable = false;
            NextButton.GetComponentInChildren<Text>().color = Color.gray;
            NextButtonAnimator.SetBool("Play_hide", true);
        }

        // The mover steps once and ToggleActive redraws the scrolls and warnings for the new page.
        ST_MoveMenuCarsForPoints.NextPoint();
        ToggleActive();

    }

    public void PagePrev()
    {


        UI_CarsShop_Menu_PageNum--;

        NextButton.interactable = true;
        NextButton.GetComponentInChildren<Text>().color = Color.white;
        NextButtonAnimator.SetBool("Play_hide", false);

        // This clamps at 0 the same way PageNext clamps at the last page.
        if (UI_CarsShop_Menu_PageNum <= 0)
        {
            UI_CarsShop_Menu_PageNum = 0;
            PrevButton.interactable = false;
            PrevButton.GetComponentInChildren<Text>().color = Color.gray;
            PrevButtonAnimator.SetBool("Play_hide", true);
        }

        ST_MoveMenuCarsForPoints.PreviousPoint();
        ToggleActive();
    }

    public void RotationActive_MoveUP()
    {
        // The static flag is read elsewhere to know whether the car may be rotated.
        RotationActiveCar_bool = true;
    }
    public void RotationActive_NoMove()
    {
        RotationActiveCar_bool = false;
    }

    public void AdsUnlokedCar()
    {
        // The car name is captured at click time for analytics. The callback, by contrast, reads
        // the selected group and icon when it runs.
        string car_name = Cars_Parameters_MeshAndIcon.AllGroup[Data.SelectedCarsGroupNum].Cars[Data.SelectedCarIconNum].Background_IconsName;
        Analytics.SendEvent("CLICK_UNLOCK_REWARDED_CAR", "day", Stats.Instance.DaysFromStart(), "level", LevelManager_Data.MissionLoadLevelNum, "car_name", car_name);

        // The callback's argument is not used. Each completed view lowers the remaining count and
        // stores it as that car's unlock value.
        ADs.ShowRewardedVideo(
           X =>
           {
               Data.SelectedUnlocedCarsForAds--;
               Cars_Parameters_MeshAndIcon.SetUnlokedCars_forPlayerPrefs(Data.SelectedCarsGroupNum, Data.SelectedCarIconNum, Data.SelectedUnlocedCarsForAds.ToString());

               if (Data.SelectedUnlocedCarsForAds <= 0)
               {
                   // For example, with one view left the count drops to 0 and "0" is stored, then
                   // overwritten with "1". After that the car is selected, saved and the counter
                   // sum is recomputed.
                   Cars_Parameters_MeshAndIcon.SetUnlokedCars_forPlayerPrefs(Data.SelectedCarsGroupNum, Data.SelectedCarIconNum, 1.ToString());
                   SelectedCarsButton.SelectButton();
                   SelectedCarsButton.SaveSelectedCarsForData();
                   SumUnlokedCars_forPlayerPrefs = Cars_Parameters_MeshAndIcon.GetSumUnlokedCars_forPlayerPrefs(Data.SelectedCarsGroupNum);

                   Analytics.SendEvent("REWARDED_OK_UNLOCK_LCAR", "day", Stats.Instance.DaysFromStart(), "level", LevelManager_Data.MissionLoadLevelNum, "car_name", car_name);
               }


               Analytics.SendEvent("REWARDED_OK");

           }
        );

    }

    void OnDisable()
    {
        // Leaving the shop clears the shared flags and moves the mover back to its return
        // position. It also hides the loot box window and saves whichever car button was last
        // selected.
        Data.OpenLootBoxWinodwsForCarsShop = false;
        Data.NoOpenCrasInGroup = false;

        changeMeshNoSave = false;

        ST_MoveMenuCarsForPoints.SetPosotionBeckButton();

        if (ScriptLootBox_Windows != null)
        {
            ScriptLootBox_Windows.gameObject.SetActive(false);
        }

        if (SelectedCarsButton != null)
        {
            SelectedCarsButton.SaveSelectedCarsForData();
        }
    }

  

}
