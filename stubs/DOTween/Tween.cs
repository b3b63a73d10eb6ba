// Stand-in for DOTween's (Demigiant, DG.Tweening) Tween, Tweener, Sequence and TweenCallback
// (the library is not available here). A tween waits its delay, then moves its value from the
// value found when it starts to the end value over its duration, with its ease, on the engine's
// frame clock; at the end it fires OnComplete and is killed (DOTween's autoKill default).
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>Base of tweeners and sequences.</summary>
    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal Ease ease;
        internal bool isIndependentUpdate;
        internal TweenCallback onComplete;
        internal bool isPlaying = true;
        /// <summary>False once killed or completed.</summary>
        internal bool active = true;
        internal Sequence sequenceParent;
        /// <summary>Time inside a parent sequence at which this tween starts.</summary>
        internal float sequencedPosition;
        internal bool completedInSequence;
        float delayElapsed;
        float position;

        /// <summary>Puts the value at position p (0..duration). False when a target was destroyed.</summary>
        internal abstract bool Goto(float p);

        /// <summary>One frame of a top-level tween.</summary>
        internal void Update(float dt)
        {
            if (!active || !isPlaying) return;
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay - 1e-5f) return;
                dt = Math.Max(0f, delayElapsed - delay);
                delayElapsed = delay;
            }
            position += dt;
            // Frame times add up with float error: within 1e-5 s of the end counts as the end.
            if (position > duration - 1e-5f) position = duration;
            if (!Goto(position))
            {
                KillQuietly();
                return;
            }
            if (active && position >= duration) Finish();
        }

        /// <summary>Kill; with complete the value jumps to the end and OnComplete fires.</summary>
        internal void Kill(bool complete)
        {
            if (!active) return;
            if (!complete)
            {
                KillQuietly();
                return;
            }
            delayElapsed = delay;
            position = duration;
            if (!Goto(duration))
            {
                KillQuietly();
                return;
            }
            if (active) Finish();
        }

        internal void KillQuietly()
        {
            active = false;
            TweenManager.Remove(this);
        }

        void Finish()
        {
            active = false;
            TweenManager.Remove(this);
            if (onComplete != null) onComplete();
        }

        /// <summary>True when the target is a Unity object that was destroyed.</summary>
        internal bool TargetDestroyed()
        {
            UnityEngine.Object o = target as UnityEngine.Object;
            return !ReferenceEquals(o, null) && o == null;
        }
    }

    /// <summary>A tween of one value: startup reads the start value, apply sets the eased value.</summary>
    public class Tweener : Tween
    {
        internal Action startup;
        internal Action<float> apply;
        bool startupDone;

        internal Tweener() { }

        internal override bool Goto(float p)
        {
            if (TargetDestroyed()) return false;
            if (!startupDone)
            {
                startupDone = true;
                if (startup != null) startup();
            }
            float t = duration > 0f ? p / duration : 1f;
            apply(EaseManager.Evaluate(ease, t));
            return true;
        }
    }

    /// <summary>
    /// Tweens laid on one timeline: Append puts a tween after the ones already there. The sequence's
    /// own ease (Linear by default, as in DOTween) warps its timeline; each nested tween keeps its
    /// ease, starts (reads its start value) when the timeline reaches it and fires its OnComplete
    /// when the timeline passes its end.
    /// </summary>
    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> children = new List<Tween>();

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal override bool Goto(float p)
        {
            if (TargetDestroyed()) return false;
            float t = duration > 0f ? EaseManager.Evaluate(ease, p / duration) * duration : 0f;
            if (p >= duration) t = duration;
            for (int i = 0; i < children.Count; i++)
            {
                Tween child = children[i];
                if (child.completedInSequence || t < child.sequencedPosition) continue;
                float cp = t - child.sequencedPosition;
                if (cp > child.duration - 1e-5f) cp = child.duration;
                if (!child.Goto(cp)) return false;
                if (cp >= child.duration)
                {
                    child.completedInSequence = true;
                    if (child.onComplete != null) child.onComplete();
                    if (!active) return true;
                }
            }
            return true;
        }
    }
}
