/*
 * Pooled trigger volume for area effects. Init places and scales it, sets its layer from the camp,
 * and can pin its position to a parent through a PositionConstraint. It can also recycle it when
 * its duration ends or its caster dies, and it starts an interval timer. Trigger enter and exit
 * send OnEnterAoe and OnExitAoe for the caster and keep a set of creation indices of the entities
 * inside, which each Tick sends with OnStayAoe. OnRecycle and OnUnityDestroy drop the caster-death
 * subscription and the timer.
 */
using System.Collections.Generic;
using Mellenex.Api;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Animations;
using UnityTimer;

namespace Mellenex.Game.Controller
{
    public class AoeSensor : ControllerBase
    {
        PositionConstraint _positionConstraint;

        PositionConstraint mPositionConstraint
        {
            get
            {
                if (_positionConstraint == null)
                {
                    _positionConstraint = GetComponent<PositionConstraint>();
                }

                return _positionConstraint;
            }
            set { _positionConstraint = value; }
        }

        /// <summary>
        /// Allocated lazily from the framework on the first read of mOid and never reset in this
        /// class, so one sensor keeps the same id across reuse.
        /// </summary>
        int _oid = -1;

        //效果Id
        public int mOid
        {
            get
            {
                if (_oid == -1)
                {
                    _oid = TEngine.BehaviourSingleton<MellenexFramework>.Instance.NewOid();
                }

                return _oid;
            }
        }

        //范围Size
        public Vector3 mSize { get; private set; }

        //阵营
        public ECamp mCamp { get; private set; }

        //施法者Id
        public int mCasterId { get; private set; }

        //施法者死亡之后删除结界
        public bool mFollowCasterDeath { get; private set; }

        //持续时间
        public float mDuration { get; private set; }

        //间隔时间，也就是心跳时间
        public float mInterval { get; private set; }

        //锚定对象
        public Transform mParent { get; private set; }

        BattleEvent @event;
        private Timer timer;
        private Tween mScaleTween;
        /// <summary>
        /// Creation indices of entities currently inside; a HashSet, so each entity counts once.
        /// </summary>
        private HashSet<int> mHitList;

        protected override void OnLoaded()
        {
            mHitList = new HashSet<int>();
        }

        public void Init(string name, Vector3 pos, Vector3 size, ECamp camp,
            int casterId = -1, float duration = 0f, bool followCasterDeath = false, Transform parent = null,
            float interval = 0f)
        {
            mName = name;
            transform.localPosition = pos;
            mSize = size;
            transform.localScale = size;

            mCamp = camp;
            mDuration = duration;
            mInterval = interval;
            mCasterId = casterId;
            mFollowCasterDeath = followCasterDeath;
            mParent = parent;

            mHitList.Clear();

            // Layer is the numeric camp plus ten, separate from the actor collider layers set by
            // ActorController.
            gameObject.layer = (int)mCamp + 10; //阵营+10， aoe的层

            // Source slot 0 is overwritten on each Init, replacing whatever parent a previous use
            // set.
            if (parent != null)
            {
                ConstraintSource source = new ConstraintSource();
                source.sourceTransform = parent;
                source.weight = 1;
                mPositionConstraint.SetSource(0, source);
                mPositionConstraint.constraintActive = true;
            }
            // Death cleanup needs a positive caster id; without followCasterDeath the caster's
            // death does not remove the sensor.
            if (casterId > 0 && followCasterDeath)
            {
                @event = ApiBattle.RegBattleEvt(MellenexEvtId.OnActorDead, casterId, EvtOnActorDead);
            }

            if (mDuration > 0)
            {
                Delay(mDuration, Recycle);
            }

            // Any earlier interval timer is cancelled before a new one starts, so re-initialising
            // doesn't leave two heartbeats running.
            timer?.Cancel();
            if (mInterval > 0)
            {
                timer = ApiTime.NewTimer(mInterval, Tick);
            }
        }

        protected override void OnUnityDestroy()
        {
            if (@event != null)
            {
                ApiBattle.RemoveBattleEvt(@event);
            }

            timer?.Cancel();
            timer = null;
        }

        protected override void OnRecycle()
        {
            if (@event != null)
            {
                ApiBattle.RemoveBattleEvt(@event);
            }

            mPositionConstraint.constraintActive = false;
            mScaleTween?.Kill();

            timer?.Cancel();
            timer = null;
            mHitList.Clear();
        }

        void EvtOnActorDead(object[] param)
        {
            Recycle();
        }

        void Tick()
        {
            ApiBattle.SendBattleEvt(MellenexEvtId.OnStayAoe, mCasterId, mOid, mHitList);
        }

        /// <summary>
        /// Sensors without a positive caster ignore contacts, and only colliders on layers 11 and
        /// 12 that ApiWorld maps to an entity count; OnEnterAoe is sent on every enter, while the
        /// set adds each creation index once.
        /// </summary>
        void OnTriggerEnter(Collider other)
        {
            if (mCasterId <= 0)
                return;
            int otherLayer = other.gameObject.layer;
            if (otherLayer == 12 || otherLayer == 11)
            {
                GameEntity entity = ApiWorld.GetEntityByColliderId(other.GetInstanceID());
                if (entity != null)
                {
                    ApiBattle.SendBattleEvt(MellenexEvtId.OnEnterAoe, mCasterId, entity, mOid);

                    if (!mHitList.Contains(entity.creationIndex))
                    {
                        mHitList.Add(entity.creationIndex);
                    }
                }
            }
        }

        void OnTriggerExit(Collider other)
        {
            if (mCasterId <= 0)
                return;

            int otherLayer = other.gameObject.layer;
            if (otherLayer == 12 || otherLayer == 11)
            {
                GameEntity entity = ApiWorld.GetEntityByColliderId(other.GetInstanceID());
                if (entity != null)
                {
                    ApiBattle.SendBattleEvt(MellenexEvtId.OnExitAoe, mCasterId, entity, mOid);

                    if (mHitList.Contains(entity.creationIndex))
                    {
                        mHitList.Remove(entity.creationIndex);
                    }
                }
            }
        }

        /// <summary>
        /// mSize updates at once even when the scale is tweened, so it reports the target rather
        /// than the current scale.
        /// </summary>
        public void SetSize(Vector3 size, float lerpTime = 0f)
        {
            mSize = size;
            if (lerpTime > 0)
            {
                mScaleTween = transform.DOScale(size, lerpTime);
            }
            else
            {
                transform.localScale = size;
            }
        }

        /// <summary>
        /// Radius becomes a uniform scale of twice its value, so 1.5 gives (3, 3, 3); with lerpTime
        /// above 0 the scale tweens there instead, and OnRecycle kills that tween.
        /// </summary>
        public void SetRadius(float radius, float lerpTime = 0f)
        {
            this.mSize = Vector3.one * radius * 2;
            if (lerpTime > 0)
            {
                mScaleTween = transform.DOScale(this.mSize, lerpTime);
            }
            else
            {
                transform.localScale = this.mSize;
            }
        }
    }
}
