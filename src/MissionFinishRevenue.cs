/*
 * Runs the end-of-level screen. In mission mode (a nonzero selected level button), Awake records
 * the loot boxes found in the level and the best time, and counts the crates earned and the cars
 * still locked. OnEnable then unlocks the next level and shows one of three layouts: a crate to
 * open, an ad offer, or no crate menu when no car is locked. OpenCrate and the ad callback both go
 * through FindCloseCars, which draws random locked cars onto cards and marks them unlocked.
 * Outside mission mode, if the AI did not finish, OnEnable records a versus win instead. Unity
 * runs Awake before the first OnEnable, so the counts exist when the layout is chosen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MissionFinishRevenue : MonoBehaviour
{
    public GameObject LevelCompletedMenu;
    
    public GameObject CrateMenu;
    public Transform PositionForLevelInfo_forCrace;

    /// <summary>
    /// Card slots: the five-slot row serves the odd draw counts 1, 3 and 5, and the four-slot row
    /// serves 2 and 4.
    /// </summary>
    public Image[] CrateCards_1_5 = new Image[5];
    public Image[] CrateCards_2_4 = new Image[4];
    /// <summary>
    /// Picks from the last draw, one entry per card: the car index within its group and the group
    /// index. Both arrays have five slots.
    /// </summary>
    private int[] RandomRangeBoxCars = new int[5];
    private int[] RandomRangeBoxGroupCars = new int[5];
    [System.Serializable]
    public class LockedCars
    {
        public int GroupNum = new int();
        public List<int> lockedIcon = new List<int>();
    }

    public List<LockedCars> LockedGroupCars = new List<LockedCars>();
    public GameObject ExitButton;

    public Text LevelCompletedText;
    public Text BestTimeText;
    public Text BestTimeDataText;

    [Header("Crate Menu")]
    public GameObject AdsButton;
    public GameObject CrateButton;
    private Animator AdsButton_Animator;
    private Animator CrateButton_Animator;
    public Text NumCrateText;
    /// <summary>
    /// Number of crates the player can open now. It is set in OnEnable and capped by the number of
    /// locked cars.
    /// </summary>
    int openCrate = 0;

    public Image LootBoxisClose;
    public Image LootBoxisOpen;

    Cars_Parameters_MeshAndIcon Cars_Parameters_MeshAndIcon;
    LM_ModeLevelGroups LM_ModeLevelGroups;

    int SumOpenLootBox;
    int SumCloseCars;

    float BestTime;

    void Awake()
    {
        if (LevelManager_Data.LevelManager_SelectedButton != 0)
        {
            Cars_Parameters_MeshAndIcon = Resources.Load("Cars_Parameters_MeshAndIcon", typeof(Cars_Parameters_MeshAndIcon)) as Cars_Parameters_MeshAndIcon;
            for (int i = 0; i < Data.FindLootBoxInLevel.Length; i++)
            {
                // Only values 1 to 4 are recorded, with the found value passed as both the box and
                // its data, and 0 means nothing was found. Every entry is cleared afterwards, so
                // the next level starts empty.
                if (Data.FindLootBoxInLevel[i] <= 4 && Data.FindLootBoxInLevel[i] != 0)
                {
                    LevelManager_Functions.Set_LootBoxData_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, LevelManager_Data.MissionLoadLevelNum, Data.FindLootBoxInLevel[i], Data.FindLootBoxInLevel[i]);
                }
                Data.FindLootBoxInLevel[i] = 0;
            }
            BestTimeText.text = "TIME";


            SumOpenLootBox = LevelManager_Functions.Get_SumOpenLootBox_forPlayerPref(LevelManager_Data.MissionLoadGroupsNum);
            // Locked cars are all cars minus those recorded as unlocked.
            SumCloseCars = Cars_Parameters_MeshAndIcon.AllCarsGroup.Count - Cars_Parameters_MeshAndIcon.GetSumAllUnlokedCars_forPlayerPrefs();

            BestTime = LevelManager_Functions.GetMissionData_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, LevelManager_Data.MissionLoadLevelNum);


            // A stored best time of 0 means the level was never completed. The first finish
            // therefore always becomes the best time and also earns one extra crate.
            if (BestTime > GameManager.UsedTime || BestTime == 0)
            {
                if (BestTime == 0)
                {
                    SumOpenLootBox++;
                }
                BestTime = GameManager.UsedTime;

                LevelManager_Functions.SetMissionData_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, LevelManager_Data.MissionLoadLevelNum, GameManager.UsedTime);
                BestTimeText.text = "BEST TIME";
            }


            AdsButton_Animator = AdsButton.GetComponentInChildren<Animator>();
            CrateButton_Animator = CrateButton.GetComponentInChildren<Animator>();

            BestTimeDataText.text = Data.floatTimeToString(GameManager.UsedTime, string.Empty);
        }
    }

    void OnEnable()
    {
        if (LevelManager_Data.LevelManager_SelectedButton != 0)
        {
            // Both branches move the selected button to the level after the one just played;
            // IsNextLevel only decides whether that level is also unlocked.
            if (LevelManager_Functions.IsNextLevel(LevelManager_Data.MissionLoadGroupsNum, LevelManager_Data.MissionLoadLevelNum, false))
            {
                LevelManager_Data.LevelManager_SelectedButton = LevelManager_Data.MissionLoadLevelNum + 1;
                LevelManager_Functions.UnlockLevel(LevelManager_Data.SelectedGroups, LevelManager_Data.MissionLoadLevelNum + 1);
            }
            else
            {
                LevelManager_Data.LevelManager_SelectedButton = LevelManager_Data.MissionLoadLevelNum + 1;
            }

            openCrate = 0;

            BestTimeDataText.text = Data.floatTimeToString(GameManager.UsedTime, string.Empty);
            for (int i = 0; i < CrateCards_1_5.Length; i++)
            { CrateCards_1_5[i].gameObject.SetActive(false); }
            for (int i = 0; i < CrateCards_2_4.Length; i++)
            { CrateCards_2_4[i].gameObject.SetActive(false); }

            LootBoxisClose.gameObject.SetActive(true);
            LootBoxisOpen.gameObject.SetActive(false);

            // Crates are offered only while some car is locked. With crates but no locked cars,
            // the final branch runs.
            if (SumOpenLootBox > 0 && SumCloseCars != 0)
            {
                openCrate = SumOpenLootBox;
                AdsButton.SetActive(false);
                CrateButton.SetActive(true);
                CrateButton_Animator.SetTrigger("Play");
                CrateMenu.SetActive(true);
                ExitButton.SetActive(false);
                // Moves the level info panel to the position used by the crate layout.
                LevelCompletedMenu.GetComponent<Transform>().position = PositionForLevelInfo_forCrace.position;
            }
            else if (SumCloseCars != 0)
            {
                AdsButton_Animator.SetTrigger("Show");
                CrateButton.SetActive(false);
                CrateMenu.SetActive(true);
                ExitButton.SetActive(true);
                LevelCompletedMenu.GetComponent<Transform>().position = PositionForLevelInfo_forCrace.position;
            }
            else
            {
                CrateMenu.SetActive(false);
                // With nothing left to unlock, the level's remaining loot boxes are stored with
                // the value 5. This makes up to four lookups, and each one rewrites a found value
                // from 1 to 4.
                for (int i = 0; i < 4; i++)
                {
                    var FindLootBox = LevelManager_Functions.Find_isOpenLootBox_forPlayerPref(LevelManager_Data.MissionLoadGroupsNum, LevelManager_Data.MissionLoadLevelNum);
                    if (FindLootBox != 0 && FindLootBox < 5)
                    {
                        LevelManager_Functions.Set_LootBoxData_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, LevelManager_Data.MissionLoadLevelNum, FindLootBox, 5);
                    }
                }
            }
            // For example, 3 crates with only 2 locked cars leaves 2 crates to open.
            if (openCrate > SumCloseCars)
            {
                openCrate = SumCloseCars;
            }

            NumCrateText.text = openCrate.ToString();

            Analytics.SendEvent("LEVEL_COMPL"
               , "day", Stats.Instance.DaysFromStart()
               , "level_name", LevelManager_Data.LevelManager_LevelNameToLoad
               , "level_num", LevelManager_Data.MissionLoadLevelNum
               , "time", GameManager.UsedTime
               , "lootbox", SumOpenLootBox
               );
            // UsedTime is cleared only after Awake has compared and stored it, the time text has
            // shown it and the analytics event has sent it.
            GameManager.UsedTime = 0;
        }
        else if (!Data.AI_LevelFinished)
        {

            CrateMenu.SetActive(false);

            // Versus wins are kept as mission data of group 3, one entry per versus group at
            // MissionGroupNum + 1. The count is read, incremented and written back.
            int VersusWins = (int)LevelManager_Functions.GetMissionData_forPlayerPrefs(3, LevelManager_Data.MissionGroupNum + 1);
            VersusWins = VersusWins + 1;
            LevelManager_Functions.SetMissionData_forPlayerPrefs(3, LevelManager_Data.MissionGroupNum + 1, VersusWins);
            LevelManager_Functions.SetMissionData2_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, LevelManager_Data.MissionLoadLevelNum, 1);
            LevelManager_Data.LevelManager_SelectedButton = UI_MissionSelectMenu.VersusBattleButtonSelect;
            LevelCompletedMenu.GetComponent<UI_LevelInfoMenu>().VersusBattleComplite();
        }
    }
    /// <summary>
    /// Draws openCrate random locked cars onto cards and stores each one as "*" in the unlock data.
    /// It then shows the ad offer if any cars are still locked.
    /// </summary>
    public void FindCloseCars(int openCrate)
    {
        // This is the same loot-box marking as the no-locked-cars branch of OnEnable.
        for (int i = 0; i < 4; i++)
        {
            var FindLootBox = LevelManager_Functions.Find_isOpenLootBox_forPlayerPref(LevelManager_Data.MissionLoadGroupsNum, LevelManager_Data.MissionLoadLevelNum);
            if (FindLootBox != 0 && FindLootBox < 5)
            {
                LevelManager_Functions.Set_LootBoxData_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, LevelManager_Data.MissionLoadLevelNum, FindLootBox, 5);
            }
        }

        LockedGroupCars.Clear();
        int LockedGroupCount = 0;

        // The first pass adds each group once, as soon as one locked car is found; setting j to
        // the car count ends the inner loop. A car counts as locked when its stored string is not
        // "*" and parses to a number other than 1.
        for (int i = 0; i < Cars_Parameters_MeshAndIcon.AllGroup.Count; i++)
        {
            for (int j = 0; j < Cars_Parameters_MeshAndIcon.AllGroup[i].Cars.Count; j++)
            {
                string IsUnlock = Cars_Parameters_MeshAndIcon.GetUnlokedCars_forPlayerPrefs(i, j);
                if (IsUnlock != "*")
                {
                    if (int.Parse(IsUnlock) == 0 || int.Parse(IsUnlock) != 1)
                    {
                        LockedGroupCars.Add(new LockedCars());
                        LockedGroupCars[LockedGroupCount].GroupNum = i;
                        LockedGroupCount++;
                        j = Cars_Parameters_MeshAndIcon.AllGroup[i].Cars.Count;
                    }
                }

            }
        }

        // The second pass uses the same test to collect every locked car index of each listed
        // group.
        for (int i = 0; i < LockedGroupCars.Count; i++)
        {
            for (int j = 0; j < Cars_Parameters_MeshAndIcon.AllGroup[LockedGroupCars[i].GroupNum].Cars.Count; j++)
            {
                string IsUnlock = Cars_Parameters_MeshAndIcon.GetUnlokedCars_forPlayerPrefs(LockedGroupCars[i].GroupNum, j);
                if (IsUnlock != "*")
                {
                    if (int.Parse(IsUnlock) == 0 || int.Parse(IsUnlock) != 1)
                    {
                        LockedGroupCars[i].lockedIcon.Add(j);

                    }
                }
            }
        }

        if (LockedGroupCars.Count > 0)
        {
            // The loop stops early once every locked car has been drawn, so fewer cards than
            // openCrate can appear.
            for (int i = 0; i < openCrate && LockedGroupCars.Count > 0; i++)
            {
                int RandomNumGroup = Random.Range(0, LockedGroupCars.Count);
                RandomRangeBoxGroupCars[i] = LockedGroupCars[RandomNumGroup].GroupNum;

                int RandomNumLockedCar = Random.Range(0, LockedGroupCars[RandomNumGroup].lockedIcon.Count);
                // A drawn car leaves lockedIcon, and a group with none left leaves the list, so no car
                // comes up on two cards in one opening.
                RandomRangeBoxCars[i] = LockedGroupCars[RandomNumGroup].lockedIcon[RandomNumLockedCar];
                LockedGroupCars[RandomNumGroup].lockedIcon.RemoveAt(RandomNumLockedCar);
                if (LockedGroupCars[RandomNumGroup].lockedIcon.Count == 0)
                    LockedGroupCars.RemoveAt(RandomNumGroup);

                // The card row is chosen by the total count, not by i. For example, openCrate 3
                // fills slots 0 to 2 of the five-slot row.
                if (openCrate == 1 || openCrate == 3 || openCrate == 5)
                {
                    CrateCards_1_5[i].sprite = Cars_Parameters_MeshAndIcon.AllGroup[RandomRangeBoxGroupCars[i]].Cars[RandomRangeBoxCars[i]].UI_Background_Icon;
                    CrateCards_1_5[i].GetComponent<IconCarsButton>().CarsGroupNum = RandomRangeBoxGroupCars[i];
                    CrateCards_1_5[i].GetComponent<IconCarsButton>().CarsIconNum = RandomRangeBoxCars[i];
                    CrateCards_1_5[i].GetComponent<IconCarsButton>().SelectionFrame.gameObject.SetActive(true);

                    // Frame tint by group: 0 is green, 1 is blue and 2 is red; any other group
                    // keeps the frame's current color.
                    if (RandomRangeBoxGroupCars[i] == 0)
                    {
                        CrateCards_1_5[i].GetComponent<IconCarsButton>().SelectionFrame.color = Color.green;
                    }

                    if (RandomRangeBoxGroupCars[i] == 1)
                    {
                        CrateCards_1_5[i].GetComponent<IconCarsButton>().SelectionFrame.color = Color.blue;
                    }

                    if (RandomRangeBoxGroupCars[i] == 2)
                    {
                        CrateCards_1_5[i].GetComponent<IconCarsButton>().SelectionFrame.color = Color.red;
                    }


                    CrateCards_1_5[i].gameObject.SetActive(true);
                }
                else
                {
                    CrateCards_2_4[i].sprite = Cars_Parameters_MeshAndIcon.AllGroup[RandomRangeBoxGroupCars[i]].Cars[RandomRangeBoxCars[i]].UI_Background_Icon;
                    CrateCards_2_4[i].GetComponent<IconCarsButton>().CarsGroupNum = RandomRangeBoxGroupCars[i];
                    CrateCards_2_4[i].GetComponent<IconCarsButton>().CarsIconNum = RandomRangeBoxCars[i];
                    CrateCards_2_4[i].GetComponent<IconCarsButton>().SelectionFrame.gameObject.SetActive(true);

                    if (RandomRangeBoxGroupCars[i] == 0)
                    {
                        CrateCards_2_4[i].GetComponent<IconCarsButton>().SelectionFrame.color = Color.green;
                    }

                    if (RandomRangeBoxGroupCars[i] == 1)
                    {
                        CrateCards_2_4[i].GetComponent<IconCarsButton>().SelectionFrame.color = Color.blue;
                    }

                    if (RandomRangeBoxGroupCars[i] == 2)
                    {
                        CrateCards_2_4[i].GetComponent<IconCarsButton>().SelectionFrame.color = Color.red;
                    }

                    CrateCards_2_4[i].gameObject.SetActive(true);
                }

                // Writing "*" makes both passes skip this car later, so it cannot be drawn again.
                Cars_Parameters_MeshAndIcon.SetUnlokedCars_forPlayerPrefs(RandomRangeBoxGroupCars[i], RandomRangeBoxCars[i], "*");
            }
        }
        CrateButton_Animator.SetTrigger("Hide");
        
        // The count is taken again after the draw. This local value leaves the field used by
        // OnEnable unchanged.
        int SumCloseCars = Cars_Parameters_MeshAndIcon.AllCarsGroup.Count - Cars_Parameters_MeshAndIcon.GetSumAllUnlokedCars_forPlayerPrefs();
        if (SumCloseCars > 0)
        {
            AdsButton.SetActive(true);
            AdsButton_Animator.SetTrigger("Show");
        }


        LootBoxisClose.gameObject.SetActive(false);
        LootBoxisOpen.gameObject.SetActive(true);
    }

    /// <summary>
    /// Keeps the ad button clickable only while a rewarded video is loaded, checked every physics
    /// step.
    /// </summary>
    void FixedUpdate()
    {


        if (Data.RewardedVideoIsLoaded)
        {
            AdsButton.GetComponentInChildren<Button>().interactable = true;
        }
        else
        {
            AdsButton.GetComponentInChildren<Button>().interactable = false;
        }

    }

    /// <summary>
    /// Clears the cards of any earlier draw, then draws the number of crates counted in OnEnable
    /// and lets the player leave the screen.
    /// </summary>
    public void OpenCrate()
    {
        for (int i = 0; i < CrateCards_1_5.Length; i++)
        { CrateCards_1_5[i].gameObject.SetActive(false); }
        for (int i = 0; i < CrateCards_2_4.Length; i++)
        { CrateCards_2_4[i].gameObject.SetActive(false); }

        FindCloseCars(openCrate);

        ExitButton.SetActive(true);
    }

    /// <summary>
    /// The ad button is hidden before the video starts. The callback ignores its argument and draws
    /// exactly one car.
    /// </summary>
    public void OpenCrateForAds()
    {
        Analytics.SendEvent("CLICK_UNLOCK_REWARDED_LOOTBOX", "day", Stats.Instance.DaysFromStart(), "level", LevelManager_Data.MissionLoadLevelNum);
        for (int i = 0; i < CrateCards_1_5.Length; i++)
        { CrateCards_1_5[i].gameObject.SetActive(false); }
        for (int i = 0; i < CrateCards_2_4.Length; i++)
        { CrateCards_2_4[i].gameObject.SetActive(false); }
        AdsButton.SetActive(false);
        ADs.ShowRewardedVideo((X) =>
        {
            FindCloseCars(1);
            Analytics.SendEvent("REWARDED_OK_UNLOCK_LOOTBOX", "day", Stats.Instance.DaysFromStart(), "level", LevelManager_Data.MissionLoadLevelNum);
            Analytics.SendEvent("REWARDED_OK");
        });

    }


}
