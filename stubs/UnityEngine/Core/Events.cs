// Stand-in for UnityEngine.Events: UnityEvent with runtime listeners and the persistent calls that
// the editor's wiring stores (here: listed in the scene and prefab descriptions, see SceneBuilder.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public bool hasArgument;
        public string argument;

        internal void Invoke(object[] eventArgs)
        {
            if (target == null) return;
            MethodInfo m = null;
            int wanted = hasArgument ? 1 : eventArgs.Length;
            // Picks the method by name and parameter count alone, taking at most one parameter and
            // preferring the count wanted, where Unity also matches the parameter type stored with
            // the call.
            foreach (MethodInfo candidate in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
                if (candidate.Name == methodName && candidate.GetParameters().Length <= Math.Max(1, wanted)
                    && (m == null || candidate.GetParameters().Length == wanted)) m = candidate;
            if (m == null)
            {
                Debug.LogError("Persistent call " + methodName + " not found on " + target);
                return;
            }
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                if (hasArgument)
                    args = new[] { pt.IsEnum ? Enum.Parse(pt, argument) : pt == typeof(string) ? argument : System.Convert.ChangeType(argument, pt, CultureInfo.InvariantCulture) };
                else args = new[] { eventArgs.Length > 0 ? eventArgs[0] : null };
            }
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Engine.LogException(e.InnerException ?? e);
            }
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        public virtual void RemoveAllListeners() { }

        protected void InvokePersistent(params object[] args)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray()) call.Invoke(args);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public override void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction a in listeners.ToArray()) a();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public override void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
            foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0);
        }
    }
}
