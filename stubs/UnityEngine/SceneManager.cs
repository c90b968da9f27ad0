// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement); not the real engine. Scenes
// are not files here: loading one records it and raises sceneLoaded, and the host adds the scene's objects.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>A loaded scene.</summary>
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    /// <summary>
    /// Records the active scene and tells listeners when one is loaded.
    /// </summary>
    public static class SceneManager
    {
        private static Scene _active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => _active;

        public static void LoadScene(string sceneName)
        {
            _active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(_active, LoadSceneMode.Single);
        }
    }
}
