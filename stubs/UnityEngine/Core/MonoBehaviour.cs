// Stand-in for Unity's UnityEngine.MonoBehaviour (the engine is not available here).
// Base of the game's scripts. The engine loop (EngineLoop) sends the messages (Awake, OnEnable, Start,
// Update, ...) found by name; this class holds the script's lifecycle state, Invoke and coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Engine bookkeeping (not copied by Instantiate).
        internal bool m_awoken;       // Awake has been sent
        internal bool m_started;      // Start has been sent
        internal bool m_enabledSent;  // OnEnable sent and OnDisable not sent since
        internal EngineLoop.Messages m_messages;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineLoop.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (ReferenceEquals(routine.m_owner, this)) routine.m_done = true;
        }

        public void StopAllCoroutines()
        {
            EngineLoop.StopCoroutines(this, null);
        }

        public void Invoke(string methodName, float time)
        {
            EngineLoop.AddInvoke(this, methodName, time, -1f);
        }

        public void CancelInvoke()
        {
            EngineLoop.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.CancelInvoke(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
