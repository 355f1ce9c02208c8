using System.Linq;
using GameConfig;
using GameConfig.item;
using Mellenex.Api;
using Mellenex.Game;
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
            ApiBattle.RegBattleEvt(MellenexEvtId.OnBulletCreated, weapon.creationIndex, p => shots++);
            EngineLoop.Run(10);
            Assert.Equal(0, shots);                                 // nobody in range

            var enemy = ApiWorld.CreateActorFromCfg(1006, new Vector3(20, 0, 0), Vector2.zero, ECamp.CampEnemy);
            EngineLoop.Run(10);
            Assert.Equal(0, shots);                                 // out of range
            ApiWorld.SetEntityPosition(enemy, new Vector2(5, 0));
            EngineLoop.Step();
            Assert.Equal(1, shots);
            EngineLoop.Run(50);
            Assert.Equal(1, shots);                                 // cooling down
            EngineLoop.Run(15);
            Assert.Equal(2, shots);
            Assert.True(ApiAttr.GetAttr(enemy, EGameAttrId.hp_lost) > 0);
        }

        [Fact]
        public void ALayeredBuffAddsItsLayersToTheAttributeAndGivesThemBack()
        {
            var player = StartWithPlayer();
            ApiBuff.AddBuff(player, player, 206);                   // 战意: atk_rate +0.05 a layer, layers add, 3 s
            ApiBuff.AddBuff(player, player, 206);
            Assert.Equal(0.1f, ApiAttr.GetAttr(player, EGameAttrId.atk_rate), 4);
            ApiBuff.RemoveBuff(player, 206);
            Assert.Equal(0f, ApiAttr.GetAttr(player, EGameAttrId.atk_rate), 4);
            Assert.False(ApiBuff.HasBuff(player, 206));

            ApiBuff.AddBuff(player, player, 206);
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
            ApiBattle.DoDamageCustom(enemy, enemy, player, 10);
            Assert.True(ApiBuff.HasBuff(player, 210));
            ApiBattle.DoDamageCustom(enemy, enemy, player, 10);
            Assert.Equal(90f, ApiAttr.GetAttr(player, EGameAttrId.cur_hp));
            EngineLoop.Run(35);
            Assert.False(player.isInvincibleState);
            ApiBattle.DoDamageCustom(enemy, enemy, player, 10);     // still cooling down: no guard
            Assert.Equal((80f, false), (ApiAttr.GetAttr(player, EGameAttrId.cur_hp), ApiBuff.HasBuff(player, 210)));
        }
    }
}
