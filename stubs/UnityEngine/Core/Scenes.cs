// Stand-in for UnityEngine.SceneManagement.SceneManager and UnityEngine.Events (UnityEvent, UnityAction).
// LoadScene destroys, at the end of the frame, every root object not kept by DontDestroyOnLoad by then (scenes hold nothing).
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => EngineLoop.sSceneLoad = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        private readonly List<System.Delegate> mCalls = new List<System.Delegate>();

        protected void Add(System.Delegate call) => mCalls.Add(call);
        protected System.Delegate[] Calls => mCalls.ToArray();
    }

    [System.Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);

        public void Invoke()
        {
            foreach (System.Delegate d in Calls)
            {
                ((UnityAction)d)();
            }
        }
    }

    [System.Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (System.Delegate d in Calls)
            {
                ((UnityAction<T0>)d)(arg0);
            }
        }
    }
}
