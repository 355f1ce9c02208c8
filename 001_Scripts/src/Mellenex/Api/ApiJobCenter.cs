/*
 * Drives three per-frame updaters: damage popup text, HUD element placement and drop-item pickup
 * detection. Init builds each runner and registers HandledUpdate with the framework's update loop.
 * Every frame the same runners are then stepped either through their Burst job path or through
 * their plain main-thread path, chosen by a game setting. The static Add and Remove methods are
 * the entry points other code uses to enroll or drop items; they forward to the matching runner
 * through the singleton instance, so Init must have run first.
 */
using GameBase;
using UnityEngine;
using TEngine;
using Mellenex.UI;

namespace Mellenex.Api
{
    /// <summary>
    /// 用Job优化的界面/HUD更新等
    /// </summary>
    public class ApiJobCenter : Singleton<ApiJobCenter>
    {
        JobRunner_HudDmgText mJobRunner_HudDmgText;
        JobRunner_HudItemBase mJobRunner_HudItemBase;
        JobRunner_DropitemLootSensor mJobRunner_DropitemLootSensor;

        protected override void Init()
        {
            mJobRunner_HudDmgText = new JobRunner_HudDmgText();
            mJobRunner_HudItemBase = new JobRunner_HudItemBase();
            mJobRunner_DropitemLootSensor = new JobRunner_DropitemLootSensor();
            // Registration comes after all three runners are constructed, so HandledUpdate never
            // reaches a null runner.
            BehaviourSingleton<MellenexFramework>.Instance.RegHandledUpdate(HandledUpdate);
        }

        public override void Dispose()
        {
            // Each runner frees its persistent native arrays here; without this call that
            // unmanaged memory is never released.
            mJobRunner_HudDmgText.Dispose();
            mJobRunner_HudItemBase.Dispose();
            mJobRunner_DropitemLootSensor.Dispose();
        }

        public void HandledUpdate()
        {
            // A zero or negative time scale means the game is paused, so no popup advances, no HUD
            // element moves and nothing is looted.
            if (Time.timeScale <= 0)
                return;

            // The flag is read every frame, so switching it takes effect on the next update
            // without rebuilding any runner.
            if (BehaviourSingleton<MellenexFramework>.Instance.mGameSetting.mUseJob)
            {
                mJobRunner_HudDmgText.RunJob();
                mJobRunner_HudItemBase.RunJob();
                mJobRunner_DropitemLootSensor.RunJob();
            }
            else
            {
                mJobRunner_HudDmgText.RunRegular();
                mJobRunner_HudItemBase.RunRegular();
                mJobRunner_DropitemLootSensor.RunRegular();
            }
        }

        public static void AddHudDmgTextJobItem(HudDmgTextItem item)
        {
            Instance.mJobRunner_HudDmgText.AddHudDmgTextItem(item);
        }

        public static void RemoveHudDmgTextJobItem(HudDmgTextItem item)
        {
            Instance.mJobRunner_HudDmgText.RemoveHudDmgTextItem(item);
        }

        public static void AddDropitemLootSensorJobItem(Game.Controller.DropItemController item)
        {
            Instance.mJobRunner_DropitemLootSensor.AddDropitemLootSensorJobItem(item);
        }

        public static void AddHudItemBaseJobItem(HudItemBase item)
        {
            Instance.mJobRunner_HudItemBase.AddHudItemBaseJobItem(item);
        }
        public static void RemoveHudItemBaseJobItem(HudItemBase item)
        {
            Instance.mJobRunner_HudItemBase.RemoveHudItemBaseJobItem(item);
        }
        public static void RemoveDropitemLootSensorJobItem(Game.Controller.DropItemController item)
        {
            Instance.mJobRunner_DropitemLootSensor.RemoveDropitemLootSensorJobItem(item);
        }
    }
}
