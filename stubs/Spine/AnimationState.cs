// Small working replacement for the Spine runtime (namespace Spine): skeleton data as the host sets
// it (animation names with durations, skin names), an AnimationState that plays entries on tracks
// and raises Complete, and the skeleton's skin. Own code, written from the scripts' calls.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; }
        public float Duration { get; }
    }

    /// <summary>The asset: set by the host, as the art would be.</summary>
    public class SkeletonData
    {
        readonly List<Animation> animations = new List<Animation>();
        internal readonly List<string> skins = new List<string>();

        public SkeletonData(string[] skins, params (string name, float duration)[] animations)
        {
            if (skins != null) this.skins.AddRange(skins);
            foreach ((string name, float duration) in animations) this.animations.Add(new Animation(name, duration));
        }

        public Animation FindAnimation(string animationName)
        {
            return animations.Find(a => a.Name == animationName);
        }
    }

    public class Skeleton
    {
        public Skeleton(SkeletonData data) { Data = data; }

        public SkeletonData Data { get; }
        public string Skin { get; private set; }

        public void SetSkin(string skinName)
        {
            if (Data == null || !Data.skins.Contains(skinName)) throw new ArgumentException("Skin not found: " + skinName, nameof(skinName));
            Skin = skinName;
        }

        /// <summary>The replacement keeps no bone poses, so there is nothing to put back.</summary>
        public void SetToSetupPose()
        {
        }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public bool Loop { get; internal set; }
        public float TrackTime { get; internal set; }
        public float AnimationStart { get; set; }
    }

    public delegate void TrackEntryDelegate(TrackEntry trackEntry);

    public class AnimationState
    {
        static readonly Animation Empty = new Animation("<empty>", 0f);
        readonly SkeletonData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(SkeletonData data) { this.data = data; }

        /// <summary>At each end of a looping entry, once at the end of a non-looping one.</summary>
        public event TrackEntryDelegate Complete;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation animation = data?.FindAnimation(animationName);
            if (animation == null) throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
            return Set(trackIndex, new TrackEntry { Animation = animation, Loop = loop });
        }

        /// <summary>An empty entry: nothing plays on the track and it never completes.</summary>
        public TrackEntry SetEmptyAnimation(int trackIndex, float mixDuration)
        {
            return Set(trackIndex, new TrackEntry { Animation = Empty });
        }

        public void SetEmptyAnimations(float mixDuration)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                if (tracks[i] != null) SetEmptyAnimation(i, mixDuration);
            }
        }

        public void ClearTrack(int trackIndex)
        {
            if (trackIndex < tracks.Count) tracks[trackIndex] = null;
        }

        public void ClearTracks() { tracks.Clear(); }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        TrackEntry Set(int trackIndex, TrackEntry entry)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>Advances every entry; a Complete handler may set the next animation.</summary>
        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null || entry.Animation == Empty) continue;
                float before = entry.TrackTime;
                entry.TrackTime += delta;
                float length = Math.Max(entry.Animation.Duration - entry.AnimationStart, 0.001f);
                int ends = entry.Loop ? (int)Math.Floor(entry.TrackTime / length) - (int)Math.Floor(before / length)
                                      : (before < length && entry.TrackTime >= length ? 1 : 0);
                for (int n = 0; n < ends && GetCurrent(i) == entry; n++) Complete?.Invoke(entry);
            }
        }
    }
}
