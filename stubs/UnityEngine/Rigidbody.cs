// Stand-in for Unity's UnityEngine.Rigidbody, ForceMode and HingeJoint (the engine is not available here).
// Value holders: there is no physics world, nothing integrates the velocity. AddForce changes the
// velocity as one physics step (Time step EngineLoop.FrameTime) would: Force v += F*dt/mass,
// Acceleration v += F*dt, Impulse v += F/mass, VelocityChange v += F; none on a kinematic body.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            float dt = EngineLoop.FrameTime;
            switch (mode)
            {
                case ForceMode.Force: velocity += force * dt / mass; break;
                case ForceMode.Acceleration: velocity += force * dt; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
    }

    public class HingeJoint : Component
    {
        public bool useMotor { get; set; }
    }
}
