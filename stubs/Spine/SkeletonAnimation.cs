// Stand-in for spine-unity's (Esoteric Software, 3.x <= 3.4) Spine.Unity.SkeletonRenderer,
// SkeletonAnimation and SkeletonDataAsset (the runtime is not available here). No skeleton data
// exists: nothing is drawn; SkeletonAnimation keeps its AnimationState and times track 0 on the
// frame clock (every animation lasts Spine.AnimationState.AnimationDuration = 1 s).
using System;
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>The skeleton data an editor-made SkeletonRenderer points at (art is not shipped).</summary>
    public class SkeletonDataAsset : ScriptableObject
    {
    }

    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        [NonSerialized] public Skeleton skeleton;
        [NonSerialized] protected bool valid;

        public virtual void Awake()
        {
            // Always rebuilt: a clone made by Instantiate gets its own skeleton and state.
            Initialize(true);
        }

        /// <summary>Rebuilds the skeleton (and, in SkeletonAnimation, the animation state).</summary>
        public virtual void Reset()
        {
            Initialize(true);
        }

        public virtual void Initialize(bool overwrite)
        {
            if (valid && !overwrite) return;
            skeleton = new Skeleton();
            valid = true;
        }
    }

    /// <summary>
    /// Plays animations by name on track 0. Setting AnimationName to a new name starts it at once
    /// with the current loop flag (End for the replaced one, Start for the new one); Reset rebuilds
    /// the state (a new AnimationState: its handlers are gone) and restarts AnimationName with the
    /// current loop flag. Advanced each Update by Time.deltaTime while enabled and active.
    /// </summary>
    public class SkeletonAnimation : SkeletonRenderer
    {
        [NonSerialized] public Spine.AnimationState state;
        public bool loop;
        string _animationName;

        public string AnimationName
        {
            get
            {
                if (!valid) return _animationName;
                TrackEntry entry = state.GetCurrent(0);
                return entry == null ? null : entry.ToString();
            }
            set
            {
                if (_animationName == value) return;
                _animationName = value;
                if (!valid) return;
                if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
                else state.SetAnimation(0, value, loop);
            }
        }

        public override void Initialize(bool overwrite)
        {
            if (valid && !overwrite) return;
            base.Initialize(overwrite);
            state = new Spine.AnimationState();
            if (!string.IsNullOrEmpty(_animationName)) state.SetAnimation(0, _animationName, loop);
        }

        public virtual void Update()
        {
            if (!valid || !enabled) return;
            state.Update(Time.deltaTime);
        }
    }
}
