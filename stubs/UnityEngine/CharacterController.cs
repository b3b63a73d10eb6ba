// Stand-in for Unity's UnityEngine.CharacterController (the engine is not available here).
// There is no physics world but one ground: the plane y = 0, which stands in for a level's floor (the
// scenes are not written). Move(motion) moves the transform by motion, except that a move which would
// end below the plane stops on it; such a move, or one along the plane, lands (isGrounded,
// CollisionFlags.Below); a move that ends above the plane is in the air. Nothing else blocks a move.
// velocity = the distance moved / Time.deltaTime. isGrounded is false until the first Move.
namespace UnityEngine
{
    public enum CollisionFlags
    {
        None = 0,
        Below = 4,
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public Vector3 center { get; set; }
        public float height { get; set; } = 2f;
        public float radius { get; set; } = 0.5f;
        public float slopeLimit { get; set; } = 45f;
        public float stepOffset { get; set; } = 0.3f;
        public bool detectCollisions { get; set; } = true;

        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 from = transform.position;
            Vector3 to = from + motion;
            isGrounded = to.y <= 0f && motion.y <= 0f;
            if (to.y < 0f && motion.y < 0f) to.y = System.Math.Min(from.y, 0f);
            transform.position = to;
            velocity = Time.deltaTime > 0f ? (to - from) / Time.deltaTime : Vector3.zero;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }
}
