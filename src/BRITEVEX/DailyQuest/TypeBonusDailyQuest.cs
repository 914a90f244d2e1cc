/*
 * The currency a DailyQuestContainer's numberBonus pays in.
 */
namespace BRITEVEX.DailyQuest
{
    public enum TypeBonusDailyQuest
    {
        Coin,
        Gem
    }
}
