namespace BRITEVEX.DB
{
    /// <summary>
    /// One level of boss B20, read at [level - 1]: timeperAttackFar is attacks a second; damage1
    /// the melee hit and the lasers, damage2 the far attack (speedAttackFar), damage3 the charge,
    /// speedLaser the lasers' table speed.
    /// </summary>
    [System.Serializable]
    public class B20DB
    {
        public float health;
        public float moveSpeed;
        public float damage1;
        public float damage2;
        public float speedAttackFar;
        public float timeperAttackFar;
        public float speedFlash;
        public float damage3;
        public float timeperAttack4;
        public float damage4;
        public float damage5;
        public float timeperDamage5;
        public float speedLaser;
    }
}
