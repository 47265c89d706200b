// Stand-in for UnityEngine.SceneManagement and UnityEngine.Resources. A scene is the JSON
// description Assets/Scenes/<name>.json; loading one destroys every object that is not kept by
// DontDestroyOnLoad and builds the new one (LoadSceneAsync does it at the start of the next
// frame, as an asynchronous load finishes later in Unity). Resources.Load reads
// Assets/Resources: text files as TextAsset, <path>.prefab.json as prefabs, blanks for art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;
        static string pendingName;
        static AsyncOperation pendingOperation;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // The mode argument is ignored. Every load replaces all objects not kept by
            // DontDestroyOnLoad, whereas Unity's Additive mode keeps the open scenes. sceneLoaded
            // always reports Single here.
            pendingName = sceneName;
            pendingOperation = null;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            pendingName = sceneName;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        internal static void ProcessPending()
        {
            if (pendingName == null) return;
            string name = pendingName;
            AsyncOperation op = pendingOperation;
            pendingName = null;
            pendingOperation = null;
            LoadNow(name);
            op?.Finish();
        }

        /// <summary>Loads a scene at once (the host's first scene).</summary>
        public static void LoadNow(string sceneName)
        {
            string path = Path.Combine(Application.dataPath, "Scenes", sceneName + ".json");
            if (!File.Exists(path)) throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded: no " + path);
            foreach (GameObject go in Engine.SceneObjects().Where(g => g.transform.parent == null && !g.keptOnLoad).ToArray())
                Engine.DestroyNow(go);
            active = new Scene { name = sceneName };
            SceneBuilder.BuildScene(File.ReadAllText(path));
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = default(Scene);
            pendingName = null;
            pendingOperation = null;
        }
    }
}

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] textExtensions = { ".txt", ".xml", ".json", ".bytes", ".csv" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            return LoadAsset("Resources/" + path, systemTypeInstance);
        }

        /// <summary>
        /// Empty body here: the asset stays in the cache and a later Load returns the same object,
        /// whereas Unity frees it from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }

        /// <summary>An asset under Assets/ by its path without extension, as scene data names it.</summary>
        internal static Object LoadAsset(string path, Type type)
        {
            string key = path + "|" + type.Name;
            if (cache.TryGetValue(key, out Object found)) return found;
            string full = Path.Combine(Application.dataPath, path);
            Object asset = null;
            bool wantsPrefab = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (wantsPrefab && File.Exists(full + ".prefab.json"))
            {
                GameObject prefab = SceneBuilder.BuildPrefab(File.ReadAllText(full + ".prefab.json"), Path.GetFileName(path));
                asset = typeof(Component).IsAssignableFrom(type) ? (Object)prefab.GetComponent(type) : prefab;
            }
            else if (type == typeof(Object) || type == typeof(TextAsset))
            {
                string file = textExtensions.Select(e => full + e).FirstOrDefault(File.Exists);
                if (file != null) asset = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            else if (!wantsPrefab && typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
            {
                // A blank object is made whether or not any file exists at the path, while Unity's
                // Resources.Load returns null when nothing is found.
                asset = SceneBuilder.Blank(type, Path.GetFileName(path));
            }
            if (asset != null) cache[key] = asset;
            return asset;
        }
    }
}
