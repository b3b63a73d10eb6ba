// Stand-in for Unity's UnityEngine.Input (the engine is not available here).
// There is no keyboard or mouse: Input reports what the example or a test sets through the public
// static setters SetKey and mousePosition; GetAxis is 0.
// Frames: SetKey(key, true) makes GetKeyDown(key) true during the next frame only (the next
// EngineLoop.Step, whose Time.frameCount is one more than at the time of the call; also when called
// inside a frame); GetKey is true from the call until SetKey(key, false). A press and release
// between two frames (a tap) still gives GetKeyDown in the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Screen position in pixels (settable, for the example and the tests).</summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>Presses (true) or releases (false) a key.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed)
            {
                if (held.Add(key)) downFrame[key] = Time.frameCount + 1;
            }
            else
            {
                held.Remove(key);
            }
        }

        public static float GetAxis(string axisName)
        {
            float v;
            return axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key)
        {
            int f;
            return downFrame.TryGetValue(key, out f) && f == Time.frameCount;
        }

        /// <summary>For EngineLoop.Reset: releases every key, clears the axes and the mouse position.</summary>
        internal static void Reset()
        {
            held.Clear();
            downFrame.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
