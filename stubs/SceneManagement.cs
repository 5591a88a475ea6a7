// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): there are no scene files; the
// host registers a builder for each scene by build index and name, and a load runs it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static string activeScene;

        public static void Register(int buildIndex, string name, Action build)
        {
            scenes[buildIndex] = (name, build);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }

        /// <summary>Loads at once, or after the frame when asked for during one.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (Engine.inFrame)
            {
                Engine.sceneToLoad = sceneBuildIndex;
            }
            else
            {
                Load(sceneBuildIndex);
            }
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(scenes.First(s => s.Value.name == sceneName).Key);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation operation = new AsyncOperation { sceneIndex = sceneBuildIndex };
            Engine.loading.Add(operation);
            return operation;
        }

        internal static void Load(int sceneBuildIndex)
        {
            activeScene = scenes[sceneBuildIndex].name;
            Engine.Load(scenes[sceneBuildIndex].build);
        }
    }
}
