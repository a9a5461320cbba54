/*
 * Holds an ordered loop of waypoint transforms, publishes their count in a static field, gathers
 * the enabled TrigerCheck components among them in Start, and draws the route in the editor.
 */
using System.Collections.Generic;
using UnityEngine;

public class AITraficWaypointsContainer : MonoBehaviour
{
    public List<Transform> waypoints = new List<Transform>();
    public List<TrigerCheck> waypoin1 = new List<TrigerCheck>(); //спиисок waypoints с TrigerCheck

    /// <summary>
    /// Static, so it is shared by all containers; the last one to run Awake sets it.
    /// </summary>
    public static int waypointcount;

    void Awake()
    {
        

        waypointcount = waypoints.Count;
    }

    void Start()
    {
        

        // Keeps list order and skips waypoints without an enabled TrigerCheck.
        for (int i = 0; i < waypoints.Count; i++)
        {
            if (waypoints[i].GetComponent<TrigerCheck>() != null && waypoints[i].GetComponent<TrigerCheck>().enabled)
            {
                waypoin1.Add(waypoints[i].GetComponent<TrigerCheck>());
            }
        }
      
    }

    void OnDrawGizmos()
    {
        for (int i = 0; i < waypoints.Count; i++)
        {
            Gizmos.color = new Color(0, 1f, 1f, 0.3f);


            if (waypoints[i])
            {
                Gizmos.DrawSphere(waypoints[i].transform.position, 0.5f);
            }


            if (i < waypoints.Count - 1 && waypoints[i] && waypoints[i + 1] && waypoints.Count > 0)
            {
                
                Gizmos.color = Color.green;
                if (i < waypoints.Count-1)
                {
                    Gizmos.DrawLine(waypoints[i].position, waypoints[i + 1].position);
                }
                
                // Closing line from the last waypoint back to the first, drawn only when there are
                // at least three waypoints.
                if (i < (waypoints.Count - 2) && waypoints[waypoints.Count - 1] && waypoints[0])
                {
                    Gizmos.DrawLine(waypoints[(waypoints.Count-1)].position, waypoints[0].position);
                }
            }
        }
    }
}
