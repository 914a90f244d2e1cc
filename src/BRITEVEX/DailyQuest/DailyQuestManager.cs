/*
 * Holds the 27 daily quest definitions and picks five of them for the current day. Awake claims
 * the static ins slot, allocates the progress and selection arrays, and builds the quest table
 * with CreateDailyQuest; that must run before either selection method, because both index
 * listDailyQuest. CallRandomDailyQuest then either draws a fresh set, one quest from each of five
 * index bands, or rebuilds the day's list from the saved indices in numberDialyQuestToday.
 * Progress per quest is kept in valueReallyDialyQuest by quest index, while levelDialyQuestToday
 * marks claims per daily slot; DailyQuestItem reads and updates both.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BRITEVEX.DailyQuest
{
    public class DailyQuestManager : MonoBehaviour
    {
        /// <summary>
        /// Single instance used by DailyQuestItem; the first Awake to run keeps it.
        /// </summary>
        public static DailyQuestManager ins;
        /// <summary>
        /// Full quest table in index order, so listDailyQuest[i].index equals i for every entry
        /// CreateDailyQuest adds.
        /// </summary>
        public List<DailyQuestContainer> listDailyQuest;
        /// <summary>
        /// The day's chosen quests in slot order 0 to 4. Both selection methods append to this list
        /// without clearing it first.
        /// </summary>
        public List<DailyQuestContainer> listDailyQuestToDay;
        /// <summary>
        /// Progress count per quest, with 27 entries so quest indexes 0 to 26 each have a slot.
        /// DailyQuestItem divides an entry by the quest target for its progress bar, and entry 26
        /// counts the claims made today.
        /// </summary>
        public int[] valueReallyDialyQuest;
        /// <summary>
        /// Quest index chosen for each of the five daily slots; SetDailyQuest reads these back to
        /// rebuild the day's list.
        /// </summary>
        public int[] numberDialyQuestToday;
        /// <summary>
        /// Claim count per daily slot; DailyQuestItem treats any value above zero as already
        /// claimed.
        /// </summary>
        public int[] levelDialyQuestToday;
        public int oldDate;  
        private int questIndex;
        void Awake()
        {

            // When an instance already exists the duplicate is destroyed, but Destroy takes effect
            // at the end of the frame, so the rest of Awake still runs on the duplicate's own
            // fields.
            if (ins == null)
            {
                ins = this;
            }
            else Destroy(gameObject);
            // New arrays mean every progress and claim count starts at zero until other code fills
            // them.
            valueReallyDialyQuest = new int[27];
            numberDialyQuestToday = new int[5];
            levelDialyQuestToday = new int[5];
            listDailyQuest = new List<DailyQuestContainer>();
            listDailyQuestToDay = new List<DailyQuestContainer>();
            
            // Must come after the list allocation above, because CreateDailyQuest adds to
            // listDailyQuest.
            CreateDailyQuest();
        }

        /// <summary>
        /// Today's date as yyyymmdd is compared with Perloader.ins.oldDay, the saved one. For
        /// example, the 5th of one month and the 5th of the next are different days.
        /// </summary>
        public void CallRandomDailyQuest()
        {
            Debug.Log(System.DateTime.Today.Day + ("current date"));
            // A different day draws new quests and wipes progress; the same day restores the saved
            // selection.
            if (Perloader.Today != Perloader.ins.oldDay)
            {
                RandomDailyQuest();
            }
            else SetDailyQuest();
        }
        /// <summary>
        /// Draws one quest per slot from fixed bands. Unity's integer Random.Range excludes its
        /// upper bound, so slot 0 gets 0 to 10, slot 1 gets 11 to 17, slot 2 gets 18 to 23 and slot
        /// 3 gets 24 or 25. Slot 4 uses Range(26, 26), which returns 26 every time. The chosen
        /// indices go into numberDialyQuestToday so SetDailyQuest can reuse them.
        /// </summary>
        void RandomDailyQuest()
        {
            DailyQuestContainer dailyQuest = new DailyQuestContainer();
            questIndex = Random.Range(0, 11);
            numberDialyQuestToday[0] = questIndex;
            Debug.Log(questIndex + "////");
            dailyQuest = listDailyQuest[questIndex];
            listDailyQuestToDay.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
            questIndex = Random.Range(11, 18);
            numberDialyQuestToday[1] = questIndex;
            dailyQuest = listDailyQuest[questIndex];
            listDailyQuestToDay.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
            questIndex = Random.Range(18, 24);
            numberDialyQuestToday[2] = questIndex;
            dailyQuest = listDailyQuest[questIndex];
            listDailyQuestToDay.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
            questIndex = Random.Range(24, 26);
            numberDialyQuestToday[3] = questIndex;
            dailyQuest = listDailyQuest[questIndex];
            listDailyQuestToDay.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
            questIndex = Random.Range(26, 26);
            numberDialyQuestToday[4] = questIndex;
            dailyQuest = listDailyQuest[questIndex];
            listDailyQuestToDay.Add(dailyQuest);
            // New arrays clear every slot's claim mark and every quest's progress, so a freshly
            // drawn day starts with no claims and no progress.
            levelDialyQuestToday = new int[5];
            valueReallyDialyQuest = new int[27];
        }
        /// <summary>
        /// Rebuilds the day's list from the five saved indices without drawing again or clearing
        /// anything, so claims and progress already in the arrays carry over. If
        /// numberDialyQuestToday still holds the zeros from Awake, all five slots get quest 0.
        /// </summary>
        void SetDailyQuest()
        {
            DailyQuestContainer dailyQuest = new DailyQuestContainer();
            dailyQuest = listDailyQuest[numberDialyQuestToday[0]];
            listDailyQuestToDay.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();          
            dailyQuest = listDailyQuest[numberDialyQuestToday[1]];
            listDailyQuestToDay.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();           
            dailyQuest = listDailyQuest[numberDialyQuestToday[2]];
            listDailyQuestToDay.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();           
            dailyQuest = listDailyQuest[numberDialyQuestToday[3]];
            listDailyQuestToDay.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();           
            dailyQuest = listDailyQuest[numberDialyQuestToday[4]];
            listDailyQuestToDay.Add(dailyQuest);
            Debug.Log(numberDialyQuestToday[2]);
        }
        /// <summary>
        /// Fills listDailyQuest with 27 entries, indexes 0 to 26, added in index order. In each
        /// entry, value is the target count the player must reach and type chooses Coin or Gem as
        /// the reward currency. numberBonus is the amount of that reward, and numberExp is the
        /// experience DailyQuestItem.OnClaim grants on claim.
        /// </summary>
        void CreateDailyQuest()
        {
            DailyQuestContainer dailyQuest = new DailyQuestContainer();
            
            // Indexes 0 to 10 form the band slot 0 draws from: kill counts, a share, level
            // completions and a boss kill.
            dailyQuest.index = 0;
            dailyQuest.description = "Kill 100 Enemies";
            dailyQuest.value = 100;
            dailyQuest.type = TypeBonusDailyQuest.Coin;
            dailyQuest.numberBonus = 1000;
            dailyQuest.numberExp = 10;
            listDailyQuest.Add(dailyQuest);

            dailyQuest = new DailyQuestContainer();
            dailyQuest.index = 1;
            dailyQuest.description = "Kill 30 Axeman";
            dailyQuest.value = 30;
            dailyQuest.type = TypeBonusDailyQuest.Coin;
            dailyQuest.numberBonus = 900;
            dailyQuest.numberExp = 90;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
            
            dailyQuest.index = 2;
            dailyQuest.description = "Kill 15 Bombers";
            dailyQuest.value = 15;
            dailyQuest.type = TypeBonusDailyQuest.Coin;
            dailyQuest.numberBonus = 960;
            dailyQuest.numberExp = 95;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
            
            dailyQuest.index = 3;
            dailyQuest.description = "Kill 15 Hunter";
            dailyQuest.value = 15;
            dailyQuest.type = TypeBonusDailyQuest.Coin;
            dailyQuest.numberBonus = 990;
            dailyQuest.numberExp = 100;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
           
            dailyQuest.index = 4;
            dailyQuest.description = "Kill 15 Enemies By Melee Weapon ";
            dailyQuest.value = 15;
            dailyQuest.type = TypeBonusDailyQuest.Coin;
            dailyQuest.numberBonus = 1000;
            dailyQuest.numberExp = 100;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
             
            dailyQuest.index = 5;
            dailyQuest.description = "Kill 20 Enemies By Special Weapon ";
            dailyQuest.value = 20;
            dailyQuest.type = TypeBonusDailyQuest.Coin;
            dailyQuest.numberBonus = 2000;
            dailyQuest.numberExp = 200;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
              
            dailyQuest.index = 6;
            dailyQuest.description = "Share FB 1 time ";
            dailyQuest.value = 1;
            dailyQuest.type = TypeBonusDailyQuest.Coin;
            dailyQuest.numberBonus = 500;
            dailyQuest.numberExp = 50;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
           
            dailyQuest.index = 7;
            dailyQuest.description = "Complete 3 level ";
            dailyQuest.value = 3;
            dailyQuest.type = TypeBonusDailyQuest.Coin;
            dailyQuest.numberBonus = 3000;
            dailyQuest.numberExp = 300;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
                             
            dailyQuest.index = 8;
            dailyQuest.description = "Complete 2 level with 3 stars ";
            dailyQuest.value = 2;
            // A gem reward inside the slot 0 band; DailyQuestItem shows the gem sprite for any
            // type other than Coin.
            dailyQuest.type = TypeBonusDailyQuest.Gem;
            dailyQuest.numberBonus = 5;
            dailyQuest.numberExp = 180;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
          
            dailyQuest.index = 9;
            dailyQuest.description = "Kill 5 Tanker ";
            dailyQuest.value = 5;
            dailyQuest.type = TypeBonusDailyQuest.Coin;
            dailyQuest.numberBonus = 2500;
            dailyQuest.numberExp = 250;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
           
            dailyQuest.index = 10;
            dailyQuest.description = "Kill boss 1 time ";
            dailyQuest.value = 1;
            dailyQuest.type = TypeBonusDailyQuest.Gem;
            dailyQuest.numberBonus = 3;
            dailyQuest.numberExp = 120;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
           
            // Indexes 11 to 17, purchases and an upgrade, form slot 1's band.
            dailyQuest.index = 11;
            dailyQuest.description = "Buy Damage Booster 1 time";
            dailyQuest.value = 1;
            dailyQuest.type = TypeBonusDailyQuest.Gem;
            dailyQuest.numberBonus = 1;
            dailyQuest.numberExp = 36;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
            
            dailyQuest.index = 12;
            dailyQuest.description = "Buy Power Potion 1 time";
            dailyQuest.value = 1;
            dailyQuest.type = TypeBonusDailyQuest.Gem;
            dailyQuest.numberBonus = 1;
            dailyQuest.numberExp = 36;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
            
            dailyQuest.index = 13;
            dailyQuest.description = "Buy HP Potion 1 time";
            dailyQuest.value = 1;
            dailyQuest.type = TypeBonusDailyQuest.Gem;
            dailyQuest.numberBonus = 1;
            dailyQuest.numberExp = 36;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
            
            dailyQuest.index = 14;
            dailyQuest.description = "Buy Critacal Booster 1 time";
            dailyQuest.value = 1;
            dailyQuest.type = TypeBonusDailyQuest.Gem;
            dailyQuest.numberBonus = 1;
            dailyQuest.numberExp = 36;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
            
            dailyQuest.index = 15;
            dailyQuest.description = "Buy CoinMagnet 5 time ";
            dailyQuest.value = 5;
            dailyQuest.type = TypeBonusDailyQuest.Gem;
            dailyQuest.numberBonus = 1;
            dailyQuest.numberExp = 12;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
            
            dailyQuest.index = 16;
            dailyQuest.description = "Buy Speed Booster 3 time ";
            dailyQuest.value = 3;
            dailyQuest.type = TypeBonusDailyQuest.Gem;
            dailyQuest.numberBonus = 1;
            dailyQuest.numberExp = 12;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
            
            dailyQuest.index = 17;
            dailyQuest.description = "Upgrade Character of Skill 1 Time ";
            dailyQuest.value = 1;
            dailyQuest.type = TypeBonusDailyQuest.Gem;
            dailyQuest.numberBonus = 3;
            dailyQuest.numberExp =100;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
            
            // Indexes 18 to 23, using boosters and potions, form slot 2's band.
            dailyQuest.index = 18;
            dailyQuest.description = "Use Damage Booster 3 time";
            dailyQuest.value = 3;
            dailyQuest.type = TypeBonusDailyQuest.Gem;
            dailyQuest.numberBonus = 5;
            dailyQuest.numberExp =180;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
           
            dailyQuest.index = 19;
            dailyQuest.description = "Use Speed Booster 3 time";
            dailyQuest.value = 3;
            dailyQuest.type = TypeBonusDailyQuest.Gem;
            dailyQuest.numberBonus = 2;
            dailyQuest.numberExp =60;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
            
            dailyQuest.index = 20;
            dailyQuest.description = "Use Critcal Booster 3 time";
            dailyQuest.value = 3;
            dailyQuest.type = TypeBonusDailyQuest.Gem;
            dailyQuest.numberBonus = 5;
            dailyQuest.numberExp =180;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
           
            dailyQuest.index = 21;
            dailyQuest.description = "Use HP Potion 3 time";
            dailyQuest.value = 3;
            dailyQuest.type = TypeBonusDailyQuest.Gem;
            dailyQuest.numberBonus = 5;
            dailyQuest.numberExp = 180;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
            
            dailyQuest.index = 22;
            dailyQuest.description = "Use CoinMagnet 3 time ";
            dailyQuest.value = 3;
            // The only Coin reward outside indexes 0 to 10.
            dailyQuest.type = TypeBonusDailyQuest.Coin;
            dailyQuest.numberBonus = 500;
            dailyQuest.numberExp = 50;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
            
            dailyQuest.index = 23;
            dailyQuest.description = "Use Power Potion 3 time ";
            dailyQuest.value = 3;
            dailyQuest.type = TypeBonusDailyQuest.Gem;
            dailyQuest.numberBonus = 5;
            dailyQuest.numberExp = 180;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
           
            // Indexes 24 and 25 form slot 3's band.
            dailyQuest.index = 24;
            dailyQuest.description = "Get Free Rewards 3 times ";
            dailyQuest.value = 3;
            dailyQuest.type = TypeBonusDailyQuest.Gem;
            dailyQuest.numberBonus = 1;
            dailyQuest.numberExp = 36;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
            
            dailyQuest.index = 25;
            dailyQuest.description = "Views ads x2 Rewards 3 times ";
            dailyQuest.value = 3;
            dailyQuest.type = TypeBonusDailyQuest.Gem;
            dailyQuest.numberBonus = 1;
            dailyQuest.numberExp = 36;
            listDailyQuest.Add(dailyQuest);
            dailyQuest = new DailyQuestContainer();
            
            // Index 26 always fills slot 4. Its target is 4, and its progress,
            // valueReallyDialyQuest[26], rises by one on each claim in DailyQuestItem.OnClaim
            // while it is below 5. Claiming the other four slots brings it to 4, a ratio of 4/4 =
            // 1, which is when its claim button enables if 4 is passed as the target.
            dailyQuest.index = 26;
            dailyQuest.description = "Complete all daily quest ";
            dailyQuest.value = 4;
            dailyQuest.type = TypeBonusDailyQuest.Gem;
            dailyQuest.numberBonus = 10;
            dailyQuest.numberExp = 500;
            listDailyQuest.Add(dailyQuest);

        }

    }
}
