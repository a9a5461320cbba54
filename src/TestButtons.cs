/*
 * Button handlers that add 1000 XP or 100 Gold in PlayerPrefs, where a missing key reads as 0.
 */
using UnityEngine;

public class TestButtons : MonoBehaviour {

    public void _AddXP()
    {
        PlayerPrefs.SetInt("XP", PlayerPrefs.GetInt("XP") + 1000);
        LevelManager_Data.GroupNameForSave = " ";
    }

    public void _AddGold()
    {
        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 100);

    }
}
