namespace BRITEVEX.DB
{
    /// <summary>
    /// One level of boss B1, read at [level - 1]: timeperSec is the seconds between two attacks.
    /// </summary>
    [System.Serializable]
    public class B1DB
    {
        public float damage;
        public float moveSpeed;
        public float health;
        public float timeperSec;
        public int exp;
    }
}
