// Part of the stand-in for Unity's asset handling (the engine is not available here):
// blank placeholder objects (for art that is not shipped) and component type lookup by simple name
// (as a prefab names its scripts).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class AssetFactory
    {
        /// A blank instance of an Object type (a concrete subclass when it is abstract), named name.
        public static Object Blank(Type type, string name)
        {
            Type t = Concrete(type);
            if (t == null) return null;
            Object o = Create(t);
            o.name = name;
            return o;
        }

        /// type itself if it can be created, else its first concrete subclass in the same assembly.
        public static Type Concrete(Type type)
        {
            if (!type.IsAbstract && !type.IsInterface) return type;
            foreach (Type t in type.Assembly.GetTypes())
                if (!t.IsAbstract && type.IsAssignableFrom(t)) return t;
            return null;
        }

        /// Creates an instance with the parameterless constructor, else the constructor with the
        /// fewest parameters that accepts default arguments, else without any constructor.
        static Object Create(Type t)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            ConstructorInfo[] ctors = t.GetConstructors(flags);
            Array.Sort(ctors, (a, b) => a.GetParameters().Length.CompareTo(b.GetParameters().Length));
            foreach (ConstructorInfo c in ctors)
            {
                ParameterInfo[] ps = c.GetParameters();
                object[] args = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                    args[i] = ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
                try { return (Object)c.Invoke(args); }
                catch (TargetInvocationException) { }
            }
            Object o = (Object)RuntimeHelpers.GetUninitializedObject(t);
            o.GetInstanceID();
            return o;
        }

        // ---- component types by name -------------------------------------------------------

        static readonly Dictionary<string, Type> s_typeCache = new Dictionary<string, Type>();
        static Dictionary<string, List<Type>> s_byName;
        static int s_indexedAssemblies;

        static readonly string[] s_namespaceOrder = { null, "UnityEngine", "UnityEngine.UI", "Spine.Unity" };

        /// The UnityEngine.Object type with this simple name (or full name): the global namespace
        /// first, then UnityEngine, UnityEngine.UI, Spine.Unity, then any other. Null if none.
        public static Type FindObjectType(string name)
        {
            Type found;
            if (s_typeCache.TryGetValue(name, out found)) return found;
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (s_byName == null || s_indexedAssemblies != assemblies.Length) Index(assemblies);

            string simple = name.Substring(name.LastIndexOf('.') + 1);
            List<Type> candidates;
            if (s_byName.TryGetValue(simple, out candidates))
            {
                foreach (Type t in candidates)
                    if (t.FullName == name) found = t;
                if (found == null)
                    foreach (string ns in s_namespaceOrder)
                    {
                        found = candidates.Find(t => t.Namespace == ns);
                        if (found != null) break;
                    }
                if (found == null && name == simple) found = candidates[0];
            }
            if (found != null) s_typeCache[name] = found;
            return found;
        }

        static void Index(Assembly[] assemblies)
        {
            s_byName = new Dictionary<string, List<Type>>();
            s_indexedAssemblies = assemblies.Length;
            foreach (Assembly a in assemblies)
            {
                string an = a.GetName().Name ?? "";
                if (an.StartsWith("System") || an.StartsWith("Microsoft") || an == "mscorlib" || an == "netstandard") continue;
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t == null || !typeof(Object).IsAssignableFrom(t)) continue;
                    List<Type> list;
                    if (!s_byName.TryGetValue(t.Name, out list)) s_byName[t.Name] = list = new List<Type>();
                    list.Add(t);
                }
            }
        }
    }
}
