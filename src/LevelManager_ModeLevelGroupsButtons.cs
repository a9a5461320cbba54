/*
 * One group button on the mode-select screen. Awake loads the LM_ModeLevelGroups asset into a
 * static property shared by every instance. Init runs on Start and on each enable: it reads this
 * button's mode entry by GroupSwitch and the container group found by _GroupName, fills the icon,
 * text and counters, and sets the lock state from UnUnLocked and the group's save string.
 * ModeSelectedGroups, skipped while SwipeControl.Touch_Tap is true, makes this group the selected
 * one in LevelManager_Data and PlayerPrefs. It then switches the menu flags from group select to
 * mission select.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager_ModeLevelGroupsButtons : MonoBehaviour {

    private Button ThisButton;
    public LM_MisionEnum GroupSwitch;

    public int GroupNumForLevelsContainer;

    public int GroupNumForLevelGroups;

    public static int MaxGroupNum;

    public Text ButtonText;
    public Text ButtonLevelsText;
    public Text ButtonStarsText;
    public Text LockedText;
    public GameObject Locked_On;
    public Image ButtonImage;
    public Image UnUnLockedImage;

    public static LM_LevelsContainer _LM_LevelsContainer { get; private set; }
    public static LM_ModeLevelGroups _LM_ModeLevelGroups { get; private set; }

    private float FuelTank;
    private int LevelsUnlocked;// количество открытых уровней
    private int StarsUnlocked;// количество получены звезд
    private int LevelsCount;

    public string _GroupName;
    public bool _UnUnLocked;

    public void Awake()
    {
        _LM_ModeLevelGroups = Resources.Load("LM_ModeLevelGroups", typeof(LM_ModeLevelGroups)) as LM_ModeLevelGroups;
    }

    public void Start ()
    {
        Init();
	}

    void OnEnable()
    {
        Init();
    }

    public void Init()
    {
        // Pages start at 1, so the count plus 1 lets the paging clamp at MaxPages - 1 reach the
        // last mode.
        LevelManager_Data.LevelManager_MaxPages = (_LM_ModeLevelGroups.ModeObject_.Count + 1);
        ThisButton = GetComponent<Button> ();

        // The counters restart at 0 on each Init. With 10 levels the texts read 0/10 and 0/30,
        // since stars are shown out of LevelsCount*3.
        LevelsUnlocked = StarsUnlocked = 0;

        _LM_LevelsContainer = LevelManager_Functions.LevelManager_LevelsContainerFind(_LM_LevelsContainer);
        GroupNumForLevelsContainer = LevelManager_Functions.FindGroupNumForMode(0, _GroupName);
        // For an int-backed enum GetHashCode yields its numeric value, which is used as the index
        // into ModeObject_.
        GroupNumForLevelGroups = GroupSwitch.GetHashCode();
        _UnUnLocked = _LM_ModeLevelGroups.ModeObject_[GroupNumForLevelGroups].UnUnLocked;

        ButtonImage.sprite = _LM_ModeLevelGroups.ModeObject_[GroupNumForLevelGroups].UI_Background_GroupIcon;
        ButtonText.text = _LM_ModeLevelGroups.ModeObject_[GroupNumForLevelGroups].ButtonDescription;

        LevelsCount = _LM_LevelsContainer.Groups[GroupNumForLevelsContainer].SceneObject_.Count;
        ButtonLevelsText.text = LevelsUnlocked + "/" + LevelsCount;
        ButtonStarsText.text = StarsUnlocked + "/" + (LevelsCount * 3);

        string GroupNameForCheck = LevelManager_Functions.GetGroupNameForSave(GroupNumForLevelsContainer);

        if (_UnUnLocked)
        {

            // An always-open group with no save key yet has its save created through UnlockGroup.
            if (!PlayerPrefs.HasKey(GroupNameForCheck))
            {
                LevelManager_Functions.UnlockGroup(_GroupName);
            }

            if (ThisButton != null)
            {
                ThisButton.interactable = true;
            }

            UnUnLockedImage.gameObject.SetActive(false);
            Locked_On.SetActive(true);
            LockedText.gameObject.SetActive(false);
        }
        else
        {
            // A locked group is one with no save key yet, or whose first level is still "****".
            if (!PlayerPrefs.HasKey(GroupNameForCheck) || LevelManager_Functions.Get_NewCharSaveforPlayerPrefs(PlayerPrefs.GetString(GroupNameForCheck), 1) == "****")
            {
                if (ThisButton != null)
                {
                    ThisButton.interactable = false;
                }
                UnUnLockedImage.gameObject.SetActive(true);
                LockedTextLoad();
                Locked_On.SetActive(false);
                // A locked group hides its level count.
                ButtonLevelsText.text = " ";
            }
            else 
            {
                if (ThisButton != null)
                {
                    ThisButton.interactable = true;
                }
                Locked_On.SetActive(true);
                UnUnLockedImage.gameObject.SetActive(false);
                LockedText.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The group's save name is set only after Init has run again for this button.
    /// </summary>
    public void ModeSelectedGroups()
    {
        if (SwipeControl.Touch_Tap == false)
        {
            LevelManager_Data.SelectedGroups = _GroupName;
            LevelManager_Data.MissionGroupNum = GroupNumForLevelGroups;
            LevelManager_Data.MissionLoadGroupsNum = GroupNumForLevelsContainer;
            Init();
            LevelManager_Data.GroupNameForSave = LevelManager_Functions.GetGroupNameForSave(LevelManager_Functions.FindGroupNumForMode(0, LevelManager_Data.SelectedGroups));

            PlayerPrefs.SetString("SelectedGroups", LevelManager_Data.SelectedGroups);
            LevelManager_Data.GroupArgument = _LM_ModeLevelGroups.ModeObject_[GroupNumForLevelGroups].Argument;

            UI_MainMenuCanvasController.GroupSelectisOpened = false;
            UI_MainMenuCanvasController.MissionSelectisOpened = true;

            // Opening a group always starts at page 1.
            LevelManager_Data.LevelManager_Page = 1;
        }
    }

    private void LockedTextLoad()
    {
        // The condition reads the currently selected MissionGroupNum, not this button's own group
        // number.
        if (LevelManager_Data.MissionGroupNum > 0)//Условия для вывода инфы о разблокировки сюжета
        {
            LockedText.gameObject.SetActive(true);
        }
        else
        {
            LockedText.gameObject.SetActive(false);
            LockedText.text = " ";
        }
    }

}
