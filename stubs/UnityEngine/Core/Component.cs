// Stand-in for Unity's UnityEngine.Component (the engine is not available here).
// A part of a GameObject; most members hand on to the GameObject.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Hands each member on to the owning GameObject in m_gameObject, which
    /// EngineLoop.AttachComponent sets. With no owner, name falls back to the base object's name,
    /// gameObject gives null, and the other members throw NullReferenceException.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }

        public override string name
        {
            get { return ReferenceEquals(m_gameObject, null) ? base.name : m_gameObject.name; }
            set { if (ReferenceEquals(m_gameObject, null)) base.name = value; else m_gameObject.name = value; }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        public bool CompareTag(string tag) { return m_gameObject.CompareTag(tag); }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }

        public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }

        // Unity 4 shortcut properties.
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
    }
}
