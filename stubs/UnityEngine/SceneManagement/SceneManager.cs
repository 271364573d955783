// Stand-in for the Unity engine: loads a registered scene at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.pendingOperation = new AsyncOperation(sceneName);
            return Engine.pendingOperation;
        }
    }
}
