// Stand-in for Unity's UnityEngine.Resources (the engine is not available here).
// The Resources folder is <program folder>/Resources (src/Resources copied beside the build):
//   TextAsset  <- <path>.txt | .xml | .json | .bytes | <path> as given;
//   GameObject <- <path>.prefab, a JSON description built by PrefabLoader (null if absent);
//   a Component type <- that component on the prefab's root;
//   any other Object type <- a blank placeholder named path (art and sound are not shipped).
// A loaded asset is kept and handed out again for the same path, as Unity does.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] s_textExtensions = { ".txt", ".xml", ".json", ".bytes", "" };
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            bool anyType = type == typeof(Object);

            if (anyType || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = LoadPrefab(path);
                if ((object)prefab != null)
                {
                    if (anyType || type == typeof(GameObject)) return prefab;
                    return prefab.GetComponent(type);
                }
                if (!anyType) return null;
            }
            if (anyType || type == typeof(TextAsset))
            {
                TextAsset text = LoadText(path);
                if ((object)text != null || !anyType) return text;
                return null;
            }
            return Cached(type.FullName + ":" + path, () => AssetFactory.Blank(type, path));
        }

        static GameObject LoadPrefab(string path)
        {
            string file = Path.Combine(Root, path + ".prefab");
            if (!File.Exists(file)) return null;
            return (GameObject)Cached("prefab:" + path, () => PrefabLoader.Load(file));
        }

        static TextAsset LoadText(string path)
        {
            foreach (string ext in s_textExtensions)
            {
                string file = Path.Combine(Root, path + ext);
                if (!File.Exists(file)) continue;
                return (TextAsset)Cached("text:" + path, () => new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file)));
            }
            return null;
        }

        static Object Cached(string key, Func<Object> make)
        {
            Object o;
            if (!s_cache.TryGetValue(key, out o) || o.m_destroyed)
            {
                o = make();
                s_cache[key] = o;
            }
            return o;
        }

        internal static void ClearCache()
        {
            s_cache.Clear();
        }
    }
}
