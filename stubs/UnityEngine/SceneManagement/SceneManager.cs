// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: the host registers what loading each scene does;
// loading runs it at once and unloads nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();

        // Host: `onLoad` runs whenever the scene `name` is loaded.
        public static void RegisterScene(string name, Action onLoad)
        {
            s_Scenes[name] = onLoad;
        }

        public static void LoadScene(string sceneName)
        {
            if (s_Scenes.TryGetValue(sceneName, out Action onLoad))
            {
                onLoad?.Invoke();
            }
            else
            {
                Debug.LogError("Scene '" + sceneName + "' is not registered.");
            }
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation { isDone = true };
        }
    }
}
