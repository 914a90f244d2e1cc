/*
 * Screen that lists achievements: it supplies AchievementManager's achievement list to an
 * EnhancedScroller through the delegate methods and rebuilds the rows each time it is shown.
 * OnClosingCheck lights a red badge when any achievement has a claimable tier.
 */
using EnhancedUI.EnhancedScroller;
using BRITEVEX.Achievement;
using BRITEVEX.UISystem;
using System.Collections.Generic;
using UnityEngine;

namespace BRITEVEX.UI.Achievement
{
    public class AchievementDialog : UISystemScreen, IEnhancedScrollerDelegate
    {
        List<AchievementContainer> _data;
        public EnhancedScroller myScroller;
        public AchievementCellView achievementCellViewPrefabs;
        [SerializeField] GameObject achievementRedImg;
        // Start is called before the first frame update
        void Start()
        {
            // The new list is replaced at once by a reference to the manager's list, so the rows
            // always read that shared list.
            _data = new List<AchievementContainer>();
            _data = AchievementManager.ins.listAchievements;
            myScroller.Delegate = this;
        }

        public override void Show()
        {
            // ReloadData asks this delegate again for the count and cells, so every visible row's
            // SetData rereads current progress.
            myScroller.ReloadData();
            // Reads index 14, so the progress array needs at least 15 entries.
            Debug.Log(AchievementManager.ins.valueReallyAchievement[14] + "test");
            base.Show();
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return _data.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row has a fixed size of 100 units.
            return 100f;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The scroller returns a recycled or new instance of the prefab, which the cast
            // expects to be an AchievementCellView.
            AchievementCellView cellView = scroller.GetCellView(achievementCellViewPrefabs) as AchievementCellView;

            cellView.SetData(_data[dataIndex], dataIndex);
            return cellView;
        }

        /// <summary>
        /// Hides the badge, then shows it again if any achievement still has a tier left whose
        /// target its progress has reached, the same test a cell uses for its claim button. The
        /// loop length comes from valueReallyAchievement, so listAchievements and levelAchievement
        /// must be at least that long.
        /// </summary>
        public void OnClosingCheck()
        {
            achievementRedImg.SetActive(false);
            for (int i = 0; i < AchievementManager.ins.valueReallyAchievement.Length; i++)
            {
                if (AchievementManager.ins.listAchievements[i].number.Length > AchievementManager.ins.levelAchievement[i])
                {
                    if (AchievementManager.ins.valueReallyAchievement[i]
                        >= AchievementManager.ins.listAchievements[i].number[AchievementManager.ins.levelAchievement[i]])
                    {
                        achievementRedImg.SetActive(true);
                    }
                }



            }
        }
    }


}
