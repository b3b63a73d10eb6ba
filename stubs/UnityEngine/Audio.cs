// Stand-in for Unity's UnityEngine.AudioSource, AudioClip and AudioListener (the engine is not
// available here). Nothing is heard. A clip lasts AudioClip.length = 1 second; a non-looping source
// stops playing by itself once its clip's length has passed on the frame clock (Time.time);
// a looping one plays until Stop. Play with no clip plays nothing.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Every clip lasts 1 second here.</summary>
        public float length => 1f;
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        private bool started;
        private bool paused;
        private float startTime;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;

        public bool isPlaying
        {
            get
            {
                if (!started || paused || clip == null) return false;
                return loop || Time.time - startTime < clip.length;
            }
        }

        public void Play()
        {
            started = clip != null;
            paused = false;
            startTime = Time.time;
        }

        public void Stop()
        {
            started = false;
            paused = false;
        }
    }
}
