namespace BRITEVEX.Achievement
{
    /// <summary>
    /// number coins, gems or boosters of one kind.
    /// </summary>
    [System.Serializable]
    public class AchievementItem
    {
        public TypeAchievement type;
        public int number;
    }
}
