// Stand-in for DOTween's (Demigiant, DG.Tweening) static DOTween class and its hidden updater
// (the library is not available here). Tweens run in the Update of a hidden MonoBehaviour on a
// DontDestroyOnLoad GameObject "[DOTween]", created on first use and again if it was destroyed
// (EngineLoop.Reset destroys every object; the tweens of the old run are dropped then).
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>A new empty sequence, playing (it completes after its delay if nothing is appended).</summary>
        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            TweenManager.Add(s);
            return s;
        }

        /// <summary>Kills the running tweens whose target is the given object; the count killed.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in TweenManager.Running())
            {
                if (t.active && t.target != null && ReferenceEquals(t.target, targetOrId))
                {
                    t.Kill(complete);
                    n++;
                }
            }
            return n;
        }

        public static int PauseAll()
        {
            int n = 0;
            foreach (Tween t in TweenManager.Running())
            {
                if (t.isPlaying) n++;
                t.isPlaying = false;
            }
            return n;
        }

        public static int PlayAll()
        {
            int n = 0;
            foreach (Tween t in TweenManager.Running())
            {
                if (!t.isPlaying) n++;
                t.isPlaying = true;
            }
            return n;
        }

        /// <summary>Kills every tween without callbacks; destroy also removes the updater object.</summary>
        public static void Clear(bool destroy = false)
        {
            TweenManager.KillAll();
            if (destroy) TweenManager.DestroyUpdater();
        }
    }

    /// <summary>The running top-level tweens (nested ones live in their sequence).</summary>
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static Core.DOTweenComponent updater;

        internal static void Add(Tween t)
        {
            EnsureUpdater();
            tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        internal static Tween[] Running()
        {
            return tweens.ToArray();
        }

        internal static void KillAll()
        {
            foreach (Tween t in tweens) t.active = false;
            tweens.Clear();
        }

        internal static void DestroyUpdater()
        {
            if (updater != null) Object.Destroy(updater.gameObject);
            updater = null;
        }

        static void EnsureUpdater()
        {
            if (updater != null) return;
            if (!ReferenceEquals(updater, null)) KillAll(); // destroyed: a new run of the engine
            GameObject go = new GameObject("[DOTween]");
            Object.DontDestroyOnLoad(go);
            updater = go.AddComponent<Core.DOTweenComponent>();
        }

        /// <summary>One frame: scaled time, or unscaled time for SetUpdate(true).</summary>
        internal static void Update()
        {
            float scaled = Time.deltaTime;
            float unscaled = Time.unscaledDeltaTime;
            // An exception from a callback does not stop the other tweens; the first one is
            // thrown at the end, so the engine reports it as Unity logs it.
            ExceptionDispatchInfo first = null;
            foreach (Tween t in tweens.ToArray())
            {
                try
                {
                    if (t.active) t.Update(t.isIndependentUpdate ? unscaled : scaled);
                }
                catch (System.Exception e)
                {
                    if (first == null) first = ExceptionDispatchInfo.Capture(e);
                }
            }
            if (first != null) first.Throw();
        }

        /// <summary>A playing tweener with DOTween's default ease (OutQuad).</summary>
        internal static Tweener NewTweener(object target, float duration, System.Action startup, System.Action<float> apply)
        {
            Tweener t = new Tweener();
            t.target = target;
            t.duration = duration < 0f ? 0f : duration;
            t.ease = Ease.OutQuad;
            t.startup = startup;
            t.apply = apply;
            Add(t);
            return t;
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>The hidden updater that moves every tween each frame.</summary>
    public sealed class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            TweenManager.Update();
        }
    }
}
