// Stand-in for the Unity engine's UI (UnityEngine.UI) and the calls that its buttons and toggles
// make (UnityEngine.Events): only what the game reads and sets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>The calls set on a button or toggle, each a method of a target with fixed arguments.</summary>
    public class UnityEvent
    {
        List<Call> calls = new List<Call>();

        class Call
        {
            public Object target;
            public string method;
            public object[] arguments;
        }

        /// <summary>Host side: a call as the inspector would set it.</summary>
        public void AddCall(Object target, string method, params object[] arguments) =>
            calls.Add(new Call { target = target, method = method, arguments = arguments });

        public void Invoke()
        {
            foreach (Call call in calls.ToArray())
                Host.Invoke(call.target.GetType().GetMethod(call.method, BindingFlags.Instance | BindingFlags.Public), call.target, call.arguments);
        }
    }
}

namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        public bool interactable = true;

        public bool IsActive() => isActiveAndEnabled;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>Setting isOn to a new value fires onValueChanged.</summary>
    public class Toggle : Selectable
    {
        bool on;
        public UnityEvent onValueChanged = new UnityEvent();

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke();
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
        }

        public List<OptionData> options = new List<OptionData>();
        int selected;

        /// <summary>Kept within the options.</summary>
        public int value
        {
            get => selected;
            set => selected = Math.Max(0, Math.Min(value, options.Count - 1));
        }

        public void AddOptions(List<string> texts) => options.AddRange(texts.Select(text => new OptionData { text = text }));
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
