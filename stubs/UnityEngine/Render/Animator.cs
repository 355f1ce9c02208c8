// Stand-in for UnityEngine's Animator and legacy Animation: nothing moves; they hold the state last played and the speed.
// A missing controller is a placeholder with one clip one second long (blank art).
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = { new AnimationClip() };
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();
        public float speed = 1f;
        string mState;

        public void Play(string stateName, int layer = 0)
        {
            mState = stateName;
        }
    }

    public class Animation : Behaviour
    {
        string mPlaying;

        public bool Play(string animation)
        {
            mPlaying = animation;
            return true;
        }

        public void Stop()
        {
            mPlaying = null;
        }
    }
}
