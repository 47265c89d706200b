// Stand-in for UnityEngine.GameObject: a named object carrying components, with its Transform
// first, an active flag, tag and layer. Activation runs the Unity messages (Awake, OnEnable,
// OnDisable) through Engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool activeInHierarchyValue;
        internal bool keptOnLoad;
        internal bool isAsset;
        internal bool building;
        Transform transformValue;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            tag = "Untagged";
            // Every object gets a RectTransform here, where Unity gives objects outside a UI a
            // plain Transform.
            transformValue = new RectTransform();
            transformValue.Attach(this);
            this.components.Add(transformValue);
            Engine.Register(this);
            building = Engine.SuppressActivation > 0;
            isAsset = Engine.BuildingAssets;
            foreach (Type t in components) AddComponent(t);
            if (!building && !isAsset) Engine.RefreshActive(this);
        }

        public Transform transform { get { return transformValue; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; }
        public int layer { get; set; }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy { get { return activeInHierarchyValue; } }
        public bool isStatic { get; set; }
        /// <summary>
        /// Always the active scene in this stub, whereas Unity returns the scene the object belongs
        /// to.
        /// </summary>
        public SceneManagement.Scene scene { get { return SceneManagement.SceneManager.GetActiveScene(); } }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            Engine.RefreshActive(this);
        }

        /// <summary>
        /// A plain string comparison: an undefined tag just gives false, where Unity logs an error.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            // Asking for a Transform returns the existing one, where Unity refuses to add a second
            // Transform and returns null.
            if (componentType == typeof(Transform) || componentType == typeof(RectTransform)) return transformValue;
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.Attach(this);
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => c.GetType().Name == type);
        }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public Component[] GetComponents(Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            return Descendants(this, includeInactive).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Descendants(this, includeInactive).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInParent<T>()
        {
            var list = new List<T>();
            for (Transform t = transform; t != null; t = t.parent) list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }

        internal static IEnumerable<GameObject> Descendants(GameObject root, bool includeInactive)
        {
            if (!includeInactive && !root.activeInHierarchy && !root.isAsset) yield break;
            yield return root;
            foreach (Transform child in root.transform.children.ToArray())
                foreach (GameObject g in Descendants(child.gameObject, includeInactive)) yield return g;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) Engine.Send(mb, methodName, value == null ? null : new[] { value });
        }

        public void BroadcastMessage(string methodName, object value = null)
        {
            foreach (GameObject g in Descendants(this, false).ToArray()) g.SendMessage(methodName, value);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in Engine.SceneObjects().Where(g => g.transform.parent == null && g.activeInHierarchy))
                {
                    if (root.name != parts[0]) continue;
                    Transform t = root.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }
    }
}
