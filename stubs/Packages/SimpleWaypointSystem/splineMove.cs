// Stand-in for the Simple Waypoint System package: a walker along a spline path. It holds its
// paused state; no path is followed.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public bool IsPaused { get; private set; }

        // Every caller pauses until Resume(), so the length is not kept.
        public void Pause(float seconds = 0f)
        {
            IsPaused = true;
        }

        public void Resume()
        {
            IsPaused = false;
        }

        public void Stop()
        {
            IsPaused = false;
        }
    }
}
