namespace BRITEVEX.DB
{
    /// <summary>
    /// One upgrade level of a hero, read at [level - 1]: weapon damages, health, miss chance
    /// (isDef), move speed, crit chances and bullets.
    /// </summary>
    [System.Serializable]
    public class HeroDB
    {
        public float damage;
        public float damage2;
        public float health;
        public float isDef;
        public float moveSpeed;
        public float isCrit1;
        public float isCrit2;
        public float bullet;
    }
}
