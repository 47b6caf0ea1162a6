// Stand-in for the Unity engine: the Animator. The missing controller assets are built by the host as
// AnimatorController objects: states with their StateMachineBehaviours, an optional length and next
// state, animation events, and transitions on a trigger or a bool, from a state or from any state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// This struct has no fields here, unlike Unity's AnimatorStateInfo with its name hash, length
    /// and normalized time. Behaviours are always passed the default value and layer 0.
    /// </summary>
    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>The host's stand-in for a controller asset; the first state added is the default.</summary>
    public class AnimatorController
    {
        internal class AnimState
        {
            public string name, next;
            public float length;
            public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
            public List<(float time, string method)> events = new List<(float, string)>();
            public Action<GameObject> clip;
        }
        internal readonly List<AnimState> states = new List<AnimState>();
        internal readonly List<(string from, string to, Func<Animator, bool> condition, string trigger)> transitions = new List<(string, string, Func<Animator, bool>, string)>();

        public AnimatorController State(string name, float length = 0f, string next = null, params StateMachineBehaviour[] behaviours)
        {
            states.Add(new AnimState { name = name, length = length, next = next, behaviours = behaviours.ToList() });
            return this;
        }
        public AnimatorController Event(string state, float time, string method) { Find(state).events.Add((time, method)); return this; }
        /// <summary>What the state's animation clip sets on the object when the state is entered.</summary>
        public AnimatorController Clip(string state, Action<GameObject> apply) { Find(state).clip = apply; return this; }
        /// <summary>From null is from any state; a null value waits for the trigger, else for the bool to hold it.</summary>
        public AnimatorController Transition(string from, string to, string parameter, bool? value = null) =>
            value.HasValue ? Transition(from, to, a => a.GetBool(parameter) == value.Value) : Transition(from, to, a => a.IsTriggerSet(parameter), parameter);
        /// <summary>On a condition over the parameters (a float's threshold); a trigger named is used up.</summary>
        public AnimatorController Transition(string from, string to, Func<Animator, bool> condition, string trigger = null)
        {
            transitions.Add((from, to, condition, trigger));
            return this;
        }
        internal AnimState Find(string name) => states.FirstOrDefault(s => s.name == name);

        internal AnimatorController Clone()
        {
            var c = new AnimatorController();
            c.transitions.AddRange(transitions);
            foreach (var s in states)
                c.states.Add(new AnimState { name = s.name, next = s.next, length = s.length, events = s.events.ToList(), clip = s.clip,
                    behaviours = s.behaviours.Select(b => (StateMachineBehaviour)b.ShallowCopy()).ToList() });
            return c;
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, int> ints = new Dictionary<string, int>();
        HashSet<string> triggers = new HashSet<string>();
        AnimatorController controller;
        AnimatorController.AnimState current;
        float stateTime;

        public AnimatorController runtimeAnimatorController { get => controller; set { controller = value; current = null; } }
        public string CurrentState => current?.name;

        public void SetBool(string name, bool value) => bools[name] = value;
        /// <summary>
        /// An unset bool reads as false here with no message, whereas Unity logs a warning that the
        /// parameter does not exist.
        /// </summary>
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetInteger(string name, int value) => ints[name] = value;
        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
        public bool IsTriggerSet(string name) => triggers.Contains(name);
        /// <summary>
        /// Play switches at once, running OnStateExit and OnStateEnter inside the call, and
        /// silently ignores an unknown state name. Unity instead logs a warning for a missing state
        /// and applies the change on the Animator's next update.
        /// </summary>
        public void Play(string stateName) { var s = controller?.Find(stateName); if (s != null) Switch(s); }

        internal override void Copied()
        {
            bools = new Dictionary<string, bool>(bools); floats = new Dictionary<string, float>(floats);
            ints = new Dictionary<string, int>(ints); triggers = new HashSet<string>(triggers);
            controller = controller?.Clone(); current = null;
        }

        void Each(Action<StateMachineBehaviour> call)
        {
            foreach (var b in current.behaviours.ToArray())
                try { call(b); } catch (Exception e) { Console.Error.WriteLine(e); }
        }

        void Switch(AnimatorController.AnimState to)
        {
            if (current != null) Each(b => b.OnStateExit(this, default, 0));
            current = to;
            stateTime = 0;
            current.clip?.Invoke(gameObject);
            Each(b => b.OnStateEnter(this, default, 0));
        }

        internal void Tick(float dt)
        {
            if (controller == null || controller.states.Count == 0) return;
            if (current == null) Switch(controller.states[0]);
            float before = stateTime;
            stateTime += dt;
            foreach (var e in current.events.Where(e => e.time > before && e.time <= stateTime).ToArray())
                foreach (var m in gameObject.components.OfType<MonoBehaviour>().ToArray())
                    Engine.Call(m, Engine.FindMethod(m.GetType(), e.method), null);
            foreach (var t in controller.transitions)
            {
                if ((t.from != null && t.from != current.name) || (t.from == null && t.to == current.name)) continue;
                if (!t.condition(this)) continue;
                if (t.trigger != null) triggers.Remove(t.trigger);
                Switch(controller.Find(t.to));
                break;
            }
            if (current.length > 0 && stateTime >= current.length && current.next != null) Switch(controller.Find(current.next));
            Each(b => b.OnStateUpdate(this, default, 0));
            Each(b => b.OnStateMove(this, default, 0));
        }
    }
}
