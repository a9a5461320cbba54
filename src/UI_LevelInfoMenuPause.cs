/*
 * Fills the pause menu's level summary each time the panel is enabled, and uses the static
 * selection in LevelManager_Data to choose between a mission layout and a versus layout. Both
 * layouts round the player's progress bar fill from SkillMissionController to a whole percentage.
 * In a mission, it also shows the elapsed and target times and marks the crates found in the
 * level. It counts up to three goals in GoalNum, which EnabledLootBoxIcon also adds to. In a
 * versus race, it ranks the player against the AI by their fill amounts and swaps which objects
 * are visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LevelInfoMenuPause : MonoBehaviour
{
#pragma warning disable 0649, 0108, 0169, 0219, 1591

    public Text Passed_text, LevelNum_text, TimeData_text, GoalNum_text, Finish_In_Data_text, VersusBattle_text;
    public Text VB_Num1_Text, VB_Num2_Text;
    public Image[] CratesPanel = new Image[4];
    public Sprite CratesNoDone, CratesDone;
    public Image Comlete_Crates;
    public GameObject[] VersusBattleEnabled, VersusBattleDisabled;
    /// <summary>
    /// Goals reached in this opening. OnEnable resets it first, and then EnabledLootBoxIcon and the
    /// two checks below can each add one, so the text tops out at "3/3".
    /// </summary>
    int GoalNum;
    private SkillMissionController SkillMissionController;

    void Awake()
    {
        // Looked up once here, but OnEnable reads its StatusBar_fill on every opening, so a
        // SkillMissionController must exist in the scene when this component wakes.
        SkillMissionController = FindObjectOfType<SkillMissionController>();
    }

    void OnEnable()
    {
        // Any selected button other than 0 takes the mission layout, and 0 takes the versus layout
        // in the else branch.
        if (LevelManager_Data.LevelManager_SelectedButton != 0)
        {
            for (int i = 0; i < VersusBattleEnabled.Length; i++)
            {
                VersusBattleEnabled[i].SetActive(true);
            }
            for (int i = 0; i < VersusBattleDisabled.Length; i++)
            {
                VersusBattleDisabled[i].SetActive(false);
            }

            // The fill is multiplied by 100 and rounded, so 0.456 gives 46 and shows "PASSED 46%",
            // while 0.07 gives 7 and is padded to "PASSED 07%".
            int passedlvl = (int)Mathf.Round(SkillMissionController.StatusBar_fill * 100f);
            if (passedlvl < 10)
            {
                Passed_text.text = "PASSED 0" + passedlvl + "%";
            }
            else
            {
                Passed_text.text = "PASSED " + passedlvl + "%";
            }

            LevelNum_text.text = "Level " + LevelManager_Data.MissionLoadLevelNum;


            GoalNum = 0;

            // Argument is parsed as the crate count for EnabledLootBoxIcon. An empty string skips
            // both the crate icons and the crate goal.
            if (LevelManager_Data.Argument != string.Empty)
            {
                EnabledLootBoxIcon(int.Parse(LevelManager_Data.Argument));
            }

            float MissionData_forPlayerPrefs = LevelManager_Functions.GetMissionData_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, LevelManager_Data.MissionLoadLevelNum);
            float finishTime;
            // Argument_2 is parsed as the target time. When it is empty the target is 0, and then
            // a positive stored time can never meet the time goal below.
            if (LevelManager_Data.Argument_2 != string.Empty)
            {
                finishTime = int.Parse(LevelManager_Data.Argument_2);
            }
            else
            {
                finishTime = 0;
            }

            TimeData_text.text = Data.floatTimeToString(GameManager.UsedTime, string.Empty);
            Finish_In_Data_text.text = Data.floatTimeToString(finishTime, string.Empty);

            // A positive stored value for this group and level counts as a completed mission,
            // earns a goal and shows the done crate sprite.
            if (MissionData_forPlayerPrefs > 0)
            {
                Comlete_Crates.sprite = CratesDone;
                GoalNum++;
            }
            else
            {
                Comlete_Crates.sprite = CratesNoDone;
            }

            // For the time goal, the stored value must be nonzero and no greater than the target.
            // For example, a stored 42 against a target of 45 earns it, but 50 does not.
            if ((MissionData_forPlayerPrefs <= finishTime) && (MissionData_forPlayerPrefs != 0))
            {
                GoalNum++;
            }

            GoalNum_text.text = GoalNum + "/3";
        }
        else //Versus Battle
        {
            // The comparison uses <=, so on a tie the opponent is ranked first. Passed_text then
            // shows the leader's percentage: with the player at 60 and the AI at 75, it shows 75
            // with the opponent on top.
            int passedlvl = (int)Mathf.Round(SkillMissionController.StatusBar_fill * 100f);

            VB_Num1_Text.text = "1.  YOU";
            VB_Num2_Text.text = "2.  OPPONENT";

            if (passedlvl <= (int)Mathf.Round(AiCarController.AI_StatusBar_fillAmount * 100f))
            {
                passedlvl = (int)Mathf.Round(AiCarController.AI_StatusBar_fillAmount * 100f);
                VB_Num1_Text.text = "1.  OPPONENT";
                VB_Num2_Text.text = "2.  YOU";
            }

            if (passedlvl < 10)
            {
                Passed_text.text = "PASSED 0" + passedlvl + "%";
            }
            else
            {
                Passed_text.text = "PASSED " + passedlvl + "%";
            }

            VersusBattle_text.gameObject.SetActive(true);

            for (int i = 0; i < VersusBattleEnabled.Length; i++)
            {
                VersusBattleEnabled[i].SetActive(false);
            }
            for (int i = 0; i < VersusBattleDisabled.Length; i++)
            {
                VersusBattleDisabled[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Shows one crate icon for each crate in the level, and uses the done sprite for each slot
    /// whose Data.FindLootBoxInLevel entry is positive. A goal is added only when every shown crate
    /// was found, so a count of 0 also adds one, because 0 equals 0.
    /// </summary>
    void EnabledLootBoxIcon(int countLootBox)
    {
        int GoalNumLootBox = 0;

        for (int i = 0; i < CratesPanel.Length; i++)
        {
            CratesPanel[i].enabled = false;
        }

        for (int i = 0; i < CratesPanel.Length; i++)
        {
            CratesPanel[i].sprite = CratesNoDone;
        }

        for (int i = 0; i < countLootBox; i++)
        {
            CratesPanel[i].enabled = true;
            if (Data.FindLootBoxInLevel[i] > 0)
            {
                CratesPanel[i].sprite = CratesDone;
                GoalNumLootBox++;
            }
        }

        for (int i = countLootBox; i < CratesPanel.Length; i++)
        {
            CratesPanel[i].enabled = false;
        }

        if (GoalNumLootBox == countLootBox)
        {
            GoalNum++;
        }
    }
}
