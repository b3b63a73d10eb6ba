// Stand-in for Unity's UnityEngine.Camera (the engine is not available here). Nothing is drawn.
// Projection: the real pinhole projection from the camera's transform (position, rotation; it looks
// along its local +z) onto the fixed 1280 x 720 screen (Screen.width x Screen.height), pixels from
// the bottom-left: a point straight ahead lands in the screen centre (640, 360); fieldOfView (60) is
// the vertical angle; z of the result is the depth along the view direction in world units.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        /// <summary>World units to pixels at a depth.</summary>
        private float PixelsPerUnit(float depth)
        {
            float halfHeight = depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return halfHeight != 0f ? Screen.height * 0.5f / halfHeight : 0f;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float scale = PixelsPerUnit(local.z);
            return new Vector3(Screen.width * 0.5f + local.x * scale, Screen.height * 0.5f + local.y * scale, local.z);
        }
    }
}
