using System;
using System.IO;
using System.Linq;
using Mellenex.Api;
using Mellenex.Game;
using Mellenex.Game.Controller;
using TEngine;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Mellenex.Tests
{
    /// <summary>
    /// Parallel runs would fight over the static contexts, Time.timeScale, singletons and the
    /// MELLENEX_DATA variable.
    /// </summary>
    [CollectionDefinition("Game", DisableParallelization = true)]
    public class GameCollection
    {
    }

    // Starts the game as the host does (GameApp.Entrance, then frames) in a fresh data folder, and acts as a player.
    public static class GameDriver
    {
        /// <summary>
        /// Each call gives a new, unused folder and points the game at it. The path is returned so
        /// that a later Start can reuse it as a restart.
        /// </summary>
        public static string NewDataFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "mellenex-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MELLENEX_DATA", folder);
            return folder;
        }

        public static void Start(string dataFolder = null)
        {
            // If a folder is passed, its save is kept, as when the game is started again. If none
            // is passed, a fresh one is made.
            Environment.SetEnvironmentVariable("MELLENEX_DATA", dataFolder ?? NewDataFolder());
            // the entity contexts are static: empty them as a new process would have them
            Contexts.sharedInstance.RemoveSubscirbeEntity();
            Contexts.sharedInstance.Reset();
            // Reset comes before Install, so the new run gets no frames left over from a previous
            // test.
            EngineLoop.Reset();
            EngineLoop.Install();
            GameApp.Entrance(new object[] { typeof(GameApp).Assembly });
            // Tests click home-screen buttons straight after Start, so startup gets 30 frames
            // first.
            EngineLoop.Run(30);
        }

        public static GameObject Find(string window, string path)
        {
            var ui = GameModule.UI.GetWindow(window);
            Assert.NotNull(ui);
            return ui.transform.Find(path).gameObject;
        }

        public static T Find<T>(string window, string path) where T : Component
        {
            return Find(window, path).GetComponent<T>();
        }

        // runs frames until the condition holds; frames keep real time moving for the game's Task.Delay
        public static void RunUntil(Func<bool> condition, int maxFrames = 6000)
        {
            // The condition is checked before every frame, so no frame is run once it already
            // holds.
            for (int i = 0; i < maxFrames && !condition(); i++)
            {
                EngineLoop.Step();
                System.Threading.Thread.Sleep(1);
            }
            // On failure, the open windows are listed to show where the game got stuck.
            Assert.True(condition(), "condition not met after " + maxFrames + " frames; windows: " + string.Join(",", System.Linq.Enumerable.Select(GameModule.UI.Windows, w => w.WindowName)));
        }

        // from the home screen: Start (random seeded, so that a battle plays the same each run), then the local player
        public static GameEntity EnterBattle()
        {
            // The seed must be set before the click, since the battle draws its random numbers
            // from the start.
            UnityEngine.Random.InitState(7);
            Click("UiHome", "m_btnStartBattle");
            RunUntil(() => DataManager.mLocalPlayer != null);
            return DataManager.mLocalPlayer;
        }

        // walks the player with the joystick towards the coins on the ground until the condition holds
        public static void WalkToDropsUntil(Func<bool> condition, int maxFrames)
        {
            var caster = Find("UiJoystick", "m_rectPressCaster");
            // The joystick is held at one fixed point and dragged 100 units in the drop's
            // direction each frame.
            var from = new Vector2(540, 500);
            RunUntil(() =>
            {
                // Drops already being looted are skipped, so the player does not chase coins that
                // are already flying.
                var drop = UnityEngine.Object.FindObjectsOfType<DropItemController>().FirstOrDefault(d => d.mActive && !d.mIsLooting);
                if (drop != null)
                {
                    var dir = ((Vector2)(drop.transform.position - (Vector3)ApiWorld.GetEntityPosition(DataManager.mLocalPlayer))).normalized;
                    PointerInput.Down(caster, from);
                    PointerInput.Drag(caster, from, from + dir * 100);
                }
                return condition();
            }, maxFrames);
            // The release ends the joystick push, so the player does not keep walking after the
            // condition is met.
            PointerInput.Up(caster, from);
        }

        public static void Click(string window, string path)
        {
            // This fails if nothing took the click. The single frame afterwards lets the click's
            // effects land.
            Assert.True(PointerInput.Click(Find(window, path)));
            EngineLoop.Step();
        }
    }
}
