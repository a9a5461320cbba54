using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The seasons, loaded from Resources under the name "LM_ModeLevelGroups". GroupName names a group
/// in LM_LevelsContainer and a LM_MisionEnum member.
/// </summary>
[CreateAssetMenu(fileName = "LM_ModeLevelGroups", menuName = "LM Mode Level Groups")]
public class LM_ModeLevelGroups : ScriptableObject
{
    [System.Serializable]
    public class ModeObject
    {
        public string GroupName;
        public string ButtonDescription;    // also a localization key
        public Sprite UI_Background_GroupIcon;
        public bool UnUnLocked;             // the season's save is created when it is first shown
        public int UnLockedAds;             // ads that open a locked first level
        public string Argument;
        public int MaxNumLoadScene;         // last versus scene number of this season
        public int VersusBattleWin;         // versus wins the season asks for
        public int UnLockedPercentage;
    }

    public List<ModeObject> ModeObject_ = new List<ModeObject>();
}
