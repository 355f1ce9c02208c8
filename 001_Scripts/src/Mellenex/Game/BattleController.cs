/*
 * Runs the wave loop of a battle on top of the loaded map. Start begins the map load and
 * subscribes to shop-close and forced-wave-end events. Once the map is loaded, the local player is
 * created and equipped, and the spawning rules for the current difficulty start the first wave.
 * StartWave arms a timer that ends the wave, plus one repeating timer per spawner that calls
 * WaveUpdate to spawn enemy batches around the player while the cap allows. WaveEnd clears enemies
 * and projectiles and then shows either the result screen after the last wave or the shop, and
 * closing the shop advances to the next wave.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Mellenex.Api;
using Mellenex.Game.Api;
using Mellenex.Game.Controller;
using Mellenex.UI;
using TEngine;
using UnityEngine;
using UnityTimer;
using Task = System.Threading.Tasks.Task;

namespace Mellenex.Game
{
    /// <summary>
    /// 战斗相关的逻辑，暂时用于地图和游戏对象的实例化
    /// </summary>
    public class BattleController : MonoBehaviour
    {
        /// <summary>
        /// Zero-based index derived from the one-based wave counter in DataManager: mCurWave 1
        /// gives index 0, which is used to index mCurRules.EnemyWaves.
        /// </summary>
        public int mWaveIndex => DataManager.mCurWave - 1;
        public List<Data.MonsterSpawningRules> mMonsterSpawningRules;
        /// <summary>
        /// True only from the delayed start of a wave until WaveEnd; spawn callbacks and shop
        /// closing check it.
        /// </summary>
        public bool mRunning;

        private Timer mWaveControllTimer = null;
        private List<Timer> mSpawnTimer;
        private Data.MonsterSpawningRules mCurRules;
        public float mSpawnRandomOffset = 3f;
        /// <summary>
        /// Multiplies both wave duration and spawn interval, so 0.5 ends a 60-long wave after 30
        /// and spawns twice as often.
        /// </summary>
        public float mTestWaveDurRate = 1f;

        void Start()
        {
            _ = StartAsync();
            GameEvent.AddEventListener(MellenexEvtId.OnCloseShop, OnCloseShop);
            GameEvent.AddEventListener(MellenexEvtId.ForceEndWave, WaveEnd);
            mSpawnTimer = new List<Timer>();
            return;
        }

        void OnDestroy()
        {
            StopSpawnTimer();
            GameEvent.RemoveEventListener(MellenexEvtId.OnCloseShop, OnCloseShop);
            GameEvent.RemoveEventListener(MellenexEvtId.ForceEndWave, WaveEnd);
        }

        async Task StartAsync()
        {
            await ApiMap.LoadMapAsync(GameBase.Singleton<ApiMap>.Instance.mMapName, OnMapLoaded);
        }

        void OnMapLoaded()
        {
            // A leftover local player means the previous battle was not torn down, so setup stops
            // here rather than creating a second one.
            if (DataManager.mLocalPlayer != null)
            {
                Log.Error("local player 已存在， 进入战斗失败，请检查开战流程");
                return;
            }

            GameModule.Audio.Play(TEngine.AudioType.Music, "bgm_fight", true, 0.5f, false, false);
            
            Log.Debug("创建玩家");
            DataManager.mLocalPlayer =
                ApiWorld.CreateActorFromCfg(ApiPlayer.GetAvatarId(), DataManager.mPlayerBronPos, Vector2.zero,
                    ECamp.CampPlayer, true, false);

            //技能
            foreach (var skillId in DataManager.mExtraPlayerSkills)
            {
                ApiSkill.AddSkill(DataManager.mLocalPlayer, skillId);
            }
            ApiSkill.AddSkill(DataManager.mLocalPlayer, DataManager.mDifficultySkill);

            //装备
            ApiPlayer.ApplyEquipInventory(DataManager.mLocalPlayer);

            //怪物
            int curDifficulty = DataManager.mCurDifficulty - 1;
            if (mMonsterSpawningRules[curDifficulty] != null)
            {
                mCurRules = mMonsterSpawningRules[curDifficulty];
                mCurRules?.Reset();
                StartWave();
            }

            GameEvent.Send(MellenexEvtId.OnBattleWorldReady);
        }

        void OnCloseShop()
        {
            if (mRunning)
                return;

            if (mCurRules == null)
                return;

            // With 5 waves, indices 0 to 3 move on: at index 3, mCurWave becomes 5, giving index
            // 4, the last wave. At index 4 the else branch only stops spawning.
            if (mWaveIndex < mCurRules.EnemyWaves.Count - 1)
            {
                DataManager.mCurWave++;
                ApiPlayer.SetStage(mWaveIndex);
                StartWave();
            }
            else
            {
                //最终胜利
                StopSpawnTimer();
                Log.Info("结算");
            }
        }


        /// <summary>
        /// Callers don't wait for this: the used shield count resets at once, and after a
        /// one-second pause the wave is marked running, its end timer and spawners are armed, and
        /// the index and scaled duration are announced.
        /// </summary>
        async void StartWave()
        {
            ApiAttr.SetAttr(DataManager.mLocalPlayer, GameConfig.EGameAttrId.shield_count_used, 0f);

            await Task.Delay(1000);
            mRunning = true;
            Log.Warning($"开始波次 {mWaveIndex + 1} dur= {mCurRules.EnemyWaves[mWaveIndex].Duration}");
            mWaveControllTimer =
                ApiTime.Delay(mCurRules.EnemyWaves[mWaveIndex].Duration * mTestWaveDurRate, WaveEnd, false);
            StopSpawnTimer();
            foreach (Data.EnemySpawner spawner in mCurRules.EnemyWaves[mWaveIndex].Spawners)
            {
                // Each lambda captures its own spawner because the foreach variable is fresh per
                // iteration; the direct call after it spawns a first batch without waiting one
                // interval.
                mSpawnTimer.Add(ApiTime.NewTimer(spawner.SpawnInterval * mTestWaveDurRate, () => { WaveUpdate(spawner); }, null, true));
                WaveUpdate(spawner);
            }
            GameEvent.Send(MellenexEvtId.OnBattleWaveStart, mWaveIndex * 1f, mCurRules.EnemyWaves[mWaveIndex].Duration * mTestWaveDurRate);
        }

        /// <summary>
        /// Skipped when no wave is running, the enemy cap is reached or the spawner yields no
        /// count; otherwise draws that many monster ids from the spawner's pool.
        /// </summary>
        void WaveUpdate(Data.EnemySpawner enemySpawner)
        {
            if (!mRunning)
                return;
            //上限
            if (CheckEnemyCountLimit())
                return;
            Data.EnemyWave enemyWave = mCurRules.EnemyWaves[mWaveIndex];

            int enemyPoolId = enemySpawner.EnemyPoolId;
            if (!enemySpawner.GetCount(out int count))
                return;
            List<int> spawnList = ApiRandom.GetRandomValue(count, enemyPoolId);

            Vector2 playerPos = ApiWorld.GetEntityPosition(DataManager.mLocalPlayer);
            Vector2 spawnPos = RMath.Rotate(Vector2.right, UnityEngine.Random.Range(0, 360f));
            spawnPos *= UnityEngine.Random.Range(8f, 12f);
            spawnPos += playerPos;

            // The batch point lies 8 to 12 units from the player in a random rotated direction,
            // and each monster is offset from it by up to mSpawnRandomOffset on both axes, forming
            // a loose cluster.
            foreach (var monsterIndex in spawnList)
            {
                //偏移
                Vector2 monsterPos = spawnPos + new Vector2(UnityEngine.Random.Range(-mSpawnRandomOffset, mSpawnRandomOffset),
                    UnityEngine.Random.Range(-mSpawnRandomOffset, mSpawnRandomOffset));

                GameEntity newEntity = ApiWorld.CreateActorFromCfg(monsterIndex,
                    monsterPos, (playerPos - monsterPos).normalized, ECamp.CampEnemy, false, false);

                newEntity.AddLockTargetMove(DataManager.mLocalPlayer.creationIndex);

                //敌人
                ApiAttr.SetActorMaxHp(newEntity,
                    enemyWave.HpRate * ApiAttr.GetAttr(newEntity, GameConfig.EGameAttrId.hp));
                // Max HP above was set to the wave's HpRate times the monster's configured hp, so
                // hp 100 at rate 1.5 becomes 150; the wave's AttackRate is stored as atk_rate.
                ApiAttr.SetAttr(newEntity, GameConfig.EGameAttrId.atk_rate, enemyWave.AttackRate);
            }
        }

        async void WaveEnd()
        {
            Log.Warning($"波次 {mWaveIndex + 1} 结束");
            mWaveControllTimer?.Cancel();
            mWaveControllTimer = null;
            GameEvent.Send(MellenexEvtId.OnBattleWaveEnd);
            mRunning = false;
            StopSpawnTimer();
            ApiWorld.KillAllCampEntities(ECamp.CampEnemy);
            ApiEmit.KillAllProjectile();

            // On the final wave the completed-chapter record rises by one and the best completed
            // difficulty is raised only if lower: stored 2 with current 3 stores 3, current 1
            // leaves 2.
            if (mWaveIndex == mCurRules.EnemyWaves.Count - 1)
            {
                await Task.Delay(1000);
                GameModule.UI.ShowUI<UiBattleResult>();
                ApiPlayer.ModRecordDataBattle(GameConfig.ERecordId.complate_chapter_num, 1);
                if (ApiPlayer.GetRecordData(GameConfig.ERecordId.difficulty_complate_index) < DataManager.mCurDifficulty)
                {
                    ApiPlayer.SetRecordData(GameConfig.ERecordId.difficulty_complate_index,
                        DataManager.mCurDifficulty);
                }
            }
            else
            {
                await Task.Delay(3500);
                GameEvent.Send(MellenexEvtId.EvtClearDropItem);
                GameModule.UI.ShowUI<UiShop>();
            }
        }

        void StopSpawnTimer()
        {
            foreach (var timer in mSpawnTimer)
            {
                timer.Cancel();
            }

            mSpawnTimer.Clear();
        }

        /// <summary>
        /// True means spawning must wait: the ApiWorld singleton is not valid, or living enemies
        /// reached the wave's MaxEnemyCount, e.g. 30 alive against a cap of 30.
        /// </summary>
        bool CheckEnemyCountLimit()
        {
            if (!GameBase.Singleton<ApiWorld>.IsValid)
                return true;
            int curCount = ApiCamp.GetCampCount(ECamp.CampEnemy);
            int maxCount = mCurRules.EnemyWaves[mWaveIndex].MaxEnemyCount;
            return curCount >= maxCount;
        }
    }
}
