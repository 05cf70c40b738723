// Plain stand-in of the Spine runtime the scripts call: skeleton data, animation state and a renderer component that only record what they are told.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string name;
        public Animation(string name) { this.name = name; }
    }

    public class ExposedList<T>
    {
        public T[] Items = new T[0];
        public int Count;

        public void Add(T item)
        {
            if (Count == Items.Length) Array.Resize(ref Items, Math.Max(4, Count * 2));
            Items[Count++] = item;
        }
    }

    public class SkeletonData
    {
        public ExposedList<Animation> animations = new ExposedList<Animation>();
    }

    public class AnimationStateData
    {
        public SkeletonData skeletonData;
        public AnimationStateData(SkeletonData skeletonData) { this.skeletonData = skeletonData; }
    }

    public class TrackEntry
    {
        public int TrackIndex;
        public Animation Animation;
        public bool Loop;
    }

    public class AnimationState
    {
        public float TimeScale = 1;
        private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            TrackEntry entry = new TrackEntry { TrackIndex = trackIndex, Animation = animation, Loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        public SkeletonData skeletonData = new SkeletonData();

        public AnimationStateData GetAnimationStateData()
        {
            return new AnimationStateData(skeletonData);
        }
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public float timeScale = 1;
        public SkeletonDataAsset skeletonDataAsset;
        [NonSerialized] public Spine.AnimationState state = new Spine.AnimationState();
    }
}
