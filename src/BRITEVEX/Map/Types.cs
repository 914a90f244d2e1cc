namespace BRITEVEX.Map
{
    /// <summary>
    /// The currency a booster is bought with.
    /// </summary>
    public enum Types
    {
        Gem,
        Gold
    }
}
