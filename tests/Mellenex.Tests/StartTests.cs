/*
 * Boots the game to its home screen and checks that the HUD and system windows exist, the home tab
 * is on, and the weapon preview, difficulty text and avatar id match the config tables.
 */
using TEngine;
using TMPro;
using Xunit;

namespace Mellenex.Tests
{
    [Collection("Game")]
    public class StartTests
    {
        [Fact]
        public void TheGameStartsOnItsHomeScreenFilledFromTheTables()
        {
            GameDriver.Start();

            Assert.NotNull(GameModule.UI.GetWindow("UiHudPanel"));
            Assert.NotNull(GameModule.UI.GetWindow("UiSystem"));
            Assert.True(GameDriver.Find<UnityEngine.UI.Toggle>("UiMain", "m_groupFunctionGroup/m_tgToggleHome").isOn);
            // actor 10 (the first of player_actor_list) carries weapon 1001: 手枪 with attack 10
            Assert.Equal("<size=50>手枪</size>\r\n<sprite=77>10",
                GameDriver.Find<TextMeshProUGUI>("UiHome", "weaponPreview/m_tmpWeaponInfo").text);
            // difficulty 1 is skill 12, whose Desc is shown
            Assert.Equal("普通：敌人生命100%，金币获取100%", GameDriver.Find<TextMeshProUGUI>("UiHome", "m_tmpDiffInfo").text);
            // The avatar id is the actor named in the comment above.
            Assert.Equal(10, Mellenex.Api.ApiPlayer.GetAvatarId());
        }
    }
}
