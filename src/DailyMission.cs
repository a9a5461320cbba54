/*
 * Declares private mission fields and a public NoActive colour; its Start method is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyMission : MonoBehaviour {

    private int GroupModeNum;
    private int GroupNum;
    private int LevelNum;
    private string LevelName;
    private int Day;

    public Color NoActive;

    private void Start() {

    }
}
