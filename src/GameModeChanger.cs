/*
 * Stores the chosen game mode, 1 to 5, under the PlayerPrefs key "GameMode". Each method writes
 * one fixed value, for use as button callbacks.
 */
using UnityEngine;

public class GameModeChanger : MonoBehaviour {



   public void SelectGameMode1()
    {
        PlayerPrefs.SetInt("GameMode", 1);
    }
    public void SelectGameMode2()
    {
        PlayerPrefs.SetInt("GameMode", 2);
    }
    public void SelectGameMode3()
    {
        PlayerPrefs.SetInt("GameMode", 3);
    }
    public void SelectGameMode4()
    {
        PlayerPrefs.SetInt("GameMode", 4);
    }
    public void SelectGameMode5()
    {
        PlayerPrefs.SetInt("GameMode", 5);
    }
}
