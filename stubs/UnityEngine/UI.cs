// Stands in for the Unity engine, which is the host and isn't rebuilt here: the UI components and
// events that the scripts use.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            calls.ToList().ForEach(call => call());
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            calls.ToList().ForEach(call => call(arg0));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.black;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        public float value;
        public float maxValue = 1;
    }

    /// <summary>
    /// The host invokes onClick for a click, and only while interactable.
    /// </summary>
    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
    }

    /// <summary>
    /// Setting text to another value raises onValueChanged.
    /// </summary>
    public class InputField : Behaviour
    {
        string current = string.Empty;
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();

        public string text
        {
            get { return current; }
            set
            {
                value = value ?? string.Empty;
                if (value != current)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        /// <summary>
        /// Gives the field the keyboard; the host's typing goes to the open field anyway.
        /// </summary>
        public void Select()
        {
        }

        public bool IsActive()
        {
            return enabled && gameObject.activeInHierarchy;
        }
    }
}
