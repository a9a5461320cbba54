/*
 * Drives the in-level canvas by polling shared flags on the Data class each physics step, rather
 * than being called by the game logic. It shows the finish screen or the failed screen depending
 * on whether the player or the AI finished first. It also opens the checkpoint-restart offer
 * together with the pause menu. AddRestarCountForCheckPoint is the accept action for that offer:
 * it plays a rewarded video and then reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CanvasControl : MonoBehaviour {

	public GameObject[] GameOverDisable;
    public GameObject FinishScren;
	public PauseMenu _PauseMenu;
    public float FailedTimer;
    public GameObject Failed_Screen;
    public GameObject AddRestarCountMenu;
    private float timer;

    void Start () {
        FinishScren.SetActive(false);
        timer = FailedTimer;

        
        // Start also shows the ad banner when the level loads.
        ADs.ShowBanner(true);
       
    }
	
	void FixedUpdate () {
	
        // The player wins only when the AI has not also finished, so a tie shows neither screen.
        if (Data.LevelFinished && !Data.AI_LevelFinished)
        {
            FinishScren.SetActive(true);
        }

        // The activeSelf check opens the menu and calls MenuOn only once while the flag stays set,
        // not every step.
        if (Data.ShowAddRestarCountForCheckPoint && !AddRestarCountMenu.activeSelf)
        {
            AddRestarCountMenu.SetActive(true);
            _PauseMenu.MenuOn();
        }


        if (Data.AI_LevelFinished && !Data.LevelFinished)
        {
            Failed_Screen.SetActive(true);
            // Every object in GameOverDisable is switched off on each step while the failed state
            // holds.
            for (int i = 0; i < GameOverDisable.Length; i++)
            {
                GameOverDisable[i].SetActive(false);
            }
        }
    }
    

    public void AddRestarCountForCheckPoint()
    {
        // The flag is cleared first so FixedUpdate does not reopen the menu while the video plays.
        Data.ShowAddRestarCountForCheckPoint = false;
        AddRestarCountMenu.SetActive(false);
        _PauseMenu.MenuOff();
        
                // The restart level and analytics are sent only in the reward callback, and then
                // the current scene is reloaded.
                ADs.ShowRewardedVideo((int X) =>
                {
                    LevelManager_Data.AdsRestartLevel = Data.SaveAdsRestartLevel;
                    Analytics.SendEvent("RESTART_CHECK_POINT", "day", Stats.Instance.DaysFromStart(),
                  "level_name", LevelManager_Data.LevelManager_LevelNameToLoad,
                  "level_num", LevelManager_Data.MissionLoadLevelNum,
                  "check_point", SkillMissionController.intSavePoint);
                    Analytics.SendEvent("REWARDED_OK");
                    Application.LoadLevel(Application.loadedLevel);
                });
        
    }
}
