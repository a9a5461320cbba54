// Stand-in for the Unity engine: Input, Touch, KeyCode, Screen. No device here: the state is what the host
// and tests set through the setters below; by default nothing is pressed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Minus = 45,
        Equals = 61,
        C = 99,
        P = 112
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
        public float pressure;
        public int fingerId;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static Touch[] current = new Touch[0];

        public static bool touchPressureSupported { get; set; }

        public static int touchCount
        {
            get { return current.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])current.Clone(); }
        }

        public static Touch GetTouch(int index)
        {
            return current[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyDown(string name)
        {
            return down.Contains(KeyFromName(name));
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        // No axis is ever moved here.
        public static float GetAxis(string axisName) => 0f;

        static KeyCode KeyFromName(string name)
        {
            switch (name)
            {
                case "-": return KeyCode.Minus;
                case "=": return KeyCode.Equals;
                case "escape": return KeyCode.Escape;
            }
            KeyCode k;
            return Enum.TryParse(name, true, out k) ? k : KeyCode.None;
        }

        // Setters for the host and tests.

        // The key goes down during the next frame (GetKeyDown) and stays held until ReleaseKey.
        public static void PressKey(KeyCode key)
        {
            Watch();
            if (held.Add(key))
            {
                down.Add(key);
            }
        }

        // The key comes up during the next frame (GetKeyUp).
        public static void ReleaseKey(KeyCode key)
        {
            Watch();
            if (held.Remove(key))
            {
                up.Add(key);
            }
        }

        // The touches seen from the next frame on. As on a device, after each frame a Began or Moved
        // touch becomes Stationary and an Ended or Canceled one is gone; SetTouches() lifts every finger.
        public static void SetTouches(params Touch[] touches)
        {
            Watch();
            current = (Touch[])touches.Clone();
            // A finger put down where no UI is hit (there is no raycasting here) clears the selection.
            if (EventSystems.EventSystem.current != null && System.Array.Exists(current, t => t.phase == TouchPhase.Began))
            {
                EventSystems.EventSystem.current.SetSelectedGameObject(null);
            }
        }

        static void Watch()
        {
            EngineHost.FrameEnded -= EndFrame;
            EngineHost.FrameEnded += EndFrame;
        }

        static void EndFrame()
        {
            down.Clear();
            up.Clear();
            var next = new List<Touch>();
            foreach (Touch t in current)
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                {
                    continue;
                }
                Touch s = t;
                s.phase = TouchPhase.Stationary;
                s.deltaPosition = Vector2.zero;
                next.Add(s);
            }
            current = next.ToArray();
        }
    }

    public enum ScreenOrientation
    {
        LandscapeLeft = 3,
        LandscapeRight = 4
    }

    // The screen the host pretends to have; tests may change it.
    public static class Screen
    {
        public static int width { get; set; } = 1920;

        public static int height { get; set; } = 1080;

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }
}
