// Stand-in for Unity's engine (UnityEngine.SceneManagement): the build list and scene loads at the end of the frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        internal string m_Name;
        internal int m_BuildIndex;
        public string name => m_Name;
        public int buildIndex => m_BuildIndex;
    }

    public static class SceneManager
    {
        static List<string> s_BuildList = new List<string>();
        static Scene s_Active = new Scene { m_Name = "", m_BuildIndex = -1 };
        static readonly List<(int index, LoadSceneMode mode)> s_Pending = new List<(int, LoadSceneMode)>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static string ScenesFolder => Path.Combine(AppContext.BaseDirectory, "Scenes");

        internal static void Reset()
        {
            s_Pending.Clear();
            sceneLoaded = null;
            s_Active = new Scene { m_Name = "", m_BuildIndex = -1 };
            string file = Path.Combine(ScenesFolder, "EditorBuildSettings.json");
            s_BuildList = File.Exists(file)
                ? JsonNode.Parse(File.ReadAllText(file))["scenes"].AsArray().Select(n => (string)n).ToList()
                : new List<string>();
        }

        public static Scene GetActiveScene() => s_Active;

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Queue(IndexOf(sceneName), mode);

        /// <summary>
        /// Queued for the end of the frame like LoadScene; the returned AsyncOperation has nothing
        /// to poll, unlike Unity's, whose progress and isDone track the load.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
            => Queue(IndexOf(sceneName), mode);

        static int IndexOf(string sceneName) => s_BuildList.IndexOf(sceneName);

        static AsyncOperation Queue(int index, LoadSceneMode mode)
        {
            if (index < 0 || index >= s_BuildList.Count)
            {
                // An unknown name reaches here as index -1 from IndexOf, so the log reads "Scene
                // -1", where Unity's message names the scene.
                Debug.LogError($"Scene {index} couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            s_Pending.Add((index, mode));
            return new AsyncOperation();
        }

        // End of frame: each queued load replaces the world's roots (except those kept with DontDestroyOnLoad).
        internal static void RunPending()
        {
            while (s_Pending.Count > 0)
            {
                var (index, mode) = s_Pending[0];
                s_Pending.RemoveAt(0);
                LoadNow(index, mode);
            }
        }

        internal static void LoadNow(int index, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var root in Engine.Roots())
                    if (!root.m_DontDestroyOnLoad) Engine.DestroyNow(root);
            string name = s_BuildList[index];
            var scene = new Scene { m_Name = name, m_BuildIndex = index };
            if (mode == LoadSceneMode.Single) s_Active = scene;
            string file = Path.Combine(ScenesFolder, name + ".json");
            foreach (var root in AssetLoader.LoadScene(File.ReadAllText(file), name))
                Engine.MakeLive(root);
            sceneLoaded?.Invoke(scene, mode);
        }
    }
}
