using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits in the loading scene. After one frame, so the loading screen is drawn, it loads the scene
/// that LoadLevelByLevelName or LevelManager_LoadLevelOnStart stored in
/// LevelManager_Data.LevelManager_SceneNameToLoad.
/// </summary>
public class LevelManager_LoadSceneFromLoadingScreen : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(LoadStoredScene());
    }

    IEnumerator LoadStoredScene()
    {
        yield return null;
        SceneManager.LoadScene(LevelManager_Data.LevelManager_SceneNameToLoad);
    }
}
