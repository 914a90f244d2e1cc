/*
 * Data for a level: name, index, unlock value and enemy spawn entries, with the list starting
 * empty rather than null.
 */
using System.Collections.Generic;
using UnityEngine;
namespace BRITEVEX.Battle
{
    public class Level : MonoBehaviour
    {
        public string LevelName { get; set; }

        public int LevelIndex { get; set; }

        public int UnLockLevel { get; set; }

        public List<EnemySpawnInformation> enemies;
        public Level()
        {
            enemies = new List<EnemySpawnInformation>();
        }
    }
}
