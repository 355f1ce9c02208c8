// Stand-in for UnityEngine's Animator and legacy Animation: nothing moves; Play does nothing, the Animator holds its speed.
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

        public void Play(string stateName, int layer = 0)
        {
        }
    }

    public class Animation : Behaviour
    {
        public bool Play(string animation)
        {
            return true;
        }

        public void Stop()
        {
        }
    }
}
