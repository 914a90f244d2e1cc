using System.Collections.Generic;

namespace BRITEVEX.Battle
{
    /// <summary>
    /// The enemies of one checkpoint, each with its spawn time (not sorted by time).
    /// </summary>
    [System.Serializable]
    public class CheckPointInfomation
    {
        public List<SpawnInfomation> spawnCheckPoint = new List<SpawnInfomation>();
    }
}
