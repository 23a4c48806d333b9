// Engine stand-in: UI components and events, written for the game's scripts; not Unity.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Listeners run in the order they were added.
    /// </summary>
    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);
        public void RemoveListener(UnityAction call) => _listeners.Remove(call);

        public void Invoke()
        {
            foreach (UnityAction listener in _listeners.ToArray())
                listener();
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => _listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => _listeners.Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in _listeners.ToArray())
                listener(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        [SerializeField] private bool _interactable = true;

        public bool interactable
        {
            get => _interactable;
            set => _interactable = value;
        }

        public UnityEvent onClick { get; } = new UnityEvent();

        internal override string Describe() => _interactable && enabled ? "button" : "button (can't press)";
    }

    public class Text : MonoBehaviour
    {
        public string text = "";

        internal override string Describe() => enabled ? "text \"" + text + "\"" : "text off";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;

        internal override string Describe() => "image " + (sprite != null ? sprite.name : "none");
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// Setting minValue or maxValue in this stub leaves value unchanged, unlike Unity's Slider,
        /// which clamps value again when a limit changes.
        /// </summary>
        public float minValue;
        public float maxValue = 1;
        [SerializeField] private float _value;

        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        /// <summary>
        /// Clamped to the range; a change is sent to the listeners.
        /// </summary>
        public float value
        {
            get => _value;
            set
            {
                float clamped = Mathf.Clamp(value, minValue, maxValue);
                if (clamped == _value)
                    return;
                _value = clamped;
                onValueChanged.Invoke(clamped);
            }
        }

        internal override string Describe() =>
            "slider " + _value.ToString("0.##", CultureInfo.InvariantCulture) + " (" + minValue.ToString(CultureInfo.InvariantCulture) + ".." + maxValue.ToString(CultureInfo.InvariantCulture) + ")";
    }
}
