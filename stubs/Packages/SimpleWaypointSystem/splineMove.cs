// Stand-in for the Simple Waypoint System package: a walker along a spline path. It holds its
// moving/paused state; no path is followed.
using System.Collections;
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public bool onStart;
        public float speed = 5f;

        public bool IsMoving { get; private set; }
        public bool IsPaused { get; private set; }

        void Start()
        {
            if (onStart)
            {
                StartMove();
            }
        }

        public void StartMove()
        {
            IsMoving = true;
            IsPaused = false;
        }

        public void Stop()
        {
            StopAllCoroutines();
            IsMoving = false;
            IsPaused = false;
        }

        // A pause of 0 seconds lasts until Resume().
        public void Pause(float seconds = 0f)
        {
            StopAllCoroutines();
            IsPaused = true;
            if (seconds > 0f)
            {
                StartCoroutine(ResumeAfter(seconds));
            }
        }

        public void Resume()
        {
            StopAllCoroutines();
            IsPaused = false;
        }

        IEnumerator ResumeAfter(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            IsPaused = false;
        }
    }
}
