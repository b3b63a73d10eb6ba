// Stand-in for Unity's UnityEngine.Rigidbody, ForceMode and HingeJoint (the engine is not available here).
// Value holders: there is no physics world, nothing integrates the velocity. AddForce changes the
// velocity as one physics step (Time step EngineLoop.FrameTime) would (ForceMode.Force, mass 1:
// v += F*dt); not on a kinematic body.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            velocity += force * EngineLoop.FrameTime;
        }
    }

    public class HingeJoint : Component
    {
        public bool useMotor { get; set; }
    }
}
