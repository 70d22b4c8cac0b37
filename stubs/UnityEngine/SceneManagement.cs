// Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement). A scene is built in
// code by a builder that the host registers; a load replaces the current scene at the frame's end.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();

        /// <summary>Host side: the code that builds the named scene.</summary>
        public static void AddScene(string sceneName, Action build)
        {
            s_Builders[sceneName] = build;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            EngineLoop.s_PendingScene = sceneName;
            return new AsyncOperation();
        }
    }
}
