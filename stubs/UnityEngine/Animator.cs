// Stand-in for Unity's UnityEngine.Animator (the engine is not available here). There is no state
// machine: the parameters hold what is set (a trigger stays set until ResetTrigger), Play keeps the
// state name, speed is a value.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly HashSet<string> triggers = new HashSet<string>();

        public float speed { get; set; } = 1f;

        /// <summary>The state name last passed to Play ("" before any).</summary>
        public string currentStateName { get; private set; } = "";

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { int v; return ints.TryGetValue(name, out v) ? v : 0; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
        public void SetTrigger(string name) { triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.Remove(name); }

        /// <summary>Not a Unity member: whether SetTrigger(name) was called and not reset.</summary>
        public bool IsTriggerSet(string name) => triggers.Contains(name);

        public void Play(string stateName) { currentStateName = stateName; }
    }
}
