/*
 * Keeps an ordered list of waypoint transforms and publishes its count through a static field on
 * Awake. On Start it gathers the TrigerCheck components of those waypoints, and in the editor it
 * draws the route as spheres joined by green lines.
 */
using System.Collections.Generic;
using UnityEngine;

public class RCCAIWaypointsContainer : MonoBehaviour {

    // containers waypoints
    public List<Transform> waypoints = new List<Transform>();
    public List<TrigerCheck> waypoin1 = new List<TrigerCheck>();

    /// <summary>
    /// Every instance shares this field, so with several containers the value from whichever Awake
    /// ran last is kept.
    /// </summary>
    public static int waypointcount;

    void Awake()
    {
        waypointcount = waypoints.Count;
    }

    void Start()
    {
        for (int i = 0; i < waypoints.Count; i++)
        {
            if (waypoints[i].GetComponent<TrigerCheck>() != null)
            {
                waypoin1.Add(waypoints[i].GetComponent<TrigerCheck>());
            }
        }
    }

    void OnDrawGizmos() {

        for (int i = 0; i < waypoints.Count; i++) {
            Gizmos.color = new Color(0f, 1f, 1f, 0.3f);
            if (waypoints[i])
                Gizmos.DrawSphere(waypoints[i].transform.position, .5f);
            if (i < waypoints.Count-1 && waypoints [i] && waypoints [i + 1] && waypoints.Count > 0) {
                Gizmos.color = Color.green;
                if (i < waypoints.Count -1)
                    Gizmos.DrawLine(waypoints[i].position, waypoints[i + 1].position);
                // The closing line from the last waypoint back to the first needs at least three
                // waypoints; with exactly three, only i = 0 passes this test.
                if (i < waypoints.Count - 2 && waypoints[waypoints.Count - 1] && waypoints[0])
                    Gizmos.DrawLine(waypoints[waypoints.Count -1].position, waypoints[0].position);
            }
        }
    }
}
