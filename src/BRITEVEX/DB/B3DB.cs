namespace BRITEVEX.DB
{
    /// <summary>
    /// One level of boss B3, read at [level - 1]: damage2 is the light waves' damage, lightSpeed
    /// their table speed, level the summoned M1MiniBoss's level and enemy how many it summons in
    /// a fight.
    /// </summary>
    [System.Serializable]
    public class B3DB
    {
        public float health;
        public float damage;
        public float damage2;
        public float moveSpeed;
        public float timeperSec;
        public float lightSpeed;
        public float timeSpawns;
        public int level;
        public int enemy;
    }
}
