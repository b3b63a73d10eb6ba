// Stand-in for Unity's coroutine yield instructions: UnityEngine.YieldInstruction, WaitForSeconds,
// WaitForEndOfFrame, CustomYieldInstruction and Coroutine (the engine is not available here).
// EngineLoop reads them when a coroutine yields one.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// Waits this many seconds of scaled time (Time.time).
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    /// Resumes after LateUpdate of the frame.
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// Waits while keepWaiting is true (checked once a frame). Like Unity's, it is an IEnumerator.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public virtual void Reset() { }
    }

    /// A running coroutine; yielding it waits until it has finished.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;                  // the IEnumerator passed to StartCoroutine
        internal readonly System.Collections.Generic.Stack<IEnumerator> m_stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal bool m_done;

        // What the coroutine waits for (set when it yields).
        internal int m_resumeFrame;             // not before this Time.frameCount
        internal double m_resumeTime;           // not before this Time.time (WaitForSeconds)
        internal bool m_atEndOfFrame;           // resumes in the end-of-frame phase
        internal AsyncOperation m_waitOperation;
        internal Coroutine m_waitCoroutine;

        internal Coroutine() { }
    }
}
