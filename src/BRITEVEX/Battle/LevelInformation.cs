using System.Collections.Generic;

namespace BRITEVEX.Battle
{
    /// <summary>
    /// A level's spawn schedule: one CheckPointInfomation per checkpoint, in order.
    /// </summary>
    [System.Serializable]
    public class LevelInformation
    {
        public List<CheckPointInfomation> spawnLevel = new List<CheckPointInfomation>();
    }
}
