// Stand-in for Unity's UnityEngine.LayerMask (the engine is not available here).
// Layer names: Unity's built-in ones keep their numbers (Default 0, TransparentFX 1, Ignore Raycast 2,
// Water 4, UI 5); any other name gets the next free user layer (8..31) on first use, so a name always
// maps to the same number during a run. Null or empty names give -1.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
        };
        private static int nextUserLayer = 8;

        private int mask;

        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { mask = intVal };

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (layers)
            {
                int layer;
                if (layers.TryGetValue(layerName, out layer)) return layer;
                if (nextUserLayer > 31) return -1;
                layer = nextUserLayer++;
                layers[layerName] = layer;
                return layer;
            }
        }

        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            if (layerNames == null) return 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) m |= 1 << layer;
            }
            return m;
        }
    }
}
