// Stand-in for Unity's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems): texts, images
// and buttons hold their state; the host presses a button by invoking its onClick.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() => listeners.ForEach(call => call());
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current;
        public EventSystem() { current = this; }
        /// <summary>Taps reach the board: no UI element lies under any touch.</summary>
        public bool IsPointerOverGameObject(int pointerId) => false;
    }
}
