/*
 * Plain serialized fields with no logic, in three blocks of one shape, one block per checkpoint 1
 * to 3. Each block holds 2 time floats, 2 level ints, then 4 waves of 3 count ints and 3 type
 * strings, 28 fields in all.
 */
namespace BRITEVEX.DB
{
    /// <summary>
    /// One level's enemy schedule, read by LevelManager.ApplyCheckPoint: per checkpoint C the slot
    /// and wave times and the level range, and per wave W and slot S how many enemies of which
    /// type (a LevelManager.ToEnum name) come.
    /// </summary>
    [System.Serializable]
    public class LevelDB
    {
        public float timeEnemyCheckPoint1, timeWaveCheckPoint1;
        /// <summary>
        /// The two ints of this pair are the two ends of checkpoint 1's enemy level range.
        /// </summary>
        public int levelEnemyCheckPoint1, levelEnemyCheckPoint1_2;
        /// <summary>
        /// Suffixes read checkpoint_wave_slot: countEnemy1_2_3 is checkpoint 1, wave 2, slot 3.
        /// </summary>
        public int countEnemy1_1_1, countEnemy1_1_2, countEnemy1_1_3;
        /// <summary>
        /// Each type string pairs with the count of the same suffix on the line above, as a name
        /// for LevelManager.ToEnum.
        /// </summary>
        public string typeEnemy1_1_1, typeEnemy1_1_2, typeEnemy1_1_3;
        public int countEnemy1_2_1, countEnemy1_2_2, countEnemy1_2_3;
        public string typeEnemy1_2_1, typeEnemy1_2_2, typeEnemy1_2_3;
        public int countEnemy1_3_1, countEnemy1_3_2, countEnemy1_3_3;
        public string typeEnemy1_3_1, typeEnemy1_3_2, typeEnemy1_3_3;
        public int countEnemy1_4_1, countEnemy1_4_2, countEnemy1_4_3;
        public string typeEnemy1_4_1, typeEnemy1_4_2, typeEnemy1_4_3;
        /// <summary>
        /// Checkpoint 2 repeats checkpoint 1's layout field for field.
        /// </summary>
        public float timeEnemyCheckPoint2, timeWaveCheckPoint2;
        public int levelEnemyCheckPoint2, levelEnemyCheckPoint2_2;
        public int countEnemy2_1_1, countEnemy2_1_2, countEnemy2_1_3;
        public string typeEnemy2_1_1, typeEnemy2_1_2, typeEnemy2_1_3;
        public int countEnemy2_2_1, countEnemy2_2_2, countEnemy2_2_3;
        public string typeEnemy2_2_1, typeEnemy2_2_2, typeEnemy2_2_3;
        public int countEnemy2_3_1, countEnemy2_3_2, countEnemy2_3_3;
        public string typeEnemy2_3_1, typeEnemy2_3_2, typeEnemy2_3_3;
        public int countEnemy2_4_1, countEnemy2_4_2, countEnemy2_4_3;
        public string typeEnemy2_4_1, typeEnemy2_4_2, typeEnemy2_4_3;
        /// <summary>
        /// Checkpoint 3 is the last block, as CONSTANTS defines three gates, one per checkpoint.
        /// </summary>
        public float timeEnemyCheckPoint3, timeWaveCheckPoint3;
        public int levelEnemyCheckPoint3, levelEnemyCheckPoint3_2;
        public int countEnemy3_1_1, countEnemy3_1_2, countEnemy3_1_3;
        public string typeEnemy3_1_1, typeEnemy3_1_2, typeEnemy3_1_3;
        public int countEnemy3_2_1, countEnemy3_2_2, countEnemy3_2_3;
        public string typeEnemy3_2_1, typeEnemy3_2_2, typeEnemy3_2_3;
        public int countEnemy3_3_1, countEnemy3_3_2, countEnemy3_3_3;
        public string typeEnemy3_3_1, typeEnemy3_3_2, typeEnemy3_3_3;
        public int countEnemy3_4_1, countEnemy3_4_2, countEnemy3_4_3;
        public string typeEnemy3_4_1, typeEnemy3_4_2, typeEnemy3_4_3;
    }
}
