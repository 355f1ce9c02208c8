/*
 * Base class for pooled scene controllers. Loaded creates the per-instance collections and sets
 * the parent, Active places the object and marks it live, and Recycle cancels timers and removes
 * listeners before handing the object back to ApiSource. Per-frame work is opt-in: setting
 * mHandled to true registers HandledUpdate with MellenexFramework so that OnUpdate runs each
 * frame, and setting it to false unregisters it. Timers made through Delay and listeners added
 * through AddEvent are tracked, so both are torn down on recycle and on Unity destroy. Subclasses
 * extend this behaviour through the On* virtual methods.
 */
using System;
using System.Collections.Generic;
using Mellenex.Api;
using TEngine;
using UnityEngine;
using UnityTimer;

namespace Mellenex.Game.Controller
{
    public class ControllerBase : MonoBehaviour
    {
        public string mName = "";
        public bool mActive;
        private bool _handled;
        /// <summary>
        /// The setter acts only when the value changes, so setting true twice never registers
        /// HandledUpdate twice, and setting false twice never unregisters it twice.
        /// </summary>
        public bool mHandled
        {
            get => _handled;
            set
            {
                if (_handled != value)
                {
                    _handled = value;
                    if (value)
                        // 视图控制器每帧update回调注册
                        MellenexFramework.Instance.RegHandledUpdate(HandledUpdate);
                    else
                        MellenexFramework.Instance.UnregHandledUpdate(HandledUpdate);
                }
            }
        }
        
        protected Rigidbody mRigidbody;
        protected List<Timer> mTimers;
        protected Vector2 mPosition2D;
        protected Queue<ControllerGameEventHandler> mGameEventHandlers;
        
        #region Profiler

        /// <summary>
        /// Built on first read and cached. For example, a DropItemController instance yields
        /// "ControllerDropItemController".
        /// </summary>
        protected string _ProfilerName = "";
        protected string mProfilerName
        {
            get
            {
                // 自动获取当前类名称
                if (string.IsNullOrEmpty(_ProfilerName))
                {
                    _ProfilerName = "Controller" + GetType().Name;
                }

                return _ProfilerName;
            }
        }

        #endregion

        #region 生命周期

        // 加载完成
        public virtual void Loaded(string name, Transform root = null)
        {
            // These collections are created only here. Delay, AddEvent, ReleaseTimers and
            // ClearGameEventHandlers use them without null checks, so Loaded must run before any
            // of those methods.
            mGameEventHandlers = new Queue<ControllerGameEventHandler>();
            mName = name;
            mTimers = new List<Timer>();
            if (root != null)
            {
                // Passing false keeps the prefab's local position, rotation and scale under the
                // new parent.
                transform.SetParent(root, false);
            }

            mRigidbody = GetComponent<Rigidbody>();
            OnLoaded();
        }

        // 激活
        public virtual void Active(Vector3 pos = default, Quaternion rot = default)
        {
            mActive = true;

            if (mRigidbody != null)
            {
                // default(Vector3) is (0,0,0), so activating at the origin leaves the current
                // position unchanged.
                if (pos != default)
                {
                    mRigidbody.position = pos;
                }
            }

            if (pos != default)
            {
                transform.localPosition = pos;
                // The z value is dropped; for example, pos (3,4,1) stores (3,4), which GetPosition
                // later returns.
                mPosition2D = new Vector2(pos.x, pos.y);
            }

            // default(Quaternion) is (0,0,0,0), not identity, so omitting rot keeps the current
            // rotation.
            if (rot != default)
            {
                transform.localRotation = rot;
            }

            OnActive();
        }

        // 回收
        public virtual void Recycle()
        {
            // This guard makes Recycle run once per activation; a second call returns immediately.
            if (!mActive) return;

            mActive = false;
            ReleaseTimers();

            // OnRecycle runs before the object is returned to the pool. Listeners are removed only
            // after the object has been handed back.
            OnRecycle();

            ApiSource.RecycleController(this);
            ClearGameEventHandlers();
        }

        // 销毁
        public void Dispose()
        {
            OnDispose();
        }

        protected virtual void OnUpdate()
        {
        }

        protected virtual void OnLoaded()
        {
        }

        protected virtual void OnDispose()
        {
        }

        protected virtual void OnUnityDestroy()
        {
        }

        protected virtual void OnActive()
        {
        }

        protected virtual void OnRecycle()
        {
        }

        protected void AddEvent(int evtId, Action action)
        {
            GameEvent.AddEventListener(evtId, action);
            // The exact delegate is stored so ClearGameEventHandlers can later remove the same
            // listener it added.
            mGameEventHandlers.Enqueue(new ControllerGameEventHandler()
            {
                mEventId = evtId,
                mCall = action
            });
        }

        protected void ClearGameEventHandlers()
        {
            while (mGameEventHandlers.Count > 0)
            {
                var curGameEvt = mGameEventHandlers.Dequeue();
                GameEvent.RemoveEventListener(curGameEvt.mEventId, curGameEvt.mCall);
            }
        }

        void HandledUpdate()
        {
            OnUpdate();
        }

        /// <summary>
        /// Unity calls this when the GameObject is destroyed. Setting mHandled to false unregisters
        /// the per-frame callback, so the framework stops calling into a destroyed object.
        /// </summary>
        void OnDestroy()
        {
            ReleaseTimers();
            mHandled = false;
            OnUnityDestroy();

            ClearGameEventHandlers();
        }

        #endregion

        #region 基础逻辑

        public void SetName(string name)
        {
            mName = name;
        }

        public void SetHandled(bool handled)
        {
            mHandled = handled;
        }

        public void SetPosition(Vector3 pos)
        {
            if (mRigidbody != null)
            {
                mRigidbody.position = pos;
            }

            transform.localPosition = pos;
            // This writes the physics body, the local transform and the cached 2D position
            // together, so all three stay in step.
            mPosition2D = new Vector2(pos.x, pos.y);
        }

        public Vector2 GetPosition()
        {
            return mPosition2D;
        }

        public void SetMass(float mass)
        {
            if (mRigidbody != null)
            {
                mRigidbody.mass = mass;
            }
        }

        #endregion

        #region Timer

        protected Timer Delay(float delay, Action action)
        {
            // 优化，防止过多的timer占用不释放
            if (mTimers.Count > 10)
            {
                for (var i = mTimers.Count - 1; i >= 0; i--)
                {
                    var timer = mTimers[i];
                    if (timer != null && timer.isDone)
                    {
                        mTimers.Remove(timer);
                    }
                }
            }

            var result = Timer.Register(delay, action);
            mTimers.Add(result);
            return result;
        }

        protected void ReleaseTimers()
        {
            // Each tracked timer is cancelled and then the list is emptied, so no delayed action
            // fires after recycle or destroy.
            foreach (var timer in mTimers)
            {
                timer?.Cancel();
            }

            mTimers.Clear();
        }

        #endregion
    }
}
