/*
 * Holds the marker transforms that SkillMissionController measures progress against, in index
 * order.
 */
using System.Collections.Generic;
using UnityEngine;

public class StatusBarCheck : MonoBehaviour {
    public bool ShowCheckPoint;
    public List<Transform> CheckPoint = new List<Transform>();
}
