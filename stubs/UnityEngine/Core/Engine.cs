// The engine stand-in's runtime: the part of the Unity player that runs scripts. It keeps every
// object, sends the messages in Unity's order, runs frames (Start, Update, coroutines, Invoke,
// engine systems, LateUpdate, end of frame, destruction) and clones objects for Instantiate.
// The host program calls Initialize, then Step once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Objects and behaviours live in static lists. Activate sends Awake once, then OnEnable, and
    /// queues Start. Step runs queued Starts both before and after the physics event, so a
    /// behaviour added during physics still starts that frame. Messages are found by reflection and
    /// cached per type, name and argument count; exceptions are logged and counted, not rethrown.
    /// Clone builds the copy while activation is held back, copies its fields and only then
    /// activates the whole tree once.
    /// </summary>
    public static class Engine
    {
        internal class Invocation
        {
            public string method;
            public float due;
            public float repeat;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int SuppressActivation;
        internal static int BuildingAssetsDepth;
        internal static bool BuildingAssets { get { return BuildingAssetsDepth > 0; } }

        /// <summary>Engine systems that run after Update each frame (animators, agents).</summary>
        internal static event Action<float> SystemsUpdate;
        /// <summary>Physics: trigger detection before Update each frame.</summary>
        internal static event Action PhysicsUpdate;
        /// <summary>Called by the host before each frame's scripts: input for that frame.</summary>
        internal static event Action FrameStart;

        /// <summary>Number of exceptions that scripts threw (Unity logs them and goes on).</summary>
        public static int ExceptionCount { get; private set; }

        /// <summary>Points the engine at the project's Assets folder and the player's data folder.</summary>
        public static void Initialize(string assetsPath, string persistentDataPath)
        {
            Application.dataPath = assetsPath;
            Application.persistentDataPath = persistentDataPath;
            PlayerPrefs.Load();
            ExceptionCount = 0;
        }

        /// <summary>Destroys every object, kept ones too, and resets time: a fresh player.</summary>
        public static void Shutdown()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.isAsset && go.transform.parent == null) DestroyNow(go);
            objects.RemoveAll(g => !g.isAsset);
            behaviours.Clear();
            pendingStart.Clear();
            pendingDestroy.Clear();
            SceneManagement.SceneManager.Reset();
            Time.Reset();
            Input.ResetAll();
        }

        /// <summary>Runs one frame of dt seconds of real time.</summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);
            FrameStart?.Invoke();
            SceneManagement.SceneManager.ProcessPending();
            RunStarts();
            PhysicsUpdate?.Invoke();
            RunStarts();
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Send(mb, "Update", null);
            RunInvokes();
            RunCoroutines(false);
            SystemsUpdate?.Invoke(Time.deltaTime);
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Send(mb, "LateUpdate", null);
            RunCoroutines(true);
            RunDestroys();
            Input.EndFrame();
        }

        /// <summary>Runs frames of dt seconds until that much real time has gone.</summary>
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / dt));
            for (int i = 0; i < frames; i++) Step(dt);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(g => !g.isAsset && !g.destroyed).ToArray();
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void ComponentAdded(Component c)
        {
            GameObject go = c.gameObject;
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (go.isAsset || go.building || !go.activeInHierarchy) return;
            if (c is MonoBehaviour m) Activate(m);
            else if (c is Behaviour b && b.enabled) b.OnEngineEnable();
        }

        static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake", null);
            }
            if (mb.destroyed || !mb.isActiveAndEnabled) return;
            Send(mb, "OnEnable", null);
            if (!mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            GameObject go = b.gameObject;
            if (go == null || go.isAsset || go.building || !go.activeInHierarchy) return;
            if (b is MonoBehaviour mb)
            {
                if (mb.enabled) Activate(mb);
                else if (mb.awoken) Send(mb, "OnDisable", null);
            }
            else if (b.enabled) b.OnEngineEnable();
            else b.OnEngineDisable();
        }

        /// <summary>Brings activeInHierarchy up to date below go and sends the messages.</summary>
        internal static void RefreshActive(GameObject go)
        {
            var changed = new List<KeyValuePair<GameObject, bool>>();
            Collect(go, changed);
            SendActivation(changed);
        }

        internal static void RefreshActive(IEnumerable<GameObject> roots)
        {
            var changed = new List<KeyValuePair<GameObject, bool>>();
            foreach (GameObject go in roots) Collect(go, changed);
            SendActivation(changed);
        }

        static void Collect(GameObject go, List<KeyValuePair<GameObject, bool>> changed)
        {
            if (go.isAsset || go.building || go.destroyed) return;
            Transform p = go.transform.parent;
            bool now = go.activeSelfValue && (p == null || p.gameObject.activeInHierarchyValue);
            if (now == go.activeInHierarchyValue) return;
            go.activeInHierarchyValue = now;
            changed.Add(new KeyValuePair<GameObject, bool>(go, now));
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, changed);
        }

        static void SendActivation(List<KeyValuePair<GameObject, bool>> changed)
        {
            foreach (var entry in changed)
            {
                GameObject go = entry.Key;
                foreach (Component c in go.components.ToArray())
                {
                    if (c.destroyed || go.destroyed || go.activeInHierarchyValue != entry.Value) break;
                    if (entry.Value)
                    {
                        if (c is MonoBehaviour mb) Activate(mb);
                        else if (c is Behaviour b && b.enabled) b.OnEngineEnable();
                    }
                    else
                    {
                        if (c is MonoBehaviour mb)
                        {
                            if (mb.awoken && mb.enabled) Send(mb, "OnDisable", null);
                            mb.StopAllCoroutines();
                        }
                        else if (c is Behaviour b && b.enabled) b.OnEngineDisable();
                    }
                }
            }
        }

        static void RunStarts()
        {
            while (true)
            {
                var ready = pendingStart.Where(mb => mb.destroyed || mb.isActiveAndEnabled).ToList();
                if (ready.Count == 0) return;
                foreach (MonoBehaviour mb in ready)
                {
                    pendingStart.Remove(mb);
                    if (mb.destroyed || mb.started) continue;
                    mb.started = true;
                    object r = Send(mb, "Start", null);
                    if (r is IEnumerator e) mb.StartCoroutine(e);
                }
            }
        }

        static void RunInvokes()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.invocations.Count == 0 || mb.destroyed || !mb.isActiveAndEnabled) continue;
                foreach (Invocation inv in mb.invocations.ToArray())
                {
                    if (Time.time < inv.due || !mb.invocations.Contains(inv)) continue;
                    if (inv.repeat > 0) inv.due += inv.repeat;
                    else mb.invocations.Remove(inv);
                    Send(mb, inv.method, null);
                }
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.coroutines.Count == 0 || mb.destroyed) continue;
                foreach (Coroutine co in mb.coroutines.ToArray())
                    if (co.Ready(endOfFrame)) co.Advance();
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void RunDestroys()
        {
            foreach (var entry in pendingDestroy.ToArray())
            {
                if (entry.Value > Time.time) continue;
                pendingDestroy.Remove(entry);
                DestroyNow(entry.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.isAsset) return;
                go.activeSelfValue = false;
                RefreshActive(go);
                foreach (GameObject g in GameObject.Descendants(go, true).ToArray())
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy", null);
                        Forget(c);
                    }
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.Detach();
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is MonoBehaviour mb)
                {
                    if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnDisable", null);
                    if (mb.awoken) Send(mb, "OnDestroy", null);
                }
                else if (c is Behaviour b && b.enabled && b.gameObject.activeInHierarchy) b.OnEngineDisable();
                c.gameObject.components.Remove(c);
                Forget(c);
            }
            else obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                mb.invocations.Clear();
                behaviours.Remove(mb);
                pendingStart.Remove(mb);
            }
        }

        /// <summary>Calls a script's message method (any access level, found up its class chain).</summary>
        internal static object Send(MonoBehaviour mb, string name, object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, args == null ? 0 : args.Length);
            if (m == null) return null;
            try
            {
                return m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name + "/" + argCount);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= argCount)
                    .OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }

        internal static void LogException(Exception e)
        {
            ExceptionCount++;
            Debug.LogException(e);
        }

        /// <summary>Instantiate: clones a GameObject (or a component's GameObject) with its children.</summary>
        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return Serializer.CloneAsset(original);
            var map = new Dictionary<Object, Object>();
            var created = new List<GameObject>();
            GameObject copy;
            SuppressActivation++;
            int assets = BuildingAssetsDepth;
            BuildingAssetsDepth = 0;
            try
            {
                copy = CloneTree(source, map, created);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component sc && !(sc is Transform)) Serializer.CopyFields(sc, (Component)pair.Value, map);
                copy.name = source.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, worldSpace);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            }
            finally
            {
                SuppressActivation--;
                BuildingAssetsDepth = assets;
            }
            foreach (GameObject g in created) g.building = false;
            RefreshActive(copy);
            if (original is GameObject) return copy;
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<GameObject> created)
        {
            var go = new GameObject(source.name);
            created.Add(go);
            map[source] = go;
            map[source.transform] = go.transform;
            go.tag = source.tag;
            go.layer = source.layer;
            go.isStatic = source.isStatic;
            go.activeSelfValue = source.activeSelfValue;
            go.transform.CopyLocal(source.transform);
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.Attach(go);
                go.components.Add(nc);
                if (nc is MonoBehaviour mb) behaviours.Add(mb);
                map[c] = nc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, map, created);
                cc.transform.SetParent(go.transform, false);
            }
            return go;
        }
    }
}
