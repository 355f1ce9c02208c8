/*
 * Loads every config table through ConfigSystem and checks sample values against the data files.
 * Both key kinds are checked: ints, and strings for nodes, orbits and params. Lists, vectors,
 * enums, byte matrices, nested packs and the item names in Chinese are checked too. Only the
 * engine loop is reset, so no game start is needed to read the tables.
 */
using System.Linq;
using GameConfig;
using Mellenex;
using UnityEngine;
using Xunit;

namespace Mellenex.Tests
{
    [Collection("Game")]
    public class ConfigTests
    {
        [Fact]
        public void TablesLoadThroughConfigSystemWithTheValuesOfTheirFiles()
        {
            EngineLoop.Reset();
            // The tables are reached through the singleton that loaded them, so Load must come
            // first.
            GameBase.Singleton<ConfigSystem>.Instance.Load();
            var tables = ConfigSystem.Instance.Tables;

            Assert.Equal("atk", tables.TbAttr[17].AttrName);
            // Influence keeps file order: the hp stat first, then cur_hp.
            Assert.Equal(new[] { "hp", "cur_hp" }, tables.TbAttr[2].Influence);
            Assert.Equal("dead_num", tables.TbDataRecord[2].DataName);
            // The string cell is parsed into a Vector2.
            Assert.Equal(new Vector2(0, 0.5f), tables.TbNodes["anchor_body"].BackupValue);
            Assert.Equal(15f, tables.TbEmit[101].Speed[0]);
            Assert.Equal(1.2f, tables.TbOrbit["wp_normal_360"].Radius);
            Assert.Equal("buff_208", tables.TbBuff[209].Script);
            Assert.Equal(12f, tables.TbSkill[401].NumParam1);
            Assert.Equal("aoe_loot", tables.TbSkill[10].StrParam1);

            var actor = tables.TbActor[10];
            Assert.Equal(new[] { 10, 9 }, actor.Skills);
            Assert.Equal(1001, actor.Weapon);
            Assert.Equal(100f, actor.HpBase);

            Assert.Equal("手枪", tables.TbItem[1001].ItemName);
            Assert.Equal(GameConfig.item.ItemType.Equip, tables.TbItem[1001].ItemType);
            var equip = tables.TbEquip[1001];
            Assert.Equal(GameConfig.item.EquipType.Weapon, equip.EquipType);
            Assert.Equal(GameConfig.perk.PerkEffectMode.def, equip.PerkEffectMode);
            // A single matrix row of two filled cells, the same two-cell shape the inventory tests
            // count for the pistol.
            Assert.Equal(new byte[] { 1, 1 }, equip.Matrix.Single());
            Assert.Equal(10f, equip.AtkBase);

            // The open expression stays a raw string; it is not run while loading.
            Assert.Equal("ShowUI(UiHome)", tables.TbUicfgMain[3].OpenExpr.Single());
            Assert.Equal(new[] { 10, 11, 12 }, tables.TbParamCfg["player_actor_list"].IntList);
            Assert.Equal("#4CAF50", tables.TbParamCfg["quality_color_list"].StrList[1]);
            Assert.True(tables.TbInventory[3].IsSave);
            Assert.Equal(9, tables.TbInventory[3].Width);
            Assert.Equal(new[] { "atk_rate" }, tables.TbPerk[101].AttrName);
            // Pack is zero-based, so [1] is the second entry, with its value and weight.
            Assert.Equal(1002, tables.TbRdm[1].Pack[1].Value);
            Assert.Equal(15, tables.TbRdm[1].Pack[1].Weight);
            Assert.Equal("battle_controller_01", tables.TbChapter[1].ControllerModel);
            // InfoData is zero-based too, so this is the second wave's duration.
            Assert.Equal(30f, tables.TbStage[1].InfoData[1].Duration);
            Assert.Equal(25f, tables.TbLevelUp[2].Exp);
        }
    }
}
