using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every level scene, in groups, loaded from Resources under the name "LM_LevelsContainer".
/// Level numbers in saves are 1-based indices into a group's SceneObject_ list.
/// </summary>
[CreateAssetMenu(fileName = "LM_LevelsContainer", menuName = "LM Levels Container")]
public class LM_LevelsContainer : ScriptableObject
{
    [System.Serializable]
    public class SceneObject
    {
        public string NameScene;        // the level's name, looked up by LoadLevelByLevelName
        public string SceneLoadString;  // the scene loaded for it
        public bool UnLocked;           // open from the start
        public string Argument;         // number of crates in the level
        public string Argument_2;       // target time in whole seconds
        public int AdsRestartLevel;
        public Sprite UI_Background_Icon;
    }

    [System.Serializable]
    public class LevelsGroup
    {
        public string GroupName;
        public List<SceneObject> SceneObject_ = new List<SceneObject>();
    }

    public string LoadingScenestring;
    public List<LevelsGroup> Groups = new List<LevelsGroup>();
}
