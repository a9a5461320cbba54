/*
 * Shows a locked-season banner for the group chosen by LevelManager_Data.MissionGroupNum, or hides
 * itself when that group is unlocked. Init runs on every enable. It loads the LM_ModeLevelGroups
 * asset if it is missing, finds the levels container, resolves the group's name and its index in
 * the container, and then writes the season labels. The unlock state comes from the group's
 * UnUnLocked field or, failing that, from a value read out of the group's saved PlayerPrefs
 * string. A group with no save key is first passed to UnlockGroup. Both asset references are
 * static, so every instance shares them.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_SeasonsInfo : MonoBehaviour {
    public static LM_LevelsContainer _LM_LevelsContainer { get; private set; }
    public static LM_ModeLevelGroups _LM_ModeLevelGroups { get; private set; }


    public int GroupNumForLevelsContainer; // Место в списке групп в LM_LevelsContainer
    public int GroupNumForLevelGroups; // Место в списке групп в LM_LevelGroups
    public Text SeasonNameText;
    public Text LockedText;
    public Text LockedText2; // открывается за... игра на English.
    public Image UnUnLockedImage; // текст и картинка указывают на группу и что бы открыть предыдущую... 
    public string _GroupName;
    public bool _UnUnLocked;

    public Text GoalNum_text;
    public Sprite ComleteNoDone;
    public Sprite ComleteDone;
    public Image Comlete_Image;

    public void Awake ()
    {
        // Awake loads the shared asset, and Init reloads it only if it is still null.
        _LM_ModeLevelGroups = Resources.Load ("LM_ModeLevelGroups", typeof(LM_ModeLevelGroups)) as LM_ModeLevelGroups;
    }

    void OnEnable()
    {
        Init(); 
    }

    public void Init()
    {
// Проверка параметров на Null.    
        if (_LM_ModeLevelGroups == null) _LM_ModeLevelGroups = Resources.Load ("LM_ModeLevelGroups", typeof(LM_ModeLevelGroups)) as LM_ModeLevelGroups;
        // The helper receives the current reference, and its result replaces that reference.
        _LM_LevelsContainer = LevelManager_Functions.LevelManager_LevelsContainerFind (_LM_LevelsContainer);

// Определяем группу из LM_ModeLevelGroups
        _GroupName = _LM_ModeLevelGroups.ModeObject_[LevelManager_Data.MissionGroupNum].GroupName;
// Определяем номер группы в LM_LevelsContainer
        GroupNumForLevelsContainer = LevelManager_Functions.FindGroupNumForMode (0, _GroupName); 
//  Номер группы в LM_ModeLevelGroups
        GroupNumForLevelGroups = LevelManager_Data.MissionGroupNum;
// Загрузка разблоков
        _UnUnLocked = _LM_ModeLevelGroups.ModeObject_[GroupNumForLevelGroups].UnUnLocked;
// Перезапись текста
        SeasonNameText.text = "SEASON "+(GroupNumForLevelGroups+1).ToString()+" LOCKED";
        // Season numbers are shown one-based: for group index 2, this reads "SEASON 3 IS LOCKED.
        // COMPLETE SEASON 2 TO UNLOCK."
        LockedText.text =  "SEASON "+(GroupNumForLevelGroups+1).ToString()+" IS LOCKED. COMPLETE SEASON " + GroupNumForLevelGroups.ToString() + " TO UNLOCK.";
        // The ads-view count is read from the mission data of MissionLoadGroupsNum, not
        // MissionGroupNum.
        LockedText2.text = "or open by " + LevelManager_Functions.GetMissionData2_forPlayerPrefs(LevelManager_Data.MissionLoadGroupsNum, 1) + " ads views";
 
// Группа имя        
        string _MissionGroupName = LevelManager_Functions.GetGroupNameForSave (GroupNumForLevelsContainer, string.Empty);

        // An unlocked group gets a save entry if it has none, and then the whole banner
        // deactivates itself.
        if (_UnUnLocked == true) // Если разблок установлен, то ставим сразу открытый уровень в save...
        {
            if (!PlayerPrefs.HasKey (_MissionGroupName)) LevelManager_Functions.UnlockGroup (_GroupName);

            UnUnLockedImage.gameObject.SetActive (false); 
            LockedText.gameObject.SetActive (false);
            gameObject.SetActive (false);
        } 
        else
        {
            if (!PlayerPrefs.HasKey (_MissionGroupName)) LevelManager_Functions.UnlockGroup (_GroupName);
            // Takes the field selected by index 1 from this group's saved string.
            string GroupDone = LevelManager_Functions.Get_NewCharSaveforPlayerPrefs (PlayerPrefs.GetString (LevelManager_Functions.GetGroupNameForSave (GroupNumForLevelsContainer, string.Empty)), 1); // Обновить Comlete LockedImage.
            // Only the exact value "****" keeps the banner shown as locked.
            if (GroupDone == "****") 
            {
                UnUnLockedImage.gameObject.SetActive (true);
                LockedTextLoad ();
            }
            else
            {
                // Any other value marks the group unlocked for this instance only; the asset's
                // UnUnLocked field is not written.
                _UnUnLocked = true;

                gameObject.SetActive (false);
                UnUnLockedImage.gameObject.SetActive (false); 
                LockedText.gameObject.SetActive (false);
            }
        }
    }

    void LockedTextLoad ()
    {
        // For index 0 the text would read "COMPLETE SEASON 0", so it is hidden and blanked
        // instead.
        if (LevelManager_Data.MissionGroupNum > 0) LockedText.gameObject.SetActive (true);
        else { LockedText.gameObject.SetActive (false); LockedText.text = " "; }

        // If the object is inactive, activating it here fires OnEnable, which runs Init again.
        gameObject.SetActive (true);
    }
}
