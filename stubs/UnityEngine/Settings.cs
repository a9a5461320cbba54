// Stand-in for the Unity engine: quality settings holding their values, RemoteSettings without a remote
// config service (getters return their default), and Gizmos (editor drawing, no-ops).
namespace UnityEngine
{
    public enum ShadowQuality
    {
        Disable = 0,
        All = 2
    }

    public enum ShadowResolution
    {
        Medium = 1,
        VeryHigh = 3
    }

    public static class QualitySettings
    {
        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;

        public static ShadowResolution shadowResolution { get; set; } = ShadowResolution.Medium;

        public static float shadowDistance { get; set; } = 150f;

        public static int antiAliasing { get; set; }

        public static int vSyncCount { get; set; } = 1;
    }

    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();

        // Never raised: there is no remote config service here.
        public static event UpdatedEventHandler Updated
        {
            add { }
            remove { }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return defaultValue;
        }

        public static bool GetBool(string key, bool defaultValue = false)
        {
            return defaultValue;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
