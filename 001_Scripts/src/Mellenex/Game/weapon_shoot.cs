/*
 * A basic ranged weapon. On each time update or attack input it checks the cooldown, picks up to
 * mMaxTargets nearest enemies in the superior's attack range, and fires one emit at each after
 * aiming and playing the animation, effect and sound.
 */
using Mellenex.Api;
using GameConfig;
using TEngine;
using UnityEngine;

namespace Mellenex.Game
{
    public class weapon_shoot:BattleActionBase
    {
        private int mMaxTargets;
        private int mEmitterId;

        public override void Def()
        {
            SetCD(mOwner.GetAttr(EGameAttrId.wp_cd));
            DefEvt(MellenexEvtId.UpdateTime, mOwner, resultId:1);
            // Both events share result 1, so input and the timer go through the same cooldown
            // check and firing path.
            DefEvt(MellenexEvtId.InputAtk01, mOwner, resultId:1);

            mMaxTargets = (int)mCnf.NumParam2;
            mEmitterId = (int)mCnf.NumParam3;
            DefResult(1).SetDebugMode(false).CheckCd().SetPicker(( param) =>
            {
                // Range comes from the superior entity's atk_range, and up to mMaxTargets are
                // taken, nearest first.
                return mOwner.PickEnemyInRange(mOwner.GetSuperior().GetAttr(EGameAttrId.atk_range),mMaxTargets, EPickSortMode.Nearest);
            }).SetLoopAction( (target,param,index) =>
            {
                if(target == null || mOwner == null)
                    return;
                Vector2 targetPos = target.GetAnchorPos(EAnchorId.anchor_body);
                mOwner.PlayAnim(mCnf.StrParam1);
                mOwner.AimTo(targetPos);
                var anchor=mOwner.GetAnchor(EAnchorId.anchor_fire_01);
                // With no fire anchor the shot ends before the emit and before EnterCD, so the
                // cooldown is not restarted.
                if(anchor==null)
                    return;
                
                if (!mCnf.StrParam2.Equals(string.Empty))
                {
                    ApiEffect.CreateEffect(mCnf.StrParam2, anchor.position, anchor.rotation)
                        .SetTransParent(anchor);
                }
                // Fires with mEmitterId from NumParam3, the same id that emitter-filtered actions
                // such as weapon_1106 compare against.
                mOwner.CreateEmit(target,mEmitterId);

                if (!mCnf.StrParam3.Equals(string.Empty))
                    GameModule.Audio.Play(TEngine.AudioType.Sound, mCnf.StrParam3, false);

                // EnterCD runs inside the loop, so it is called once for each target fired at.
                EnterCD();
            });

        }
    }
}
