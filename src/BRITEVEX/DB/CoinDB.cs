namespace BRITEVEX.DB
{
    /// <summary>
    /// One level's coin settings, read by LevelManager.ApplyCoinLevel.
    /// </summary>
    [System.Serializable]
    public class CoinDB
    {
        public int coinMax;
        public int percentSpawn;
    }
}
