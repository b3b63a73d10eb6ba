// Stand-in for Unity's legacy UnityEngine.Animation, AnimationState and WrapMode (the engine is not
// available here). There are no clips: this[name] gives a state for any name, and every clip is
// taken to last AnimationState.length = 1 second (at speed 1). A state started by Play or CrossFade
// plays on the frame clock (Time.time): with WrapMode Loop, PingPong or ClampForever it plays until
// stopped; otherwise (Once, Clamp, Default) it stops by itself once its time reaches length.
// Play and CrossFade stop the other states of the same layer (Unity's default PlayMode.StopSameLayer).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8,
    }

    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>Used by states whose own wrapMode is Default.</summary>
        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                if (name == null) return null;
                AnimationState s;
                if (!states.TryGetValue(name, out s))
                {
                    s = new AnimationState(this, name);
                    states[name] = s;
                }
                return s;
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in states.Values)
                    if (s.playing) return true;
                return false;
            }
        }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            foreach (AnimationState other in states.Values)
                if (other != s && other.layer == s.layer) other.Stop();
            s.Start();
            return true;
        }

        /// <summary>No blending here: the same as Play(animation).</summary>
        public void CrossFade(string animation, float fadeLength = 0.3f) { Play(animation); }
    }

    public class AnimationState
    {
        private readonly Animation owner;
        private bool started;
        private float startTime;
        private float speedValue = 1f;

        internal AnimationState(Animation owner, string name)
        {
            this.owner = owner;
            this.name = name;
        }

        public string name { get; set; }
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }

        /// <summary>Every clip lasts 1 second here.</summary>
        public float length => 1f;

        /// <summary>Changing the speed keeps the current time.</summary>
        public float speed
        {
            get { return speedValue; }
            set
            {
                float t = time;
                speedValue = value;
                if (started) time = t;
            }
        }

        /// <summary>Seconds into the clip, on the frame clock.</summary>
        public float time
        {
            get { return started ? (Time.time - startTime) * speedValue : 0f; }
            set { startTime = speedValue != 0f ? Time.time - value / speedValue : Time.time; }
        }

        public void AddMixingTransform(Transform mix, bool recursive = true) { }

        internal bool playing
        {
            get
            {
                if (!started) return false;
                WrapMode mode = wrapMode != WrapMode.Default ? wrapMode : owner.wrapMode;
                if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) return true;
                return System.Math.Abs(time) < length;
            }
        }

        internal void Start()
        {
            started = true;
            startTime = Time.time;
        }

        internal void Stop() { started = false; }
    }
}
