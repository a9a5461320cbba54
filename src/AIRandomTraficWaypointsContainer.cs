/*
 * Records how many waypoints its list holds and how many of those are tagged SpawnWaypoint and
 * carry a BoxCollider. InitAwake is an ordinary method, so both counts keep their earlier values
 * until some code calls it.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIRandomTraficWaypointsContainer : MonoBehaviour
{

    public int waypointcount = 0;
    public int Spawn_waypointcount = 0;
    public List<Transform> waypoints = new List<Transform>();
    public bool ShowWaypoints;

   

    public void InitAwake()
    {
        waypointcount = waypoints.Count;
        Spawn_waypointcount = 0;
        for (int i = 0; i < waypoints.Count; i++)
        {
            if (waypoints[i].tag == "SpawnWaypoint" && waypoints[i].gameObject.GetComponent<BoxCollider>()!=null)
            {
                Spawn_waypointcount++;
            }
        }
    }
   

}
