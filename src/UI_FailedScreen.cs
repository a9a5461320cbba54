/*
 * Repeats its Awake check of Data.AI_LevelFinished each time the failed screen is enabled.
 */
using UnityEngine;
using DG.Tweening;


public class UI_FailedScreen : MonoBehaviour
{
    void Awake()
    {
        if (Data.AI_LevelFinished)
        {
            
        }
    }

    void OnEnable()
    {
        Awake();
    }

   

}
