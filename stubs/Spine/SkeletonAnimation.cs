// Small working replacement for the Spine runtime's Unity component (namespace Spine.Unity): a
// SkeletonAnimation that sets its starting animation in Awake and advances its AnimationState each
// frame by deltaTime x timeScale, after the scripts' Update and coroutines. Nothing is drawn.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        /// <summary>The skeleton data asset, as the host sets it.</summary>
        public SkeletonData skeletonData;
        public string startingAnimation = "";
        public bool startingLoop;
        public float timeScale = 1f;

        AnimationState animationState;
        Skeleton skeletonInstance;

        public AnimationState state
        {
            get { return animationState ?? (animationState = new AnimationState(skeletonData)); }
        }

        public AnimationState AnimationState { get { return state; } }

        public Skeleton skeleton
        {
            get { return skeletonInstance ?? (skeletonInstance = new Skeleton(skeletonData)); }
        }

        public Skeleton Skeleton { get { return skeleton; } }

        /// <summary>Track 0's animation, or null.</summary>
        public string AnimationName
        {
            get { return state.GetCurrent(0)?.Animation.Name; }
        }

        void Awake()
        {
            if (!string.IsNullOrEmpty(startingAnimation)) state.SetAnimation(0, startingAnimation, startingLoop);
        }

        void LateUpdate()
        {
            state.Update(Time.deltaTime * timeScale);
        }
    }
}
