// Stand-in of the Unity engine's UI (not the engine): texts, images, buttons, toggles, input fields
// and the event system. The console host taps buttons and prints what is shown.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string value = "";

        public string text { get => value; set => this.value = value ?? ""; }
    }

    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);

            public void Invoke() => listeners.ForEach(l => l());
        }
    }

    public class Toggle : Component
    {
        bool value = true;
        public readonly ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>A change calls the listeners.</summary>
        public bool isOn
        {
            get => value;
            set
            {
                if (this.value == value)
                    return;
                this.value = value;
                onValueChanged.Invoke(value);
            }
        }

        public class ToggleEvent
        {
            readonly List<Action<bool>> listeners = new List<Action<bool>>();

            public void AddListener(Action<bool> call) => listeners.Add(call);

            public void Invoke(bool on) => listeners.ForEach(l => l(on));
        }
    }

    public class InputField : Component
    {
        string value = "";

        public string text { get => value; set => this.value = value ?? ""; }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>The console has no pointer over the UI.</summary>
    public class EventSystem : Component
    {
        public static EventSystem current;

        public EventSystem() { current = this; }

        public bool IsPointerOverGameObject() => false;

        public bool IsPointerOverGameObject(int pointerId) => false;
    }
}
