/*
 * Fills a level info panel for the mission chosen in LevelManager_Data: the level number, best and
 * target times, crate icons and a count of goals met out of three. OnEnable redraws only when the
 * loaded level or group differs from the cached pair, or while Data.LevelFinished is set.
 * FixedUpdate calls it every physics step, so a change shows while the panel is open.
 * EnabledLootBoxIcon adds the crate goal first, then the completion and time checks add theirs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_LevelInfoMenu : MonoBehaviour
{
    public Image[] CratesPanel = new Image[4];
    public Text LevelNum_text, BestTimeData_text, GoalNum_text, Finish_In_Data_text;
    public Sprite CratesNoDone, CratesDone, ComleteNoDone, ComleteDone;
    public Image Comlete_Level_Image, Comlete_Time_Image, Comlete_Crates_Image, Comlete_Crates;

    public GameObject[] VersusBattleEnabled;
    public GameObject[] VersusBattleDisabled;

    /// <summary>
    /// levelNum and GroupNum cache the last drawn mission, so unchanged selections are skipped.
    /// </summary>
    int levelNum, GroupNum, GoalNum;

    void Awake()
    {
        // Both start at 0, so the first enable redraws unless the mission is level 0 of group 0.
        levelNum = GroupNum = 0;
    }

    void OnEnable()
    {
        if (LevelManager_Data.MissionLoadLevelNum != levelNum || LevelManager_Data.MissionLoadGroupsNum != GroupNum || Data.LevelFinished)
        {
            // With selected button 0, nothing is drawn and the cache is not updated, so the check
            // repeats every step.
            if (LevelManager_Data.LevelManager_SelectedButton != 0)
            {
                LevelNum_text.text = "Level " + LevelManager_Data.MissionLoadLevelNum;

                // GoalNum is reset before EnabledLootBoxIcon because that method may add the crate
                // goal.
                GoalNum = 0;
                if (LevelManager_Data.Argument != null && LevelManager_Data.Argument != string.Empty)
                {
                    // Argument holds the crate count and must not exceed CratesPanel.Length, which
                    // is 4 by default.
                    EnabledLootBoxIcon(int.Parse(LevelManager_Data.Argument));
                }
                else
                {
                    EnabledLootBoxIcon(0);
                }

                float bestTime = LevelManager_Functions.GetMissionData_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, LevelManager_Data.MissionLoadLevelNum);
                float finishTime;
                if (LevelManager_Data.Argument_2 != null)
                {
                    if (LevelManager_Data.Argument_2 != string.Empty)
                    {
                        // Argument_2 is parsed as a whole number. A null or empty value gives a
                        // target time of 0.
                        finishTime = int.Parse(LevelManager_Data.Argument_2);
                    }
                    else
                    {
                        finishTime = 0;
                    }
                }
                else
                {
                    finishTime = 0;
                }

                BestTimeData_text.text = Data.floatTimeToString(bestTime, string.Empty);
                Finish_In_Data_text.text = Data.floatTimeToString(finishTime, string.Empty);

                // Any stored best time above zero means the level was completed. This also sets
                // the crate badge sprite.
                if (bestTime > 0f)
                {
                    Comlete_Crates.sprite = CratesDone;
                    Comlete_Level_Image.sprite = ComleteDone;
                    GoalNum++;
                }
                else
                {
                    Comlete_Crates.sprite = CratesNoDone;
                    Comlete_Level_Image.sprite = ComleteNoDone;
                }

                // For example, a best of 42 against a target of 50 meets the time goal. A best of
                // 0 never does.
                if (bestTime <= finishTime && bestTime != 0f)
                {
                    GoalNum++;
                    Comlete_Time_Image.sprite = ComleteDone;
                }
                else
                {
                    Comlete_Time_Image.sprite = ComleteNoDone;
                }

                GoalNum_text.text = GoalNum + "/3";


                // The mission is cached only after a full redraw.
                levelNum = LevelManager_Data.MissionLoadLevelNum;
                GroupNum = LevelManager_Data.MissionLoadGroupsNum;
            }
        }
    }

    /// <summary>
    /// Hides the VersusBattleEnabled objects and shows the VersusBattleDisabled ones.
    /// </summary>
    public void VersusBattleComplite()
    {
        Debug.Log("VersusBattleComplite = ");
        for (int i = 0; i < VersusBattleEnabled.Length; i++)
        {
            VersusBattleEnabled[i].SetActive(false);
        }
        for (int i = 0; i < VersusBattleDisabled.Length; i++)
        {
            VersusBattleDisabled[i].SetActive(true);
        }
    }




    void FixedUpdate()
    {
        OnEnable();
    }

    void EnabledLootBoxIcon(int countLootBox)
    {
        int Is_LootBox_Opened = 0;

        for (int i = 0; i < CratesPanel.Length; i++)
        {
            CratesPanel[i].enabled = false;
        }
        for (int i = 0; i < CratesPanel.Length; i++)
        {
            CratesPanel[i].sprite = CratesNoDone;
        }

        // Crate records are read with 1-based numbers (i + 1) for the 0-based panel slot.
        for (int i = 0; i < countLootBox; i++)
        {
            CratesPanel[i].enabled = true;

            string LootBoxData = LevelManager_Functions.Get_LootBoxData_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, LevelManager_Data.MissionLoadLevelNum, i + 1);
            // A crate counts as opened only when its stored value is neither "*" nor empty and
            // parses above zero.
            if (LootBoxData != "*" && LootBoxData != string.Empty && int.Parse(LootBoxData) > 0)
            {
                CratesPanel[i].sprite = CratesDone;
                Is_LootBox_Opened++;
            }

        }
        for (int i = countLootBox; i < CratesPanel.Length; i++)
        {
            CratesPanel[i].enabled = false;
        }
        // With zero crates, 0 equals 0 and the goal is counted. So a never-completed level with no
        // crates shows "1/3".
        if (Is_LootBox_Opened == countLootBox)
        {
            GoalNum++;
            Comlete_Crates_Image.sprite = ComleteDone;
        }
        else
        {
            Comlete_Crates_Image.sprite = ComleteNoDone;
        }

    }


}
