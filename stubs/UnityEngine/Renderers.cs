// Stand-in for Unity's UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer and
// TrailRenderer (the engine is not available here). Value holders: nothing is drawn.
// material / materials are this renderer's own instances, as in Unity: made on first use (one
// material), and copied on first use by a renderer cloned with Instantiate, so clones share none.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] mats;
        // Marks whose instances mats holds: Instantiate leaves a clone's own (fresh) token, so the
        // clone sees mats as the original's and copies them.
        private readonly object token = new object();
        private object matsToken;

        public bool enabled { get; set; } = true;

        public Material material
        {
            get { return materials[0]; }
            set { materials = new Material[] { value }; }
        }

        public Material[] materials
        {
            get
            {
                if (mats == null || mats.Length == 0)
                {
                    mats = new Material[] { new Material(Shader.Find("Standard")) { name = "Default-Material (Instance)" } };
                }
                else if (matsToken != token)
                {
                    Material[] own = new Material[mats.Length];
                    for (int i = 0; i < mats.Length; i++) own[i] = mats[i] != null ? new Material(mats[i]) : null;
                    mats = own;
                }
                matsToken = token;
                return mats;
            }
            set
            {
                mats = value;
                matsToken = token;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }
}
