// Stand-in for Unity's Input: the touches and keys that the host queued for this frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        static readonly List<Touch> touches = new List<Touch>();
        static readonly HashSet<string> keys = new HashSet<string>();

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKey(string name) => keys.Contains(name);

        /// <summary>Host side: a touch that begins at a screen position this frame.</summary>
        public static void Tap(Vector2 screenPosition) => touches.Add(new Touch { phase = TouchPhase.Began, position = screenPosition });
        /// <summary>Host side: a key held during this frame.</summary>
        public static void Hold(string name) => keys.Add(name);

        internal static void Clear()
        {
            touches.Clear();
            keys.Clear();
        }
    }
}
