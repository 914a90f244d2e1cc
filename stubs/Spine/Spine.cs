// Stand-in for Spine (spine-csharp) and Spine.Unity: skeletons with blank art (bones sit at the skeleton's transform) and an AnimationState that raises Start, Complete and End by the animations' lengths.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
    public class Bone
    {
        /// <summary>
        /// Fixed at zero in this stub, so every bone sits at the skeleton's origin; Spine computes
        /// these from the skeleton's pose.
        /// </summary>
        public float WorldX => 0;
        public float WorldY => 0;
        public float Rotation => 0;
    }

    public class Skeleton
    {
        public bool flipX;
        readonly Dictionary<string, Bone> bones = new Dictionary<string, Bone>();

        /// <summary>The bone of that name (any name: the art is blank).</summary>
        public Bone FindBone(string boneName)
        {
            // A name that is not a bone gives a new bone in this stub, unlike Spine, where
            // FindBone returns null.
            if (!bones.TryGetValue(boneName, out var bone)) bones[boneName] = bone = new Bone();
            return bone;
        }
    }

    public class Animation
    {
        public float Duration { get; }
        internal Animation(float duration) { Duration = duration; }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public bool Loop { get; internal set; }
        internal float time, end;
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public event TrackEntryDelegate Start, Complete, End;

        readonly Func<string, float> length;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        internal AnimationState(Func<string, float> length) { this.length = length; }

        /// <summary>Replaces the track's animation (End of the old one) and raises Start at once.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            // Any name is accepted here; Spine throws an ArgumentException for an animation that
            // is not in the skeleton data.
            float d = length(animationName);
            var entry = new TrackEntry { Animation = new Animation(d), Loop = loop, end = d };
            while (tracks.Count <= trackIndex) tracks.Add(null);
            var old = tracks[trackIndex];
            tracks[trackIndex] = entry;
            if (old != null) End?.Invoke(old);
            Start?.Invoke(entry);
            return entry;
        }

        /// <summary>Complete each time an animation reaches its length; then End (and the track empties) unless it loops.</summary>
        internal void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                var e = tracks[i];
                if (e == null) continue;
                e.time += delta;
                while (tracks[i] == e && e.time >= e.end)
                {
                    Complete?.Invoke(e);
                    if (tracks[i] != e) break;
                    if (e.Loop) { e.end += e.Animation.Duration; continue; }
                    tracks[i] = null;
                    End?.Invoke(e);
                }
            }
        }
    }
}

namespace Spine.Unity
{
    [Serializable]
    public class AnimationLength
    {
        public string name;
        public float length;
    }

    public class SkeletonRenderer : MonoBehaviour
    {
        public Skeleton skeleton;

        internal override void OnEngineAttach() => skeleton = new Skeleton();
    }

    public class SkeletonAnimator : SkeletonRenderer { }

    public class SkeletonAnimation : SkeletonRenderer
    {
        public AnimationState state;
        public float timeScale = 1f;
        /// <summary>The animations' lengths in seconds (from data/); one not listed lasts one second.</summary>
        public AnimationLength[] animationLengths = new AnimationLength[0];

        public AnimationState AnimationState => state;

        static readonly List<SkeletonAnimation> all = new List<SkeletonAnimation>();
        static bool hooked;

        internal override void OnEngineAttach()
        {
            base.OnEngineAttach();
            state = new AnimationState(Length);
            all.Add(this);
            if (hooked) return;
            hooked = true;
            StubEngine.AfterUpdate += dt =>
            {
                foreach (var s in all.ToList())
                    if (!s.destroyed && s.enabledValue && s.go.activeInHierarchy) s.state.Update(dt * s.timeScale);
            };
        }

        internal override void OnEngineDetach() => all.Remove(this);

        float Length(string animationName)
        {
            var found = animationLengths?.FirstOrDefault(a => a != null && a.name == animationName);
            return found != null && found.length > 0 ? found.length : 1f;
        }
    }

    public static class SkeletonExtensions
    {
        public static Vector3 GetWorldPosition(this Bone bone, Transform spineGameObjectTransform)
            => spineGameObjectTransform.TransformPoint(new Vector3(bone.WorldX, bone.WorldY));

        public static Quaternion GetQuaternion(this Bone bone) => Quaternion.Euler(0, 0, bone.Rotation);
    }
}
