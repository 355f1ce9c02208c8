/*
 * Plays one wave end to end as a player would: it enters battle and moves by pointer events on the
 * joystick. It then checks that a monster closes in and that an elite's hp bar sits where the
 * camera, centred on the player, shows it. Finally it walks to dropped coins, waits for the shop,
 * and resumes into wave 2. Conditions are awaited with GameDriver.RunUntil because spawns and
 * drops happen at frames the test does not fix.
 */
using System.Linq;
using GameConfig;
using Mellenex.Api;
using Mellenex.Game;
using Mellenex.UI;
using TEngine;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Mellenex.Tests
{
    [Collection("Game")]
    public class BattleFlowTests
    {
        /// <summary>
        /// Returns a fresh array of the living enemy-camp entities in the battle context each time
        /// it is called.
        /// </summary>
        internal static GameEntity[] Enemies() => BattleWorld.Instance.mGameContext.GetEntities().Where(e => e.isCampEnemy && !e.isDeath).ToArray();

        [Fact]
        public void StartMoveFightLootThenTheShopAndTheNextWave()
        {
            GameDriver.Start();
            var player = GameDriver.EnterBattle();
            Assert.Null(GameModule.UI.GetWindow("UiMain"));
            var born = ApiWorld.GetEntityPosition(player);

            // the joystick: press, drag up-right
            var caster = GameDriver.Find("UiJoystick", "m_rectPressCaster");
            PointerInput.Down(caster, new Vector2(540, 500));
            // The drag moves 160 pixels right and 160 up, a 45° push that the joystick holds for
            // 30 frames before release.
            PointerInput.Drag(caster, new Vector2(540, 500), new Vector2(700, 660));
            EngineLoop.Run(30);
            PointerInput.Up(caster, new Vector2(700, 660));
            Assert.True(Vector2.Distance(ApiWorld.GetEntityPosition(player), born) > 0.5f);
            GameDriver.RunUntil(() => Enemies().Length > 0);

            // a monster chases the player
            var enemy = Enemies()[0];
            float far = Vector2.Distance(ApiWorld.GetEntityPosition(enemy), ApiWorld.GetEntityPosition(player));
            EngineLoop.Run(30);
            // A dead enemy also passes, since the player may kill it within the 30 frames.
            Assert.True(enemy.isDeath || Vector2.Distance(ApiWorld.GetEntityPosition(enemy), ApiWorld.GetEntityPosition(player)) < far);

            // the camera follows the player: an elite's hp bar stands over it as seen with the player at the centre
            var elite = ApiWorld.CreateActorFromCfg(1004, ApiWorld.GetEntityPosition(player) + Vector2.right * 3, Vector2.zero, ECamp.CampEnemy);
            EngineLoop.Run(2);
            var bar = Object.FindObjectsOfType<HudHpBarItem>().First(b => b.mFollowEntity == elite.creationIndex);
            // Turns the world offset from the player into pixels at the camera's scale of
            // Screen.height / (2 · orthographicSize) pixels per unit. With orthographicSize 5 and
            // a 1080-pixel screen, an elite 3 units right of the player sits 324 pixels right of
            // the screen centre.
            var seen = (Vector2)(bar.mPosition - (Vector3)ApiWorld.GetEntityPosition(player)) * Screen.height / (2 * Camera.main.orthographicSize);
            Assert.True(Vector2.Distance(new Vector2(Screen.width, Screen.height) / 2 + seen, bar.transform.position) < 1f);
            ApiWorld.KillEntity(elite.creationIndex);

            // walk with the joystick to the coins that killed monsters drop
            GameDriver.WalkToDropsUntil(() => ApiPlayer.GetCurrency(ECurrencyType.BattleCoin) > 0, 20000);
            GameDriver.RunUntil(() => GameModule.UI.GetWindow("UiShop") != null, 20000);
            Assert.True(ApiPlayer.GetRecordDataBattle(ERecordId.enemy_killed_num) > 0);
            float coins = ApiPlayer.GetCurrency(ECurrencyType.BattleCoin);
            Assert.True(coins > 0);
            // "N0" formats the coin total with group separators and no decimals, as the label must
            // show it.
            Assert.Equal(coins.ToString("N0"), GameDriver.Find<TextMeshProUGUI>("UiBattle", "Image/m_tmpBattleCoinNum").text);

            GameDriver.Click("UiShop", "BtnGroup/m_btnResume");
            Assert.Null(GameModule.UI.GetWindow("UiShop"));
            // Resuming starts wave 2; the test waits for its title before checking the counter.
            GameDriver.RunUntil(() => GameDriver.Find<TextMeshProUGUI>("UiBattle", "m_tfCDRoot/m_tmpWaveTitle").text == "第2波");
            Assert.Equal(2, DataManager.mCurWave);
        }
    }
}
