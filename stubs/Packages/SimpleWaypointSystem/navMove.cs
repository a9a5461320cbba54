// Stand-in for the Simple Waypoint System package: a walker along a path on the navigation mesh.
// It holds its settings; no path is followed.
using UnityEngine;

namespace SWS
{
    public class navMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public bool onStart;
    }
}
