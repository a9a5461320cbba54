// Stand-in for the Simple Waypoint System package: a path is the list of its waypoints.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;
    }
}
