// Stand-in for Unity's UnityEngine.Input (the engine is not available here).
// There is no keyboard or mouse: Input reports what the example or a test sets through the public
// static setters SetKey, SetAxis and mousePosition.
// Frames: SetKey(key, true) makes GetKeyDown(key) true during the next frame only (the next
// EngineLoop.Step, whose Time.frameCount is one more than at the time of the call; also when called
// inside a frame); GetKey is true from the call until SetKey(key, false), which makes GetKeyUp true
// during the next frame the same way. A press and release between two frames (a tap) gives both
// GetKeyDown and GetKeyUp in the next frame.
// Mouse buttons are the keys KeyCode.Mouse0..Mouse2.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>();
        private static readonly Dictionary<KeyCode, int> upFrame = new Dictionary<KeyCode, int>();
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
                if (held.Remove(key)) upFrame[key] = Time.frameCount + 1;
            }
        }

        /// <summary>Sets the value GetAxis(axisName) returns (0 until set).</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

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

        public static bool GetKeyUp(KeyCode key)
        {
            int f;
            return upFrame.TryGetValue(key, out f) && f == Time.frameCount;
        }

        /// <summary>For EngineLoop.Reset: releases every key, clears the axes and the mouse position.</summary>
        internal static void Reset()
        {
            held.Clear();
            downFrame.Clear();
            upFrame.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }

        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
    }
}
