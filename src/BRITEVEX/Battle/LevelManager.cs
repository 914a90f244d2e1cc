/*
 * Builds the enemy spawn schedule and coin settings for the selected map from level tables
 * assigned in the Inspector, and records which world the player has reached. The first instance
 * registers itself in the static ins field during Awake, and other code reaches it through that
 * field. SetIndexWorld reads progress arrays from Perloader.ins to set indexWorld and
 * indexWorldNow. ApplyCheckPoint reads dbLevelsMap1 and ApplyCheckPoint2 reads dbLevelsMap2; each
 * takes the row at indexMap - 1, expands it into three checkpoint lists of timed spawns and stores
 * them in level.spawnLevel, turning each type string into an enum through ToEnum. ApplyCoinLevel
 * reads the same row index from dbCoinsEasy, so indexMap must hold the wanted map before any of
 * these calls.
 */
using System;
using BRITEVEX.Contans;
using BRITEVEX.DB;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.Advertisements;
using DG.Tweening;
using Firebase.Database;

namespace BRITEVEX.Battle
{
    /// <summary>
    /// A MonoBehaviour used as a scene singleton; its public fields are both Inspector-configured
    /// tables and runtime state that the Apply and Set methods write.
    /// </summary>
    public class LevelManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the first instance to run Awake and left pointing at it; any later instance
        /// destroys itself rather than replacing it.
        /// </summary>
        public static LevelManager ins;

        /// <summary>
        /// Holds the output schedule: either ApplyCheckPoint method clears spawnLevel and refills
        /// it with exactly three CheckPointInfomation entries, where index 0 to 2 holds checkpoint
        /// 1 to 3.
        /// </summary>
        public LevelInformation level = new LevelInformation();
        /// <summary>
        /// Rows for ApplyCheckPoint; row k - 1 describes map k, so the array needs at least
        /// indexMap rows when that method runs.
        /// </summary>
        public LevelDB[] dbLevelsMap1;
        /// <summary>
        /// Rows for ApplyCheckPoint2, indexed the same way as dbLevelsMap1 and read with the same
        /// field names.
        /// </summary>
        public LevelDB[] dbLevelsMap2;

        /// <summary>
        /// Private but serialized, so it is filled in the Inspector; ApplyCoinLevel is its only
        /// reader here and indexes it with the same indexMap - 1 as the level tables.
        /// </summary>
        [SerializeField]
        private CoinDB[] dbCoinsEasy;
        
        [SerializeField] public int levelHero = 1;

        /// <summary>
        /// 1-based map number shared by all three table lookups; 0, a negative value or a value
        /// past a table's length makes the lookup throw IndexOutOfRangeException before anything is
        /// written.
        /// </summary>
        [SerializeField] public int indexMap = 1;
        /// <summary>
        /// Defaults to 2; SetIndexWorld does not read it, though 2 is also the highest value that
        /// method gives indexWorld.
        /// </summary>
        public int maxWorld = 2;


        /// <summary>
        /// Written only by SetIndexWorld in this class; it matches indexWorldNow for worlds 1 and 2
        /// but stops at 2 once both progress checks pass.
        /// </summary>
        public int indexWorld;
        /// <summary>
        /// Can reach 3, one past indexWorld, when the progress checks for both worlds are nonzero.
        /// </summary>
        public int indexWorldNow;
        
        /// <summary>
        /// Copied from dbCoinsEasy by ApplyCoinLevel; both keep their previous values until that
        /// method runs.
        /// </summary>
        public int coinMax;
        public int percentSpawn;

        public bool[] boosterCanUse;

        public CONSTANTS.Difficulty diff;
        public CONSTANTS.Difficulty maxDiff;

        /// <summary>
        /// Unity calls Awake once per instance, before Start, so ins is already assigned when Start
        /// methods run.
        /// </summary>
        void Awake()
        {
            if (ins == null)
            {
                // Only the first instance gets here; the static field outlives this component's
                // scene objects until something else changes it.
                ins = this;
            }
            else
            {
                // Destroy removes the whole GameObject, not just this component, so any other
                // components on a duplicate go with it; Unity carries it out at the end of the
                // current frame.
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Picks the world by looking at the element at index 9 of each world's Crazy mission array
        /// in turn and stopping at the first zero; both arrays need at least ten elements or the
        /// read throws.
        /// </summary>
        public void SetIndexWorld()
        {
            indexWorldNow = 0;
            // Worked case: world 1's array has 5 at index 9 and world 2's has 0, so this test
            // fails, the next passes, and both fields become 2.
            if (Perloader.ins.World1Mission_Crazy[9] == 0)
            {
                // A zero at index 9 of world 1's array keeps the player in world 1 whatever world
                // 2's array holds, because this branch is tested first.
                indexWorld = 1;
                indexWorldNow = 1;
            }
            else if (Perloader.ins.World2Mission_Crazy[9] == 0)
            {
                indexWorld = 2;
                indexWorldNow = 2;
            }
            else
            {
                // Both checks nonzero: indexWorld is held at 2 while indexWorldNow moves on to 3.
                indexWorld = 2;
                indexWorldNow = 3;
            }
        }
        
        /// <summary>
        /// Expands row indexMap - 1 of dbLevelsMap1 into three checkpoints. Each checkpoint c has a
        /// base time, a wave gap, a minimum level, an optional maximum level and twelve count/type
        /// pairs named c_w_s, for wave w from 1 to 4 and slot s from 1 to 3. Every spawn in pair
        /// c_w_s gets time = base * s + gap * (w - 1). The examples below use base 4 and gap 10 for
        /// checkpoint 1.
        /// </summary>
        public void ApplyCheckPoint()
        {
            var cp1 = new CheckPointInfomation();
            // The base time is multiplied by the slot number, so slots 1, 2 and 3 of a wave fall
            // at 1x, 2x and 3x this value.
            var enemyTimeCp1 = dbLevelsMap1[indexMap - 1].timeEnemyCheckPoint1;
            // The wave gap is added once for each wave after the first: 0 times for wave 1, up to
            // 3 times for wave 4.
            var enemyWaveCp1 = dbLevelsMap1[indexMap - 1].timeWaveCheckPoint1;
            var enemyLevelMinCp1 = dbLevelsMap1[indexMap - 1].levelEnemyCheckPoint1;
            // A stored maximum of 0 means one fixed level: with min 3 and max 0 the range below is
            // Range(3, 4), which always returns 3; with min 3 and max 5 it is Range(3, 6), giving
            // 3, 4 or 5.
            var enemyLevelMaxCp1 = dbLevelsMap1[indexMap-1].levelEnemyCheckPoint1_2 == 0 ? enemyLevelMinCp1 : dbLevelsMap1[indexMap-1].levelEnemyCheckPoint1_2;
            #region Spawn CP1
            // A count of 0 or less skips the loop, so unused pairs only need a zero count; every
            // iteration adds one spawn with the same time and type.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy1_1_1; i++)
            {
                
                var spawn = new SpawnInfomation();
                // Wave 1, slot 1: time is just the base, 4 in the example.
                spawn.time = enemyTimeCp1;
                // ToEnum runs once per spawn; a type string it does not recognize gives M1 instead
                // of failing.
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy1_1_1);
                // Unity's int Range excludes its upper bound, hence the + 1; each spawn rolls its
                // own level, so five enemies from one pair can have different levels.
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                // Spawns are added in loop order, wave by wave and slot by slot, not sorted by
                // time.
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 1, slot 2: 4 * 2 = 8.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy1_1_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 * 2;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy1_1_2);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 1, slot 3: 4 * 3 = 12.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy1_1_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 * 3;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy1_1_3);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 2, slot 1: 4 + 10 = 14; the list stays in time order only while the gap is
            // larger than twice the base.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy1_2_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 + enemyWaveCp1;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy1_2_1);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 2, slot 2: 4 * 2 + 10 = 18.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy1_2_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 * 2 + enemyWaveCp1;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy1_2_2);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 2, slot 3: 4 * 3 + 10 = 22.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy1_2_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 * 3 + enemyWaveCp1;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy1_2_3);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 3, slot 1: 4 + 10 * 2 = 24.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy1_3_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 + enemyWaveCp1 * 2;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy1_3_1);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 3, slot 2: 4 * 2 + 10 * 2 = 28.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy1_3_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 * 2 + enemyWaveCp1 * 2;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy1_3_2);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 3, slot 3: 4 * 3 + 10 * 2 = 32.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy1_3_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 * 3 + enemyWaveCp1 * 2;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy1_3_3);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 4, slot 1: 4 + 10 * 3 = 34.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy1_4_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 + enemyWaveCp1 * 3;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy1_4_1);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 4, slot 2: 4 * 2 + 10 * 3 = 38.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy1_4_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 * 2 + enemyWaveCp1 * 3;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy1_4_2);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 4, slot 3: 4 * 3 + 10 * 3 = 42, the latest time checkpoint 1 can produce with
            // these values.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy1_4_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 * 3 + enemyWaveCp1 * 3;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy1_4_3);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            #endregion
            // Checkpoint 2 repeats the same layout with its own base, gap and level range; the
            // examples use base 3 and gap 8.
            var cp2 = new CheckPointInfomation();
            var enemyTimeCp2 = dbLevelsMap1[indexMap - 1].timeEnemyCheckPoint2;
            var enemyWaveCp2 = dbLevelsMap1[indexMap - 1].timeWaveCheckPoint2;
            var enemyLevelMinCp2 = dbLevelsMap1[indexMap - 1].levelEnemyCheckPoint2;
            // The same zero rule as checkpoint 1: a stored maximum of 0 collapses the range to the
            // minimum alone.
            var enemyLevelMaxCp2 = dbLevelsMap1[indexMap-1].levelEnemyCheckPoint2_2 == 0 ? enemyLevelMinCp2 : dbLevelsMap1[indexMap-1].levelEnemyCheckPoint2_2;
            #region Spawn CP2
            // Wave 1, slot 1: time 3.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy2_1_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy2_1_1);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 1, slot 2: 3 * 2 = 6.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy2_1_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 * 2;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy2_1_2);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 1, slot 3: 3 * 3 = 9.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy2_1_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 * 3;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy2_1_3);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 2, slot 1: 3 + 8 = 11.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy2_2_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 + enemyWaveCp2;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy2_2_1);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 2, slot 2: 3 * 2 + 8 = 14.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy2_2_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 * 2 + enemyWaveCp2;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy2_2_2);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 2, slot 3: 3 * 3 + 8 = 17.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy2_2_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 * 3 + enemyWaveCp2;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy2_2_3);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 3, slot 1: 3 + 8 * 2 = 19.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy2_3_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 + enemyWaveCp2 * 2;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy2_3_1);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 3, slot 2: 3 * 2 + 8 * 2 = 22.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy2_3_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 * 2 + enemyWaveCp2 * 2;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy2_3_2);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 3, slot 3: 3 * 3 + 8 * 2 = 25.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy2_3_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 * 3 + enemyWaveCp2 * 2;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy2_3_3);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 4, slot 1: 3 + 8 * 3 = 27.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy2_4_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 + enemyWaveCp2 * 3;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy2_4_1);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 4, slot 2: 3 * 2 + 8 * 3 = 30.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy2_4_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 * 2 + enemyWaveCp2 * 3;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy2_4_2);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 4, slot 3: 3 * 3 + 8 * 3 = 33.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy2_4_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 * 3 + enemyWaveCp2 * 3;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy2_4_3);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            #endregion
            // Checkpoint 3 follows the same layout; the examples use base 5 and gap 20.
            var cp3 = new CheckPointInfomation();
            var enemyTimeCp3 = dbLevelsMap1[indexMap - 1].timeEnemyCheckPoint3;
            var enemyWaveCp3 = dbLevelsMap1[indexMap - 1].timeWaveCheckPoint3;
            var enemyLevelMinCp3 = dbLevelsMap1[indexMap - 1].levelEnemyCheckPoint3;
            // The level range is resolved once per checkpoint, so every spawn in checkpoint 3
            // draws from the same bounds.
            var enemyLevelMaxCp3 = dbLevelsMap1[indexMap-1].levelEnemyCheckPoint3_2 == 0 ? enemyLevelMinCp3 : dbLevelsMap1[indexMap-1].levelEnemyCheckPoint3_2;
            #region Spawn CP3

            // Wave 1, slot 1: time 5.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy3_1_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy3_1_1);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            // Wave 1, slot 2: 5 * 2 = 10.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy3_1_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 * 2;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy3_1_2);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            // Wave 1, slot 3: 5 * 3 = 15.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy3_1_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 * 3;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy3_1_3);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            // Wave 2, slot 1: 5 + 20 = 25.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy3_2_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 + enemyWaveCp3;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy3_2_1);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            // Wave 2, slot 2: 5 * 2 + 20 = 30.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy3_2_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 * 2 + enemyWaveCp3;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy3_2_2);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            // Wave 2, slot 3: 5 * 3 + 20 = 35.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy3_2_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 * 3 + enemyWaveCp3;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy3_2_3);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            // Wave 3, slot 1: 5 + 20 * 2 = 45.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy3_3_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 + enemyWaveCp3 * 2;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy3_3_1);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            // Wave 3, slot 2: 5 * 2 + 20 * 2 = 50.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy3_3_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 * 2 + enemyWaveCp3 * 2;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy3_3_2);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            // Wave 3, slot 3: 5 * 3 + 20 * 2 = 55.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy3_3_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 * 3 + enemyWaveCp3 * 2;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy3_3_3);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            // Wave 4, slot 1: 5 + 20 * 3 = 65.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy3_4_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 + enemyWaveCp3 * 3;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy3_4_1);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            // Wave 4, slot 2: 5 * 2 + 20 * 3 = 70.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy3_4_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 * 2 + enemyWaveCp3 * 3;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy3_4_2);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }

            // Wave 4, slot 3: 5 * 3 + 20 * 3 = 75.
            for (var i = 0; i < dbLevelsMap1[indexMap - 1].countEnemy3_4_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 * 3 + enemyWaveCp3 * 3;
                spawn.type = ToEnum(dbLevelsMap1[indexMap - 1].typeEnemy3_4_3);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            
            // The old schedule is cleared only after all three checkpoints are built, so a lookup
            // that throws earlier leaves the previous spawnLevel unchanged; on success it ends
            // with exactly three entries.
            level.spawnLevel.Clear();
            // Add order fixes the index: checkpoint 1 at 0, 2 at 1, 3 at 2.
            level.spawnLevel.Add(cp1);
            level.spawnLevel.Add(cp2);
            level.spawnLevel.Add(cp3);
            #endregion
        }
        /// <summary>
        /// The same expansion as ApplyCheckPoint, reading dbLevelsMap2 instead; both write
        /// level.spawnLevel, so whichever runs last sets the schedule. The examples below show
        /// other base and gap values.
        /// </summary>
        public void ApplyCheckPoint2()
        {
            // Writes a fixed message to the Unity console on every call.
            Debug.Log("test");
            var cp1 = new CheckPointInfomation();
            var enemyTimeCp1 = dbLevelsMap2[indexMap - 1].timeEnemyCheckPoint1;
            var enemyWaveCp1 = dbLevelsMap2[indexMap - 1].timeWaveCheckPoint1;
            var enemyLevelMinCp1 = dbLevelsMap2[indexMap - 1].levelEnemyCheckPoint1;
            // Same zero rule: with min 2 and max 0 every spawn in checkpoint 1 is level 2.
            var enemyLevelMaxCp1 = dbLevelsMap2[indexMap-1].levelEnemyCheckPoint1_2 == 0 ? enemyLevelMinCp1 : dbLevelsMap2[indexMap-1].levelEnemyCheckPoint1_2;
            #region Spawn CP1
            // With base 6 and gap 5, wave 1, slot 1 is at time 6.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy1_1_1; i++)
            {
                
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy1_1_1);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 1, slot 2: 6 * 2 = 12.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy1_1_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 * 2;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy1_1_2);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 1, slot 3: 6 * 3 = 18.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy1_1_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 * 3;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy1_1_3);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 2, slot 1: 6 + 5 = 11, earlier than the slot 3 spawn just added, because the
            // gap is less than twice the base.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy1_2_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 + enemyWaveCp1;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy1_2_1);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 2, slot 2: 6 * 2 + 5 = 17.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy1_2_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 * 2 + enemyWaveCp1;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy1_2_2);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 2, slot 3: 6 * 3 + 5 = 23.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy1_2_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 * 3 + enemyWaveCp1;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy1_2_3);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 3, slot 1: 6 + 5 * 2 = 16.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy1_3_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 + enemyWaveCp1 * 2;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy1_3_1);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 3, slot 2: 6 * 2 + 5 * 2 = 22.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy1_3_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 * 2 + enemyWaveCp1 * 2;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy1_3_2);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 3, slot 3: 6 * 3 + 5 * 2 = 28.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy1_3_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 * 3 + enemyWaveCp1 * 2;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy1_3_3);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 4, slot 1: 6 + 5 * 3 = 21.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy1_4_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 + enemyWaveCp1 * 3;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy1_4_1);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 4, slot 2: 6 * 2 + 5 * 3 = 27.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy1_4_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 * 2 + enemyWaveCp1 * 3;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy1_4_2);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            // Wave 4, slot 3: 6 * 3 + 5 * 3 = 33.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy1_4_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp1 * 3 + enemyWaveCp1 * 3;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy1_4_3);
                spawn.level = Random.Range(enemyLevelMinCp1,enemyLevelMaxCp1 + 1);
                cp1.spawnCheckPoint.Add(spawn);
            }
            #endregion
            // Checkpoint 2 of map table 2; the examples use base 2 and gap 0 to show waves
            // collapsing.
            var cp2 = new CheckPointInfomation();
            var enemyTimeCp2 = dbLevelsMap2[indexMap - 1].timeEnemyCheckPoint2;
            var enemyWaveCp2 = dbLevelsMap2[indexMap - 1].timeWaveCheckPoint2;
            var enemyLevelMinCp2 = dbLevelsMap2[indexMap - 1].levelEnemyCheckPoint2;
            // A nonzero maximum below the minimum is passed to Range unchanged.
            var enemyLevelMaxCp2 = dbLevelsMap2[indexMap-1].levelEnemyCheckPoint2_2 == 0 ? enemyLevelMinCp2 : dbLevelsMap2[indexMap-1].levelEnemyCheckPoint2_2;
            #region Spawn CP2
            // Wave 1, slot 1: time 2.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy2_1_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy2_1_1);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 1, slot 2: 2 * 2 = 4.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy2_1_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 * 2;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy2_1_2);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 1, slot 3: 2 * 3 = 6.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy2_1_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 * 3;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy2_1_3);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 2, slot 1: 2 + 0 = 2; with a zero gap every wave reuses wave 1's times.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy2_2_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 + enemyWaveCp2;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy2_2_1);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 2, slot 2: 2 * 2 + 0 = 4, the same time as wave 1, slot 2.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy2_2_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 * 2 + enemyWaveCp2;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy2_2_2);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 2, slot 3: 2 * 3 + 0 = 6.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy2_2_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 * 3 + enemyWaveCp2;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy2_2_3);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 3, slot 1: 2 + 0 * 2 = 2.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy2_3_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 + enemyWaveCp2 * 2;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy2_3_1);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 3, slot 2: 2 * 2 + 0 * 2 = 4.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy2_3_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 * 2 + enemyWaveCp2 * 2;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy2_3_2);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 3, slot 3: 2 * 3 + 0 * 2 = 6.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy2_3_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 * 3 + enemyWaveCp2 * 2;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy2_3_3);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 4, slot 1: 2 + 0 * 3 = 2.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy2_4_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 + enemyWaveCp2 * 3;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy2_4_1);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 4, slot 2: 2 * 2 + 0 * 3 = 4.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy2_4_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 * 2 + enemyWaveCp2 * 3;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy2_4_2);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            // Wave 4, slot 3: 2 * 3 + 0 * 3 = 6, so checkpoint 2 spans only the times 2 to 6 in
            // this example.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy2_4_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp2 * 3 + enemyWaveCp2 * 3;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy2_4_3);
                spawn.level = Random.Range(enemyLevelMinCp2,enemyLevelMaxCp2 + 1);
                cp2.spawnCheckPoint.Add(spawn);
            }
            #endregion
            // Checkpoint 3 of map table 2; the examples use base 0 and gap 7 to show slots
            // collapsing.
            var cp3 = new CheckPointInfomation();
            var enemyTimeCp3 = dbLevelsMap2[indexMap - 1].timeEnemyCheckPoint3;
            var enemyWaveCp3 = dbLevelsMap2[indexMap - 1].timeWaveCheckPoint3;
            var enemyLevelMinCp3 = dbLevelsMap2[indexMap - 1].levelEnemyCheckPoint3;
            // Resolved once and shared by all twelve loops that follow.
            var enemyLevelMaxCp3 = dbLevelsMap2[indexMap-1].levelEnemyCheckPoint3_2 == 0 ? enemyLevelMinCp3 : dbLevelsMap2[indexMap-1].levelEnemyCheckPoint3_2;
            #region Spawn CP3

            // Wave 1, slot 1: a zero base gives time 0.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy3_1_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy3_1_1);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            // Wave 1, slot 2: 0 * 2 = 0; with a zero base all slots of a wave share one time.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy3_1_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 * 2;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy3_1_2);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            // Wave 1, slot 3: 0 * 3 = 0.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy3_1_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 * 3;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy3_1_3);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            // Wave 2, slot 1: 0 + 7 = 7.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy3_2_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 + enemyWaveCp3;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy3_2_1);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            // Wave 2, slot 2: 0 * 2 + 7 = 7.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy3_2_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 * 2 + enemyWaveCp3;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy3_2_2);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            // Wave 2, slot 3: 0 * 3 + 7 = 7.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy3_2_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 * 3 + enemyWaveCp3;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy3_2_3);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            // Wave 3, slot 1: 0 + 7 * 2 = 14.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy3_3_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 + enemyWaveCp3 * 2;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy3_3_1);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            // Wave 3, slot 2: 0 * 2 + 7 * 2 = 14.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy3_3_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 * 2 + enemyWaveCp3 * 2;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy3_3_2);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            // Wave 3, slot 3: 0 * 3 + 7 * 2 = 14.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy3_3_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 * 3 + enemyWaveCp3 * 2;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy3_3_3);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            // Wave 4, slot 1: 0 + 7 * 3 = 21.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy3_4_1; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 + enemyWaveCp3 * 3;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy3_4_1);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            // Wave 4, slot 2: 0 * 2 + 7 * 3 = 21.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy3_4_2; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 * 2 + enemyWaveCp3 * 3;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy3_4_2);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }

            // Wave 4, slot 3: 0 * 3 + 7 * 3 = 21.
            for (var i = 0; i < dbLevelsMap2[indexMap - 1].countEnemy3_4_3; i++)
            {
                var spawn = new SpawnInfomation();
                spawn.time = enemyTimeCp3 * 3 + enemyWaveCp3 * 3;
                spawn.type = ToEnum(dbLevelsMap2[indexMap - 1].typeEnemy3_4_3);
                spawn.level = Random.Range(enemyLevelMinCp3,enemyLevelMaxCp3 + 1);
                cp3.spawnCheckPoint.Add(spawn);
            }
            
            // As in ApplyCheckPoint, the old schedule is cleared only after all three checkpoints
            // are built.
            level.spawnLevel.Clear();
            level.spawnLevel.Add(cp1);
            level.spawnLevel.Add(cp2);
            level.spawnLevel.Add(cp3);
            #endregion
        }

        /// <summary>
        /// Maps a type string from a level row to the enum by exact, case-sensitive match; "m1" or
        /// " M1" match no case.
        /// </summary>
        public CONSTANTS.EnemyName ToEnum(string typeEnemy)
        {
            // The starting value is also the fallback: any string without a case, including null,
            // which a string switch matches to no case without throwing, leaves M1.
            var enemyName = CONSTANTS.EnemyName.M1;
            // Each case only sets the local value, so the order of the cases does not change the
            // result.
            switch (typeEnemy)
            {
                case "M1":
                    enemyName = CONSTANTS.EnemyName.M1;
                    break;
                case "M2":
                    enemyName = CONSTANTS.EnemyName.M2;
                    break;
                case "M3":
                    enemyName = CONSTANTS.EnemyName.M3;
                    break;
                case "M4":
                    enemyName = CONSTANTS.EnemyName.M4;
                    break;
                case "M5":
                    enemyName = CONSTANTS.EnemyName.M5;
                    break;
                case "M6":
                    enemyName = CONSTANTS.EnemyName.M6;
                    break;
                case "M7":
                    enemyName = CONSTANTS.EnemyName.M7;
                    break;
                case "B1":
                    enemyName = CONSTANTS.EnemyName.B1;
                    break;

                case "B3":
                    enemyName = CONSTANTS.EnemyName.B3;
                    break;
                case "B4":
                    enemyName = CONSTANTS.EnemyName.B4;
                    break;
                case "B10":
                    enemyName = CONSTANTS.EnemyName.B10;
                    break;

                case "E1":
                    enemyName = CONSTANTS.EnemyName.E1;
                    break;
                case "E2":
                    enemyName = CONSTANTS.EnemyName.E2;
                    break;
                case "E3":
                    enemyName = CONSTANTS.EnemyName.E3;
                    break;
                case "E4":
                    enemyName = CONSTANTS.EnemyName.E4;
                    break;
                case "E5":
                    enemyName = CONSTANTS.EnemyName.E5;
                    break;
                case "E7":
                    enemyName = CONSTANTS.EnemyName.E7;
                    break;

                case "T1":
                    enemyName = CONSTANTS.EnemyName.T1;
                    break;
                case "B5":
                    enemyName = CONSTANTS.EnemyName.B5;
                    break;
                case "B6":
                    enemyName = CONSTANTS.EnemyName.B6;
                    break;
                case "B7":
                    enemyName = CONSTANTS.EnemyName.B7;
                    break;
                case "B20":
                    enemyName = CONSTANTS.EnemyName.B20;
                    break;

            }
            // Worked case: "B4" returns B4, while "B2" or an empty string returns the M1 fallback.
            return enemyName;
        }

        /// <summary>
        /// Copies the coin settings for the current map from dbCoinsEasy; it reads no difficulty
        /// field, so the same row is used for every value of diff.
        /// </summary>
        public void ApplyCoinLevel()
        {
            // Uses the same 1-based indexMap rule as the level tables, so the coin table needs at
            // least indexMap rows or this line throws before either field changes.
            coinMax = dbCoinsEasy[indexMap - 1].coinMax;
            // Written after coinMax, so if this read could fail, coinMax would already hold the
            // new value.
            percentSpawn = dbCoinsEasy[indexMap - 1].percentSpawn;
        }
    }
}
