/*
 * Checks single battle mechanics through the game's Api calls, stepping the static EngineLoop
 * frame by frame: weapon range and cooldown, buff layers, a guard skill, pushing, a loot chance
 * and pooled objects. Each test restarts the game with GameDriver.Start, and most make actor 10
 * the local player through StartWithPlayer. The tests share the "Game" collection, so xUnit runs
 * them one at a time. This matters because they all drive one engine loop. Frame counts stand in
 * for seconds: the assertions expect 50 frames to fall short of 1 s and 65 to reach it.
 */
using System.Linq;
using GameConfig;
using GameConfig.item;
using Mellenex.Api;
using Mellenex.Game;
using Mellenex.Game.Controller;
using UnityEngine;
using Xunit;

namespace Mellenex.Tests
{
    [Collection("Game")]
    public class BattleActionTests
    {
        static GameEntity StartWithPlayer()
        {
            GameDriver.Start();
            var player = ApiWorld.CreateActorFromCfg(10, Vector3.zero, Vector2.zero, ECamp.CampPlayer, true);
            DataManager.mLocalPlayer = player;
            return player;
        }

        [Fact]
        public void AShootingWeaponFiresAtAnEnemyInRangeOnlyWhenItsCooldownIsOver()
        {
            var player = StartWithPlayer();
            var weapon = ApiWorld.CreateWeapon(player, 1001);      // 手枪: weapon_shoot, wp_cd 1 s, range 8 from the player
            int shots = 0;
            // Only bullets registered under this weapon's creationIndex raise the count.
            ApiBattle.RegBattleEvt(MellenexEvtId.OnBulletCreated, weapon.creationIndex, p => shots++);
            EngineLoop.Run(10);
            Assert.Equal(0, shots);                                 // nobody in range

            // x = 20 lies beyond the range of 8 noted above.
            var enemy = ApiWorld.CreateActorFromCfg(1006, new Vector3(20, 0, 0), Vector2.zero, ECamp.CampEnemy);
            EngineLoop.Run(10);
            Assert.Equal(0, shots);                                 // out of range
            // At x = 5 the enemy is within range 8. One Step is enough because the test expects a
            // new weapon to fire at once: only 21 frames have passed since it was made, well under
            // its 1 s cooldown.
            ApiWorld.SetEntityPosition(enemy, new Vector2(5, 0));
            EngineLoop.Step();
            Assert.Equal(1, shots);
            // The cooldown starts at the first shot: 50 frames don't finish it, and 65 in all do.
            EngineLoop.Run(50);
            Assert.Equal(1, shots);                                 // cooling down
            EngineLoop.Run(15);
            Assert.Equal(2, shots);
            // hp_lost grows only when a bullet lands, so this checks that the shots hit.
            Assert.True(ApiAttr.GetAttr(enemy, EGameAttrId.hp_lost) > 0);
        }

        [Fact]
        public void ALayeredBuffAddsItsLayersToTheAttributeAndGivesThemBack()
        {
            var player = StartWithPlayer();
            ApiBuff.AddBuff(player, player, 206);                   // 战意: atk_rate +0.05 a layer, layers add, 3 s
            // Two layers of 0.05 each give 0.1.
            ApiBuff.AddBuff(player, player, 206);
            Assert.Equal(0.1f, ApiAttr.GetAttr(player, EGameAttrId.atk_rate), 4);
            // One RemoveBuff takes off both layers at once and clears the buff.
            ApiBuff.RemoveBuff(player, 206);
            Assert.Equal(0f, ApiAttr.GetAttr(player, EGameAttrId.atk_rate), 4);
            Assert.False(ApiBuff.HasBuff(player, 206));

            ApiBuff.AddBuff(player, player, 206);
            // The buff lasts 3 s: 170 frames are expected to fall short of that and 190 to pass
            // it, after which the last layer is given back.
            EngineLoop.Run(170);
            Assert.Equal(0.05f, ApiAttr.GetAttr(player, EGameAttrId.atk_rate), 4);
            EngineLoop.Run(20);
            Assert.Equal(0f, ApiAttr.GetAttr(player, EGameAttrId.atk_rate), 4);
            Assert.False(ApiBuff.HasBuff(player, 206));
        }

        [Fact]
        public void TheHitGuardSkillMakesThePlayerInvincibleWhenHitThenCoolsDown()
        {
            var player = StartWithPlayer();                         // actor 10 has skill 9: when hit, buff 210 (0.5 s invincible), cd 1 s
            var enemy = ApiWorld.CreateActorFromCfg(1001, new Vector3(3, 0, 0), Vector2.zero, ECamp.CampEnemy);
            // This hit triggers skill 9, which applies buff 210.
            ApiBattle.DoDamageCustom(enemy, enemy, player, 10);
            Assert.True(ApiBuff.HasBuff(player, 210));
            ApiBattle.DoDamageCustom(enemy, enemy, player, 10);
            // Only one of the two 10-point hits counts, because the guard's invincibility stops
            // the other.
            Assert.Equal(90f, ApiAttr.GetAttr(player, EGameAttrId.cur_hp));
            // 35 frames outlast the 0.5 s buff but not the skill's 1 s cooldown, so the third hit
            // lands and no new guard buff is applied.
            EngineLoop.Run(35);
            Assert.False(player.isInvincibleState);
            ApiBattle.DoDamageCustom(enemy, enemy, player, 10);     // still cooling down: no guard
            Assert.Equal((80f, false), (ApiAttr.GetAttr(player, EGameAttrId.cur_hp), ApiBuff.HasBuff(player, 210)));
        }

        // the next Random.value falls in [min, max)
        static void NextRandomIn(float min, float max)
        {
            // Tries seeds 0, 1, 2 and so on until one gives a first value in range. If no seed can
            // give one, for example when min ≥ max, the loop never ends.
            for (int seed = 0; ; seed++)
            {
                Random.InitState(seed);
                float value = Random.value;
                if (value >= min && value < max)
                {
                    // Reseeding with the same seed makes the caller's next Random.value exactly
                    // the value just tested.
                    Random.InitState(seed);
                    return;
                }
            }
        }

        [Fact]
        public void AForcePushesAnActorThatStandsStill()
        {
            StartWithPlayer();
            var enemy = ApiWorld.CreateActorFromCfg(1001, new Vector3(4, 0, 0), Vector2.zero, ECamp.CampEnemy);
            EngineLoop.Step();
            // The enemy was created with zero velocity, so any move past x = 6 within 20 frames
            // comes from the force alone.
            ApiWorld.AddForce(enemy, Vector2.right, 10, 0.5f);
            EngineLoop.Run(20);
            Assert.True(ApiWorld.GetEntityPosition(enemy).x > 6);
        }

        [Fact]
        public void TheAutoLootChipDoublesOnlyTheRollAfterADropItCouldNotTake()
        {
            var player = StartWithPlayer();
            ApiSkill.AddSkill(player, 3003);                        // 自动拾取: a drop is looted at once with chance 0.3, cd 1 s
            DropItemController Drop(float min, float max)
            {
                var drop = (DropItemController)ApiSource.GetController("drop_coin");
                NextRandomIn(min, max);
                // Each drop appears at (20, 20) with the roll fixed beforehand by NextRandomIn.
                drop.Active(new Vector3(20, 20, 0));
                return drop;
            }
            // A roll in [0.3, 1) misses the 0.3 chance.
            var taken = Drop(0.3f, 1f);
            Assert.False(taken.mIsLooting);
            taken.Loot();
            NextRandomIn(0f, 0.3f);
            // This roll succeeds on a drop that is already being looted, so the chip cannot take
            // it. The chip then doubles the chance of its next roll.
            ApiBattle.SendBattleEvt(MellenexEvtId.OnDropItem, 0, taken);     // already flying: the next roll counts double
            // The doubled chance of 0.6 accepts a roll in [0.3, 0.6).
            Assert.True(Drop(0.3f, 0.6f).mIsLooting);
            EngineLoop.Run(65);
            // After 65 frames the 1 s cooldown is over, and the same roll fails again: the
            // doubling applied to only one roll.
            Assert.False(Drop(0.3f, 0.6f).mIsLooting);
        }

        [Fact]
        public void PooledEffectsAndSensorsKeepTheirOwnLifetime()
        {
            var player = StartWithPlayer();
            // An unknown effect name gives null.
            Assert.Null(ApiEffect.CreateEffect("eff_none"));
            var effect = ApiEffect.CreateEffect("eff_explode");     // lives 0.5 s
            EngineLoop.Run(15);
            effect.Recycle();
            // Recycling puts the object back in the pool, so the next create hands out the same
            // instance.
            Assert.Same(effect, ApiEffect.CreateEffect("eff_explode"));
            EngineLoop.Run(20);
            // The reused effect is still active 35 frames after first being created, so its 0.5 s
            // life restarted on reuse and did not carry over from its first use.
            Assert.True(effect.mActive);
            EngineLoop.Run(15);
            Assert.False(effect.mActive);

            AoeSensor Sensor() => ApiSource.GetAoeSensor("aoe_damage", Vector3.zero, Vector3.one, ECamp.CampPlayer, player.creationIndex, 0.5f);
            var sensor = Sensor();
            EngineLoop.Run(15);
            ApiSource.RecycleAoeSensor(sensor);
            Assert.Same(sensor, Sensor());
            EngineLoop.Run(20);
            Assert.True(sensor.mActive);
            EngineLoop.Run(15);
            // The sensor follows the same rule: its last argument, 0.5, is a lifetime that
            // restarts when the pooled object is reused.
            Assert.False(sensor.mActive);

            GameBase.Singleton<ApiSource>.Instance.GetAoeSensor("aoe_damage", out var queued);
            GameBase.Singleton<ApiSource>.Instance.RecycleAoeSensor("aoe_damage", queued);
            // The test expects the pooled sensor's object to differ from the model object that
            // GetModel returns.
            Assert.NotSame(queued.gameObject, ApiSource.GetModel("aoe_damage"));
        }

        [Fact]
        public void AnAimingShooterHoldsFireWhenItsTargetFalls()
        {
            StartWithPlayer();
            var decoy = ApiWorld.CreateActorFromCfg(10, new Vector3(25, 0, 0), Vector2.zero, ECamp.CampPlayer);
            // The decoy stands 5 units from the elite, while the player stands 30 away. The test
            // therefore treats the decoy as the elite's target.
            var elite = ApiWorld.CreateActorFromCfg(1004, new Vector3(30, 0, 0), Vector2.zero, ECamp.CampEnemy);   // 狙击: aims 0.8 s, cd 3 s
            int shots = 0;
            ApiBattle.RegBattleEvt(MellenexEvtId.OnBulletCreated, elite.creationIndex, p => shots++);
            EngineLoop.Run(60);
            Assert.Equal(1, shots);
            bool Aiming() => Object.FindObjectsOfType<EffectController>().Any(e => e.mActive && e.mName == "eff_alert_rect");
            // The first wait ends the first aim, and the second waits for the next aim, which
            // comes after the 3 s cooldown.
            GameDriver.RunUntil(() => !Aiming(), 60);
            GameDriver.RunUntil(Aiming, 200);
            // The damage is far above any hp, so the target dies mid-aim, and the elite must not
            // fire at anyone.
            ApiBattle.DoDamageCustom(elite, elite, decoy, 100000);
            EngineLoop.Run(60);
            Assert.Equal(1, shots);
        }
    }
}
