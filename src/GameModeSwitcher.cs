/*
 * Activates the game mode object matching the saved mode when this object wakes.
 */
using UnityEngine;

public class GameModeSwitcher : MonoBehaviour
{
    int GameMode;

    public GameObject[] GameModes;

    void Awake()
    {
        // Saved mode is one-based, so 1 activates element 0.
        GameModes[PlayerPrefs.GetInt("GameMode") - 1].SetActive(true);
    }
}
