/*
 * A pooled visual effect that plays its child particle systems, trail renderers and animators. It
 * can follow a transform, aim at a transform, or track a GameEntity. The setters choose the mode
 * and turn on per-frame updates through mHandled; OnUpdate then copies position and rotation. With
 * an entity parent, playback waits until the entity position's Distance reaches mActiveDistance.
 * Recycling stops emission at once, can delay the clear-and-return step by mRecycleDelay, and
 * drops all follow references. The lifetime timer comes from ApiTime and is cancelled by hand,
 * because the base ReleaseTimers tracks only timers made through Delay.
 */
using Mellenex.Api;
using UnityEngine;
using UnityTimer;

namespace Mellenex.Game.Controller
{
    public class EffectController : ControllerBase
    {
        /// <summary>
        /// 追踪的节点
        /// </summary>
        public Transform mAimTarget { get; private set; }

        /// <summary>
        /// 跟随的节点
        /// </summary>
        public Transform mTransParent { get; private set; }

        /// <summary>
        /// 跟随的实体
        /// </summary>
        public GameEntity mEntityParent { get; private set; }

        /// <summary>
        /// 绑定实体，回收实体触发回收
        /// </summary>
        public bool mDeadWithEntity { get; private set; }

        /// <summary>
        /// 存活时间 <=0时，特效一直存在
        /// </summary>
        public float mLifetime;
        /// <summary>
        /// 回收时间
        /// </summary>
        public float mRecycleDelay;

        /// <summary>
        /// 是否跟随方向
        /// </summary>
        public bool mFollowDir;

        /// <summary>
        /// 激活距离
        /// </summary>
        public float mActiveDistance;

        private ParticleSystem[] mParticleSystems;
        private TrailRenderer[] mTrailRenderers;
        private Animator[] mAnimators;
        private Transform mScaleNode;
        private bool mShow;
        /// <summary>
        /// This handle lets RemoveEvent unregister the death listener; it is null when no listener
        /// is registered.
        /// </summary>
        private BattleEvent @event;
        private Timer mLifetimeTimer;
        private bool mFollowTrans = false;

        void RegEvent()
        {
            // The listener is registered only when mDeadWithEntity is set and the entity is alive.
            // It is keyed by creationIndex, so only that entity's death recycles this effect.
            if (mDeadWithEntity)
            {
                if (ApiWorld.IsEntityAlive(mEntityParent))
                {
                    @event = ApiBattle.RegBattleEvt(MellenexEvtId.OnEntityDead, mEntityParent.creationIndex,
                        (object[] param) => { Recycle(); });
                }
            }
        }

        void RemoveEvent()
        {
            if (@event != null)
            {
                ApiBattle.RemoveBattleEvt(@event);
                @event = null;
            }
        }

        protected override void OnLoaded()
        {
            mParticleSystems = GetComponentsInChildren<ParticleSystem>();
            mTrailRenderers = GetComponentsInChildren<TrailRenderer>();
            mAnimators = GetComponentsInChildren<Animator>();
            // The scale node is optional; when it is absent, both SetScale overloads do nothing.
            mScaleNode = transform.Find("scale_node");
        }

        protected override void OnActive()
        {
            // A distance of zero or less plays the effect at once. Otherwise OnUpdate starts it
            // when the entity crosses the distance.
            if (mActiveDistance <= 0)
            {
                PlayEffect();
            }

            if (mLifetime > 0)
            {
                mLifetimeTimer = ApiTime.Delay(mLifetime, Recycle);
            }

            RegEvent();
        }

        /// <summary>
        /// This override does not call the base Recycle. It cancels its own timer and removes its
        /// own event, and OnRecycle returns the object to the pool, possibly after a delay.
        /// </summary>
        public override void Recycle()
        {
            if (!mActive)
                return;

            mActive = false;
            mLifetimeTimer?.Cancel();
            StopEffect();
            RemoveEvent();

            // For example, a delay of 0.5 lets already emitted particles keep showing for 0.5 s
            // before they are cleared and the object is pooled.
            if (mRecycleDelay > 0)
            {
                ApiTime.Delay(mRecycleDelay, OnRecycle);
            }
            else
            {
                OnRecycle();
            }

            mAimTarget = null;
            mTransParent = null;
            mEntityParent = null;
            mDeadWithEntity = false;
            mShow = false;
        }

        protected override void OnRecycle()
        {
            transform.localScale = Vector3.one;
            StopEffect();
            ClearEffect();
            ApiSource.RecycleController(this);
        }

        protected override void OnDispose()
        {
            RemoveEvent();
        }

        protected override void OnUnityDestroy()
        {
            RemoveEvent();
        }

        protected override void OnUpdate()
        {
            // An inactive effect that is still registered for updates does nothing here.
            if (!mActive) return;

            if (mTransParent)
            {
                transform.position = mTransParent.position;
                transform.rotation = mTransParent.rotation;
            }

            if (mAimTarget)
            {
                transform.right = (mAimTarget.position - transform.position).normalized;
            }

            // With no entity parent, the effect is only marked shown; it is played by OnActive,
            // and only when mActiveDistance is zero or less.
            if (mEntityParent == null)
            {
                if (!mShow)
                {
                    mShow = true;
                }
                return;
            }
            else
            {
                if (!mShow)
                {
                    // For example, with mActiveDistance 2 the effect stays hidden until Distance
                    // reaches 2, then snaps to the entity and plays once.
                    if (mEntityParent.hasPosition && mEntityParent.position.Distance >= mActiveDistance)
                    {
                        transform.position = mEntityParent.position.Value;
                        mShow = true;
                        PlayEffect();
                    }
                    else
                    {
                        return;
                    }
                }

                // When a transform parent is set, that transform drives the position, and the
                // entity position is not copied over it.
                if (!mFollowTrans)
                {
                    // The position is written only when the entity moved since its last value.
                    if (mEntityParent.hasPosition && mEntityParent.position.Value != mEntityParent.position.LastValue)
                    {
                        transform.position = mEntityParent.position.Value;
                    }
                }

                if (mFollowDir)
                {
                    if (mEntityParent.hasDirection)
                    {
                        transform.rotation = RMath.Vec2ToQuaternion(mEntityParent.direction.Value);
                    }
                }
            }
        }

        public EffectController PlayEffect()
        {
            foreach (var ps in mParticleSystems)
            {
                ps.Play();
            }

            foreach (var tr in mTrailRenderers)
            {
                tr.enabled = true;
                tr.emitting = true;
            }

            foreach (var anim in mAnimators)
            {
                // Every animator is restarted at the state named "base".
                anim.Play("base");
            }

            return this;
        }

        public EffectController StopEffect()
        {
            foreach (var ps in mParticleSystems)
            {
                ps.Stop();
            }

            foreach (var tr in mTrailRenderers)
            {
                tr.enabled = false;
                tr.emitting = false;
            }

            return this;
        }

        public EffectController ClearEffect()
        {
            foreach (var ps in mParticleSystems)
            {
                ps.Clear();
            }

            foreach (var tr in mTrailRenderers)
            {
                tr.Clear();
            }

            return this;
        }

        public void SetAimTarget(Transform target)
        {
            mAimTarget = target;

            // Each setter overwrites mHandled, so the latest call decides whether updates run; for
            // example, SetAimTarget(null) turns them off even while a parent is still set.
            mHandled = target != null;
        }

        public void SetTransParent(Transform parent)
        {
            mTransParent = parent;

            mHandled = parent != null;

            mFollowTrans = mTransParent != null;
        }

        public void SetEntityParent(GameEntity parent)
        {
            mEntityParent = parent;
            mHandled = parent != null;
            // mFollowTrans is recomputed from the current transform parent, so whichever order the
            // setters are called in, a transform parent takes priority.
            mFollowTrans = mTransParent != null;
        }

        public void SetDeadWithEntity(bool dead)
        {
            mDeadWithEntity = dead;
            RegEvent();
        }

        public void SetScale(float scale)
        {
            if (mScaleNode)
            {
                mScaleNode.localScale = Vector3.one * scale;
            }
        }

        public void SetScale(float x, float y)
        {
            if (mScaleNode)
            {
                mScaleNode.localScale = new Vector3(x, y, 1);
            }
        }

        /// <summary>
        /// 设定特效长度、播放速度
        /// </summary>
        public void SetDuration(float duration,bool effectLifetime=false)
        {
            foreach (var ps in mParticleSystems)
            {
                // Unity only accepts main.duration changes on a stopped system. The system is
                // therefore stopped and cleared first, and replayed only if it was playing before.
                var isPlaying = ps.isPlaying;
                ps.Stop();
                ps.Clear();
                var ma = ps.main;
                ma.duration = duration;
                ma.startLifetime = duration;
                // 防止播放中设定导致一些问题
                if (isPlaying)
                {
                    ps.Play();
                }
            }

            foreach (var anim in mAnimators)
            {
                // The speed is the first clip's length divided by the duration; a 2 s clip with
                // duration 0.5 plays at speed 4. The duration must be positive.
                var scale = anim.runtimeAnimatorController.animationClips[0].length / duration;
                anim.speed = scale;
            }

            if (effectLifetime)
            {
                // The lifetime timer is replaced, so the effect recycles after the new duration
                // rather than the old one.
                mLifetime = duration;
                mLifetimeTimer?.Cancel();
                mLifetimeTimer = ApiTime.Delay(duration, Recycle);
            }
        }
    }
}
