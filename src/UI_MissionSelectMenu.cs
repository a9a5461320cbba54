/*
 * Drives a season picker for missions. Each enable restores the saved season, maps it to two
 * indices (MissionGroupNum into ModeObject_, MissionLoadGroupsNum into LM_LevelsContainer.Groups
 * and the save slots), and rebuilds the screen through ModeSelectedGroups. That method shows the
 * season's level row, computes completion from saved mission data and versus wins, and toggles the
 * play, shop and ad buttons. FixedUpdate then polls LevelManager_Data.LevelIsLocked every physics
 * step to swap the locked and unlocked level panels. Rewarded-video callbacks count down stored ad
 * counters and unlock the level or season when a counter reaches zero. All selection state lives
 * in static LevelManager_Data fields shared with other scripts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_MissionSelectMenu : MonoBehaviour {
    public UI_LevelInfoMenu UI_LevelInfoMenu;
    public UI_VersusBattleInfo UI_VersusBattleInfo;
    public UI_SeasonsInfo UI_SeasonsInfo;

    /// <summary>
    /// Indexed by MissionGroupNum, so it needs at least as many entries as
    /// LM_ModeLevelGroups.ModeObject_, in the same order.
    /// </summary>
    public GameObject[] groupLevelsContainer;
    public GameObject PopUpWindow;
    
    public Image StatusBarSeasons;
    public Text SeasonsName;
    public Text SeasonsStatusPercentage;
    

    public GameObject LevelInfo;
    public GameObject BestTime_Object;
    public GameObject Locked;
    public GameObject ShopButton;
    public GameObject Play_Button;
    public GameObject SwithSeasonsButton;
    public GameObject AdsUnlokedSeason_Button;
    public GameObject AdsButtonUnlokedLevel;

    public Text Ads_data_UnlokedLevel_Text;
    public Text Ads_data_UnlokedSeasons_Text;

    private Animator Play_ButtonAnimator;
    private Animator ShopButtonAnimator;
    private Button AdsButtonUnlokedLevel_Button;

    public Image Shop_Warning_Image;
    public bool Shop_Warning;

    private Cars_Parameters_MeshAndIcon Cars_Parameters_MeshAndIcon;

    private LM_ModeLevelGroups LM_ModeLevelGroups;
    private LM_LevelsContainer LM_LevelsContainer;
    
    public static int VersusBattleButtonSelect;

    private RotationCarsForShopMenu[] RotationCarsForShopMenu;
    public static int[] Ads_data;

    /// <summary>
    /// Rewarded videos still needed to unlock the current level. It is read from the MissionData2
    /// save in FixedUpdate and LoadLevel, and AdsUnlokedLevel counts it down.
    /// </summary>
    private int Ads_data_UnlokedLevel;

    private int prevMissionLoadLevelNum;

    /// <summary>
    /// Rebuilds all screen state from saved data. OnEnable calls it on every activation, so Unity's
    /// own Start call makes it run twice on the first one.
    /// </summary>
    private void Start() {
        LM_ModeLevelGroups = Resources.Load("LM_ModeLevelGroups") as LM_ModeLevelGroups;
        LM_LevelsContainer = Resources.Load("LM_LevelsContainer", typeof(LM_LevelsContainer)) as LM_LevelsContainer;

        RotationCarsForShopMenu = FindObjectsOfType<RotationCarsForShopMenu>();

        // A selected button of 0 is the versus path in LoadLevel and FixedUpdate. Forcing it to 1
        // makes opening the screen default to the first level.
        if (LevelManager_Data.LevelManager_SelectedButton == 0) {
            LevelManager_Data.LevelManager_SelectedButton = 1;
        }
        if (LevelManager_Data.LevelManager_SelectedButton == VersusBattleButtonSelect) {
            UI_LevelInfoMenu.gameObject.SetActive(false);
            UI_VersusBattleInfo.gameObject.SetActive(true);
            UI_SeasonsInfo.gameObject.SetActive(false);
        } else {
            UI_LevelInfoMenu.gameObject.SetActive(true);
            UI_VersusBattleInfo.gameObject.SetActive(false);
            UI_SeasonsInfo.gameObject.SetActive(false);
        }
        // With no saved choice, the first season is the default.
        LevelManager_Data.SelectedGroups = PlayerPrefs.GetString("SelectedGroups", LM_ModeLevelGroups.ModeObject_[0].GroupName);
        // Season name to save-group index. This differs from MissionGroupNum, which indexes
        // ModeObject_.
        LevelManager_Data.MissionLoadGroupsNum = LevelManager_Functions.FindGroupNumForMode(0, LevelManager_Data.SelectedGroups);

        // If the saved name matches no season, MissionGroupNum keeps its previous static value. If
        // several match, the last one wins.
        for (int i = 0; i < LM_ModeLevelGroups.ModeObject_.Count; i++) {
            if (LM_ModeLevelGroups.ModeObject_[i].GroupName == LevelManager_Data.SelectedGroups) {
                LevelManager_Data.MissionGroupNum = i;
            }
        }
        Debug.Log("LevelManager_Data.MissionGroupNum = " + LevelManager_Data.MissionGroupNum);

        // Must run before the play and ad buttons below, because it calls UI_SeasonsInfo.Init, and
        // the lines below read _UnUnLocked.
        ModeSelectedGroups();

        Play_ButtonAnimator = Play_Button.GetComponent<Animator>();
        ShopButtonAnimator = ShopButton.GetComponent<Animator>();

        LevelInfo.SetActive(true);
        BestTime_Object.SetActive(true);
        Locked.SetActive(false);
        // A saved season that is still locked keeps the play button hidden and its ad unlock shown.
        Play_Button.SetActive(UI_SeasonsInfo._UnUnLocked);
        Play_ButtonAnimator.SetTrigger("Play");

        AdsUnlokedSeason_Button.SetActive(!UI_SeasonsInfo._UnUnLocked);
        AdsButtonUnlokedLevel.SetActive(false);

        AdsButtonUnlokedLevel_Button = AdsButtonUnlokedLevel.GetComponent<Button>();

        Cars_Parameters_MeshAndIcon = Resources.Load("Cars_Parameters_MeshAndIcon", typeof(Cars_Parameters_MeshAndIcon)) as Cars_Parameters_MeshAndIcon;

        // Stops at the first car group whose warning check passes; the warning image then shows.
        for (int i = 0; i < Cars_Parameters_MeshAndIcon.AllGroup.Count; i++) {
            if (Cars_Parameters_MeshAndIcon.CheckedWarning_Image(i)) {
                Shop_Warning = true;
                ShopButtonAnimator.SetTrigger("Play");
                break;
            }
            // Reset after each failed check. With an empty AllGroup list, Shop_Warning keeps
            // whatever value it already had.
            Shop_Warning = false;
        }
        if (Shop_Warning) {
            Shop_Warning_Image.enabled = true;
            ShopButtonAnimator.SetTrigger("Play");
        } else {
            Shop_Warning_Image.enabled = false;
        }
    }

    /// <summary>
    /// Re-running Start makes a reopened menu reflect progress made elsewhere.
    /// </summary>
    private void OnEnable() {
        Start();
    }

    /// <summary>
    /// Acts only for unlocked seasons. For a locked season, the buttons set by ModeSelectedGroups
    /// stay untouched. While a level is locked, it re-reads the ad counter from the save every
    /// step.
    /// </summary>
    void FixedUpdate() {
        if (UI_SeasonsInfo._UnUnLocked) {
            if (LevelManager_Data.LevelIsLocked) {
                BestTime_Object.SetActive(false);
                Locked.SetActive(true);
                Play_Button.SetActive(false);
                AdsButtonUnlokedLevel.SetActive(true);

                Ads_data_UnlokedLevel = LevelManager_Functions.GetMissionData2_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, LevelManager_Data.MissionLoadLevelNum);
                Ads_data_UnlokedLevel_Text.text = Ads_data_UnlokedLevel.ToString();

                // Follows ad availability each step, so the button turns on as soon as a video
                // finishes loading.
                if (Data.RewardedVideoIsLoaded) {
                    AdsButtonUnlokedLevel_Button.interactable = true;
                } else {
                    AdsButtonUnlokedLevel_Button.interactable = false;
                }
            } else {
                BestTime_Object.SetActive(true);
                Locked.SetActive(false);
                Play_Button.SetActive(true);
                AdsButtonUnlokedLevel.SetActive(false);

                // Forces the level panel each step; the check below then overrides it. When both
                // apply, the versus selection wins.
                UI_LevelInfoMenu.gameObject.SetActive(true);
                UI_VersusBattleInfo.gameObject.SetActive(false);
                UI_SeasonsInfo.gameObject.SetActive(false);
            }

            if (LevelManager_Data.LevelManager_SelectedButton == 0 ||
                LevelManager_Data.LevelManager_SelectedButton == VersusBattleButtonSelect
                ) {
                UI_LevelInfoMenu.gameObject.SetActive(false);
                UI_VersusBattleInfo.gameObject.SetActive(true);
                UI_SeasonsInfo.gameObject.SetActive(false);
            }
        }        
    }

    /// <summary>
    /// Button 0 skips the lootbox reset, the analytics event and the interstitial, and loads the
    /// versus scene directly.
    /// </summary>
    public void LoadLevel() {
        if (LevelManager_Data.LevelManager_SelectedButton != 0) {
            // Clears per-level lootbox flags so the new run starts with none found.
            for (int i = 0; i < Data.FindLootBoxInLevel.Length; i++) {
                Data.FindLootBoxInLevel[i] = 0;
            }

            Analytics.SendEvent("LEVEL_START",
                "day", Stats.Instance.DaysFromStart(),
                "level_name", LevelManager_Data.LevelManager_LevelNameToLoad,
                "level_num", LevelManager_Data.MissionLoadLevelNum
            );

            // A locked level is never loaded. The panel switches to the locked view with its
            // remaining ad count.
            if (!LevelManager_Data.LevelIsLocked) {
                Stats.Instance.SetTempVar("interst_show_rest", 1);
                ADs.ShowInterstitialAuto();
                LevelManager_Functions.LoadLevelByLevelName(LevelManager_Data.LevelManager_LevelNameToLoad);
            } else {
                LevelInfo.SetActive(true);
                BestTime_Object.SetActive(false);
                Locked.SetActive(true);
                AdsButtonUnlokedLevel.SetActive(true);

                Ads_data_UnlokedLevel = LevelManager_Functions.GetMissionData2_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, LevelManager_Data.MissionLoadLevelNum);
                Ads_data_UnlokedLevel_Text.text = Ads_data_UnlokedLevel.ToString();
            }
        } else {
            Debug.Log("Load VersusBattle");
            LevelManager_Functions.LoadLevelByLevelName(LevelManager_Data.LevelManager_LevelNameToLoad);
        }
        
    }
    /// <summary>
    /// The UI is reset at once, before the video plays. The callback runs only on a reward and
    /// counts down from the value last read by FixedUpdate or LoadLevel. Example: a stored 3 is
    /// saved as 2 and the level stays locked, so FixedUpdate shows the locked panel again. A stored
    /// 1 becomes 0 and the level unlocks.
    /// </summary>
    public void AdsUnlokedLevel() {
        Analytics.SendEvent("CLICK_UNLOCK_REWARDED_LEVEL",
                "day", Stats.Instance.DaysFromStart(),
                "level", LevelManager_Data.MissionLastSelectedLevelNum,
                "target", LevelManager_Data.MissionLoadLevelNum
            );
        LevelInfo.SetActive(true);
        Play_Button.SetActive(true);
        Play_ButtonAnimator.SetTrigger("Play");
        BestTime_Object.SetActive(true);
        Locked.SetActive(false);
        AdsButtonUnlokedLevel.SetActive(false);

        ADs.ShowRewardedVideo((int X) => {
            Ads_data_UnlokedLevel--;
            if (Ads_data_UnlokedLevel <= 0) {
                LevelManager_Functions.UnlockLevel(LevelManager_Data.SelectedGroups, LevelManager_Data.MissionLoadLevelNum);
                // Relies on LevelManager_Data.LevelButton holding the button of the level being
                // unlocked. It is reselected and reinitialised, and its LoadLevel is run.
                LevelManager_Data.LevelButton.GetComponent<LevelManager_LevelsGroupsButtons>().Selected = true;
                LevelManager_Data.LevelButton.GetComponent<LevelManager_LevelsGroupsButtons>().AwakeInit();
                LevelManager_Data.LevelButton.GetComponent<LevelManager_LevelsGroupsButtons>().LoadLevel();
                LevelManager_Data.LevelIsLocked = false;
                Analytics.SendEvent("REWARDED_OK_UNLOCK_LEVEL",
                "day", Stats.Instance.DaysFromStart(),
                "level", LevelManager_Data.MissionLastSelectedLevelNum,
                "target", LevelManager_Data.MissionLoadLevelNum
            );
            }
            // Saved on every reward, so partial progress survives a restart. After an unlock it
            // stores 0 or below.
            LevelManager_Functions.SetMissionData2_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, LevelManager_Data.MissionLoadLevelNum, Ads_data_UnlokedLevel);
            Analytics.SendEvent("REWARDED_OK");
            });




    }
    /// <summary>
    /// The season's ad counter is stored in the MissionData2 slot of level 1 of the save group.
    /// Each reward takes one off it. At zero or below it is clamped to 0, level 1 unlocks, and the
    /// shop car pop-up animations play.
    /// </summary>
    public void AdsUnlokedSeason() {
        LevelInfo.SetActive(true);
        Play_Button.SetActive(true);
        Play_ButtonAnimator.SetTrigger("Play");
        BestTime_Object.SetActive(true);
        Locked.SetActive(false);
        AdsButtonUnlokedLevel.SetActive(false);

        AdsUnlokedSeason_Button.SetActive(false);

        // Called before the video, inside the callback, and after it. The callback call re-runs
        // UI_SeasonsInfo.Init, so the buttons follow the new lock state.
        ModeSelectedGroups();

        ADs.ShowRewardedVideo((int X) => {
            int Ads_data_UnlokedSeasons = LevelManager_Functions.GetMissionData2_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, 1);
            Ads_data_UnlokedSeasons--;
            if (Ads_data_UnlokedSeasons <= 0) {
                Ads_data_UnlokedSeasons = 0;
                LevelManager_Functions.SetMissionData2_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, 1, Ads_data_UnlokedSeasons);
                LevelManager_Functions.UnlockLevel(LevelManager_Data.SelectedGroups, 1);
                LevelManager_Data.LevelIsLocked = false;

                for (int i = 0; i < RotationCarsForShopMenu.Length; i++) {
                    RotationCarsForShopMenu[i].StartAnimationPlayForPopUp();
                }
            }
            LevelManager_Functions.SetMissionData2_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, 1, Ads_data_UnlokedSeasons);
            ModeSelectedGroups();
            Analytics.SendEvent("REWARDED_OK");
        });

        ModeSelectedGroups();
    }

    /// <summary>
    /// Wraps forward. Example: with 3 seasons, index 2 becomes 0.
    /// </summary>
    public void Next_Season() {
        LevelManager_Data.MissionGroupNum++;
        if (LevelManager_Data.MissionGroupNum > LM_ModeLevelGroups.ModeObject_.Count - 1) {
            LevelManager_Data.MissionGroupNum = 0;
        }
        ModeSelectedGroups();
    }

    /// <summary>
    /// Wraps backward. Example: with 3 seasons, index 0 becomes 2.
    /// </summary>
    public void Prev_Season() {
        LevelManager_Data.MissionGroupNum--;
        if (LevelManager_Data.MissionGroupNum < 0) {
            LevelManager_Data.MissionGroupNum = (LM_ModeLevelGroups.ModeObject_.Count - 1);
        }
        ModeSelectedGroups();
    }

    /// <summary>
    /// Central refresh for the season at MissionGroupNum. It sets the shared group fields, swaps
    /// the visible level row, computes progress, and handles season completion. It then sets the
    /// buttons from the lock state given by UI_SeasonsInfo.Init.
    /// </summary>
    private void ModeSelectedGroups() {
        LevelManager_Data.SelectedGroups = LM_ModeLevelGroups.ModeObject_[LevelManager_Data.MissionGroupNum].GroupName;
        LevelManager_Data.MissionLoadGroupsNum = LevelManager_Functions.FindGroupNumForMode(0, LevelManager_Data.SelectedGroups);
        LevelManager_Data.GroupNameForSave = LevelManager_Functions.GetGroupNameForSave(LevelManager_Functions.FindGroupNumForMode(0, LevelManager_Data.SelectedGroups), string.Empty);
        // A season shown for the first time gets its save before its row reads the level locks.
        LevelManager_Functions.UnlockGroup(LevelManager_Data.SelectedGroups);
        // Only the current season's row stays visible. Awake is called by hand because a row that
        // is already active gets no second Awake from Unity.
        for (int i = 0; i < groupLevelsContainer.Length; i++) {
            groupLevelsContainer[i].SetActive(false);
        }
        groupLevelsContainer[LevelManager_Data.MissionGroupNum].SetActive(true);
        groupLevelsContainer[LevelManager_Data.MissionGroupNum].GetComponentInChildren<LevelManager_LevelPage>().Awake();
        LevelManager_Data.GroupArgument = LM_ModeLevelGroups.ModeObject_[LevelManager_Data.MissionGroupNum].Argument;
        
        float StatusBarSeasons_ = 0;
        int Completed = 0;
        // Save slots are 1-based, hence i + 1. A level counts as completed when its saved mission
        // data is above 0.
        for (int i = 0; i < LM_LevelsContainer.Groups[LevelManager_Data.MissionLoadGroupsNum].SceneObject_.Count; i++) {
            if (LevelManager_Functions.GetMissionData_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, i + 1) > 0) {
                Completed += 1;
            }
        }
        StatusBarSeasons_ = (float)Completed / LM_LevelsContainer.Groups[LevelManager_Data.MissionLoadGroupsNum].SceneObject_.Count;
        

        //Versus Battle Button
        if (Mathf.RoundToInt(StatusBarSeasons_ * 100) >= 99) {
            // At 99% or more, rounded, the last entry in the row is treated as the versus button
            // and unlocked. Example: 10 of 10 levels gives 100.
            int LevelsInGroup = groupLevelsContainer[LevelManager_Data.MissionGroupNum].GetComponentInChildren<LevelManager_LevelPage>().Levels.Length;
            groupLevelsContainer[LevelManager_Data.MissionGroupNum].GetComponentInChildren<LevelManager_LevelPage>().Levels[LevelsInGroup - 1].GetComponent<VersusBattleButton>().UnlokedVersusBattle();
        }

        //VersusBattleWin
        int VersusWins = (int)LevelManager_Functions.GetMissionData_forPlayerPrefs(3, LevelManager_Data.MissionGroupNum + 1);
        // Versus wins are saved under mode 3, keyed by the 1-based season number rather than the
        // save-group index.
        Completed += VersusWins;
        // Versus wins join the progress count. Example: 10 levels, VersusBattleWin 2, all levels
        // done and 1 win gives 11/12, so the bar fills to about 0.917 and the text reads 92%.
        StatusBarSeasons_ = (float)Completed / (LM_LevelsContainer.Groups[LevelManager_Data.MissionLoadGroupsNum].SceneObject_.Count + LM_ModeLevelGroups.ModeObject_[LevelManager_Data.MissionGroupNum].VersusBattleWin);

        StatusBarSeasons.fillAmount = StatusBarSeasons_;
        SeasonsName.text = "SEASON " + (LevelManager_Data.MissionGroupNum + 1);

        // Snaps only the text. The fill bar was already set from the raw ratio, so 0.96 shows as
        // 100% on a bar that is not quite full.
        if (StatusBarSeasons_ >= 0.95f) {
            StatusBarSeasons_ = 1;
        }

        SeasonsStatusPercentage.text = Mathf.RoundToInt(StatusBarSeasons_ * 100) + "%";

        // A season is finished at 95% or more with exactly the required wins. The win count is
        // then raised past that requirement, so this block does not fire again for the season.
        if (Mathf.RoundToInt(StatusBarSeasons_ * 100) >= 95 && LevelManager_Functions.GetMissionData_forPlayerPrefs(3, LevelManager_Data.MissionGroupNum + 1) == LM_ModeLevelGroups.ModeObject_[LevelManager_Data.MissionGroupNum].VersusBattleWin) {

            PopUpWindow.SetActive(true);
            Play_Button.SetActive(false);
            SwithSeasonsButton.SetActive(false);

            VersusWins = (int)LevelManager_Functions.GetMissionData_forPlayerPrefs(3, LevelManager_Data.MissionGroupNum + 1);
            VersusWins += 1;
            LevelManager_Functions.SetMissionData_forPlayerPrefs(3, LevelManager_Data.MissionGroupNum + 1, VersusWins);
            VersusWins = (int)LevelManager_Functions.GetMissionData_forPlayerPrefs(3, LevelManager_Data.MissionGroupNum + 1);
            // Recurses into ModeSelectedGroups for the next season. Afterwards the shared fields
            // point at that season, while StatusBarSeasons_ still holds the finished season's
            // ratio. The check below compares that ratio with the next season's UnLockedPercentage
            // and, if it passes, unlocks level 1 and zeroes its ad counter.
            Next_Season();

            if (Mathf.RoundToInt(StatusBarSeasons_ * 100) >= LM_ModeLevelGroups.ModeObject_[LevelManager_Data.MissionGroupNum].UnLockedPercentage) {
                LevelManager_Functions.UnlockLevel(LevelManager_Data.SelectedGroups, 1);
                LevelManager_Functions.SetMissionData2_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, 1, 0);
                LevelManager_Data.LevelIsLocked = false;
            }
        }

        // The branch below reads _UnUnLocked right after this Init for the current season.
        UI_SeasonsInfo.Init();
        if (UI_SeasonsInfo._UnUnLocked) {

            // Only unlocked seasons are saved as the one Start restores.
            PlayerPrefs.SetString("SelectedGroups", LevelManager_Data.SelectedGroups);

            // Selects one past the highest completed level. Example: levels 1 to 3 saved above 0
            // gives button 4. With none completed it stays 1.
            LevelManager_Data.LevelManager_SelectedButton = 1;
            for (int i = 1; i < LM_LevelsContainer.Groups[LevelManager_Data.MissionLoadGroupsNum].SceneObject_.Count + 1; i++) {
                if (LevelManager_Functions.GetMissionData_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, i) > 0) {
                    LevelManager_Data.LevelManager_SelectedButton = i + 1;
                }
            }
            UI_LevelInfoMenu.gameObject.SetActive(true);

            Play_Button.SetActive(true);
            ShopButton.SetActive(true);
            AdsUnlokedSeason_Button.SetActive(false);

            // Left set while the completion pop-up is open; ClosePopUpWindow clears it.
            if (!PopUpWindow.activeSelf) {
                Data.OpenLockSeasonForCarsShop = false;
            }
        } else {
            // Shows the season's remaining ad count from the same level-1 slot that
            // AdsUnlokedSeason counts down.
            Ads_data_UnlokedSeasons_Text.text = LevelManager_Functions.GetMissionData2_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, 1).ToString();

            LevelManager_Data.LevelManager_SelectedButton = 1;
            UI_LevelInfoMenu.gameObject.SetActive(false);

            Play_Button.SetActive(false);
            AdsButtonUnlokedLevel.SetActive(false);
            ShopButton.SetActive(false);
            AdsUnlokedSeason_Button.SetActive(true);

            // Marks the level locked, so LoadLevel shows the locked panel instead of loading.
            LevelManager_Data.LevelIsLocked = true;

            Data.OpenLockSeasonForCarsShop = true;
        }
        
    }

    /// <summary>
    /// Restores the buttons hidden when the completion pop-up opened, then plays the shop car
    /// animations.
    /// </summary>
    public void ClosePopUpWindow() {
        PopUpWindow.SetActive(false);
        Play_Button.SetActive(true);
        SwithSeasonsButton.SetActive(true);
        Data.OpenLockSeasonForCarsShop = false;
        for (int i = 0; i < RotationCarsForShopMenu.Length; i++) {
            RotationCarsForShopMenu[i].StartAnimationPlayForPopUp();
        }
    }

}
