// Stand-in only (no Unity original): the frame loop that Unity's player would run; also UnityEngine's
// YieldInstruction, Coroutine and WaitForSeconds. Step() runs one frame of 1/60 s: Time, Start for new components,
// FixedUpdate and Physics.Simulate (as many fixed steps as the scaled time holds), Update, coroutines, the
// synchronization context's queue, LateUpdate, OnGUI, the destroys that are due, then FrameEnd. Reset() destroys
// every object and clears the loop's state (Time too; the data folder and PlayerPrefs are read again from
// MELLENEX_DATA when next used).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private const float FrameTime = 1f / 60f;

        private static readonly List<Component> sLive = new List<Component>();
        private static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        private static readonly List<(Object obj, float at)> sDestroys = new List<(Object, float)>();
        private static LoopContext sContext;
        private static double sTime, sUnscaled, sFixedAcc;
        internal static bool sSceneLoad;

        public static event Action FrameEnd;
        public static event Action OnReset;

        public static void Install()
        {
            sContext ??= new LoopContext();
            sContext.mThread = Environment.CurrentManagedThreadId;
            SynchronizationContext.SetSynchronizationContext(sContext);
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        public static void Step()
        {
            if (sContext == null || SynchronizationContext.Current != sContext)
            {
                Install();
            }
            Time.frameCount++;
            // Every frame counts as exactly FrameTime, 1/60 s of unscaled time, however long it
            // really took, unlike Unity, which measures the real time between frames;
            // Time.deltaTime then only varies with Time.timeScale.
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            sUnscaled += FrameTime;
            sTime += Time.deltaTime;
            Time.unscaledTime = (float)sUnscaled;
            Time.time = (float)sTime;

            Starts();
            sFixedAcc += Time.deltaTime;
            while (Time.fixedDeltaTime > 0f && sFixedAcc >= Time.fixedDeltaTime - 1e-6)
            {
                sFixedAcc -= Time.fixedDeltaTime;
                Time.sInFixed = true;
                try
                {
                    Send(m => m.FixedUpdate);
                    Physics.Simulate(Time.fixedDeltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                finally
                {
                    Time.sInFixed = false;
                }
            }
            Starts();
            Send(m => m.Update);
            Coroutines();
            sContext.Pump();
            Send(m => m.LateUpdate);
            // OnGUI runs once per frame here, unlike Unity, which calls it once for each GUI
            // event, at least a layout and a repaint pass each frame.
            Send(m => m.OnGUI);
            Destroys();
            FrameEnd?.Invoke();
        }

        public static void Reset()
        {
            foreach (GameObject go in GameObject.sScene.ToArray())
            {
                if (go.transform.mParent == null)
                {
                    go.DestroyNow();
                }
            }
            GameObject.sScene.Clear();
            sLive.Clear();
            sCoroutines.Clear();
            sDestroys.Clear();
            sContext = null;   // a new context: the last run's pending awaits never come back, as in a new process
            sTime = sUnscaled = sFixedAcc = 0;
            sSceneLoad = false;
            Time.Reset();
            Application.sData = null;
            PlayerPrefs.sValues = null;
            OnReset?.Invoke();
        }

        // Every live root object of the scene (stand-in only, for hosts that list the scene).
        public static GameObject[] RootObjects() =>
            GameObject.sScene.FindAll(g => !g.mDestroyed && g.transform.mParent == null && !g.mAsset).ToArray();

        internal static void Register(Component c)
        {
            if (c.Msg.Ticks)
            {
                sLive.Add(c);
            }
        }

        internal static void QueueDestroy(Object obj, float delay) => sDestroys.Add((obj, Time.time + delay));

        private static void Starts()
        {
            foreach (Component c in sLive.ToArray())
            {
                if (!c.mStarted && c.mEnabledCalled && !c.mDestroyed)
                {
                    c.mStarted = true;
                    c.Call(c.Msg.Start);
                }
            }
        }

        private static void Send(Func<Messages, MethodInfo> pick)
        {
            foreach (Component c in sLive.ToArray())
            {
                if (c.mStarted && c.mEnabledCalled && !c.mDestroyed)
                {
                    c.Call(pick(c.Msg));
                }
            }
        }

        private static void Destroys()
        {
            if (sSceneLoad)
            {
                sSceneLoad = false;
                foreach (GameObject go in RootObjects())
                {
                    if (!go.mDontDestroy)
                    {
                        go.DestroyNow();
                    }
                }
            }
            for (int i = 0; i < sDestroys.Count; i++)
            {
                if (sDestroys[i].at <= Time.time)
                {
                    Object o = sDestroys[i].obj;
                    sDestroys.RemoveAt(i--);
                    if (o)
                    {
                        o.DestroyNow();
                    }
                }
            }
            sLive.RemoveAll(c => c.mDestroyed);
            GameObject.sScene.RemoveAll(g => g.mDestroyed);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            Advance(co);
            if (!co.mDone)
            {
                sCoroutines.Add(co);
            }
            return co;
        }

        internal static void StopCoroutines(Component owner)
        {
            foreach (Coroutine co in sCoroutines)
            {
                if (co.mOwner == owner)
                {
                    co.mDone = true;
                }
            }
        }

        private static void Coroutines()
        {
            foreach (Coroutine co in sCoroutines.ToArray())
            {
                if (!co.mOwner || !co.mOwner.gameObject.activeInHierarchy)
                {
                    co.mDone = true;
                }
                if (co.mDone)
                {
                    continue;
                }
                // Only WaitForSeconds and Coroutine get special handling; any other yielded value,
                // including null, resumes on the next frame's pass. Unity instead resumes its
                // other yield instructions, such as waiting for the end of the frame or for the
                // fixed step, at their own points in the frame.
                bool ready = co.mWait switch
                {
                    WaitForSeconds w => Time.time >= co.mResumeAt,
                    Coroutine other => other.mDone,
                    _ => Time.frameCount > co.mFrame,
                };
                if (ready)
                {
                    Advance(co);
                }
            }
            sCoroutines.RemoveAll(c => c.mDone);
        }

        // Runs the coroutine up to its next yield (entering nested enumerators) and notes what it waits for.
        private static void Advance(Coroutine co)
        {
            while (!co.mDone)
            {
                if (co.mStack.Count == 0)
                {
                    co.mDone = true;
                    return;
                }
                IEnumerator top = co.mStack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.mDone = true;
                    return;
                }
                if (!more)
                {
                    co.mStack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.mStack.Push(nested);
                    continue;
                }
                co.mWait = y;
                co.mFrame = Time.frameCount;
                if (y is WaitForSeconds w)
                {
                    co.mResumeAt = Time.time + w.mSeconds;
                }
                return;
            }
        }

        private sealed class LoopContext : SynchronizationContext
        {
            private readonly ConcurrentQueue<(SendOrPostCallback, object)> mQueue = new ConcurrentQueue<(SendOrPostCallback, object)>();
            public int mThread;

            public override void Post(SendOrPostCallback d, object state) => mQueue.Enqueue((d, state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (Environment.CurrentManagedThreadId == mThread)
                {
                    d(state);
                    return;
                }
                using var done = new ManualResetEventSlim();
                Post(s =>
                {
                    try
                    {
                        d(s);
                    }
                    finally
                    {
                        done.Set();
                    }
                }, state);
                done.Wait();
            }

            public override SynchronizationContext CreateCopy() => this;

            // Runs what was queued before this frame's pump; what those callbacks queue runs next frame.
            public void Pump()
            {
                for (int n = mQueue.Count; n > 0 && mQueue.TryDequeue(out var item); n--)
                {
                    try
                    {
                        item.Item1(item.Item2);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour mOwner;
        internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        internal object mWait;
        internal int mFrame;
        internal float mResumeAt;
        internal bool mDone;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            mOwner = owner;
            mStack.Push(routine);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float seconds) => mSeconds = seconds;
    }
}
