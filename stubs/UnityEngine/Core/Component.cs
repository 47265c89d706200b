// Stand-in for UnityEngine.Component and Behaviour: what every component has, forwarding to its
// GameObject; Behaviour adds the enabled flag that drives OnEnable / OnDisable.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Each accessor forwards to the GameObject that Attach set. CompareTag is a plain string
    /// comparison, so a tag that is not defined just gives false, where Unity reports an error for
    /// it.
    /// </summary>
    public class Component : Object
    {
        GameObject owner;

        internal virtual void Attach(GameObject go) { owner = go; }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public bool CompareTag(string t) { return owner.tag == t; }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public Component GetComponent(string type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return owner.GetComponents(type); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type type) { return owner.GetComponentInChildren(type); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>() { return owner.GetComponentsInParent<T>(); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
        public void BroadcastMessage(string methodName, object value = null) { owner.BroadcastMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                Engine.EnabledChanged(this);
            }
        }

        internal virtual void OnEngineEnable() { }
        internal virtual void OnEngineDisable() { }

        public bool isActiveAndEnabled { get { return m_Enabled && gameObject != null && gameObject.activeInHierarchy; } }
    }
}
