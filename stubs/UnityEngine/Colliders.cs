// Stand-in for Unity's UnityEngine.Collider, BoxCollider, SphereCollider, CapsuleCollider and
// Collision (the engine is not available here). Value holders: there is no physics world.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public class CapsuleCollider : Collider
    {
    }

    /// <summary>Handed to OnCollisionEnter; nothing in the stand-in sends it, a test may build one.</summary>
    public class Collision
    {
        public Collider collider { get; set; }
    }
}
