using EnhancedUI.EnhancedScroller;
using TMPro;

namespace BRITEVEX.UI.LeaderBoardDialog
{
    /// <summary>
    /// One row of the gold leaderboard: the place (from 1), the name and the score.
    /// </summary>
    public class LeaderBoardCoinCellView : EnhancedScrollerCellView
    {
        public TextMeshProUGUI rankText;
        public TextMeshProUGUI nameText;
        public TextMeshProUGUI scoreText;

        public void SetData(int dataIndex, CoinLeaderBoardContainer data)
        {
            rankText.text = (dataIndex + 1).ToString();
            nameText.text = data.name;
            scoreText.text = data.score.ToString();
        }
    }
}
