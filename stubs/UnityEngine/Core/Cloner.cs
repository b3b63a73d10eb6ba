// Part of the stand-in for Unity's Object.Instantiate (the engine is not available here).
// Cloning a GameObject (or a component: its GameObject) copies the whole hierarchy: the GameObjects,
// their transforms, and each component with its instance fields. References to objects inside the
// copied hierarchy point to their copies; arrays and List<T> are new with their elements mapped the
// same way; [Serializable] plain classes are copied deeply; a UnityEvent is a new event with its
// persistent listeners (the editor-made ones) retargeted, runtime listeners are not copied (as in
// Unity). Other reference fields that Unity does not serialize (dictionaries, delegates, engine
// state) and [NonSerialized] fields keep the new component's own initial value, so clones share no
// mutable state. Then the clone gets Awake/OnEnable if active. Its name is the original's + "(Clone)".
// Other Objects (a Material, a Sprite...) are copied member by member.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        const int MaxDepth = 10;
        static readonly object Keep = new object();   // "leave the clone's own value"
        static readonly MethodInfo s_memberwiseClone =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if ((object)go == null && (object)comp == null)
            {
                Object copy = (Object)s_memberwiseClone.Invoke(original, null);
                copy.m_instanceId = 0;
                copy.m_destroyed = false;
                copy.GetInstanceID();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            GameObject srcRoot = (object)go != null ? go : comp.m_gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone;
            EngineLoop.s_suspendLifecycle++;
            try
            {
                clone = CloneObjects(srcRoot, null, map, pairs);
                clone.name = srcRoot.name + "(Clone)";
                Transform src = srcRoot.m_transform;
                if ((object)src.m_parent != null)
                {
                    clone.m_transform.position = src.position;
                    clone.m_transform.rotation = src.rotation;
                }
                foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            }
            finally { EngineLoop.s_suspendLifecycle--; }

            if (clone.activeInHierarchy) EngineLoop.OnActiveInHierarchyChanged(clone);
            return (object)go != null ? (Object)clone : (Object)map[comp];
        }

        static GameObject CloneObjects(GameObject src, Transform parent, Dictionary<object, object> map,
                                       List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.name);
            if (src.m_transform is RectTransform) EngineLoop.UseRectTransform(dst);
            dst.m_activeSelf = src.m_activeSelf;
            dst.layer = src.layer;
            dst.tag = src.tag;
            dst.m_transform.CopyFrom(src.m_transform);
            if ((object)parent != null)
            {
                dst.m_transform.m_parent = parent;
                parent.m_children.Add(dst.m_transform);
            }
            map[src] = dst;
            map[src.m_transform] = dst.m_transform;

            foreach (Component sc in src.m_components)
            {
                if (sc is Transform) continue;
                Component dc = (Component)Activator.CreateInstance(sc.GetType(), true);
                EngineLoop.AttachComponent(dst, dc);
                Behaviour sb = sc as Behaviour;
                if ((object)sb != null) ((Behaviour)dc).m_enabled = sb.m_enabled;
                map[sc] = dc;
                pairs.Add(new KeyValuePair<Component, Component>(sc, dc));
            }
            foreach (Transform child in src.m_transform.m_children)
                CloneObjects(child.m_gameObject, dst.m_transform, map, pairs);
            return dst;
        }

        // ---- fields ------------------------------------------------------------------------

        static readonly Dictionary<Type, FieldInfo[]> s_fieldCache = new Dictionary<Type, FieldInfo[]>();

        /// Instance fields of the type and its base classes, down to (not including) the engine's own
        /// Object/Component/Behaviour/MonoBehaviour, whose state the cloner sets itself.
        static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] fields;
            if (s_fieldCache.TryGetValue(type, out fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                                 && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(flags))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsLiteral) list.Add(f);
            fields = list.ToArray();
            s_fieldCache[type] = fields;
            return fields;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(src.GetType()))
            {
                object v = CopyValue(f.GetValue(src), map, 0);
                if (!ReferenceEquals(v, Keep)) f.SetValue(dst, v);
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            Object o = v as Object;
            if ((object)o != null)
            {
                object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (depth >= MaxDepth) return Keep;

            Array a = v as Array;
            if (a != null)
            {
                Array copy = (Array)a.Clone();
                Type elem = t.GetElementType();
                if (!elem.IsPrimitive && !elem.IsEnum && elem != typeof(string) && a.Rank == 1)
                    for (int i = 0; i < copy.Length; i++)
                    {
                        object e = CopyValue(a.GetValue(i), map, depth + 1);
                        if (!ReferenceEquals(e, Keep)) copy.SetValue(e, i);
                    }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)v;
                IList copy = (IList)Activator.CreateInstance(t, src.Count);
                foreach (object item in src)
                {
                    object e = CopyValue(item, map, depth + 1);
                    copy.Add(ReferenceEquals(e, Keep) ? item : e);
                }
                return copy;
            }
            UnityEventBase ev = v as UnityEventBase;
            if (ev != null)
            {
                UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(t, true);
                foreach (PersistentCall call in ev.persistentCalls)
                {
                    object arg = CopyValue(call.argument, map, depth + 1);
                    copy.persistentCalls.Add(new PersistentCall { target = (Object)CopyValue(call.target, map, depth + 1),
                        methodName = call.methodName, hasArgument = call.hasArgument, argument = ReferenceEquals(arg, Keep) ? call.argument : arg });
                }
                return copy;
            }
            if (IsSerializablePlainClass(t))
            {
                object copy = s_memberwiseClone.Invoke(v, null);
                foreach (FieldInfo f in Fields(t))
                {
                    object e = CopyValue(f.GetValue(v), map, depth + 1);
                    if (!ReferenceEquals(e, Keep)) f.SetValue(copy, e);
                }
                return copy;
            }
            return Keep;
        }

        /// A class marked [Serializable] that is the game's or a stand-in's own (not a .NET collection,
        /// a delegate or an engine Object): Unity serializes such a field by value.
        internal static bool IsSerializablePlainClass(Type t)
        {
            if (t.IsValueType || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t) || typeof(Object).IsAssignableFrom(t)) return false;
            if (!t.IsDefined(typeof(SerializableAttribute), false)) return false;
            string ns = t.Namespace ?? "";
            return !ns.StartsWith("System") && !ns.StartsWith("Microsoft");
        }
    }
}
