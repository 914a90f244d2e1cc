namespace BRITEVEX.DB
{
    /// <summary>
    /// One level of boss B10, read at [level - 1]: timeperSec is attacks a second; damage the
    /// melee hit, damage2 the charge, damage3 the thrown weapon, damage4 the jump attack.
    /// </summary>
    [System.Serializable]
    public class B10DB
    {
        public float health;
        public float moveSpeed;
        public float damage;
        public float timeperSec;
        public float damage2;
        public float flashSpeed;
        public float damage3;
        public float timeperSec2;
        public float damage4;
    }
}
