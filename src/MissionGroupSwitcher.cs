/*
 * Activates the mission for the current level when Aawke_mision is called. It loads the
 * LM_ModeLevelGroups resource, matches each mode group by name to a MissionSwitcher in the scene,
 * and hides all matched groups. It then shows the group at LevelManager_Data.MissionGroupNum and
 * tells it to show mission Argument minus one. When no level name was passed in, the inspector's
 * LM_MisionEnum and MissionLevel supply those values instead.
 */
using UnityEngine;


public class MissionGroupSwitcher : MonoBehaviour {
    public bool UseTestmissionNum;
    public LM_MisionEnum LM_MisionEnum;
    public int MissionLevel = 0;

    private MissionSwitcher[] GroupsRaw;
    private MissionSwitcher[] MissionsGroup;
    private LM_ModeLevelGroups _LM_ModeLevelGroups;

    public void Aawke_mision() {
        // FindObjectsOfType returns only active objects, so the groups must still be active when
        // this runs.
        GroupsRaw = FindObjectsOfType(typeof(MissionSwitcher)) as MissionSwitcher[];
        _LM_ModeLevelGroups = Resources.Load("LM_ModeLevelGroups", typeof(LM_ModeLevelGroups)) as LM_ModeLevelGroups;

        MissionsGroup = new MissionSwitcher[_LM_ModeLevelGroups.ModeObject_.Count];

        for (int i = 0; i < _LM_ModeLevelGroups.ModeObject_.Count; i++) {
            for (int j = 0; j < GroupsRaw.Length; j++) {
                // If several switchers share a name, the last one found wins; a group with no
                // match stays null and is skipped.
                if (_LM_ModeLevelGroups.ModeObject_[i].GroupName == GroupsRaw[j].LM_MisionEnum.ToString()) {
                    MissionsGroup[i] = GroupsRaw[j];
                }
            }
        }

        for (int i = 0; i < MissionsGroup.Length; i++) {
            if (MissionsGroup[i] != null) {
                MissionsGroup[i].gameObject.SetActive(false);
            }
        }

        UseTestmissionNum = false;

        if (LevelManager_Data.LevelManager_LevelNameToLoad == null) {
            UseTestmissionNum = true;
        } else {
            UseTestmissionNum = false;
        }

        if (UseTestmissionNum) {
            if (MissionLevel <= 0) {
                MissionLevel = 1;
            }

            // GetHashCode on an int-backed enum returns its numeric value, which is used as the
            // group index.
            LevelManager_Data.MissionGroupNum = LM_MisionEnum.GetHashCode();
            LevelManager_Data.SelectedGroups = LM_MisionEnum.ToString();

            LevelManager_Data.MissionLoadGroupsNum = LevelManager_Functions.FindGroupNumForMode(0, LM_MisionEnum.ToString());
            LevelManager_Data.MissionLoadLevelNum = MissionLevel;
            LevelManager_Data.Argument = MissionLevel.ToString();
        }

        if (MissionsGroup[LevelManager_Data.MissionGroupNum] != null) {
            MissionsGroup[LevelManager_Data.MissionGroupNum].gameObject.SetActive(true);
            // Argument holds the 1-based level number as text, so "3" selects mission index 2.
            MissionsGroup[LevelManager_Data.MissionGroupNum].CallMissionSwitcher(int.Parse(LevelManager_Data.Argument) - 1);
        }
    }
}
