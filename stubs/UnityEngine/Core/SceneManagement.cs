// Stand-in for UnityEngine.SceneManagement, written for this project: a scene is a builder that the host
// registered by name; LoadScene replaces the current scene's objects with the builder's at the frame end.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        static readonly List<string> _names = new List<string>();
        static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        static Scene _active;
        static string _pending;
        static AsyncOperation _pendingOp;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Registers a scene builder under a name; its build index is the order of registration.</summary>
        public static void RegisterScene(string name, Action build)
        {
            if (!_names.Contains(name)) _names.Add(name);
            _builders[name] = build;
        }

        public static Scene GetActiveScene() { return _active; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!_builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            _pending = sceneName;
        }

        /// <summary>Loads a scene at once (the host's first scene).</summary>
        public static void LoadNow(string sceneName)
        {
            _pending = sceneName;
            RunPendingLoad();
        }

        internal static void RunPendingLoad()
        {
            if (_pending == null) return;
            string name = _pending;
            _pending = null;
            Host.UnloadScene();
            _active = new Scene(name, _names.IndexOf(name));
            Time.LevelLoaded();
            _builders[name]();
            if (sceneLoaded != null) sceneLoaded(_active, LoadSceneMode.Single);
            if (_pendingOp != null) { AsyncOperation op = _pendingOp; _pendingOp = null; op.Complete(); }
        }

        internal static void ResetScenes() { _active = default(Scene); _pending = null; _pendingOp = null; }
    }
}
