using System.Collections.Generic;

namespace BRITEVEX.Achievement
{
    /// <summary>
    /// The items one achievement level pays: one, or two.
    /// </summary>
    [System.Serializable]
    public class AchievementReward
    {
        public List<AchievementItem> lsAchievementItem;
    }
}
