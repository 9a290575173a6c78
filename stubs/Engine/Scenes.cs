// Stand-in for UnityEngine.SceneManagement: no scene files exist, so a load ends every object not kept with
// DontDestroyOnLoad, runs what the host registered for that scene (Engine.RegisterScene), makes it active and
// raises activeSceneChanged. The load happens at the end of the frame, as in Unity.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string _name;
        public string name => _name;
    }

    public static class SceneManager
    {
        static Scene _active;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        internal static void Reset() { _active = new Scene { _name = "" }; activeSceneChanged = null; }
        internal static void SetActive(string name) => _active = new Scene { _name = name };
        internal static void RaiseChanged(Scene old, Scene now)
        {
            activeSceneChanged?.Invoke(old, now);
        }

        public static Scene GetActiveScene() => _active;
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        /// <summary>Host side: the first scene, built by the host, is named without a load.</summary>
        public static void SetActiveSceneName(string name) => SetActive(name);
    }
}
