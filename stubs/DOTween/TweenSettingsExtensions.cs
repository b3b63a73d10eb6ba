// Stand-in for DOTween's (Demigiant, DG.Tweening) TweenSettingsExtensions and TweenExtensions
// (the library is not available here): the settings the game chains on its tweens.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>Seconds to wait before the tween starts (before it reads its start value).</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>True: runs on unscaled time (goes on while Time.timeScale is 0).</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>Puts the tween at the end of the sequence (after its own delay, if any).</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s == null || t == null || !t.active || t.sequenceParent != null) return s;
            TweenManager.Remove(t);
            t.sequenceParent = s;
            t.sequencedPosition = s.duration + t.delay;
            s.duration = t.sequencedPosition + t.duration;
            s.children.Add(t);
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Plays a paused tween (new tweens play at once, as with DOTween's autoPlay).</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active) t.isPlaying = true;
            return t;
        }
    }
}
