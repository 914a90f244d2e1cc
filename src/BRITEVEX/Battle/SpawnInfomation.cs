using BRITEVEX.Contans;

namespace BRITEVEX.Battle
{
    /// <summary>
    /// One enemy of a checkpoint: when it comes (seconds into the checkpoint), which and at what
    /// level.
    /// </summary>
    [System.Serializable]
    public class SpawnInfomation
    {
        public float time;
        public CONSTANTS.EnemyName type;
        public int level;
    }
}
