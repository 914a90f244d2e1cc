namespace BRITEVEX.DB
{
    /// <summary>
    /// One level of the jumping mini-boss M7, read at [level - 1]: damage for its three swings,
    /// damage2 for the heavy fourth, damage3 for the leap; timeperSec is the seconds between
    /// attacks.
    /// </summary>
    [System.Serializable]
    public class M7DB
    {
        public float damage;
        public float damage2;
        public float speedJump;
        public float damage3;
        public float moveSpeed;
        public float health;
        public float timeperSec;
        public int exp;
    }
}
