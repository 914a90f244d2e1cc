/*
 * Creates enemies from the pool and keeps the lists used to ask whether any are alive. SpawnEnemy
 * places a wave enemy, by its type, between the two gates of the current wave and records it in
 * enemies. SpawnEnemy2 places an enemy at a given point, such as a boss's minion, and records it
 * in enemiesSpecial, which joins enemies only when GetEnemyAlive runs. Nothing here removes
 * entries; returning pooled objects are checked with Contains instead.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BRITEVEX.Battle
{
    public class SpawnEnemyManager : MonoBehaviour
    {
        public static SpawnEnemyManager ins;
        public GameObject[] enemyPertabs;
        List<UnitEnemyObject> enemies = new List<UnitEnemyObject>();
        List<UnitEnemyObject> enemiesSpecial = new List<UnitEnemyObject>();
        Vector3 pos = Vector3.zero;
        /// <summary>
        /// The first instance becomes ins, and a later one destroys its own GameObject.
        /// </summary>
        void Awake()
        {
            if (ins == null)
            {
                ins = this;
            }
            else
            {
                Destroy(gameObject);
            }
            enemies = new List<UnitEnemyObject>();
        }

        public void SpawnEnemy(BRITEVEX.Contans.CONSTANTS.EnemyName type, BRITEVEX.Contans.CONSTANTS.Difficulty diff, int level, int currentWave, bool isSpawnHealth)
        {
            var gateOffset = 0f;
            // Enemy names whose enum value is above 2 get a 2-unit gateOffset, subtracted from the
            // first gate's x and added to the second's.
            if ((int)type > 2)
            {
                gateOffset = 2;
            }
            var otherEnemySpawn = 0f;
            var spawnHealthPosition = 0f;
            if (currentWave == 1)
            {
                // Random.Range(0, 2) yields 0 or 1, picking either gate with even odds.
                // otherEnemySpawn is any x between the gates, and spawnHealthPosition is their
                // midpoint. For a wave other than 1 to 3, pos keeps the last wave's value and the
                // other two stay 0.
                pos = new Vector3(Random.Range(0, 2) > 0? BRITEVEX.Contans.CONSTANTS.gate1_1.x - gateOffset : BRITEVEX.Contans.CONSTANTS.gate1_2.x + gateOffset, 0, 0);
                otherEnemySpawn = Random.Range(BRITEVEX.Contans.CONSTANTS.gate1_1.x,BRITEVEX.Contans.CONSTANTS.gate1_2.x);
                spawnHealthPosition = (BRITEVEX.Contans.CONSTANTS.gate1_1.x + BRITEVEX.Contans.CONSTANTS.gate1_2.x)/2;
            }
            else if (currentWave == 2)
            {
                pos = new Vector3(Random.Range(0, 2) > 0 ? BRITEVEX.Contans.CONSTANTS.gate2_1.x - gateOffset : BRITEVEX.Contans.CONSTANTS.gate2_2.x + gateOffset, 0, 0);
                otherEnemySpawn = Random.Range(BRITEVEX.Contans.CONSTANTS.gate2_1.x,BRITEVEX.Contans.CONSTANTS.gate2_2.x);
                spawnHealthPosition = (BRITEVEX.Contans.CONSTANTS.gate2_1.x + BRITEVEX.Contans.CONSTANTS.gate2_2.x)/2;
            }
            else if (currentWave == 3)
            {
                pos = new Vector3(Random.Range(0, 2) > 0 ? BRITEVEX.Contans.CONSTANTS.gate3_1.x - gateOffset : BRITEVEX.Contans.CONSTANTS.gate3_2.x + gateOffset, 0, 0);
                otherEnemySpawn = Random.Range(BRITEVEX.Contans.CONSTANTS.gate3_1.x,BRITEVEX.Contans.CONSTANTS.gate3_2.x);
                spawnHealthPosition = (BRITEVEX.Contans.CONSTANTS.gate3_1.x + BRITEVEX.Contans.CONSTANTS.gate3_2.x)/2;
            }
            // The enemy appears at the hide position first and is then moved by type: Fly and the
            // default case at a gate, Land at the random x, and Tower at the midpoint, each with
            // its own fixed y.
            var enemy = SimplePool.Spawn(enemyPertabs[(int)type], BRITEVEX.Contans.CONSTANTS.SpawnHidePosition, Quaternion.identity).GetComponent<UnitEnemyObject>();
            if (enemy.type == BRITEVEX.Contans.CONSTANTS.EnemyType.Fly)
            {
                enemy.transform.position = new Vector2(pos.x, 0);
            }
            else if (enemy.type == BRITEVEX.Contans.CONSTANTS.EnemyType.Falling)
            {
                enemy.transform.position = new Vector2(pos.x, 0.3f);
            }
            else if (enemy.type == BRITEVEX.Contans.CONSTANTS.EnemyType.Land)
            {
                enemy.transform.position = new Vector2(otherEnemySpawn, 0);
            }
            else if (enemy.type == BRITEVEX.Contans.CONSTANTS.EnemyType.Tower)
            {
                enemy.transform.position = new Vector2(spawnHealthPosition, 0);
            }
            else
            {
                enemy.transform.position = new Vector2(pos.x, -0.2f);
            }
            // Stats must be loaded by LauchEnemy before the enemy joins the list that the alive
            // checks read; a pooled enemy that comes again is in it already.
            enemy.LauchEnemy(level, diff, isSpawnHealth);
            if (!enemies.Contains(enemy))
            {
                enemies.Add(enemy);
            }
        }

        public UnitEnemyObject SpawnEnemy2(BRITEVEX.Contans.CONSTANTS.EnemyName type, int level, Vector3 pos)
        {
            // Always launched at Normal difficulty with no health spawn.
            var enemy = SimplePool.Spawn(enemyPertabs[(int)type], pos, Quaternion.identity).GetComponent<UnitEnemyObject>();
            enemy.LauchEnemy(level, BRITEVEX.Contans.CONSTANTS.Difficulty.Normal, false);
            if (!enemiesSpecial.Contains(enemy))
            {
                enemiesSpecial.Add(enemy);
            }
            return enemy;
        }

        public GameObject SpawnFirstEnemy(BRITEVEX.Contans.CONSTANTS.EnemyName type)
        {
            // Returns the pooled object without launching or tracking it, so the alive checks
            // ignore it.
            return SimplePool.Spawn(enemyPertabs[(int)type], BRITEVEX.Contans.CONSTANTS.SpawnHidePosition, Quaternion.identity);
        }
        public bool IsNoEnemyAlive()
        {
            // Only enemies is searched, so special enemies count here only after GetEnemyAlive has
            // merged them.
            return enemies.Find(x => x.isAlive) == null;
        }

        public List<UnitEnemyObject> GetEnemyAlive()
        {
            // Adds each special enemy to enemies once, then returns every tracked enemy that is
            // alive.
            for (int i = 0; i < enemiesSpecial.Count; i++)
            {
                if (!enemies.Contains(enemiesSpecial[i]))
                {
                    enemies.Add(enemiesSpecial[i]);
                }
            }
            return enemies.FindAll(x => x.isAlive);
        }
    }
}
