// Stand-in for Unity's UnityEngine.AsyncOperation (the engine is not available here).
// Returned by the level loads: progress reaches 0.9, then, once allowSceneActivation is true,
// the (empty) level is activated on the next frame and isDone becomes true.

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string m_levelName;
        internal bool m_additive;

        public bool isDone { get; internal set; }

        public float progress { get; internal set; }

        public bool allowSceneActivation { get; set; } = true;
    }
}
