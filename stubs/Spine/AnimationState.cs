// Stand-in for the Spine runtime's (Esoteric Software, spine-csharp <= 3.4) Spine.AnimationState
// and Spine.TrackEntry (the runtime is not available here). No skeleton data is shipped, so every
// animation lasts AnimationDuration seconds; the state only times the tracks and fires the events.
using System.Collections.Generic;

namespace Spine
{
    /// <summary>
    /// Tracks of animations, advanced by Update. As in spine-csharp 3.4: SetAnimation replaces the
    /// track's entry (End for the old one); a non-looping entry with nothing queued is cleared at its
    /// end, which fires End; ClearTrack fires End.
    /// </summary>
    public class AnimationState
    {
        /// <summary>Length of every animation, in seconds of game time (no skeleton data exists).</summary>
        public const float AnimationDuration = 1f;

        public delegate void StartEndDelegate(AnimationState state, int trackIndex);

        public event StartEndDelegate End;

        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry(animationName, loop);
            SetCurrent(trackIndex, entry);
            return entry;
        }

        public void ClearTrack(int trackIndex)
        {
            if (trackIndex >= tracks.Count) return;
            TrackEntry current = tracks[trackIndex];
            if (current == null) return;
            tracks[trackIndex] = null;
            if (End != null) End(this, trackIndex);
        }

        /// <summary>Advances every track by delta seconds, firing End at a one-shot's end.</summary>
        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry current = tracks[i];
                if (current == null) continue;
                current.Time += delta;
                float end = current.EndTime;
                if (end <= 0f) continue;
                if (!current.Loop && current.Time >= end) ClearTrack(i);
            }
        }

        void SetCurrent(int index, TrackEntry entry)
        {
            while (tracks.Count <= index) tracks.Add(null);
            if (tracks[index] != null)
            {
                tracks[index] = null;
                if (End != null) End(this, index);
            }
            tracks[index] = entry;
        }
    }

    /// <summary>One animation playing on a track.</summary>
    public class TrackEntry
    {
        readonly string animationName;

        internal TrackEntry(string animationName, bool loop)
        {
            this.animationName = animationName;
            Loop = loop;
            EndTime = AnimationState.AnimationDuration;
        }

        public bool Loop { get; set; }
        /// <summary>Seconds played.</summary>
        public float Time { get; set; }
        public float EndTime { get; set; }

        /// <summary>The animation's name, as spine-csharp's TrackEntry.ToString.</summary>
        public override string ToString()
        {
            return animationName ?? "<none>";
        }
    }
}
