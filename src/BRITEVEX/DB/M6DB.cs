namespace BRITEVEX.DB
{
    /// <summary>
    /// One level of the roller M6, read at [level - 1]: damageRoll hurts on contact while rolling,
    /// damageThorns is the thorn shot's; timeperSec is the seconds between attacks.
    /// </summary>
    [System.Serializable]
    public class M6DB
    {
        public float health;
        public float damageRoll;
        public float damageThorns;
        public float moveSpeed;
        public float timeperSec;
        public int exp;
    }
}
