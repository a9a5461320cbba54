// Stand-in for the Unity engine: SceneManager/Scene and Application. Scene loads take effect at the end of the frame.
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(int buildIndex, string name)
        {
            this.buildIndex = buildIndex;
            this.name = name;
        }

        public int buildIndex { get; }
        public string name { get; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
        public static Scene GetActiveScene() => Engine.currentScene;
    }
}

namespace UnityEngine
{
    // The one language the stand-in device reports.
    public enum SystemLanguage
    {
        English
    }

    public static class Application
    {
        public static bool isPlaying => true;
        public static string version => "1.0";
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static int targetFrameRate { get; set; } = -1;
        public static int loadedLevel => Engine.currentScene.buildIndex;

        public static void LoadLevel(int index) => SceneManager.LoadScene(index);
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);

        /// <summary>
        /// Only logs the address here, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
        /// <summary>
        /// Only logs here, where Unity closes the player.
        /// </summary>
        public static void Quit() => Debug.Log("Application.Quit");
    }
}
