/*
 * Loads the scene at build index LevelNumer when NexLvlv is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadLevelMenagerScene : MonoBehaviour
{

    public int LevelNumer;

    public void NexLvlv()
    {
        SceneManager.LoadScene(LevelNumer);
    }
}
