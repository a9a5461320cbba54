/*
 * Hides every mission object and then shows the one at the zero-based MissionNum, which must lie
 * within Missions.
 */
using UnityEngine;

public class MissionSwitcher : MonoBehaviour {
    public LM_MisionEnum LM_MisionEnum;
    public GameObject[] Missions;

    public void CallMissionSwitcher(int MissionNum) {
        for (int i = 0; i < Missions.Length; i++) {
            Missions[i].SetActive(false);
        }

        Missions[MissionNum].SetActive(true);
    }
}
