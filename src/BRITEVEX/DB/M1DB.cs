namespace BRITEVEX.DB
{
    /// <summary>
    /// One level of the melee enemies M1, E1 and M1MiniBoss, read at [level - 1]: timeperSec is
    /// the seconds between two attacks, moveSpeed a table speed (see Extensions.MoveSpeed).
    /// </summary>
    [System.Serializable]
    public class M1DB
    {
        public float damage;
        public float moveSpeed;
        public float health;
        public float timeperSec;
        public int exp;
    }
}
