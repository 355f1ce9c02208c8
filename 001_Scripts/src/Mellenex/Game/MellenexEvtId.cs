/*
 * Holds the integer event ids that battle, inventory, HUD, input and ad code use to publish and
 * subscribe to events. Each id is a static readonly int computed once, at type initialization, by
 * passing a name string to RuntimeId.ToRuntimeId. Senders and listeners match by using the same
 * field. The weapon actions in these files bind ids to numbered results with DefEvt, and
 * UnityCollisionSensor raises OnEnemyCollisionEnter through ApiBattle.SendBattleEvt. Each event's
 * param array layout is set by its sender and read by index in its listeners.
 */
using System;
using FancyScrollView;
using TEngine;
using UnityEngine;

namespace Mellenex.Game
{
    /// <summary>
    ///  关于命名规则：
    ///  按类型区分： OnExample 监听器，ExampleChanged 属性变更 ，ExampleNotify 通知事件，Evt 无归属事件，
    ///  跟据进出分定义： ToExample ，FromExample
    ///  跟据时点区分： BeforeExmple,AfterExample
    /// </summary>
    [Serializable]
    public static class MellenexEvtId
    {
       
         // 预留参数1：事件源，参数2：目标
        public static readonly int EvtInputMove =RuntimeId.ToRuntimeId("EvtInputMove");
        
        /// <summary>
        /// Each id comes from the string literal, not from the field name, so the two can differ
        /// without changing the value.
        /// </summary>
        public static readonly int OnMapLoaded = RuntimeId.ToRuntimeId("OnMapLoaded");
        public static readonly int OnCrrencyChanged = RuntimeId.ToRuntimeId("OnCrrencyChanged");
        
        public static readonly int OnUpdateInventoryCapacity = RuntimeId.ToRuntimeId("OnUpdateInventoryCapacity");
        public static readonly int ClearInventoryLightGrid = RuntimeId.ToRuntimeId("ClearInventoryLightGrid");
        public static readonly int OnInventoryItemBeginDrag = RuntimeId.ToRuntimeId("OnInventoryItemBeginDrag");
        public static readonly int OnInventoryItemEndDrag = RuntimeId.ToRuntimeId("OnInventoryItemEndDrag");
        public static readonly int EvtClearDropItem = RuntimeId.ToRuntimeId("EvtClearDropItem");

        public static readonly int ShopUiRebuild = RuntimeId.ToRuntimeId("ShopUiRebuild");
        
        public static readonly int HudDmgTex = RuntimeId.ToRuntimeId("HudDmgTex");
        public static readonly int  HudDmgTexCustom= RuntimeId.ToRuntimeId("HudDmgTexCustom");
        public static readonly int HudJumpTex = RuntimeId.ToRuntimeId("HudJumpTex");
        public static readonly int HudAddHpBar = RuntimeId.ToRuntimeId("HudAddHpBar");


        public static readonly int EquipOnDrag = RuntimeId.ToRuntimeId("EquipOnDrag");

        public static readonly int OnUpdateItemInfo = RuntimeId.ToRuntimeId("OnUpdateItemInfo");
        public static readonly int OnMoveInventoryItem = RuntimeId.ToRuntimeId("OnMoveInventoryItem");


        public static readonly int ShowItemInfo = RuntimeId.ToRuntimeId("ShowItemInfo");
        public static readonly int HideItemInfo = RuntimeId.ToRuntimeId("HideItemInfo");

        public static readonly int OnCloseShop = RuntimeId.ToRuntimeId("OnCloseShop");


        public static readonly int OnBattleWorldReady = RuntimeId.ToRuntimeId("OnBattleWorldReady");
        
        public static readonly int StopAllRigidbody = RuntimeId.ToRuntimeId("StopAllRigidbody");

        public static readonly int OnAttrChanged = RuntimeId.ToRuntimeId("OnAttrChanged");
        public static readonly int OnLootRangeChanged = RuntimeId.ToRuntimeId("OnLootRangeChanged");
        public static readonly int OnHpChange = RuntimeId.ToRuntimeId("OnHpChange");
        
        
        //实体死亡
        public static readonly int OnEntityDead = RuntimeId.ToRuntimeId("OnEntityDead");
        
        public static readonly int OnActorDead = RuntimeId.ToRuntimeId("OnActorDead");
        public static readonly int OnActorDeadGlobal = RuntimeId.ToRuntimeId("OnActorDeadGlobal");
        public static readonly int OnActorDeadEntity = RuntimeId.ToRuntimeId("OnActorDeadEntity");
        
        public static readonly int OnActorDeadEntityGlobal = RuntimeId.ToRuntimeId("OnActorDeadEntityGlobal");


        /// <summary>
        /// weapon_shoot binds InputAtk01 to the same result as UpdateTime, so input fires the same
        /// cooldown-gated shot.
        /// </summary>
        public static readonly int InputAtk01 = RuntimeId.ToRuntimeId("InputAtk01");
        public static readonly int InputAtk02 = RuntimeId.ToRuntimeId("InputAtk02");
        
        /// <summary>
        /// weapon_1003 and weapon_shoot bind this to a result that checks the cooldown, so every
        /// arrival of this event is a chance to fire once the cooldown has run out.
        /// </summary>
        public static readonly int UpdateTime = RuntimeId.ToRuntimeId("UpdateTime");
        
        public static readonly int FixUpdateCount = RuntimeId.ToRuntimeId("FixUpdateCount");
        
        public static readonly int OnAddBuff = RuntimeId.ToRuntimeId("OnAddBuff");

        public static readonly int OnEmitReady = RuntimeId.ToRuntimeId("OnEmitReady");
        
       
        
        /// <summary>
        /// weapon_1102 reads param[0] as the new bullet GameEntity and may change its attributes.
        /// </summary>
        public static readonly int OnBulletCreated = RuntimeId.ToRuntimeId("OnBulletCreated");
        
        /// <summary>
        /// weapon_1003 reads param[0] as a GameEntity, param[1] as the emit id and param[2] as the
        /// Vector2 position where the bullet ended.
        /// </summary>
        public static readonly int OnBulletDead = RuntimeId.ToRuntimeId("OnBulletDead");
        /// <summary>
        /// weapon_1111 reads param[3] as the emitter id and param[4] as the bullet GameEntity, and
        /// raises that bullet's atk_rate.
        /// </summary>
        public static readonly int BeforeBulletHit = RuntimeId.ToRuntimeId("BeforeBulletHit");
        /// <summary>
        /// Listeners read param[0] as a GameEntity, param[1] as the Vector2 hit position, param[2]
        /// as a creation index and param[3] as the emitter id. weapon_1106 leaves the param[2]
        /// entity out of its splash, and weapon_1107 adds it to the split emit's hit list.
        /// </summary>
        public static readonly int OnBulletHit = RuntimeId.ToRuntimeId("OnBulletHit");
        
        public static readonly int AfterBeDamage = RuntimeId.ToRuntimeId("AfterBeDamage");
        
        /// <summary>
        /// Raised by UnityCollisionSensor with its ownerId, the Unity Collision and the GameEntity
        /// resolved from the other collider.
        /// </summary>
        public static readonly int OnEnemyCollisionEnter = RuntimeId.ToRuntimeId("OnEnemyCollisionEnter");
        
        public static readonly int OnActorRevive = RuntimeId.ToRuntimeId("OnActorRevive");
        public static readonly int OnBattleWaveStart = RuntimeId.ToRuntimeId("OnBattleWaveStart");
        public static readonly int OnBattleWaveEnd = RuntimeId.ToRuntimeId("OnBattleWaveEnd");
        

        /// <summary>
        /// Listeners read param[0] as the entering GameEntity, and weapon_1005 compares param[1]
        /// with its sensor's mOid.
        /// </summary>
        public static readonly int OnEnterAoe = RuntimeId.ToRuntimeId("OnEnterAoe");
        
        /// <summary>
        /// weapon_1005 reads param[1] as a HashSet&lt;int&gt; of creation indices of the entities
        /// inside the area.
        /// </summary>
        public static readonly int OnStayAoe = RuntimeId.ToRuntimeId("OnStayAoe");

        /// <summary>
        /// Uses the same layout as OnEnterAoe, and listeners undo here the buffs they added on
        /// enter.
        /// </summary>
        public static readonly int OnExitAoe = RuntimeId.ToRuntimeId("OnExitAoe");
        

        /// <summary>
        /// weapon_1005 reads param[0] as the id of the skill just added.
        /// </summary>
        public static readonly int OnAddSkill = RuntimeId.ToRuntimeId("OnAddSkill");
        public static readonly int OnRemoveSkill = RuntimeId.ToRuntimeId("OnRemoveSkill");
        public static readonly int OnSkillTimeline = RuntimeId.ToRuntimeId("OnSkillTimeline");
        

        public static readonly int AfterApplyInventoryData = RuntimeId.ToRuntimeId("AfterApplyInventoryData");
        
        public static readonly int BattleExpChanged = RuntimeId.ToRuntimeId("BattleExpChanged");
        
        public static readonly int ForceEndWave = RuntimeId.ToRuntimeId("ForceEndWave");
        
        public static readonly int OnDropItem = RuntimeId.ToRuntimeId("OnDropItem");

        //tap api
        public static readonly int InitTapTapAd = RuntimeId.ToRuntimeId("InitTapTapAd");
        
        public static readonly int LoadRewardVideo = RuntimeId.ToRuntimeId("LoadRewardVideo");
        
        public static readonly int ShowRewardVideo = RuntimeId.ToRuntimeId("ShowRewardVideo");
        public static readonly int OnRewardVideoPlayeSuccess = RuntimeId.ToRuntimeId("OnRewardVideoPlayeSuccess");
        
        public static readonly int LoadBannerAd = RuntimeId.ToRuntimeId("LoadBannerAd");
        public static readonly int ShowBannerAd = RuntimeId.ToRuntimeId("ShowBannerAd");
        public static readonly int HideBannerAd = RuntimeId.ToRuntimeId("HideBannerAd");
    }

  
}
