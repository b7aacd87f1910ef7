// Stand-in for Unity's UnityEngine.SceneManagement: hands scene loads to the host's loader at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Action<int> sceneLoader;
        public static List<string> sceneNames = new List<string>();

        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            int index = sceneNames.IndexOf(sceneName);
            if (index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it is not in sceneNames");
                return null;
            }
            return LoadSceneAsync(index);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var operation = new AsyncOperation();
            Engine.EndOfFrame(() =>
            {
                // With no sceneLoader set nothing is loaded, yet the operation still reports done;
                // Unity would switch scenes.
                if (sceneLoader != null) sceneLoader(sceneBuildIndex);
                operation.done = true;
            });
            return operation;
        }
    }
}
