namespace BRITEVEX.DB
{
    /// <summary>
    /// One level of the turret T1, read at [level - 1]: timeperSec is the seconds between shots.
    /// </summary>
    [System.Serializable]
    public class T1DB
    {
        public float damage;
        public float health;
        public float timeperSec;
        public int exp;
    }
}
