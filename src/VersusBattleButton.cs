/*
 * Controls one versus-battle button: it locks or unlocks the button, shows its selection frame,
 * and when chosen picks a scene to load. Selection is shared through static fields on
 * LevelManager_Data and UI_MissionSelectMenu, so choosing one button deselects whichever button
 * was recorded before it. The scene range for the current mission group comes from the
 * LM_ModeLevelGroups asset loaded in Awake, which has to run before LoadVersusBattle. FixedUpdate
 * polls the shared selected index, so setting that index elsewhere triggers LoadVersusBattle on
 * the matching button.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersusBattleButton : MonoBehaviour
{
    public bool Selected;

    public Text LevelNumTex;

    [Header("Images")]
    public Image SelectionFrame;
    public Image Lock;

    Button ThisButton;
    public bool UnLocked;
    public int NumButton;
    public int NumGroupButton;

    LM_ModeLevelGroups LM_ModeLevelGroups;
    private void Awake()
    {
        // The as cast leaves the field null if the resource is missing or is of another type.
        LM_ModeLevelGroups = Resources.Load("LM_ModeLevelGroups") as LM_ModeLevelGroups;
    }
    /// <summary>
    /// Hides the frame and sets interactivity and the lock icon from UnLocked; FixedUpdate shows
    /// the frame again on the next step while Selected stays true.
    /// </summary>
    public void AwakeInit()
    {
        ThisButton = GetComponent<Button>();

        SelectionFrame.gameObject.SetActive(false);

        if (UnLocked)
        {
            ThisButton.interactable = true;
            Lock.gameObject.SetActive(false);
        }
        else
        {
            ThisButton.interactable = false;
            Lock.gameObject.SetActive(true);
        }
    }
    public void OnEnable()
    {
     
    }

    public void LoadVersusBattle()
    {
        Selected = true;

        SelectionFrame.gameObject.SetActive(true);
        SelectionFrame.gameObject.GetComponent<Animator>().SetTrigger("Play");

        // Must run before LevelButton is overwritten below, since afterwards the previously
        // selected button can no longer be found.
        OnDeselectLevelButton();

        LevelManager_Data.LevelButton = this.gameObject;
        // Resetting to 0 stops FixedUpdate from calling this method again on the next step.
        LevelManager_Data.LevelManager_SelectedButton = 0;
        UI_MissionSelectMenu.VersusBattleButtonSelect = NumButton;
  
       // Stored progress for group 3 at index MissionGroupNum+1, compared below with this group's
       // VersusBattleWin threshold.
       int MissionCount = (int)LevelManager_Functions.GetMissionData_forPlayerPrefs(3, LevelManager_Data.MissionGroupNum + 1);

        int nunLoadScene;

        // Scenes for this group start right after the previous group's last one: a previous
        // MaxNumLoadScene of 10 gives 11, and group 0 starts at 1.
        if (LevelManager_Data.MissionGroupNum - 1>=0)
            nunLoadScene = LM_ModeLevelGroups.ModeObject_[LevelManager_Data.MissionGroupNum-1].MaxNumLoadScene + 1;
        else
            nunLoadScene = 1;

       int MaxNumLoadScene = LM_ModeLevelGroups.ModeObject_[LevelManager_Data.MissionGroupNum].MaxNumLoadScene;

        LevelManager_Data.MissionLoadLevelNum = nunLoadScene;
        LevelManager_Data.MissionLoadGroupsNum = 3;

        Debug.Log("LevelManager_Data.MissionLoadLevelNum = nunLoadScene = "+nunLoadScene);

        // Below the threshold, only levels whose stored data is 0 are candidates; otherwise any
        // level in the range may be picked.
        if ( MissionCount < LM_ModeLevelGroups.ModeObject_[LevelManager_Data.MissionGroupNum].VersusBattleWin)
        {
            int MissionData2 = LevelManager_Functions.GetMissionData2_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, LevelManager_Data.MissionLoadLevelNum);

            // Sized for the whole range; only the first FreeCount slots are filled, and
            // Random.Range(0, FreeCount) never reaches FreeCount.
            int[] FreeMissions = new int[MaxNumLoadScene-nunLoadScene+1]; int FreeCount =0;

            for (int tt = nunLoadScene; tt <= MaxNumLoadScene; tt++)
            {
                LevelManager_Data.MissionLoadLevelNum = tt;
                MissionData2 = LevelManager_Functions.GetMissionData2_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, LevelManager_Data.MissionLoadLevelNum);

                if (MissionData2 == 0)
                {
                    FreeMissions[FreeCount] = tt;
                    FreeCount++;
                }
            }

            LevelManager_Data.MissionLoadLevelNum = FreeMissions[Random.Range(0, FreeCount)];

            // SceneObject_ is indexed from zero while level numbers start at 1, hence the minus
            // one.
            LevelManager_Data.LevelManager_LevelNameToLoad = LevelManager_Functions._LM_LevelsContainer.Groups[LevelManager_Data.MissionLoadGroupsNum].SceneObject_[LevelManager_Data.MissionLoadLevelNum - 1].NameScene;
        }
        else
        {       
            // Unity's integer Random.Range excludes its maximum, so the +1 makes MaxNumLoadScene
            // reachable; a range of 11 to 15 picks one of five levels.
            LevelManager_Data.MissionLoadLevelNum = Random.Range(nunLoadScene, MaxNumLoadScene+1);

            LevelManager_Data.LevelManager_LevelNameToLoad = LevelManager_Functions._LM_LevelsContainer.Groups[LevelManager_Data.MissionLoadGroupsNum].SceneObject_[LevelManager_Data.MissionLoadLevelNum - 1].NameScene;
        }

        Debug.Log("LevelManager_Data.MissionLoadLevelNum = "+ LevelManager_Data.MissionLoadLevelNum);
        Debug.Log("LevelManager_Data.LevelManager_LevelNameToLoad = " + LevelManager_Data.LevelManager_LevelNameToLoad);
    }
    public void UnlokedVersusBattle()
    {
        UnLocked = true;
        AwakeInit();
    }
    private void FixedUpdate()
    {
        // The nonzero check makes 0 mean that no selection is pending.
        if (LevelManager_Data.LevelManager_SelectedButton == NumButton && LevelManager_Data.LevelManager_SelectedButton != 0)
        {
            SelectionFrame.gameObject.SetActive(true);

            LoadVersusBattle();
        }
        else if (Selected)
        {
            SelectionFrame.gameObject.SetActive(true);
        }
        else
        {
            SelectionFrame.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clears Selected on the previously recorded button, whether it is a group button or a versus
    /// button, and re-runs its AwakeInit to hide its frame; the current button is left alone.
    /// </summary>
    public void OnDeselectLevelButton()
    {
        if (LevelManager_Data.LevelButton != null && LevelManager_Data.LevelButton != this.gameObject)
        {
            if (LevelManager_Data.LevelButton.GetComponent<LevelManager_LevelsGroupsButtons>() != null)
            {
                LevelManager_Data.LevelButton.GetComponent<LevelManager_LevelsGroupsButtons>().Selected = false;
                LevelManager_Data.LevelButton.GetComponent<LevelManager_LevelsGroupsButtons>().AwakeInit();
            }

            if (LevelManager_Data.LevelButton.GetComponent<VersusBattleButton>() != null)
            {
                LevelManager_Data.LevelButton.GetComponent<VersusBattleButton>().Selected = false;
                LevelManager_Data.LevelButton.GetComponent<VersusBattleButton>().AwakeInit();
            }
        }
    }
}
