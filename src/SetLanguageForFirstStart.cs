/*
 * Stores LanguageNum as 0 whenever it is missing or below 1.
 */
using UnityEngine;

public class SetLanguageForFirstStart : MonoBehaviour
{
    void Awake()
    {
        if(PlayerPrefs.GetInt("LanguageNum") < 1)
            PlayerPrefs.SetInt("LanguageNum", 0);
    }
}
