/*
 * Fills a versus-battle panel with the player's saved win count against the group's
 * VersusBattleWin target. OnEnable reloads only when the loaded level or group index changes or
 * Data.LevelFinished is set. FixedUpdate calls it on every physics step to poll for those changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_VersusBattleInfo : MonoBehaviour {
    public Text LevelNum_text;
    public Text BestTimeData_text;
    public Text GoalNum_text;
    public Text Comlete_Text;
    public Sprite ComleteNoDone;
    public Sprite ComleteDone;
    public Image Comlete_VersusBattle_Image;
    private int levelNum;
    private int GroupNum;
    private int GoalNum;
    LM_ModeLevelGroups LM_ModeLevelGroups;

    void Awake ()
    {
        levelNum = 0;
        GroupNum = 0;
        
        LM_ModeLevelGroups = Resources.Load ("LM_ModeLevelGroups") as LM_ModeLevelGroups;
    }


    void OnEnable ()
    {
        // levelNum and GroupNum cache the last loaded indices. Because both start at 0, level 0 of
        // group 0 skips the first load unless Data.LevelFinished is true.
        if (LevelManager_Data.MissionLoadLevelNum != levelNum || LevelManager_Data.MissionLoadGroupsNum != GroupNum || Data.LevelFinished) // Data.LevelFinished - теперь загрузка новых данных уровней после уровня.
        {

// Загрузка цели/результата_________________________________________________
            GoalNum = (int)LevelManager_Functions.GetMissionData_forPlayerPrefs(3, LevelManager_Data.MissionGroupNum+1);
            // Clamps progress to the target so the text never exceeds it: with 7 saved wins and a
            // target of 5, the panel shows 5/5.
            if (GoalNum > LM_ModeLevelGroups.ModeObject_[LevelManager_Data.MissionGroupNum].VersusBattleWin) GoalNum = LM_ModeLevelGroups.ModeObject_[LevelManager_Data.MissionGroupNum].VersusBattleWin;
            GoalNum_text.text = GoalNum.ToString() + "/"+ LM_ModeLevelGroups.ModeObject_[LevelManager_Data.MissionGroupNum].VersusBattleWin.ToString();

// Загрузка описания цели_________________________________________________
            Comlete_Text.text = "WIN " + LM_ModeLevelGroups.ModeObject_[LevelManager_Data.MissionGroupNum].VersusBattleWin.ToString() + " RACE "+ GoalNum.ToString() + "/" + LM_ModeLevelGroups.ModeObject_[LevelManager_Data.MissionGroupNum].VersusBattleWin.ToString();

            // Cached only after the texts are written, so later calls skip the work until an index
            // changes; note that the group key here is MissionLoadGroupsNum, while the lookups
            // above use MissionGroupNum.
            levelNum = LevelManager_Data.MissionLoadLevelNum ;
            GroupNum = LevelManager_Data.MissionLoadGroupsNum;

        }
    }

    void FixedUpdate()
    {
        OnEnable (); // Постоянная проверка данных панели.
    }
}
