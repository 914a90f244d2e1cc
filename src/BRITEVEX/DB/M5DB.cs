namespace BRITEVEX.DB
{
    /// <summary>
    /// One level of the bomber M5, read at [level - 1]: timeperSec is the attacks a second,
    /// timeExplosive the bomb's fuse in seconds.
    /// </summary>
    [System.Serializable]
    public class M5DB
    {
        public float health;
        public float damage;
        public float moveSpeed;
        public float timeperSec;
        public int exp;
        public float timeExplosive;
    }
}
