namespace BRITEVEX.DB
{
    /// <summary>
    /// One level of the shooters M2, M3, E2 and E3, read at [level - 1]: timeperSec is the attacks
    /// a second (the wait is 1 / timeperSec seconds), moveSpeed a table speed (see
    /// Extensions.MoveSpeed).
    /// </summary>
    [System.Serializable]
    public class M2DB
    {
        public float health;
        public float damage;
        public float moveSpeed;
        public float timeperSec;
        public int exp;
    }
}
