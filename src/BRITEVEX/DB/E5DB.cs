namespace BRITEVEX.DB
{
    /// <summary>
    /// One level of E5, read at [level - 1]: damage2 for the opening long attack, damage1 for the
    /// follow-up; timeperSec is the seconds between attacks.
    /// </summary>
    [System.Serializable]
    public class E5DB
    {
        public float damage1;
        public float damage2;
        public float moveSpeed;
        public float health;
        public float timeperSec;
        public int exp;
    }
}
