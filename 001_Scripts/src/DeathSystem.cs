/*
 * Reacts to entities flagged dead and tears them down in one pass. Projectiles send their dead
 * event and spawn death effects. Actors send death events; when killed and their actor config is
 * found through the view id, they count enemy kills, drop coins and grant player experience. Every
 * entity then sends OnEntityDead, leaves its star and returns its view. It then loses its battle
 * data and attribute container and is destroyed.
 */
using System.Collections.Generic;
using Entitas;
using Mellenex.Api;
using Mellenex.Game;
using TEngine;

// 实体死亡：子弹发 OnBulletDead 并播死亡特效；角色发 OnActorDead（战斗事件与 GameEvent）、OnActorDeadEntityGlobal，
// 被击杀的按配置掉落并给玩家经验（敌人计入击杀数）；最后发 OnEntityDead，视图回池，释放战斗数据并销毁实体
public class DeathSystem : ReactiveSystem<GameEntity>
{
    public DeathSystem(Contexts contexts) : base(contexts.game)
    {
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Death.Added());
    }

    protected override bool Filter(GameEntity entity)
    {
        // Entities without an ID are not processed here and keep their Death flag.
        return entity.isDeath && entity.hasID;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            int id = e.creationIndex;
            // The position is read before the view is recycled and the attributes released, so
            // events and effects still get a valid point.
            var pos = ApiWorld.GetEntityPosition(e);
            if (e.isProjectile)
            {
                ApiBattle.SendBattleEvt(MellenexEvtId.OnBulletDead, e.hasSuperior ? e.superior.id : 0, e, e.hasEmitId ? e.emitId.Valaue : 0, pos);
                if (e.hasDeathEffect)
                {
                    foreach (var eff in e.deathEffect.Value)
                    {
                        ApiEffect.CreateEffect(eff, pos);
                    }
                }
            }
            if (e.isActor)
            {
                ApiBattle.SendBattleEvt(MellenexEvtId.OnActorDead, id, e);
                GameEvent.Send(MellenexEvtId.OnActorDead, id);
                ApiBattle.SendBattleEvt(MellenexEvtId.OnActorDeadEntityGlobal, 0, e);
                if (e.isKilled && e.hasView && ApiCfg.GetActorConfig(e.view.Id, out var cfg))
                {
                    if (e.isCampEnemy)
                    {
                        ApiPlayer.ModRecordDataBattle(GameConfig.ERecordId.enemy_killed_num, 1);
                    }
                    if (cfg.LootRate > 0)
                    {
                        ApiWorld.DropItem(DropItemName, cfg.LootRate, pos);
                    }
                    if (cfg.ExpRate > 0)
                    {
                        ApiPlayer.AddExp(cfg.ExpRate);
                    }
                }
            }
            // All events go out before RemoveUser and ReleaseAttrContainer, so listeners can still
            // read the entity's battle data and attributes.
            ApiBattle.SendBattleEvt(MellenexEvtId.OnEntityDead, id);
            if (e.hasStarAgent)
            {
                ApiGalaxy.RemoveStar(e.starAgent.starId);
            }
            if (e.hasView)
            {
                e.view.Value.Recycle();
            }
            ApiBattle.RemoveUser(id);
            ApiAttr.ReleaseAttrContainer(id);
            e.Destroy();
        }
    }

    const string DropItemName = "drop_coin";
}
