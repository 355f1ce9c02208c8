/*
 * Level spawn rules stored as a ScriptableObject asset: a list of waves, each with a duration,
 * stat multipliers, an enemy cap and spawners. Reset runs from rules to waves to spawners and only
 * zeroes each spawner's used activation count.
 */
using System;
using System.Collections.Generic;
using GameConfig;
using UnityEngine;
using GameBase;

namespace Mellenex.Data
{
    [Serializable]
    [CreateAssetMenu(fileName = "LevelRules", menuName = "MonsterSpawningRules/LevelRules")]
    public class MonsterSpawningRules : ScriptableObject
    {
        [SerializeField]public List<EnemyWave> EnemyWaves;

        public void Reset()
        {
            foreach(var wave in EnemyWaves)
            {
                wave.Reset();
            }
        }
    }

    [Serializable]
    public class EnemyWave
    {
        //刷新时间段
        public float Duration;
        //波次因子
        public float HpRate = 1;
        public float SpeedRate = 1;
        public float AttackRate = 1;
        //每波刷怪数量
        public int MaxEnemyCount = 50;
        //刷新器列表
        public List<EnemySpawner> Spawners;

        public void Reset()
        {
            foreach(var spawner in Spawners)
            {
                spawner.Reset();
            }
        }
    }

    [Serializable]
    public class EnemySpawner
    {
        //这一波已经激活次数(配置表配 -1 表示无限次)
        public int ActiveCount = -1;

        //这一波已经激活的次数
        public int UsedActiveCount;

        public float SpawnInterval;//刷新间隔

        //刷新数量区间
        public Vector2Int RandomCount;

        //对象池id
        public int EnemyPoolId;

        public bool GetCount(out int count)
        {
            count = 0;
            // With ActiveCount -1 the difference is never 0, because the used count only grows
            // when ActiveCount is positive, so the spawner never runs out. ActiveCount 2 yields
            // true, true, then false; ActiveCount 0 yields false at once.
            if(ActiveCount - UsedActiveCount == 0)
            {
                return false;
            }

            // Random.Range with ints excludes the upper bound, so the +1 makes y inclusive: (2,4)
            // gives 2, 3 or 4.
            count = UnityEngine.Random.Range(RandomCount.x,RandomCount.y + 1);
            if(ActiveCount > 0)
            {
                UsedActiveCount ++;
            }
            return true;
        }

        public void Reset()
        {
            UsedActiveCount = 0;
        }
    }

}
