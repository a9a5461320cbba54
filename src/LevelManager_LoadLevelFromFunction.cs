/*
 * Button handlers that load scenes by name through LevelManager_Functions. The main-menu handlers
 * first reset SkillMissionController's checkpoint state and clear Data.FindLootBoxInLevel. They
 * also set MissionLoadLevelNum to the main menu's number in group 0. The restart handlers send an
 * analytics event and reload the current scene. The checkpoint restart also shows an interstitial
 * on every interparam-th call.
 */
using UnityEngine;

public class LevelManager_LoadLevelFromFunction : MonoBehaviour {

    public void _1_LoadMainMenu()
    {
        SkillMissionController.intSavePoint = 0;
        SkillMissionController.intCheckPointRestart = 0;
        SkillMissionController.RestartTime = true;

        UI_MainMenuCanvasController.MissionSelectisOpened = true;
        CamSmoothLookAt.MoveCam_bool = false;


        // Clears found crates so the next level starts with a count of zero.
        for (int i = 0; i < Data.FindLootBoxInLevel.Length; i++)
        {
            Data.FindLootBoxInLevel[i] = 0;
        }

        // Only this main-menu path shows an automatic interstitial.
        ADs.ShowInterstitialAuto();

        LevelManager_Data.MissionLoadLevelNum = LevelManager_Functions.FindLevelNumByLevelName(0, "MainMenu");
        LevelManager_Functions.LoadLevelByLevelName("MainMenu");
    }

    public void _2_ModeSelect()
    {
        LevelManager_Data.MissionLoadLevelNum = LevelManager_Functions.FindLevelNumByLevelName(0, "MainMenu");
        LevelManager_Functions.LoadLevelByLevelName("MainMenu");
    }

    public void _3_LoadDifficult()
    {

        // A saved "Difficult" above 0 goes straight to the LevelManager scene. A value of 0, or no
        // key at all, opens the Difficult scene.
        if (PlayerPrefs.GetInt("Difficult") > 0)
        {
            LevelManager_Functions.LoadLevelByLevelName("LevelManager");
        }
        else
        {
            LevelManager_Functions.LoadLevelByLevelName("Difficult");
        }

    }

    public void _4_LoadLevelManager()
    {
        SkillMissionController.intSavePoint = 0;
        SkillMissionController.intCheckPointRestart = 0;
        SkillMissionController.RestartTime = true;

        UI_MainMenuCanvasController.MissionSelectisOpened = true;
        CamSmoothLookAt.MoveCam_bool = false;


        // This path also resets the checkpoint ad flag, which _1_LoadMainMenu leaves unchanged.
        Data.ShowAddRestarCountForCheckPoint = false;

        for (int i = 0; i < Data.FindLootBoxInLevel.Length; i++)
        {
            Data.FindLootBoxInLevel[i] = 0;
        }

        LevelManager_Data.MissionLoadLevelNum = LevelManager_Functions.FindLevelNumByLevelName(0, "MainMenu");
        LevelManager_Functions.LoadLevelByLevelName("MainMenu");
    }

    public void _5_LoadLanguageMenu()
    {
        LevelManager_Functions.LoadLevelByLevelName("LanguageMenu");
    }

    public void _6_LoadOption()
    {
        LevelManager_Functions.LoadLevelByLevelName("Options");
    }

    public void _7_LoadShop()
    {
        LevelManager_Functions.LoadLevelByLevelName("Shop");
    }
    public void _8_LoadGarage()
    {
        LevelManager_Functions.LoadLevelByLevelName("Garage");
    }

    public void _9_LoadFpsTest()
    {
        LevelManager_Functions.LoadLevelByLevelName("FpsTest");
    }

    public void _Restart_loadedLevel()
    {
        Analytics.SendEvent("RESTART_LEVEL",
            "day", Stats.Instance.DaysFromStart(),
            "level_num", LevelManager_Data.MissionLoadLevelNum);

        SkillMissionController.intSavePoint = 0;
        SkillMissionController.intCheckPointRestart = 0;
        SkillMissionController.RestartTime = true;
        Data.ShowAddRestarCountForCheckPoint = false;
        for (int i = 0; i < Data.FindLootBoxInLevel.Length; i++)
        {
            Data.FindLootBoxInLevel[i] = 0;
        }
        // Reloads the current scene by its build index, after the same checkpoint and crate reset
        // used for the menus.
        Application.LoadLevel(Application.loadedLevel);
    }
    public void _Restart_for_CheckPoint()
    {
        // The session counter starts at 1 and rises on each call. With interparam 3, the calls
        // reading 3, 6, 9 and so on show the ad, the first being the third call. An interparam of
        // 0 makes the modulo throw DivideByZeroException.
        var show_rest = Stats.Instance.GetTempVarInt("interst_show_rest", 1);
        Stats.Instance.SetTempVar("interst_show_rest", show_rest + 1);

        var interparam = Stats.Instance.GetParamInt("ad_interstitial_restart", 3);

        if (show_rest % interparam == 0)
            ADs.ShowInterstitial();


        Analytics.SendEvent("RESTART_CHECK_POINT",
            "day", Stats.Instance.DaysFromStart(),
            "level_num", LevelManager_Data.MissionLoadLevelNum,
            "check_point", SkillMissionController.intSavePoint);

        if (LevelManager_Data.LevelManager_SelectedButton != 0)
        {
            Application.LoadLevel(Application.loadedLevel);
        }
        else
        {
            Application.LoadLevel(Application.loadedLevel);
        }
    }

    public void _LoadNextLevel()
    {
        // MissionLoadLevelNum counts from 1 while SceneObject_ counts from 0: after level 3 it
        // becomes 4 and loads SceneObject_[3].
        LevelManager_Data.MissionLoadLevelNum += 1;
        LevelManager_Functions.LoadLevelByLevelName(LevelManager_Functions._LM_LevelsContainer.Groups[LevelManager_Data.MissionLoadGroupsNum].SceneObject_[LevelManager_Data.MissionLoadLevelNum - 1].NameScene);
        // The new level's crate count and target time, as its level button sets them.
        LevelManager_Functions.GetLevelArgument(LevelManager_Data.LevelManager_LevelNameToLoad, string.Empty);
        LevelManager_Functions.GetLevelArgument2(LevelManager_Data.LevelManager_LevelNameToLoad, string.Empty);
    }
    #region BackButton
    /// <summary>
    /// Takes the scene name from the UI event and looks up its number in group 0 before loading it.
    /// </summary>
    public void BackButtonInLevelManager_string(string LevelName)
    {
        LevelManager_Data.MissionLoadLevelNum = LevelManager_Functions.FindLevelNumByLevelName(0,LevelName);
        LevelManager_Functions.LoadLevelByLevelName(LevelName);
    }
    #endregion

    #region Test

    /// <summary>
    /// Erases every PlayerPrefs key and then quits the application.
    /// </summary>
    public void _DeleteSaves ()
    {
        PlayerPrefs.DeleteAll();
        Application.Quit();
    }
	 #endregion
	
}
