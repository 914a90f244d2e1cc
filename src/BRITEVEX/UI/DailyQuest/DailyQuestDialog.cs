using BRITEVEX.DailyQuest;
using BRITEVEX.UISystem;
using UnityEngine;

namespace BRITEVEX.UI.DailyQuest
{
    /// <summary>
    /// Today's quests, row i for slot i of DailyQuestManager.listDailyQuestToDay. A claim that
    /// counts towards quest 26 refreshes the rows.
    /// </summary>
    public class DailyQuestDialog : UISystemScreen
    {
        [SerializeField]
        private DailyQuestItem[] dailyQuestItems;

        public override void Show()
        {
            SetDailyQuestItems();
            base.Show();
        }

        void SetDailyQuestItems()
        {
            for (int i = 0; i < dailyQuestItems.Length; i++)
            {
                DailyQuestContainer quest = DailyQuestManager.ins.listDailyQuestToDay[i];
                dailyQuestItems[i].SetDailyQuestItem(quest.index, quest.description, quest.value, quest.type, quest.numberBonus, quest.numberExp, SetDailyQuestItems);
            }
        }
    }
}
