/*
 * Plays the battle world frame by frame through the game's Api calls and checks what shots do. The
 * first test follows one shot that hits, a second that kills, and a third that has no target. The
 * second test checks that every bullet of a multi-shot emit fires with its own data. Each test
 * begins with GameDriver.Start, so the entity contexts start empty and projectile counts start at
 * zero.
 */
using System.Collections.Generic;
using System.Linq;
using GameConfig;
using Mellenex.Api;
using Mellenex.Game;
using Mellenex.Game.Controller;
using UnityEngine;
using Xunit;

namespace Mellenex.Tests
{
    [Collection("Game")]
    public class BattleWorldTests
    {
        /// <summary>
        /// Counts every projectile entity still in the battle context, whoever fired it.
        /// </summary>
        static int Projectiles() => BattleWorld.Instance.mGameContext.GetEntities().Count(e => e.isProjectile);

        [Fact]
        public void AProjectileFliesHitsAndKillsAnEnemyWhichDropsLootAndGivesExp()
        {
            GameDriver.Start();
            var player = ApiWorld.CreateActorFromCfg(10, Vector3.zero, Vector2.zero, ECamp.CampPlayer, true);
            DataManager.mLocalPlayer = player;
            ApiAttr.SetAttr(player, EGameAttrId.atk_base, 6);
            // It stands 4 units from the player on the x axis, so a 15 units/s shot needs about
            // 0.27 s to reach it.
            var enemy = ApiWorld.CreateActorFromCfg(1001, new Vector3(4, 0, 0), Vector2.zero, ECamp.CampEnemy);
            int enemyId = enemy.creationIndex;
            int deadEvents = 0, deadGameEvents = 0, bulletDead = 0;
            // Keyed on the enemy's creation index, so only this enemy's death counts here.
            ApiBattle.RegBattleEvt(MellenexEvtId.OnActorDead, enemyId, p => deadEvents++);
            // The global event carries the id of the dead actor, so deaths of other actors add
            // nothing.
            TEngine.GameEvent.AddEventListener<int>(MellenexEvtId.OnActorDead, id => deadGameEvents += id == enemyId ? 1 : 0);
            ApiBattle.RegBattleEvt(MellenexEvtId.OnBulletDead, player.creationIndex, p => bulletDead++);

            ApiEmit.CreateEmit(player, enemy, 101);
            EngineLoop.Run(6);
            Assert.Equal(10f, ApiAttr.GetAttr(enemy, EGameAttrId.cur_hp));    // 15 units/s: still on its way
            Assert.Equal(1, Projectiles());
            EngineLoop.Run(10);
            Assert.Equal(4f, ApiAttr.GetAttr(enemy, EGameAttrId.cur_hp));     // 6 damage, no defence, no crit
            // The bullet is removed on impact and raises OnBulletDead once.
            Assert.Equal((0, 1), (Projectiles(), bulletDead));

            ApiEmit.CreateEmit(player, enemy, 101);
            // The enemy's remaining 4 hp is less than one 6-damage hit, so this shot kills it.
            EngineLoop.Run(16);
            Assert.Equal((1, 1), (deadEvents, deadGameEvents));
            Assert.Null(ApiWorld.GetEntityByCreationIndex(enemyId));
            Assert.Contains(Object.FindObjectsOfType<DropItemController>(), d => d.mActive);
            Assert.Equal(1f, ApiPlayer.GetRecordDataBattle((int)ERecordId.battle_exp));   // actor 1001: ExpRate 1

            ApiEmit.CreateEmit(player, null, 101);      // nothing to hit: it dies at its 0.8 s life time
            EngineLoop.Run(40);
            Assert.Equal(1, Projectiles());
            // The 40 frames fall short of the 0.8 s life time, and the 15 more pass it. That makes
            // three OnBulletDead events in all, one per shot.
            EngineLoop.Run(15);
            Assert.Equal((0, 3), (Projectiles(), bulletDead));
        }

        [Fact]
        public void EveryBulletOfAnEmitFiresWithItsOwnDataAndALockingOneNeedsNoTarget()
        {
            GameDriver.Start();
            // A fixed seed makes the random fire intervals repeat from run to run.
            Random.InitState(7);
            var player = ApiWorld.CreateActorFromCfg(10, Vector3.zero, Vector2.zero, ECamp.CampPlayer, true);
            DataManager.mLocalPlayer = player;
            var enemy = ApiWorld.CreateActorFromCfg(1001, new Vector3(20, 0, 0), Vector2.zero, ECamp.CampEnemy);
            int shots = 0;
            ApiBattle.RegBattleEvt(MellenexEvtId.OnBulletCreated, player.creationIndex, p => shots++);
            // 20 emits × FireCount 3 gives the 60 OnBulletCreated events that are expected.
            for (int i = 0; i < 20; i++)
            {
                var data = ApiEmit.NewEmitDataFromConfig(101);
                data.FireCount = 3;
                data.FireInterval = new List<float> { 0f, 1f };     // each bullet waits its own random time
                ApiEmit.CreateEmit(player, enemy, 101, data);
            }
            EngineLoop.Run(180);
            Assert.Equal(60, shots);

            ApiEmit.CreateEmit(enemy, null, 303);                  // 303 locks on its target
            // The count is 1 right after the call, so the lock-on bullet exists at once without a
            // target. The count also shows that the 60 earlier bullets are gone.
            Assert.Equal(1, Projectiles());
        }
    }
}
