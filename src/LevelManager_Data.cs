using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every field is static, so values outlive scene loads and are shared by all instances; the
/// component itself holds no state.
/// </summary>
public class LevelManager_Data : MonoBehaviour
{
    public static int LevelManager_Page;
    public static int LevelManager_MaxPages;

    public static int LevelManager_SpeedPageSpeed; /// {1 = full speed , 0 = no speed}

    public static bool LevelManager_OverMoveBool;

    public static int LevelManager_SelectedButton;
    public static int LevelManager_SelectedLevelManager;

    /// <summary>
    /// Set by LevelManager_LoadLevelOnStart just before it switches to the loading scene.
    /// </summary>
    public static string LevelManager_SceneNameToLoad;
    public static string LevelManager_LevelNameToLoad;

    public static string Argument;
    public static string Argument_2;

    public static int AdsRestartLevel = 0;

    public static string GroupArgument;
    public static string SelectedGroups; /// Join Argument and GroupArgument (selected="AA" groups="BB" == "AABB")


    public static string GroupNameForSave; /// Set and Join Argument,GroupArgument,GroupLevelName It for Stars Saving


    public static int MissionGroupNum;
    public static int MissionLoadLevelNum;
    public static int MissionLoadGroupsNum;

    public static GameObject LevelButton;

    public static bool LevelIsLocked; /// {True or False}


    public static int MissionLastSelectedLevelNum; /// {Int}

}
