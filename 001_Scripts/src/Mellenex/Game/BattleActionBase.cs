/*
 * Base for skills, buffs and weapon scripts; it wires battle events to results and tracks
 * everything it changes so it can undo it. Active stores the owner, sets mActive and calls Def and
 * then OnCreate. Def registers events with DefEvt and builds results with DefResult. Events,
 * timers and revertible attribute mods are recorded as they are made, and Recycle or Dispose
 * releases them all once and resets the object. BattleActionResult runs each result through
 * cooldown, condition, target picking and per-target actions.
 */
using System;
using System.Collections.Generic;
using GameBase;
using GameConfig;
using Mellenex.Api;
using TEngine;
using UnityEngine;

namespace Mellenex.Game
{
    // 技能、Buff、武器脚本的基类：Def() 里用 DefEvt 把战斗事件接到 DefResult 定义的结果上
    public class BattleActionBase
    {
        public GameEntity mOwner;
        public GameEntity mCaster;
        public SkillCnf mCnf;
        public int mSkillId;
        public int mBuffId;
        public int mOid;
        public string mSelfName;

        /// <summary>
        /// Cleared by Release. Fire checks it, so a released action ignores late events, and
        /// Release checks it, so a second release does nothing.
        /// </summary>
        protected bool mActive;
        protected float mMaxLayer;      // 最大层数（0 不限），buff 从配置取
        private float mCd;
        private float mCdEndTime;
        /// <summary>
        /// Holds one slot per EActionAttrName value, indexed by the enum cast to int, so the enum
        /// values must run from 0 without gaps.
        /// </summary>
        private readonly float[] mAttrs = new float[Enum.GetValues(typeof(EActionAttrName)).Length];
        private readonly Dictionary<int, BattleActionResult> mResults = new Dictionary<int, BattleActionResult>();
        private readonly List<BattleEvent> mEvents = new List<BattleEvent>();
        private readonly List<UnityTimer.Timer> mTimers = new List<UnityTimer.Timer>();
        /// <summary>
        /// Maps attrId to the amount currently added to the owner, so that amount can be subtracted
        /// on release.
        /// </summary>
        private readonly Dictionary<int, float> mRevertMods = new Dictionary<int, float>();

        public virtual void Def() { }
        public virtual void OnCreate() { }
        public virtual void OnDispose() { }
        protected virtual void OnRecycle() { }
        public virtual void OnLayerCountChange(float layerCount) { }

        public void SetCaster(GameEntity caster)
        {
            mCaster = caster;
        }

        public void SetBuffId(int buffId)
        {
            mBuffId = buffId;
        }

        public void SetCnf(SkillCnf cnf)
        {
            mCnf = cnf;
            mSkillId = cnf.Id;
        }

        /// <summary>
        /// Def runs before OnCreate, so OnCreate can rely on the events and results Def set up.
        /// </summary>
        public virtual void Active(GameEntity owner)
        {
            mOwner = owner;
            mActive = true;
            Def();
            OnCreate();
        }

        // 回收进对象池（ApiSource.RecycleBattleAction）
        public void Recycle()
        {
            Release(OnRecycle);
        }

        // 战斗世界释放
        public void Dispose()
        {
            Release(OnDispose);
        }

        /// <summary>
        /// Events are removed and timers cancelled first. Attribute mods are then undone while
        /// mOwner is still set. The hook runs while the owner and config are still available, and
        /// only after it are the fields cleared.
        /// </summary>
        private void Release(Action hook)
        {
            if (!mActive)
            {
                return;
            }
            mActive = false;
            foreach (var evt in mEvents)
            {
                ApiBattle.RemoveBattleEvt(evt);
            }
            foreach (var timer in mTimers)
            {
                timer.Cancel();
            }
            foreach (var kv in mRevertMods)
            {
                ApiAttr.ModAttr(mOwner, kv.Key, -kv.Value);
            }
            hook();
            mEvents.Clear();
            mTimers.Clear();
            mRevertMods.Clear();
            mResults.Clear();
            Array.Clear(mAttrs, 0, mAttrs.Length);
            mOwner = mCaster = null;
            mCnf = null;
            mSkillId = mBuffId = 0;
            mCd = mCdEndTime = mMaxLayer = 0;
        }

        #region 冷却
        public void SetCD(float cd)
        {
            mCd = cd;
        }

        // 不给时间则用 SetCD 的冷却；武器（有 wp_cd_base）用当前的 wp_cd，随词条、技能变化
        public void EnterCD(float time = -1)
        {
            if (time < 0)
            {
                // With no time given, an owner whose wp_cd_base is above 0 uses its current wp_cd,
                // and any other owner uses mCd. For example, mCd 2 at Time.time 10 sets the end to
                // 12, and IsInCD stays true until then.
                time = ApiAttr.GetAttr(mOwner, EGameAttrId.wp_cd_base) > 0 ? ApiAttr.GetAttr(mOwner, EGameAttrId.wp_cd) : mCd;
            }
            mCdEndTime = Time.time + time;
        }

        public bool IsInCD
        {
            get
            {
                return Time.time < mCdEndTime;
            }
        }
        #endregion

        #region 事件与结果
        /// <summary>
        /// Returns the id unchanged.
        /// </summary>
        public int A(int resultId)
        {
            return resultId;
        }

        public void DefEvt(int evt, GameEntity entity, int resultId)
        {
            // The result is looked up when the event fires, not now, so within Def the DefResult
            // call may come before or after this one. An id with no result does nothing.
            RegEvt(evt, entity.creationIndex, p => Fire(resultId, p));
        }

        protected void RegEvt(int evt, int entityId, Action<object[]> trigger)
        {
            mEvents.Add(ApiBattle.RegBattleEvt(evt, entityId, trigger));
        }

        public BattleActionResult DefResult(int resultId)
        {
            var result = new BattleActionResult(this, resultId);
            mResults[resultId] = result;
            return result;
        }

        protected virtual bool CanFire()
        {
            return mActive && !ApiWorld.EntityNull(mOwner);
        }

        private void Fire(int resultId, object[] param)
        {
            if (CanFire() && mResults.TryGetValue(resultId, out var result))
            {
                result.Run(param);
            }
        }
        #endregion

        #region 计时
        public void Delay(float time, Action action)
        {
            // Finished timers are pruned on each new delay so the list does not keep growing; the
            // remaining ones are cancelled on release.
            mTimers.RemoveAll(t => t.isDone);
            mTimers.Add(ApiTime.Delay(time, action));
        }

        // 按帧（60 帧/秒）排的时间轴
        public void Timeline(int frame, Action action)
        {
            // For example, frame 30 becomes a 0.5 second delay.
            Delay(frame / 60f, action);
        }
        #endregion

        #region 属性
        public float GetAttr(EActionAttrName name)
        {
            return mAttrs[(int)name];
        }

        public void SetAttr(EActionAttrName name, float value)
        {
            mAttrs[(int)name] = value;
        }

        // 层数变化会回调 OnLayerCountChange(变化量)
        public float ModAttr(EActionAttrName name, float value)
        {
            float old = mAttrs[(int)name];
            float now = old + value;
            if (name == EActionAttrName.layer_count)
            {
                // Layer count is kept between 0 and mMaxLayer, with no cap when mMaxLayer is 0.
                // With a cap of 3 and 2 layers, +5 gives 3 and reports +1; with no cap, 1 layer
                // and -4 gives 0 and reports -1.
                now = Mathf.Max(0, mMaxLayer > 0 ? Mathf.Min(now, mMaxLayer) : now);
            }
            mAttrs[(int)name] = now;
            if (name == EActionAttrName.layer_count && now != old)
            {
                OnLayerCountChange(now - old);
            }
            return now;
        }

        // 改主人的属性，回收时还原；同一属性再调用时先撤掉上一次的
        public void CanRevertModAttr(int attrId, float value)
        {
            // For example, +10 and then +4 on the same attribute leaves the owner at +4 net, and
            // release subtracts that 4.
            if (mRevertMods.TryGetValue(attrId, out var old))
            {
                ApiAttr.ModAttr(mOwner, attrId, -old);
            }
            ApiAttr.ModAttr(mOwner, attrId, value);
            mRevertMods[attrId] = value;
        }
        #endregion
    }

    // DefResult 的结果：冷却 → 条件 → 选目标 → 前置行为 → 逐个目标行为
    public class BattleActionResult
    {
        private readonly BattleActionBase mAction;
        private readonly int mId;
        private bool mDebugMode;
        private bool mCheckCd;
        private Func<object[], List<GameEntity>> mPicker;
        private Func<List<GameEntity>, object[], bool> mCondition;
        private Action<List<GameEntity>, object[]> mPreAction;
        private Action<GameEntity, object[], int> mLoopAction;

        public BattleActionResult(BattleActionBase action, int id)
        {
            mAction = action;
            mId = id;
        }

        public BattleActionResult SetDebugMode(bool debug)
        {
            mDebugMode = debug;
            return this;
        }

        public BattleActionResult CheckCd(bool check = true)
        {
            mCheckCd = check;
            return this;
        }

        public BattleActionResult SetPicker(Func<object[], List<GameEntity>> picker)
        {
            mPicker = picker;
            return this;
        }

        public BattleActionResult SetCondition(Func<List<GameEntity>, object[], bool> condition)
        {
            mCondition = condition;
            return this;
        }

        public BattleActionResult SetPreAction(Action<List<GameEntity>, object[]> action)
        {
            mPreAction = action;
            return this;
        }

        public BattleActionResult SetLoopAction(Action<GameEntity, object[], int> action)
        {
            mLoopAction = action;
            return this;
        }

        /// <summary>
        /// The condition sees a pooled list holding only the owner. The picker, when set, replaces
        /// that list, and whatever list it returns is recycled into the shared pool at the end, so
        /// it must come from that pool.
        /// </summary>
        public void Run(object[] param)
        {
            if (mCheckCd && mAction.IsInCD)
            {
                return;
            }
            // 没有选目标时，目标就是主人自己
            var pool = Singleton<ApiSource>.Instance.mList_GameEntity_Pool;
            var targets = pool.Allocate();
            targets.Add(mAction.mOwner);
            if (mCondition != null && !mCondition(targets, param))
            {
                pool.Recycle(targets);
                return;
            }
            if (mPicker != null)
            {
                pool.Recycle(targets);
                targets = mPicker(param);
            }
            if (mDebugMode)
            {
                Log.Debug("{0} 结果{1} 目标数{2}", mAction.mSelfName, mId, targets.Count);
            }
            // The pre action sees the whole target list before the loop action handles each target
            // along with its index.
            mPreAction?.Invoke(targets, param);
            if (mLoopAction != null)
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    mLoopAction(targets[i], param, i);
                }
            }
            pool.Recycle(targets);
        }
    }
}
