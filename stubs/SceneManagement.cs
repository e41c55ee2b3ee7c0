// Stand-in for UnityEngine.SceneManagement: scenes are registered by the host as build functions
// (SceneManager.AddScene); LoadScene swaps them at the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static int active = -1;
        static int pending = -1;

        /// <summary>Host: registers a scene; build indexes follow registration order.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static Scene GetActiveScene() =>
            active < 0 ? new Scene() : new Scene { name = scenes[active].name };

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count)
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
            else pending = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            int index = scenes.FindIndex(s => s.name == sceneName);
            if (index < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            else pending = index;
        }

        /// <summary>
        /// Destroys what DontDestroyOnLoad did not keep, then builds the new scene with the
        /// lifecycle held: fields first, then Awake/OnEnable for all; Start comes before Update.
        /// </summary>
        internal static void ApplyPendingLoad()
        {
            if (pending < 0) return;
            active = pending;
            pending = -1;
            foreach (var g in Engine.SceneObjects().Where(g => g.transform.parent == null && !g.keepOnLoad))
                Engine.DestroyNow(g);
            Engine.holding++;
            try { scenes[active].build(); }
            finally { Engine.holding--; }
            Engine.Release();
        }

        internal static void Clear()
        {
            scenes.Clear();
            active = pending = -1;
        }
    }
}
