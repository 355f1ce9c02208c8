// Stand-in for Spine's SkeletonAnimation: nothing is drawn or animated, setting an animation does nothing.
using UnityEngine;

namespace Spine
{
    public class AnimationState
    {
        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public Spine.AnimationState AnimationState { get; } = new Spine.AnimationState();
    }
}
