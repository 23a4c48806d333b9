// Engine stand-in: sound, animation and effects as blank placeholders that report what they do,
// written for the game's scripts; not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }

    public sealed class Sprite : Object
    {
    }

    /// <summary>
    /// Plays nothing: the host prints each clip played, as the speaker would.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        private bool _isPlaying;

        public void Play()
        {
            // Stays true until Stop, since nothing here ever ends; Unity's isPlaying turns false
            // once a non-looping clip finishes.
            _isPlaying = clip != null;
            Engine.Log("[audio] " + name + " plays " + (clip != null ? clip.name : "no clip"));
        }

        public void Stop() => _isPlaying = false;

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot == null)
                Debug.LogWarning("PlayOneShot was called with a null AudioClip");
            else
                Engine.Log("[audio] " + name + " plays " + oneShot.name + " once");
        }

        internal override string Describe() => "audio " + (clip != null ? clip.name : "none") + (_isPlaying ? " playing" : " stopped");
    }

    public struct AnimatorStateInfo
    {
    }

    /// <summary>
    /// A script attached to an animator state; told when the state is entered.
    /// </summary>
    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    [Serializable]
    public class AnimatorState
    {
        public string name;
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
    }

    /// <summary>
    /// Keeps its parameters and its current state; CrossFade enters a state at once and tells the
    /// state's behaviours.
    /// </summary>
    public sealed class Animator : Behaviour
    {
        private static readonly Dictionary<int, string> _hashNames = new Dictionary<int, string>();

        public List<AnimatorState> states = new List<AnimatorState>();

        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        private readonly Dictionary<int, float> _floats = new Dictionary<int, float>();
        private string _state;

        public static int StringToHash(string name)
        {
            // Gives other values than Unity's hash, and records each name so Describe can print
            // float parameters by name.
            int hash = 17;
            foreach (char c in name)
                hash = hash * 31 + c;
            _hashNames[hash] = name;
            return hash;
        }

        public void SetBool(string name, bool value) => _bools[name] = value;
        public bool GetBool(string name) => _bools.TryGetValue(name, out bool value) && value;
        public void SetFloat(int id, float value) => _floats[id] = value;

        /// <summary>
        /// The duration is ignored, whereas Unity blends into the state over that span.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName);

        public void Play(string stateName)
        {
            AnimatorState state = states.FirstOrDefault(s => s.name == stateName);
            if (state == null)
            {
                Debug.LogWarning("Animator.Play: state '" + stateName + "' could not be found");
                return;
            }
            _state = stateName;
            foreach (StateMachineBehaviour behaviour in state.behaviours)
                behaviour.OnStateEnter(this, new AnimatorStateInfo(), 0);
        }

        internal override string Describe()
        {
            string state = _state ?? states.FirstOrDefault()?.name;
            IEnumerable<string> values = _bools.Select(b => b.Key + "=" + b.Value)
                .Concat(_floats.Select(f => (_hashNames.TryGetValue(f.Key, out string n) ? n : f.Key.ToString()) + "=" + f.Value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)));
            return "animator " + state + " " + string.Join(" ", values);
        }
    }

    /// <summary>
    /// Alive for its duration after it is enabled.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        public float duration = 1;
        private float _startTime;

        private void OnEnable()
        {
            _startTime = Time.time;
        }

        /// <summary>
        /// withChildren is ignored and no particles are tracked, unlike Unity, which checks for
        /// live particles.
        /// </summary>
        public bool IsAlive(bool withChildren = true) => Time.time - _startTime < duration;

        internal override string Describe() => IsAlive() ? "effect playing" : "effect done";
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1;

        internal override string Describe() => "alpha " + alpha.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
    }
}

namespace UnityEngine.Audio
{
    /// <summary>
    /// Keeps the values set on it by name, so they can be read back.
    /// </summary>
    public sealed class AudioMixer : Object
    {
        private readonly Dictionary<string, float> _values = new Dictionary<string, float>();

        /// <summary>
        /// Any name is stored and true is returned, whereas Unity returns false for a parameter the
        /// mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            _values[name] = value;
            return true;
        }

        internal string Describe() =>
            "mixer " + name + ": " + string.Join(", ", _values.OrderBy(v => v.Key).Select(v => v.Key + "=" + v.Value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)));
    }
}
