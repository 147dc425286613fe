// Stand-in for the Unity engine: scene loading with the scene builders the host registered (EngineHost.Scenes).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the start of the next frame.</summary>
        public static void LoadScene(string sceneName)
        {
            EngineHost.pendingScene = sceneName;
        }
    }
}
