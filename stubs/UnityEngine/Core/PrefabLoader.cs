// Part of the stand-in for Unity's prefabs (the engine is not available here): builds a prefab asset
// from its plainest form, a JSON file in the Resources folder, and fills the serialized references
// an editor would have wired with placeholders.
//
//   { "name": "Shop", "active": true, "tag": "Untagged", "layer": 0,
//     "components": [ "Shop", { "type": "Button", "fields": { "onClick": "Shop.OnBuy" } },
//                     { "type": "ShopItem", "fields": { "price": 10, "title": "x", "icons": 3 } } ],
//     "children": [ { "name": "Panel", "active": false, "components": ["Image"] } ] }
//
// Component types are found by simple name (AssetFactory.FindObjectType). "fields" (fields or
// properties): a number, string or bool sets the member, [x, y, z] a Vector3 (or Vector2, Color); for a GameObject or component member a
// string is a path of child names from the prefab root ("Panel/Icon"; "" is the root itself), and an
// array of such strings fills an array/List; an integer for an array/List makes that many elements
// (each its own placeholder for Objects, default values otherwise);
// for a UnityEvent, "[path:]Type.Method[(arg)]" (or an array of them) adds a persistent listener
// calling Method on the Type component (or the GameObject, e.g. "Panel:GameObject.SetActive(true)") at
// path, else on the first Type in the prefab, with the one
// constant argument the editor set: a number, true/false, 'text', or a path (the object there);
// null leaves a reference None (as an editor allows: no placeholder).
// "tag" and "layer" are optional.
//
// Placeholder rule (also used by EngineLoop.CreateSceneObject): for each component of a game type
// (not a stand-in type), every public or [SerializeField] instance field still null gets its own
// blank placeholder, never another field's object:
//   Component T -> a new child named after the field carrying a T (a game script's child inactive, so
//                  it never runs; its own fields filled the same way, up to MaxDepth levels);
//   GameObject  -> a new blank child named after the field; Transform -> that child's transform;
//   other Object (Sprite, AudioClip, Material...) -> a blank instance;
//   array / List<T> -> empty; string -> ""; UnityEvent or [Serializable] plain class -> a new instance.
// Object fields marked [HideInInspector] stay null (an editor cannot wire them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        const int MaxDepth = 3;

        public static GameObject Load(string file)
        {
            EngineLoop.s_buildingAsset++;
            try
            {
                var options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), options))
                {
                    var fieldSets = new List<KeyValuePair<Component, JsonElement>>();
                    GameObject root = Build(doc.RootElement, null, fieldSets, file);
                    foreach (var fs in fieldSets) ApplyFields(fs.Key, fs.Value, root, file);
                    FillPlaceholders(root);
                    return root;
                }
            }
            finally { EngineLoop.s_buildingAsset--; }
        }

        static GameObject Build(JsonElement node, GameObject parent, List<KeyValuePair<Component, JsonElement>> fieldSets, string file)
        {
            JsonElement e;
            GameObject go = new GameObject(node.TryGetProperty("name", out e) ? e.GetString() : "GameObject");
            if ((object)parent != null) go.transform.SetParent(parent.transform, false);
            if (node.TryGetProperty("active", out e) && e.ValueKind == JsonValueKind.False) go.m_activeSelf = false;
            if (node.TryGetProperty("tag", out e)) go.tag = e.GetString();
            if (node.TryGetProperty("layer", out e)) go.layer = e.GetInt32();

            if (node.TryGetProperty("components", out e))
                foreach (JsonElement c in e.EnumerateArray())
                {
                    bool simple = c.ValueKind == JsonValueKind.String;
                    string typeName = simple ? c.GetString() : c.GetProperty("type").GetString();
                    Type t = AssetFactory.FindObjectType(typeName);
                    if (t == null || !typeof(Component).IsAssignableFrom(t))
                        throw new InvalidDataException(file + ": unknown component type '" + typeName + "'");
                    Component comp = EngineLoop.AddComponent(go, t);
                    JsonElement fields;
                    if (!simple && c.TryGetProperty("fields", out fields))
                        fieldSets.Add(new KeyValuePair<Component, JsonElement>(comp, fields));
                }

            if (node.TryGetProperty("children", out e))
                foreach (JsonElement child in e.EnumerateArray()) Build(child, go, fieldSets, file);
            return go;
        }

        // ---- "fields" ----------------------------------------------------------------------

        static void ApplyFields(Component c, JsonElement fields, GameObject root, string file)
        {
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                Member m = Member.Find(c.GetType(), p.Name);
                if (m == null) throw new InvalidDataException(file + ": " + c.GetType().Name + " has no field '" + p.Name + "'");
                JsonElement v = p.Value;
                Type elem;
                if (v.ValueKind == JsonValueKind.Null)
                {
                    m.Set(c, null);
                    s_none.GetOrCreateValue(c).Add(p.Name);
                    continue;
                }
                if (typeof(UnityEventBase).IsAssignableFrom(m.Type) && (v.ValueKind == JsonValueKind.String || v.ValueKind == JsonValueKind.Array))
                {
                    UnityEventBase ev = (UnityEventBase)m.Get(c);
                    if (ev == null) { ev = (UnityEventBase)Activator.CreateInstance(m.Type, true); m.Set(c, ev); }
                    if (v.ValueKind == JsonValueKind.String) AddListener(ev, v.GetString(), root, file);
                    else foreach (JsonElement item in v.EnumerateArray()) AddListener(ev, item.GetString(), root, file);
                }
                else if (v.ValueKind == JsonValueKind.Number && (elem = ElementType(m.Type)) != null)
                {
                    int n = v.GetInt32();
                    IList list = m.Type.IsArray ? (IList)Array.CreateInstance(elem, n) : (IList)Activator.CreateInstance(m.Type);
                    for (int i = 0; i < n; i++)
                    {
                        object item = elem.IsValueType ? Activator.CreateInstance(elem)
                                    : MakeValue(elem, p.Name + i, c.gameObject, root, 1, false);
                        if (m.Type.IsArray) list[i] = item; else list.Add(item);
                    }
                    m.Set(c, list);
                }
                else if (v.ValueKind == JsonValueKind.String && typeof(Object).IsAssignableFrom(m.Type))
                {
                    m.Set(c, AtPath(root, v.GetString(), m.Type, file));
                }
                else if (v.ValueKind == JsonValueKind.Array && IsObjectCollection(m.Type, out elem))
                {
                    int n = v.GetArrayLength();
                    IList list = m.Type.IsArray ? (IList)Array.CreateInstance(elem, n) : (IList)Activator.CreateInstance(m.Type);
                    int i = 0;
                    foreach (JsonElement item in v.EnumerateArray())
                    {
                        object o = AtPath(root, item.GetString(), elem, file);
                        if (m.Type.IsArray) list[i++] = o; else list.Add(o);
                    }
                    m.Set(c, list);
                }
                else
                {
                    m.Set(c, Convert(v, m.Type, file, p.Name));
                }
            }
        }

        static readonly System.Text.RegularExpressions.Regex s_listener =
            new System.Text.RegularExpressions.Regex(@"^(?:(?<path>[^:(]*):)?(?<type>\w+)\.(?<method>\w+)(?:\((?<arg>.*)\))?$");

        /// A persistent listener "[path:]Type.Method[(arg)]": Method of the Type component at path (else
        /// the first Type in the prefab), with its one constant argument if given: a number, true/false,
        /// 'text', or a path from the prefab root (the object there, for a GameObject or component parameter).
        static void AddListener(UnityEventBase ev, string s, GameObject root, string file)
        {
            var match = s_listener.Match(s);
            Type targetType = match.Success ? AssetFactory.FindObjectType(match.Groups["type"].Value) : null;
            Object target = null;
            if (targetType != null)
                target = match.Groups["path"].Success ? AtPath(root, match.Groups["path"].Value, targetType, file)
                                                      : FirstInHierarchy(root, targetType);
            if ((object)target == null) throw new InvalidDataException(file + ": no component for listener '" + s + "'");
            string method = match.Groups["method"].Value;
            int count = match.Groups["arg"].Success ? 1 : 0;
            MethodInfo mi = null;
            for (Type t = targetType; t != null && mi == null; t = t.BaseType)
                foreach (MethodInfo cand in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (cand.Name == method && cand.GetParameters().Length == count) { mi = cand; break; }
            if (mi == null) throw new InvalidDataException(file + ": " + targetType.Name + " has no method for listener '" + s + "'");
            if (count == 0)
            {
                ev.AddPersistentListener(target, method);
                return;
            }
            string arg = match.Groups["arg"].Value.Trim();
            Type pt = mi.GetParameters()[0].ParameterType;
            object value;
            if (typeof(Object).IsAssignableFrom(pt)) value = AtPath(root, arg, pt, file);
            else if (arg.Length >= 2 && arg[0] == '\'' && arg[arg.Length - 1] == '\'') value = arg.Substring(1, arg.Length - 2);
            else value = pt.IsEnum ? Enum.Parse(pt, arg) : System.Convert.ChangeType(arg, pt, CultureInfo.InvariantCulture);
            ev.AddPersistentListener(target, method, value);
        }

        /// The object at a path of child names from the prefab root ("a/b"): the GameObject, its
        /// transform, or its component of the wanted type.
        static Object AtPath(GameObject root, string path, Type t, string file)
        {
            Transform at = root.transform.Find(path);
            Object found = null;
            if ((object)at != null)
            {
                if (t == typeof(GameObject)) found = at.gameObject;
                else if (typeof(Component).IsAssignableFrom(t)) found = at.gameObject.GetComponent(t);
            }
            if ((object)found == null) throw new InvalidDataException(file + ": no " + t.Name + " at '" + path + "'");
            return found;
        }

        /// The element type of an array or List<T>, else null.
        static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 ? t.GetElementType() : null;
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        static bool IsObjectCollection(Type t, out Type elem)
        {
            elem = ElementType(t);
            return elem != null && typeof(Object).IsAssignableFrom(elem);
        }

        static object Convert(JsonElement v, Type t, string file, string field)
        {
            switch (v.ValueKind)
            {
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Number:
                    if (t.IsEnum) return Enum.ToObject(t, v.GetInt64());
                    return System.Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
                case JsonValueKind.String:
                    if (t.IsEnum) return Enum.Parse(t, v.GetString(), true);
                    return System.Convert.ChangeType(v.GetString(), t, CultureInfo.InvariantCulture);
                case JsonValueKind.Array:
                    // A Vector2/3 or Color: its components in order, [x, y, z].
                    object[] parts = new object[v.GetArrayLength()];
                    Type[] types = new Type[parts.Length];
                    int n = 0;
                    foreach (JsonElement e in v.EnumerateArray()) { types[n] = typeof(float); parts[n++] = e.GetSingle(); }
                    ConstructorInfo ctor = t.GetConstructor(types);
                    if (ctor != null) return ctor.Invoke(parts);
                    break;
            }
            throw new InvalidDataException(file + ": unsupported value for '" + field + "'");
        }

        /// A field, or a property with a setter, of a type or its base types (private ones too).
        sealed class Member
        {
            FieldInfo f;
            PropertyInfo p;
            public Type Type { get { return f != null ? f.FieldType : p.PropertyType; } }
            public object Get(object o) { return f != null ? f.GetValue(o) : p.GetValue(o); }
            public void Set(object o, object v) { if (f != null) f.SetValue(o, v); else p.SetValue(o, v); }

            public static Member Find(Type type, string name)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; t != null; t = t.BaseType)
                {
                    FieldInfo f = t.GetField(name, flags);
                    if (f != null) return new Member { f = f };
                    PropertyInfo p = t.GetProperty(name, flags);
                    if (p != null && p.GetIndexParameters().Length == 0 && (p.CanWrite || typeof(UnityEventBase).IsAssignableFrom(p.PropertyType)))
                        return new Member { p = p };
                }
                return null;
            }
        }

        static Component FirstInHierarchy(GameObject root, Type t)
        {
            List<GameObject> all = new List<GameObject>();
            EngineLoop.CollectHierarchy(root, all);
            foreach (GameObject g in all)
                foreach (Component c in g.m_components)
                    if (t.IsInstanceOfType(c)) return c;
            return null;
        }

        // ---- placeholders ------------------------------------------------------------------

        public static void FillPlaceholders(GameObject root)
        {
            List<GameObject> all = new List<GameObject>();
            EngineLoop.CollectHierarchy(root, all);
            foreach (GameObject g in all)
                foreach (Component c in g.m_components.ToArray())
                    if (IsGameType(c.GetType())) FillObject(c, g, root, 0);
        }

        static bool IsGameType(Type t)
        {
            return t.Assembly != typeof(Object).Assembly;
        }

        /// Fields a prefab file set to null (None): they get no placeholder.
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, HashSet<string>> s_none
            = new System.Runtime.CompilerServices.ConditionalWeakTable<object, HashSet<string>>();

        static void FillObject(object target, GameObject owner, GameObject root, int depth)
        {
            HashSet<string> none;
            s_none.TryGetValue(target, out none);
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null || (none != null && none.Contains(f.Name))) continue;
                object v = MakeValue(f.FieldType, f.Name, owner, root, depth, f.IsDefined(typeof(HideInInspector), true));
                if (v != null) f.SetValue(target, v);
            }
        }

        static object MakeValue(Type t, string name, GameObject owner, GameObject root, int depth, bool hidden)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return t.GetArrayRank() == 1 ? Array.CreateInstance(t.GetElementType(), 0) : null;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (hidden) return null;
                if (t == typeof(GameObject)) return NewChild(owner, name);
                if (typeof(Transform).IsAssignableFrom(t))
                {
                    GameObject child = NewChild(owner, name);
                    if (t == typeof(RectTransform)) EngineLoop.UseRectTransform(child);
                    return child.transform;
                }
                if (typeof(Component).IsAssignableFrom(t))
                {
                    // An abstract game type (MainController) is a scene object that a prefab can't reference.
                    if (t.IsAbstract || depth >= MaxDepth) return null;
                    GameObject child = NewChild(owner, name);
                    // A game script's placeholder stays inactive: it never runs (no Awake taking a singleton).
                    if (IsGameType(t)) child.m_activeSelf = false;
                    Component made = EngineLoop.AddComponent(child, t);
                    foreach (Component c in child.m_components.ToArray())
                        if (IsGameType(c.GetType())) FillObject(c, child, root, depth + 1);
                    return made;
                }
                if (t == typeof(Object)) return null;
                return AssetFactory.Blank(t, name);
            }
            if (t.IsAbstract || t.IsInterface || t.IsValueType) return null;
            if (typeof(UnityEventBase).IsAssignableFrom(t)) return Activator.CreateInstance(t, true);
            if (Cloner.IsSerializablePlainClass(t) && depth < MaxDepth && t.GetConstructor(Type.EmptyTypes) != null)
            {
                object o = Activator.CreateInstance(t);
                FillObject(o, owner, root, depth + 1);
                return o;
            }
            return null;
        }

        static GameObject NewChild(GameObject owner, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(owner.transform, false);
            return child;
        }

        static readonly Dictionary<Type, FieldInfo[]> s_fieldCache = new Dictionary<Type, FieldInfo[]>();

        /// The fields Unity would serialize: public or [SerializeField], instance, not readonly or
        /// [NonSerialized], declared by the type or its game-side base classes.
        static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] fields;
            if (s_fieldCache.TryGetValue(type, out fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(object) && IsGameType(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(flags))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false))
                        list.Add(f);
            fields = list.ToArray();
            s_fieldCache[type] = fields;
            return fields;
        }
    }
}
