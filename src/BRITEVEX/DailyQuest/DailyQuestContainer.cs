namespace BRITEVEX.DailyQuest
{
    /// <summary>
    /// One daily quest: value is the target count, numberBonus the coins or gems it pays, numberExp
    /// the exp.
    /// </summary>
    [System.Serializable]
    public class DailyQuestContainer
    {
        public int index;
        public string description;
        public int value;
        public TypeBonusDailyQuest type;
        public int numberBonus;
        public int numberExp;
    }
}
