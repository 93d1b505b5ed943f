// Stand-in for Unity's Input: the touches and keys that the host queued for this frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public int fingerId;
    }

    public static class Input
    {
        static readonly List<Touch> touches = new List<Touch>();
        static readonly HashSet<string> keys = new HashSet<string>(), keysBefore = new HashSet<string>();

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        /// <summary>The key is held this frame and was not the frame before.</summary>
        public static bool GetKeyDown(string name) => keys.Contains(name) && !keysBefore.Contains(name);

        /// <summary>Host side: a touch that begins at a screen position this frame.</summary>
        public static void Tap(Vector2 screenPosition) => touches.Add(new Touch { phase = TouchPhase.Began, position = screenPosition, fingerId = touches.Count });
        /// <summary>Host side: a key held during this frame.</summary>
        public static void Hold(string name) => keys.Add(name);

        internal static void Clear()
        {
            touches.Clear();
            keysBefore.Clear();
            keysBefore.UnionWith(keys);
            keys.Clear();
        }
    }
}
