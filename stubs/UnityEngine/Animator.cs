// Stand-in for Unity's UnityEngine.Animator (the engine is not available here). There is no state
// machine: SetBool and SetTrigger are accepted and change nothing; speed is a value.

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;

        public void SetBool(string name, bool value) { }
        public void SetTrigger(string name) { }
    }
}
