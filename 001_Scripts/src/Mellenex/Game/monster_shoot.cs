/*
 * Lets a monster fire an emitter at the nearest enemy in range on time updates or attack input,
 * whenever its cooldown allows. Def reads the warning time, emitter id and cooldown from config
 * and sets up one result. That result's picker chooses the targets. Its loop action either draws
 * an aim-warning rectangle and shoots after the warning time, or shoots at once. Shoot does the
 * firing: animation, aim, muzzle effect, emitter and sound.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;
using TEngine;
using UnityEngine;

namespace Mellenex.Game
{
    public class monster_shoot : BattleActionBase
    {
        /// <summary>
        /// Warning delay before a shot, copied from mCnf.Duration; zero or below fires immediately.
        /// </summary>
        private float mAlertTime;
        
        private int mEmitId;
        
        public override void Def()
        {
            mAlertTime = mCnf.Duration;
            mEmitId = (int)mCnf.NumParam3;
            SetCD(mCnf.Cd);
            
            DefEvt(MellenexEvtId.UpdateTime, mOwner, A(1));
            DefEvt(MellenexEvtId.InputAtk01, mOwner, A(1));
            
            DefResult(1)
                .SetDebugMode(false)
                .CheckCd(true)
                .SetPicker((object[] param) =>
                {
                    // Targets come from a radius of NumParam4 with NumParam2 as the count, nearest
                    // first.
                    return ApiPicker.PickEnemyInRange(mOwner, mCnf.NumParam4, (int)mCnf.NumParam2
                        , EPickSortMode.Nearest);
                })
                .SetLoopAction((target, param, index) =>
                {
                    // Returning here skips EnterCD, so the check runs again on the next event.
                    if (ApiWorld.EntityNull(target) || !ApiWorld.IsEntityAlive(mOwner))
                    {
                        return;
                    }
                    
                    if (mAlertTime > 0)
                    {
                        GameConfig.Emit emitCnf;
                        ApiCfg.GetEmitConfig(mEmitId, out emitCnf);
                        
                        Vector2 pos = ApiWorld.GetEntityPosition(mOwner);
                        Vector2 fireDirection = (ApiWorld.GetEntityPosition(target) - pos).normalized;
                        // The rectangle's length is LifeTime * Speed[0] * 0.001 (for example, 2000
                        // and 5 give 10), and its width is Size[0].
                        ApiEffect.CreateAlertRect(mCnf.Duration, pos, fireDirection
                                , emitCnf.Size[0], emitCnf.LifeTime * emitCnf.Speed[0] * 0.001f, mOwner.GetAnchor(EAnchorId.anchor_root))
                            .SetAimTarget(target.GetAnchor(EAnchorId.anchor_root));

                        // Only the id is kept for the delayed check, so a target removed in the
                        // meantime is detected before Shoot runs.
                        int targetId = target.creationIndex;
                        Delay(mAlertTime, () =>
                        {
                            if (ApiWorld.IsEntityAlive(targetId) && ApiWorld.IsEntityAlive(mOwner))
                            {
                                Shoot(target);
                            }
                        });
                        
                    }
                    else
                    {
                        Shoot(target);
                    }
                    
                    EnterCD(-1);
                });
        }

        private void Shoot(GameEntity target)
        {
            mOwner.PlayAnim(mCnf.StrParam1);
            
            Vector2 targetPos = target.GetAnchorPos(EAnchorId.anchor_body);
            mOwner.AimTo(targetPos);

            Transform fireAnchor = mOwner.GetAnchor(EAnchorId.anchor_fire_01);
            // The muzzle effect is optional: an empty StrParam2 skips it, and StrParam3 works the
            // same way for the sound.
            if (!mCnf.StrParam2.Equals(string.Empty))
            {
                ApiEffect.CreateEffect(mCnf.StrParam2, fireAnchor.position, fireAnchor.rotation)
                    .SetTransParent(fireAnchor);
            }
            
            ApiEmit.CreateEmit(mOwner, target, mEmitId);
            if (!mCnf.StrParam3.Equals(string.Empty))
            {
                GameModule.Audio.Play(TEngine.AudioType.Sound, mCnf.StrParam3);
            }
        }
    }
}
