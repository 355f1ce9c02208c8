/*
 * Owns, as a singleton, the Entitas contexts and the four system groups of a battle.
 * StartBattleWorld builds them, UpdateWorld, FixedUpdateWorld and LateUpdateWorld advance them,
 * and StopBattleWorld tears everything down. A tick runs only while the world is active and not
 * paused and the time scale is above zero. Each group runs Execute and then Cleanup, and the
 * reactive group runs after the late-update group.
 */
using Mellenex.Api;
using Entitas;
using GameBase;
using TEngine;
using UnityEngine.Profiling;

namespace Mellenex.Game
{
    /// <summary>
    /// 战斗世界
    /// </summary>
    public class BattleWorld : GameBase.Singleton<BattleWorld>
    {
        public Contexts mContexts;
        public GameContext mGameContext;
        private UpdateSystems _updateSystems;
        private ReactiveSystems _reactiveSystems;
        private FixedUpdateSystems _fixedUpdateSystems;
        private LateUpdateSystems _lateUpdateSystems;
        /// <summary>
        /// Live group of entities that have Position and no Death; Entitas keeps it current as
        /// components change.
        /// </summary>
        public IGroup<GameEntity> mGameEntityGroup;


        private bool mActive = false;
        private bool mPaused = false;
        /// <summary>
        /// Pause and Resume only toggle mPaused, so a paused world keeps its entities and continues
        /// where it stopped.
        /// </summary>
        private bool mRunning => mActive && !mPaused;

        private string EcsProfilerId_ECSUpdateSystems = "ECSUpdateSystems";
        private string EcsProfilerId_ECSFixedUpdateSystems = "ECSFixedUpdateSystems";
        private string EcsProfilerId_ECSLateUpdateSystems = "ECSLateUpdateSystems";
        private string EcsProfilerId_ECSReactiveSystems = "ECSReactiveSystems";

        /// <summary>
        /// Must run before any tick or CreateEntity; it binds to Contexts.sharedInstance, so code
        /// using that shared instance sees this world's entities.
        /// </summary>
        public void StartBattleWorld()
        {
            mContexts = Contexts.sharedInstance;
            mContexts.SubscirbeEntity();
            mGameContext = mContexts.game;

            _reactiveSystems = new ReactiveSystems(mContexts);
            _updateSystems = new UpdateSystems(mContexts);
            _fixedUpdateSystems = new FixedUpdateSystems(mContexts);
            _lateUpdateSystems = new LateUpdateSystems(mContexts);

            _updateSystems.Initialize();
            _fixedUpdateSystems.Initialize();
            _lateUpdateSystems.Initialize();

            mGameContext.CreateEntity();
            mGameEntityGroup = mGameContext.GetGroup(GameMatcher.AllOf(GameMatcher.Position).NoneOf(GameMatcher.Death));

            mActive = true;
            mPaused = false;
        }

        public void UpdateWorld()
        {
            if (!mRunning)
                return;
            // A zero time scale also halts ticks, so a game-wide time stop freezes the ECS just as
            // Pause does.
            if (UnityEngine.Time.timeScale <= 0)
                return;

            //DeltaTime
            ApiBattle.SendBattleEvt_dt(MellenexEvtId.UpdateTime, 0, UnityEngine.Time.deltaTime);

            // The frame's deltaTime goes out as an UpdateTime event before the systems execute,
            // while the fixed tick sends a count of 1 per step.
            _updateSystems.Execute();

            _updateSystems.Cleanup();
        }

        public void FixedUpdateWorld()
        {
            if (!mRunning)
                return;
            if (UnityEngine.Time.timeScale <= 0)
                return;

            ApiBattle.SendBattleEvt_dt(MellenexEvtId.FixUpdateCount, 0, 1);

            _fixedUpdateSystems.Execute();

            _fixedUpdateSystems.Cleanup();
        }

        public void LateUpdateWorld()
        {
            if (!mRunning)
                return;
            if (UnityEngine.Time.timeScale <= 0)
                return;

            _lateUpdateSystems.Execute();

            _lateUpdateSystems.Cleanup();

            // Reactive systems run after the late-update group so they see changes from all three
            // groups this frame.
            _reactiveSystems.Execute();

            _reactiveSystems.Cleanup();
        }

        /// <summary>
        /// Systems are torn down and their reactive collectors deactivated and cleared before
        /// entities are destroyed and the contexts reset; fields are then nulled and mActive
        /// cleared, so a second call returns at once.
        /// </summary>
        public void StopBattleWorld()
        {
            if (!mActive)
                return;

            Log.Info("BattleWorld Stop");

            _reactiveSystems.TearDown();
            _updateSystems.TearDown();
            _fixedUpdateSystems.TearDown();
            _lateUpdateSystems.TearDown();

            _reactiveSystems.DeactivateReactiveSystems();
            _updateSystems.DeactivateReactiveSystems();
            _fixedUpdateSystems.DeactivateReactiveSystems();
            _lateUpdateSystems.DeactivateReactiveSystems();

            _reactiveSystems.ClearReactiveSystems();
            _updateSystems.ClearReactiveSystems();
            _fixedUpdateSystems.ClearReactiveSystems();
            _lateUpdateSystems.ClearReactiveSystems();

            mContexts.game.DestroyAllEntities();
            mContexts.input.DestroyAllEntities();
            mContexts.RemoveSubscirbeEntity();
            mContexts.Reset();
            mContexts = null;
            mGameContext = null;
            _reactiveSystems = null;
            _updateSystems = null;
            _fixedUpdateSystems = null;
            _lateUpdateSystems = null;

            mActive = false;
        }

        /// <summary>
        /// Unlike StopBattleWorld it keeps systems and contexts; it needs mContexts, which is set
        /// only from StartBattleWorld until StopBattleWorld.
        /// </summary>
        public void DestroyAllEntities()
        {
            mContexts.game.DestroyAllEntities();
            mContexts.input.DestroyAllEntities();
            mContexts.RemoveSubscirbeEntity();
        }

        /// <summary>
        /// Static shortcut to the instance's game context, valid only while the world is started.
        /// </summary>
        public static GameEntity CreateEntity()
        {
            return Instance.mGameContext.CreateEntity();
        }

        public static void Pause()
        {
            Instance.mPaused = true;
        }

        public static void Resume()
        {
            Instance.mPaused = false;
        }
    }
}
