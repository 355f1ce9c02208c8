// Stand-in for UnityEngine's ParticleSystem: emits nothing; holds whether it plays and its main module's settings.
namespace UnityEngine
{
    /// <summary>
    /// Clear does nothing here, unlike Unity's, which removes live particles; startLifetime is a
    /// float, not Unity's MinMaxCurve.
    /// </summary>
    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            readonly ParticleSystem mSystem;

            internal MainModule(ParticleSystem system)
            {
                mSystem = system;
            }

            public float duration
            {
                get => mSystem.mDuration;
                set => mSystem.mDuration = value;
            }

            public float startLifetime
            {
                get => mSystem.mStartLifetime;
                set => mSystem.mStartLifetime = value;
            }
        }

        float mDuration = 5f;
        float mStartLifetime = 5f;

        public bool isPlaying { get; private set; }

        public MainModule main => new MainModule(this);

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Clear()
        {
        }
    }
}
