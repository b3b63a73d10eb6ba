// Stand-in for Unity's UnityEngine.Behaviour (the engine is not available here).
// A component that can be enabled and disabled; for a MonoBehaviour that sends OnEnable/OnDisable.

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (!ReferenceEquals(mb, null)) EngineLoop.RefreshEnabledState(mb);
            }
        }
    }
}
