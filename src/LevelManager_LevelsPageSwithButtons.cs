/*
 * Pages through mode groups on swipe or through NextPage and PrevPage. Each change keeps
 * LevelManager_Data's page, selected group and save name in step. The chosen group is stored in
 * PlayerPrefs under "SelectedGroups", and that group's saved fuel is loaded into FuelSystem.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager_LevelsPageSwithButtons : MonoBehaviour {

	public SwipeControl swipeControl;
    private LM_ModeLevelGroups _LM_ModeLevelGroups;
    /// <summary>
    /// Restores the saved group, defaulting to ModeObject_[0]. The page is the matching mode index
    /// plus one, so pages start at 1.
    /// </summary>
    void Start()
	{
        _LM_ModeLevelGroups = Resources.Load("LM_ModeLevelGroups", typeof(LM_ModeLevelGroups)) as LM_ModeLevelGroups;

        LevelManager_Data.SelectedGroups = PlayerPrefs.GetString("SelectedGroups", 
            _LM_ModeLevelGroups.ModeObject_[0].GroupName);

        // The save name comes from the container's group index for this name in mode 0.
        LevelManager_Data.GroupNameForSave = LevelManager_Functions.GetGroupNameForSave(LevelManager_Functions.FindGroupNumForMode(0, LevelManager_Data.SelectedGroups));

        // If no mode matches the saved name, the page and MissionGroupNum keep their previous
        // values.
        for (int i = 0; i < _LM_ModeLevelGroups.ModeObject_.Count; i++)
        {
            if (LevelManager_Data.SelectedGroups == _LM_ModeLevelGroups.ModeObject_[i].GroupName)
            {
                LevelManager_Data.MissionGroupNum = i;
                LevelManager_Data.LevelManager_Page = i + 1;
            }
        }
    }

    void Update()
    {
        // Both flags are checked in the same frame, so a frame with both set moves forward and
        // then back, each move followed by its clamp.
        if (swipeControl.SwipeLeft)
        {
            NextPage();
        }

        if (swipeControl.SwipeRight)
        {
            PrevPage();
        }
    }

    public void NextPage()
    {
        // Each page change also clears the selected level, so SetOffset shows the row from its
        // start.
        LevelManager_Data.LevelManager_Page++;

        LevelManager_Data.LevelManager_SpeedPageSpeed = -10;

        LevelManager_Data.LevelManager_OverMoveBool = true;
        LevelManager_Data.LevelManager_SelectedButton = 0;

        // The last page is MaxPages - 1. LevelManager_ModeLevelGroupsButtons sets MaxPages to the
        // mode count plus 1, so with 4 modes the page stops at 4, which is ModeObject_[3].
        if (LevelManager_Data.LevelManager_Page > LevelManager_Data.LevelManager_MaxPages - 1)
        {
            LevelManager_Data.LevelManager_Page = LevelManager_Data.LevelManager_MaxPages - 1;
        }

        // The group follows the page: page n shows mode n-1.
        LevelManager_Data.SelectedGroups = _LM_ModeLevelGroups.ModeObject_[LevelManager_Data.LevelManager_Page - 1].GroupName;
        LevelManager_Data.GroupNameForSave = LevelManager_Functions.GetGroupNameForSave(LevelManager_Functions.FindGroupNumForMode(0, LevelManager_Data.SelectedGroups));

        PlayerPrefs.SetString("SelectedGroups", LevelManager_Data.SelectedGroups);

        // PlayerPrefs.GetFloat returns 0 when the key for this group's fuel does not exist yet.
        FuelSystem.FuelInTank = PlayerPrefs.GetFloat(FuelSystem.FuelText + LevelManager_Data.SelectedGroups.ToString());

    }

    public void PrevPage()
    {
        LevelManager_Data.LevelManager_Page--;

        LevelManager_Data.LevelManager_SpeedPageSpeed = -10;

        LevelManager_Data.LevelManager_OverMoveBool = true;
        LevelManager_Data.LevelManager_SelectedButton = 0;

        // The floor of 1 keeps the index page - 1 from going negative.
        if (LevelManager_Data.LevelManager_Page < 1)
        {
            LevelManager_Data.LevelManager_Page = 1;
        }

        LevelManager_Data.SelectedGroups = _LM_ModeLevelGroups.ModeObject_[LevelManager_Data.LevelManager_Page - 1].GroupName;
        LevelManager_Data.GroupNameForSave = LevelManager_Functions.GetGroupNameForSave(LevelManager_Functions.FindGroupNumForMode(0, LevelManager_Data.SelectedGroups));

        PlayerPrefs.SetString("SelectedGroups", LevelManager_Data.SelectedGroups);

        FuelSystem.FuelInTank = PlayerPrefs.GetFloat(FuelSystem.FuelText + LevelManager_Data.SelectedGroups.ToString());
    }
}
