// Stand-in for UnityEngine.Animator, AnimatorStateInfo and StateMachineBehaviour. No clip plays: the
// controller (one layer) is the Animator's serialized data in the scene or prefab description:
//   "Animator": {
//     "states": [
//       { "name": "Idle", "length": 1.0, "loop": true, "enter": "StateI=0", "behaviours": ["AnimationEnemyIdle"] },
//       { "name": "Attack0", "length": 1.2, "enter": "StateI=3,AttackI=0", "next": "Idle", "behaviours": ["AnimationEnemyAttack"] }
//     ],
//     "parameters": [ { "name": "StateI", "value": 0 } ],
//     "speed": 1
//   }
// - states: the first is the default state, entered on the first update after the Animator becomes
//   active. length is in seconds (default 1); loop only shows in AnimatorStateInfo.loop.
// - enter: conditions "name=value" joined by commas, all of which must hold (bools as true/false or
//   1/0; a bare "name" means true). Checked on every update from any state, like Any
//   State transitions without a transition to self: the first listed state, other than the current
//   one, whose conditions all hold is entered. A state without
//   enter is reached only as the default, by next or by Play.
// - next: when the state's normalizedTime reaches 1 it moves there (an exit-time transition).
// - normalizedTime = time in the state / length, running past 1 (the integer part counts the loops).
// - behaviours: StateMachineBehaviour class names, made once per Animator and state. Entering a state
//   calls their OnStateEnter, each later update OnStateUpdate, leaving it OnStateExit (before the next
//   state's OnStateEnter). Play and CrossFade (no blending) take effect at the next update and win
//   over enter, which wins over next. Play at a given normalizedTime restarts even the current state.
// - parameters: optional start values (default 0 / false). Deactivating the GameObject resets the
//   Animator to its default state and the start values; disabling the component only pauses it.
// Updates run after every script's Update (Engine.SystemsUpdate), by deltaTime * speed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public class AnimatorStateEntry
    {
        public string name = "";
        public float length = 1f;
        public bool loop;
        public string enter = "";
        public string next = "";
        public string[] behaviours = new string[0];
        [NonSerialized] internal KeyValuePair<string, float>[] conditions;
    }

    [Serializable]
    public class AnimatorParameterEntry
    {
        public string name = "";
        public float value;
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public bool loop { get; internal set; }
        public bool IsName(string name) { return this.name != null && (name == this.name || name == "Base Layer." + this.name); }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        static readonly List<Animator> all = new List<Animator>();
        static readonly Dictionary<string, Type> behaviourTypes = new Dictionary<string, Type>();

        [SerializeField] AnimatorStateEntry[] m_States = new AnimatorStateEntry[0];
        [SerializeField] AnimatorParameterEntry[] m_Parameters = new AnimatorParameterEntry[0];
        [SerializeField] float m_Speed = 1f;
        Dictionary<string, float> values;
        Dictionary<int, StateMachineBehaviour[]> instances;
        int current = -1;
        float time;
        int pending = -1;
        float pendingTime;

        static Animator() { Engine.SystemsUpdate += UpdateAll; }

        internal override void Attach(GameObject go)
        {
            base.Attach(go);
            all.Add(this);
        }

        public float speed { get { return m_Speed; } set { m_Speed = value; } }

        Dictionary<string, float> Values
        {
            get { return values ?? (values = m_Parameters.ToDictionary(p => p.name, p => p.value)); }
        }

        public void SetInteger(string name, int value) { Values[name] = value; }
        public void SetFloat(string name, float value) { Values[name] = value; }
        public void SetBool(string name, bool value) { Values[name] = value ? 1f : 0f; }
        public float GetFloat(string name) { return Values.TryGetValue(name, out float v) ? v : 0f; }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            int index = Array.FindIndex(m_States, s => s.name == stateName);
            if (index < 0)
            {
                if (m_States.Length > 0) Debug.LogWarning("Animator.GotoState: State could not be found: " + stateName + " on " + name);
                return;
            }
            if (float.IsNegativeInfinity(normalizedTime) && (index == current || index == pending)) return;
            pending = index;
            pendingTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity)
        {
            Play(stateName, layer, normalizedTimeOffset);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            int i = current >= 0 ? current : m_States.Length > 0 ? 0 : -1;
            if (i < 0) return new AnimatorStateInfo();
            return Info(i, current >= 0 ? time : 0f);
        }

        public T GetBehaviour<T>() where T : StateMachineBehaviour { return GetBehaviours<T>().FirstOrDefault(); }

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour
        {
            return Enumerable.Range(0, m_States.Length).SelectMany(Behaviours).OfType<T>().ToArray();
        }

        AnimatorStateInfo Info(int i, float t)
        {
            AnimatorStateEntry s = m_States[i];
            return new AnimatorStateInfo { name = s.name, length = s.length, loop = s.loop, normalizedTime = s.length > 0 ? t / s.length : 1f };
        }

        StateMachineBehaviour[] Behaviours(int i)
        {
            if (instances == null) instances = new Dictionary<int, StateMachineBehaviour[]>();
            if (!instances.TryGetValue(i, out StateMachineBehaviour[] found))
                instances[i] = found = m_States[i].behaviours.Select(n => (StateMachineBehaviour)Activator.CreateInstance(BehaviourType(n))).ToArray();
            return found;
        }

        static Type BehaviourType(string name)
        {
            if (behaviourTypes.TryGetValue(name, out Type found)) return found;
            try { AppDomain.CurrentDomain.Load("Assembly-CSharp"); } catch (Exception) { }
            found = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null && typeof(StateMachineBehaviour).IsAssignableFrom(t));
            if (found == null) throw new ArgumentException("Unknown StateMachineBehaviour '" + name + "'");
            return behaviourTypes[name] = found;
        }

        static KeyValuePair<string, float>[] Conditions(AnimatorStateEntry s)
        {
            if (s.conditions != null) return s.conditions;
            return s.conditions = (s.enter ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(c =>
            {
                string[] kv = c.Split('=');
                string v = kv.Length > 1 ? kv[1].Trim() : "true";
                float f = v == "true" ? 1f : v == "false" ? 0f : float.Parse(v, CultureInfo.InvariantCulture);
                return new KeyValuePair<string, float>(kv[0].Trim(), f);
            }).ToArray();
        }

        int Entered()
        {
            for (int i = 0; i < m_States.Length; i++)
            {
                var conds = Conditions(m_States[i]);
                if (i != current && conds.Length > 0 && conds.All(c => GetFloat(c.Key) == c.Value)) return i;
            }
            return -1;
        }

        static void UpdateAll(float dt)
        {
            all.RemoveAll(a => a.destroyed);
            foreach (Animator a in all.ToArray())
                if (!a.destroyed && a.m_States.Length > 0 && a.isActiveAndEnabled)
                {
                    try { a.Tick(dt); }
                    catch (Exception e) { Engine.LogException(e); }
                }
        }

        void Tick(float dt)
        {
            int target = pending;
            float at = pendingTime;
            pending = -1;
            if (target < 0) target = Entered();
            if (target < 0 && current < 0) target = 0;
            if (target < 0 && current >= 0 && m_States[current].next != "" && Info(current, time).normalizedTime >= 1f)
                target = Array.FindIndex(m_States, s => s.name == m_States[current].next);
            if (target >= 0)
            {
                if (current >= 0)
                    foreach (StateMachineBehaviour b in Behaviours(current)) b.OnStateExit(this, Info(current, time), 0);
                current = target;
                time = at * m_States[target].length;
                foreach (StateMachineBehaviour b in Behaviours(current))
                {
                    if (current != target || destroyed) break;
                    b.OnStateEnter(this, Info(current, time), 0);
                }
                return;
            }
            time += dt * m_Speed;
            int state = current;
            foreach (StateMachineBehaviour b in Behaviours(state))
            {
                if (current != state || destroyed) break;
                b.OnStateUpdate(this, Info(state, time), 0);
            }
        }

        internal override void OnEngineDisable()
        {
            if (gameObject.activeInHierarchy) return;
            current = pending = -1;
            time = 0f;
            values = null;
        }
    }
}
