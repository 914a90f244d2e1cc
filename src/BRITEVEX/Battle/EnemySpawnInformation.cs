namespace BRITEVEX.Battle
{
    /// <summary>
    /// An entry of Level.enemies; Level names no member of it.
    /// </summary>
    [System.Serializable]
    public class EnemySpawnInformation
    {
    }
}
