/*
 * Pooled view of one actor entity that ties a loaded model to physics, animation, anchors,
 * colliders and effects. OnLoaded allocates the containers once. AddModel takes a model from the
 * pool, resets its transform, and finds Spine and Unity animation components, named anchor nodes
 * and every collider, registering each collider's instance id against mEntityId so hits map back
 * to the entity. Movement goes through the rigidbody, and facing is set by mirroring mModelRoot on
 * x, while ActorEffectHandler reference-counts effects per name. OnRecycle undoes this state and
 * returns the model to the pool for reuse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mellenex.Api;
using UnityEngine;
using UnityEngine.Experimental.AI;

namespace Mellenex.Game.Controller
{
    public class ActorController : ControllerBase
    {
        /// <summary>
        /// Creation index of the entity this view shows; used for collider registration and to look
        /// up the entity when effects are created.
        /// </summary>
        public int mEntityId;
        public string mIdleAnim = "idle";
        public string mRunAnim = "run";
        public string mFallDownAnim = "dead";
        public string mDeadAnim = "dead";

        public int mDirection { get; private set; } = 1;

        private string mModelName;
        Transform mModel;
        public Transform mModelRoot;
        ECamp mCamp = ECamp.CampNeutral;
        private bool mEvtActive;
        public Dictionary<string, Transform> mUnitAnchorsMap;
        public List<Collider> mBodyBoxMap;
        Dictionary<string, ActorEffectHandler> mEffectHandlers;

        protected override void OnLoaded()
        {
            mUnitAnchorsMap = new Dictionary<string, Transform>();
            mBodyBoxMap = new List<Collider>();
            InitEffectHandlers();
        }

        protected override void OnActive()
        {
            AddEvent(MellenexEvtId.StopAllRigidbody, OnEvtStopAllRigidbody);
        }

        /// <summary>
        /// Resets facing and velocity before the rigidbody sleeps, unregisters colliders, recycles
        /// all effects and hands the model back to the pool under the name it was loaded with.
        /// </summary>
        protected override void OnRecycle()
        {
            SetFlip(1);
            SetVelocity(Vector3.zero);
            mRigidbody.Sleep();
            mUnitAnchorsMap.Clear();
            ClearBodyBox();
            RecycleEffectHandlers();

            if (mModel != null)
            {
                ApiSource.RecycleModel(mModelName, mModel.gameObject);
            }
        }

        protected override void OnDispose()
        {
            mUnitAnchorsMap.Clear();
            mUnitAnchorsMap = null;
            mBodyBoxMap.Clear();
            mBodyBoxMap = null;
            DisposeEffectHandlers();
        }

        protected override void OnUnityDestroy()
        {
        }

        private void OnEvtStopAllRigidbody()
        {
            if (mRigidbody)
            {
                mRigidbody.velocity = Vector2.zero;
            }
        }

        public void AddModel(string modelName)
        {
            mModelRoot.localScale = Vector3.one;

            mModelName = modelName;
            // The model comes from the pool under mModelRoot; if none comes back, the rest of the
            // setup is skipped.
            mModel = ApiSource.GetModel(modelName, mModelRoot, false)?.transform;
            if (mModel == null)
            {
                Debug.LogError("ActorController Load model failed: " + modelName);
                return;
            }

            mModel.localPosition = Vector3.zero;
            mModel.localRotation = Quaternion.identity;
            mModel.localScale = Vector3.one;

            gameObject.name = $"Actor_{mEntityId}_{modelName}";

            InitSkeletonAnimation();
            InitUnityAnimator();
            // Anchors must be found before InitBodyBox, whose layer update looks up collider
            // anchors by name.
            InitAnchorNodes(gameObject);
            InitBodyBox(mModel.gameObject);
        }

        /// <summary>
        /// Drives both animation systems, skipping whichever the model lacks, so one call serves
        /// Spine and Unity models.
        /// </summary>
        public void PlayAnim(string animName, int layer = -1)
        {
            PlayAnim_Spine(animName, layer);
            PlayAnim_Unity(animName, layer);
        }

        public void FallDown()
        {
            PlayAnim(mFallDownAnim);
        }

        public void Die()
        {
            PlayAnim(mDeadAnim);
        }

        public void Revive()
        {
            PlayAnim(mIdleAnim);
            SetVelocity(Vector3.zero);
        }

        /// <summary>
        /// Writes only when velocity changes; positive x sets flip 1, negative x sets -1, and zero
        /// x keeps the current facing, so stopping doesn't turn the actor around.
        /// </summary>
        public void SetVelocity(Vector3 velocity)
        {
            if (mRigidbody)
            {
                if (mRigidbody.velocity != velocity)
                {
                    if (velocity.x > 0)
                    {
                        SetFlip(1);
                    }
                    else if (velocity.x < 0)
                    {
                        SetFlip(-1);
                    }

                    mRigidbody.velocity = velocity;
                }
            }
        }

        /// <summary>
        /// Adds to the current velocity; facing follows the sign of the added x, and a change that
        /// leaves velocity equal writes nothing.
        /// </summary>
        public void ModVelocity(Vector3 velocity)
        {
            if (!mRigidbody)
                return;

            Vector3 curVel = mRigidbody.velocity + velocity;
            if (curVel != mRigidbody.velocity)
            {
                if (velocity.x > 0)
                {
                    SetFlip(1);
                }
                else if (velocity.x < 0)
                {
                    SetFlip(-1);
                }

                mRigidbody.velocity = curVel;
            }
        }

        public void SetMass(float mass)
        {
            if (mRigidbody)
            {
                mRigidbody.mass = mass;
            }
        }

        /// <summary>
        /// The value goes straight into mModelRoot's x scale, so callers pass 1 or -1; the cached
        /// mDirection avoids rewriting the scale when nothing changes.
        /// </summary>
        public void SetFlip(int flip)
        {
            if (mDirection != flip)
            {
                mModelRoot.localScale = new Vector3(flip, 1, 1);
                mDirection = flip;
            }
        }

        public void SetPosition(Vector3 pos)
        {
            mRigidbody.position = pos;
            gameObject.transform.localPosition = pos;
        }

        public Vector3 GetPostition()
        {
            return gameObject.transform.position;
        }

        /// <summary>
        /// Rotates the aim anchor toward the point and mirrors it on y when the point is left of
        /// it, keeping it upright past vertical; without that anchor nothing happens.
        /// </summary>
        public void AimTo(Vector3 aimPoint)
        {
            if (mUnitAnchorsMap.TryGetValue(GameConfig.EAnchorId.anchor_aim_rot, out Transform aimRotNode))
            {
                var flip = aimPoint.x > aimRotNode.position.x ? 1 : -1;
                aimRotNode.localScale = new Vector3(1, flip, 1);
                aimRotNode.localEulerAngles = new Vector3(0, 0, RMath.Vec2ToAngle(aimPoint - aimRotNode.position));
            }
        }

        /// <summary>
        /// Empty or unknown names fall back to the actor's own transform, so callers always get a
        /// node; a null name throws in Equals.
        /// </summary>
        public Transform GetAnchor(string anchorName)
        {
            if (anchorName.Equals(string.Empty))
            {
                return transform;
            }

            if (mUnitAnchorsMap.TryGetValue(anchorName, out Transform node))
            {
                return node;
            }

            return transform;
        }

        public void SetCamp(ECamp camp)
        {
            mCamp = camp;
            UpdateBodyBoxLayer();
        }

        /// <summary>
        /// Searches the whole actor for every anchor name in the node config and stores only those
        /// present; the map is rebuilt on each model load.
        /// </summary>
        void InitAnchorNodes(GameObject model)
        {
            if (mUnitAnchorsMap == null)
                mUnitAnchorsMap = new Dictionary<string, Transform>();
            mUnitAnchorsMap.Clear();

            List<string> anchors = ApiCfg.GetAllNodesConfig().DataMap.Keys.ToList();
            foreach (var anchorName in anchors)
            {
                Transform node = model.transform.FindAllChild(anchorName);
                if (node)
                {
                    mUnitAnchorsMap.Add(anchorName, node);
                }
            }
        }

        /// <summary>
        /// Collects every collider under the actor, not only the model, and registers each instance
        /// id so ApiWorld.GetEntityByColliderId resolves it to mEntityId.
        /// </summary>
        void InitBodyBox(GameObject model)
        {
            var boxes = transform.GetComponentsInChildren<Collider>();

            foreach (var box in boxes)
            {
                mBodyBoxMap.Add(box);
                GameBase.Singleton<ApiWorld>.Instance.RegColliderEntityMap(box.GetInstanceID(), mEntityId);
            }

            UpdateBodyBoxLayer();
        }

        void ClearBodyBox()
        {
            foreach (var box in mBodyBoxMap)
            {
                GameBase.Singleton<ApiWorld>.Instance.UnregColliderEntityMap(box.GetInstanceID());
            }

            mBodyBoxMap.Clear();
        }

        /// <summary>
        /// Body colliders go on the layer equal to the camp value and block colliders four layers
        /// above it; AoeSensor uses ten above for its own layer.
        /// </summary>
        void UpdateBodyBoxLayer()
        {
            var bodyTf = GetAnchor(GameConfig.EAnchorId.collider_body);
            if (bodyTf)
                bodyTf.gameObject.layer = (int)mCamp;
            var blockTf = GetAnchor(GameConfig.EAnchorId.collider_block);
            if (blockTf)
                blockTf.gameObject.layer = (int)mCamp + 4;
        }

        #region Effect

        void InitEffectHandlers()
        {
            mEffectHandlers = new Dictionary<string, ActorEffectHandler>();
        }

        void DisposeEffectHandlers()
        {
            RecycleEffectHandlers();
            mEffectHandlers = null;
        }

        void RecycleEffectHandlers()
        {
            if (mEffectHandlers == null)
                return;

            foreach (var handler in mEffectHandlers.Values)
            {
                handler.Dispose();
            }

            mEffectHandlers.Clear();
        }

        /// <summary>
        /// The anchor name matters only when an effect name is first added; each call raises the
        /// count, so two adds and one RemoveActorEffect leave the effect playing.
        /// </summary>
        public void AddActorEffect(string effectName, string anchorName = "")
        {
            if (!mEffectHandlers.ContainsKey(effectName))
            {
                mEffectHandlers.Add(effectName, new ActorEffectHandler()
                {
                    mEffect = null,
                    mEffectName = effectName,
                    mAnchorName = anchorName,
                    mActor = this,
                    mEffectCount = 0
                });
            }

            mEffectHandlers[effectName].Add();
        }

        public void RemoveActorEffect(string effectName)
        {
            if (mEffectHandlers.ContainsKey(effectName))
            {
                mEffectHandlers[effectName].Remove();
            }
        }

        #endregion

        #region Animation

        Spine.Unity.SkeletonAnimation skeletonAnimation;

        public void InitSkeletonAnimation()
        {
            skeletonAnimation = mModel.GetComponent<Spine.Unity.SkeletonAnimation>();
            if (skeletonAnimation == null)
            {
                skeletonAnimation = mModel.GetComponentInChildren<Spine.Unity.SkeletonAnimation>();
            }
        }

        /// <summary>
        /// Loops on track layer when layer is above 0, otherwise on track 0, so the default -1 uses
        /// track 0.
        /// </summary>
        public void PlayAnim_Spine(string animName, int layer = -1)
        {
            if (skeletonAnimation != null)
            {
                skeletonAnimation.AnimationState.SetAnimation(layer > 0 ? layer : 0, animName, true);
            }
        }

        Animator mUnityAnimator;
        Animation mUnityAnimation;

        public void InitUnityAnimator()
        {
            mUnityAnimator = mModel.GetComponent<Animator>();
            if (mUnityAnimator == null)
            {
                mUnityAnimator = mModel.GetComponentInChildren<Animator>();
            }

            mUnityAnimation = mModel.GetComponent<Animation>();
            if (mUnityAnimation == null)
            {
                mUnityAnimation = mModel.GetComponentInChildren<Animation>();
            }
        }

        /// <summary>
        /// The legacy Animation is stopped first so Play restarts the clip; the Animator gets the
        /// same layer rule as Spine.
        /// </summary>
        public void PlayAnim_Unity(string animName, int layer = -1)
        {
            mUnityAnimator?.Play(animName, layer > 0 ? layer : 0);
            mUnityAnimation?.Stop();
            mUnityAnimation?.Play(animName);
        }

        #endregion
    }

    /// <summary>
    /// Reference-counted holder for one named effect on an actor: the effect is created on the
    /// first Add and recycled when Remove takes the count to zero or below, while Dispose recycles
    /// it regardless of count.
    /// </summary>
    class ActorEffectHandler
    {
        public EffectController mEffect = null;
        public int mEffectCount = 0;
        public ActorController mActor;
        public string mEffectName = "";
        public string mAnchorName = "";

        public ActorEffectHandler()
        {
            mEffect = null;
        }

        public void Add()
        {
            ++mEffectCount;
            if (mEffect == null)
            {
                // The effect is created at the anchor's position with the anchor and the actor's
                // entity passed along, marked to die with that entity and scaled by the anchor's
                // local x scale.
                Transform root = mActor.GetAnchor(mAnchorName) ?? mActor.transform;

                mEffect = ApiEffect.CreateEffect(mEffectName, root.position, default,
                    root, ApiWorld.GetEntityByCreationIndex(mActor.mEntityId));
                mEffect?.SetDeadWithEntity(true);
                mEffect?.SetScale(root.transform.localScale.x);
            }
        }

        public void Remove()
        {
            --mEffectCount;
            if (mEffectCount <= 0)
            {
                if (mEffect != null)
                {
                    mEffect.Recycle();
                }

                mEffect = null;
            }
        }

        public void Dispose()
        {
            if (mEffect != null)
            {
                mEffect.Recycle();
            }

            mEffectCount = 0;
            mEffect = null;
        }
    }
}
