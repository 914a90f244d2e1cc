using BRITEVEX.UISystem;
using UnityEngine;

namespace BRITEVEX.UI.LeaderBoardDialog
{
    /// <summary>
    /// The leaderboard: shows its gold frame, which loads the list once.
    /// </summary>
    public class LeaderboardDialog : UISystemScreen
    {
        [SerializeField]
        private FrameCoin frameCoin;

        public override void Show()
        {
            frameCoin.Show();
            base.Show();
        }
    }
}
