// Stand-in for the engine's animation and sound, not the engine: an animator that plays no clips
// but runs the states that the host declares, an audio source that only marks itself as playing,
// and a sprite renderer that only shows or hides.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        class State
        {
            public string name;
            public float length;
            public StateMachineBehaviour[] behaviours;
            public List<(string method, int value)> events = new List<(string, int)>();
        }

        readonly List<State> states = new List<State>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly HashSet<string> flags = new HashSet<string>();
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        State current;
        float time;

        /// <summary>
        /// The state it is in.
        /// </summary>
        public string state => current?.name;

        /// <summary>
        /// Declares a state, as the controller asset does. The first one declared is the entry
        /// state, to which a state with a clip length goes back once the clip has played.
        /// </summary>
        public void AddState(string name, float length, params StateMachineBehaviour[] behaviours) =>
            states.Add(new State { name = name, length = length, behaviours = behaviours });

        /// <summary>
        /// Declares an event of a state's clip: the method is sent the value as the state is entered.
        /// </summary>
        public void AddEvent(string state, string method, int value) => states.First(s => s.name == state).events.Add((method, value));

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);

        public void SetBool(string name, bool value)
        {
            if (value) flags.Add(name); else flags.Remove(name);
        }

        /// <summary>
        /// A trigger reads true while it is set.
        /// </summary>
        public bool GetBool(string name) => flags.Contains(name) || triggers.Contains(name);
        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);

        public void SetLayerWeight(int layerIndex, float weight) => weights[layerIndex] = weight;
        public float GetLayerWeight(int layerIndex) => weights.GetValueOrDefault(layerIndex);

        /// <summary>
        /// A set trigger or a true bool that names another state enters it and uses the trigger up;
        /// then the state's behaviours get their update.
        /// </summary>
        internal void Step()
        {
            if (current == null) Enter(states[0]);
            var next = states.FirstOrDefault(s => s != current && GetBool(s.name));
            if (next != null)
            {
                triggers.Remove(next.name);
                Enter(next);
            }
            else if (current.length > 0 && (time += Time.deltaTime) >= current.length)
            {
                Enter(states[0]);
            }
            foreach (var b in current.behaviours) b.OnStateUpdate(this, default, 0);
        }

        void Enter(State next)
        {
            if (current != null) foreach (var b in current.behaviours) b.OnStateExit(this, default, 0);
            current = next;
            time = 0;
            foreach (var b in current.behaviours) b.OnStateEnter(this, default, 0);
            foreach (var e in current.events) gameObject.SendMessage(e.method, e.value);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class SpriteRenderer : Behaviour { }
}
