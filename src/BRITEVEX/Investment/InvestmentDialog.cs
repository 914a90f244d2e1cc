using System;
using EnhancedUI.EnhancedScroller;
using BRITEVEX.UISystem;
using UnityEngine;

namespace BRITEVEX.Investment
{
    /// <summary>
    /// The running investment's days: 7 rows with type 1, 30 otherwise, each given the days left
    /// until TimeLeftInvestment.
    /// </summary>
    public class InvestmentDialog : UISystemScreen, IEnhancedScrollerDelegate
    {
        public EnhancedScroller myScroller;
        public InvestmentCellView investmentCellViewPrefabs;
        int day;

        public override void Show()
        {
            DateTime timeLeft;
            DateTime.TryParse(Perloader.ins.TimeLeftInvestment, out timeLeft);
            // The investment ends at midnight after its last day, so on that day none are left.
            day = (timeLeft.Date - DateTime.Today).Days - 1;
            myScroller.Delegate = this;
            myScroller.ReloadData();
            base.Show();
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return Perloader.ins.InvestmentType == 1 ? 7 : 30;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 100f;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            InvestmentCellView cellView = scroller.GetCellView(investmentCellViewPrefabs) as InvestmentCellView;
            cellView.SetData(dataIndex, day);
            return cellView;
        }
    }
}
