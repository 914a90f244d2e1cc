namespace BRITEVEX.Achievement
{
    /// <summary>
    /// One achievement. number, exp and achivements run in parallel by level: the target to reach,
    /// the exp paid, and the items paid for that level. The text shown is
    /// description + number[level] + description2.
    /// </summary>
    [System.Serializable]
    public class AchievementContainer
    {
        public string nameAchievement;
        public string description;
        public string description2;
        public int[] number;
        public int[] exp;
        public AchievementReward[] achivements;
    }
}
