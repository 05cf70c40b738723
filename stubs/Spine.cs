// Plain stand-in of the Spine runtime the scripts call: skeleton data, animation state and a renderer component that record the time scales they are told and play nothing.
using System;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public Animation(string name) { }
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
    }

    public class AnimationState
    {
        public float TimeScale = 1;

        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            // Nothing is set on the track and the entry is empty in this stub; the Spine runtime
            // puts the animation on that track.
            return new TrackEntry();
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
