// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): a load takes effect at the end of
// the frame; the host builds the new scene in the sceneLoaded event.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static string active = "";

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }
        public static Scene GetActiveScene() { return new Scene { name = active }; }

        internal static void Loaded(string name)
        {
            if (sceneLoaded != null) sceneLoaded(new Scene { name = name }, LoadSceneMode.Single);
        }
    }
}
