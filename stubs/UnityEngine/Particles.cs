// Stand-in for Unity's UnityEngine.ParticleSystem and the legacy ParticleEmitter (the engine is not
// available here). Value holders: nothing is emitted. isPlaying is true from Play until Stop.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool loop { get; set; } = true;
        public float startLifetime { get; set; } = 5f;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
    }
}
