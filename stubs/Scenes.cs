// Stand-in for Unity's scene loading (UnityEngine.SceneManagement), which can't run outside Unity: there are no
// scene files here, so the start registers a builder for each scene number.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();

        /// <summary>
        /// Drops every object and its pending invokes, then builds the scene; the loop wakes it.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (!builders.ContainsKey(sceneBuildIndex))
            {
                throw new ArgumentException("scene " + sceneBuildIndex + " is not in the build");
            }
            Engine.scene.Clear();
            Engine.invokes.Clear();
            Application.loadedLevel = sceneBuildIndex;
            builders[sceneBuildIndex]();
        }
    }
}
