// Stand-in for Unity's UnityEngine.CharacterController (the engine is not available here).
// There is no physics world. Move(motion) moves the transform by exactly motion (nothing blocks it),
// and sets velocity = motion / Time.deltaTime. Grounding rule: a Move with negative y lands
// (isGrounded becomes true), a Move with positive y leaves the ground (false), y == 0 keeps the state.
// isGrounded is false until the first landing.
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
            transform.position = transform.position + motion;
            velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
            if (motion.y < 0f) isGrounded = true;
            else if (motion.y > 0f) isGrounded = false;
            return isGrounded && motion.y < 0f ? CollisionFlags.Below : CollisionFlags.None;
        }
    }
}
