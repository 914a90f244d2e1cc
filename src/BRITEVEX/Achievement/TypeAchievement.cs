namespace BRITEVEX.Achievement
{
    /// <summary>
    /// What an achievement pays: coins, gems, or one of the six boosters.
    /// </summary>
    public enum TypeAchievement
    {
        Coin,
        Gem,
        Hp,
        Power,
        Damage,
        Magnet,
        Speed,
        Critical
    }
}
