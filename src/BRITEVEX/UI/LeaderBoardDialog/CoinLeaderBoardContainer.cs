using System;

namespace BRITEVEX.UI.LeaderBoardDialog
{
    /// <summary>
    /// One player of the gold leaderboard; sorting puts the highest score first.
    /// </summary>
    public class CoinLeaderBoardContainer : IComparable<CoinLeaderBoardContainer>
    {
        public string name;
        public int score;

        public CoinLeaderBoardContainer(string name, int score)
        {
            this.name = name;
            this.score = score;
        }

        public int CompareTo(CoinLeaderBoardContainer other)
        {
            return other.score.CompareTo(score);
        }
    }
}
