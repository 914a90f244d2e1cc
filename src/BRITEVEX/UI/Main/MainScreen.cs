/*
 * Drives the main menu screen. Show first fills the hero stat panel and the red notification dots
 * from the shared Perloader, AchievementManager and DailyQuestManager singletons, then picks which
 * tutorial overlay to display, and only then shows the base screen. Start wires the menu buttons
 * to handlers that mostly just show a screen or dialog held by GameManager, and it can jump
 * straight to the upgrade or map screen once when Perloader asks for that. The selected hero index
 * lives in Perloader, so OpenHero, OnShow and Init all read or write that same value. Two small
 * tutorial overlays at the end of the file set their own Perloader tutorial flag when skipped.
 */
using BRITEVEX.Achievement;
using BRITEVEX.Contans;
using BRITEVEX.DailyQuest;
using BRITEVEX.UI.IAP;
using BRITEVEX.UI.Map;
using BRITEVEX.UI.Setting;
using BRITEVEX.UI.Upgrade;
using BRITEVEX.UISystem;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
namespace BRITEVEX.UI.Main
{
    /// <summary>
    /// Overrides Show so the stats and notification dots are rebuilt every time the screen opens,
    /// not just once.
    /// </summary>
    public class MainScreen : UISystemScreen
    {
        [Header("References")]
        /// <summary>
        /// upgrade button
        /// </summary>
        [SerializeField]
        private Button upgradeBtn;
        [SerializeField]
        private Button achievementBtn;
        [SerializeField]
        private Button dailyQuestBtn;
        [SerializeField]
        private Button tournamentBtn;
        [SerializeField]
        private Button fightBtn;
        [SerializeField]
        private Button settingBtn;
        [SerializeField]
        private Button starterPackBtn;
        [SerializeField]
        private Button packageBtn;
        [SerializeField]
        private Button videoRewardsPackBtn;
        [SerializeField]
        private Button investmentBtn;
        [SerializeField]
        private Button rankBtn;
        /// <summary>
        /// Wired in Start to OpenMap, the same handler as fightBtn.
        /// </summary>
        [SerializeField]
        private Button tutorial2Btn;
        [SerializeField]
        private Button leaderBoardBtn;
        /// <summary>
        /// Wired in Start to OnAds, which starts the no-ads purchase through IAPManager.
        /// </summary>
        [SerializeField]
        private Button adsBtn;
        /// <summary>
        /// herodb
        /// </summary>
        [SerializeField]
        private DB.HeroDB[] hero1DB, hero2DB;
        #region herosetup
        /// <summary>
        /// slider attack
        /// </summary>
        [SerializeField]
        private Slider sliderAttack;
        /// <summary>
        /// slider health
        /// </summary>
        [SerializeField]
        private Slider sliderHealth;
        /// <summary>
        /// slider shield
        /// </summary>
        [SerializeField]
        private Slider sliderShield;
        /// <summary>
        /// slider move
        /// </summary>
        [SerializeField]
        private Slider sliderMove;
        /// <summary>
        /// text attack
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI attackTxt;
        /// <summary>
        /// text health
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI healthTxt;
        /// <summary>
        /// text shield
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI shieldTxt;
        /// <summary>
        /// text move
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI moveTxt;
        /// <summary>
        /// rankImg
        /// </summary>
        [SerializeField]
        private Image imgRank;
        /// <summary>
        /// sprite rank
        /// </summary>
        [SerializeField]
        private Sprite[] spriteRank;
        /// <summary>
        /// name level
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI nameText;
        /// <summary>
        /// center obj
        /// </summary>
        [SerializeField]
        private GameObject centerObj;
        /// <summary>
        /// IMG EXP
        /// </summary>
        [SerializeField]
        private Image imgExp;
        #endregion
        #region imgRedNotification
        /// <summary>
        /// upgrade red image wen show
        /// </summary>
        [SerializeField]
        private GameObject upgradeRedImg;
        /// <summary>
        /// achievement red image wen show
        /// </summary>
        [SerializeField]
        private GameObject achievementRedImg;
        /// <summary>
        /// Set active by Init when a quest in today's list has reached its target value and its
        /// entry in levelDialyQuestToday is still 0.
        /// </summary>
        [SerializeField]
        private GameObject dailyquestRedImg;
        /// <summary>
        /// video reward
        /// </summary>
        [SerializeField]
        private GameObject videoRewardsImg;
        /// <summary>
        /// check show rank gift
        /// </summary>
        [SerializeField]
        private GameObject rankImg;
        #endregion
        /// <summary>
        /// btn chang hero
        /// </summary>
        [SerializeField]
        private Button btnHero;
        /// <summary>
        /// list hero object
        /// </summary>
        [SerializeField]
        private GameObject[] herosObj;
        /// <summary>
        /// list object hero slot
        /// </summary>
        [SerializeField]
        private GameObject[] herosObjSlot;
        /// <summary>
        /// name heros text
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI nameHeroText;
        /// <summary>
        /// name heros
        /// </summary>
        private string[] nameHero = new string[2] { "Slayer", "Farmine" };
        /// <summary>
        /// tut to cick fight with monster
        /// </summary>
        public TutorialFightGame fightGameTutorial;
        /// <summary>
        /// tut to upgrade
        /// </summary>
        public TutorialClickUpgrade clickUpgradeTutorial;
        /// <summary>
        /// Listeners are added here, once per instance. They are not added in Show, so reopening
        /// the screen does not stack duplicate handlers.
        /// </summary>
        private void Start()
        {
            upgradeBtn.onClick.AddListener(OpenUpgrade);
            achievementBtn.onClick.AddListener(OpenAchievement);
            dailyQuestBtn.onClick.AddListener(OpenDailyQuest);
            fightBtn.onClick.AddListener(OpenMap);
            settingBtn.onClick.AddListener(OnSetting);
            starterPackBtn.onClick.AddListener(OnStarterPack);
            packageBtn.onClick.AddListener(OnPackage);
            videoRewardsPackBtn.onClick.AddListener(OnVideoRewards);
            investmentBtn.onClick.AddListener(OnInvestment);
            rankBtn.onClick.AddListener(OnRankDialog);
            tournamentBtn.onClick.AddListener(OpenTournament);
            leaderBoardBtn.onClick.AddListener(OpenLeaderBoardDialog);
            adsBtn.onClick.AddListener(OnAds);
            // Perloader.screenFirst can ask to skip the menu and land on another screen. Only
            // Uprgade and Map are handled here; any other value stays on the main screen.
            switch (Perloader.ins.screenFirst)
            {
                case ScreenFirst.Uprgade:
                    OpenUpgrade();
                    // The request is reset to Main right after it is used, so later readers of
                    // screenFirst no longer redirect.
                    Perloader.ins.screenFirst = ScreenFirst.Main;
                    break;
                case ScreenFirst.Map:
                    OpenMap();
                    Perloader.ins.screenFirst = ScreenFirst.Main;
                    break;
            }
            // The hero switch button and the tutorial fight button are wired after the redirect.
            // tutorial2Btn reuses OpenMap.
            btnHero.onClick.AddListener(OpenHero);
            tutorial2Btn.onClick.AddListener(OpenMap);
        }
        public override void Show()
        {
            // Init runs before base.Show, so the sliders, texts and dots are filled in before the
            // screen becomes visible.
            Init();
            // Tutorials[1] stays 0 until TutorialFightGame.OnSkip sets it to 1. After that, the
            // fight overlay is hidden on every Show.
            if (Perloader.ins.Tutorials[1] == 0)
            {
                fightGameTutorial.Show();
            }
            else
            {
                fightGameTutorial.Hide();
            }
            // The upgrade overlay appears only once Tutorials[3] is positive and while
            // Tutorials[4] is still 0. TutorialClickUpgrade.OnSkip sets Tutorials[4] to 1, which
            // stops it.
            if (Perloader.ins.Tutorials[4] == 0 && Perloader.ins.Tutorials[3] > 0)
            {
                clickUpgradeTutorial.Show();
            }
            else
            {
                clickUpgradeTutorial.Hide();
            }
            base.Show();
        }
       /// <summary>
       /// hide center obj
       /// </summary>
        public void OnHide()
        {
         
            // Only hides the center object. The selected hero and the stat panel are left as they
            // are.
            centerObj.SetActive(false);
        }
        /// <summary>
        /// show center obj
        /// </summary>
        public void OnShow()
        {
           
            centerObj.SetActive(true);
            // Shows the selected hero's model and the other hero's slot. For index 0, model 0 and
            // slot 1 are visible and model 1 and slot 0 are hidden. Any index other than 0 or 1
            // leaves these objects unchanged.
            if (Perloader.ins.indexHero == 0)
            {
                nameHeroText.text = nameHero[0];
                herosObj[0].SetActive(true);
                herosObj[1].SetActive(false);
                herosObjSlot[0].SetActive(false);
                herosObjSlot[1].SetActive(true);
            }else if (Perloader.ins.indexHero ==1)
            {
                nameHeroText.text = nameHero[1];
                herosObj[0].SetActive(false);
                herosObj[1].SetActive(true);
                herosObjSlot[0].SetActive(true);
                herosObjSlot[1].SetActive(false);
            }

        }
        /// <summary>
        /// ini stats
        /// </summary>
        private void Init()
        {
            // Stat levels are 1-based, so level n reads table entry n-1. A level of 0, or one
            // above the table length, throws IndexOutOfRangeException. Each slider is the current
            // entry divided by entry 19 of the same table. Attack takes damage from weapon 1's
            // level entry plus damage2 from weapon 2's level entry. For example, with levelWeapon1
            // 3 and levelWeapon2 5 it uses entry 2's damage plus entry 4's damage2, divided by
            // entry 19's damage plus damage2.
            if (Perloader.ins.indexHero == 0)
            {

                sliderAttack.value = (hero1DB[Perloader.ins.levelWeapon1 - 1].damage + hero1DB[Perloader.ins.levelWeapon2 - 1].damage2) / (hero1DB[19].damage+ hero1DB[19].damage2);
        sliderHealth.value = (hero1DB[Perloader.ins.levelHealth - 1].health ) / (hero1DB[19].health );
        sliderShield.value = (hero1DB[Perloader.ins.levelArmor - 1].isDef ) / (hero1DB[19].isDef );
        sliderMove.value = (hero1DB[Perloader.ins.levelSpeed - 1].moveSpeed ) / (hero1DB[19].moveSpeed );
        // Only the attack total is rounded up with Mathf.Ceil for display. Health, shield and move
        // are printed as stored.
        attackTxt.text = (Mathf.Ceil(hero1DB[Perloader.ins.levelWeapon1 - 1].damage + hero1DB[Perloader.ins.levelWeapon2 - 1].damage2)).ToString();
        healthTxt.text = (hero1DB[Perloader.ins.levelHealth - 1].health).ToString();
        shieldTxt.text = (hero1DB[Perloader.ins.levelArmor - 1].isDef).ToString();
        moveTxt.text = (hero1DB[Perloader.ins.levelSpeed - 1].moveSpeed).ToString();
    }else if (Perloader.ins.indexHero == 1)
            {
                // The same formulas as for hero 1, but they read hero2DB and the Hero2 level
                // fields of Perloader.
                sliderAttack.value = (hero2DB[Perloader.ins.levelWeapon1Hero2 - 1].damage + hero2DB[Perloader.ins.levelWeapon2Hero2 - 1].damage2) / (hero2DB[19].damage + hero2DB[19].damage2);
                sliderHealth.value = (hero2DB[Perloader.ins.levelHealthHero2 - 1].health) / (hero2DB[19].health);
                sliderShield.value = (hero2DB[Perloader.ins.levelArmorHero2 - 1].isDef) / (hero2DB[19].isDef);
                sliderMove.value = (hero2DB[Perloader.ins.levelSpeedHero2 - 1].moveSpeed) / (hero2DB[19].moveSpeed);
                attackTxt.text = (Mathf.Ceil(hero2DB[Perloader.ins.levelWeapon1Hero2 - 1].damage + hero2DB[Perloader.ins.levelWeapon2Hero2 - 1].damage2)).ToString();
                healthTxt.text = (hero2DB[Perloader.ins.levelHealthHero2 - 1].health).ToString();
                shieldTxt.text = (hero2DB[Perloader.ins.levelArmorHero2 - 1].isDef).ToString();
                moveTxt.text =(hero2DB[Perloader.ins.levelSpeedHero2 - 1].moveSpeed).ToString();
            }

            // Perloader.level selects the rank badge. See CheckLevel for the indexing.
            CheckLevel(Perloader.ins.level);
            ///CHECK  achievement
            for (int i = 0; i < AchievementManager.ins.valueReallyAchievement.Length; i++)
            {
                // Skips achievements whose level already equals or exceeds the count of
                // thresholds, which avoids reading past the end of number. Otherwise, the current
                // progress is compared with the threshold for the next level. For example, with
                // thresholds {10, 50, 100}, level 1 and progress 60, 60 >= 50 lights the dot.
                if(AchievementManager.ins.listAchievements[i].number.Length > AchievementManager.ins.levelAchievement[i])
                {
                if (AchievementManager.ins.valueReallyAchievement[i] >= AchievementManager.ins.listAchievements[i].number[AchievementManager.ins.levelAchievement[i]])
                {
                    achievementRedImg.SetActive(true);
                }
            }

            }
            ///CHECK  DAILYQUEST
            for (int i = 0; i < DailyQuestManager.ins.numberDialyQuestToday.Length; i++)
            {
                // Each slot of today's list stores a quest id in numberDialyQuestToday[i].
                // Progress is read by that id, but the target comes from listDailyQuestToDay[i] by
                // slot. The dot lights only if the target is reached and levelDialyQuestToday[i]
                // is 0.
                if(DailyQuestManager.ins.valueReallyDialyQuest[DailyQuestManager.ins.numberDialyQuestToday[i]] >= DailyQuestManager.ins.listDailyQuestToDay[i].value)
                    if(DailyQuestManager.ins.levelDialyQuestToday[i] ==0)
                {
                    dailyquestRedImg.SetActive(true);
                }

            }
            ///CHECK  VIDEO REWARDS
            for (int i = 0; i < Perloader.ins.WatchVideo.Length; i++)
            {
                // Any WatchVideo entry still at 0 lights the video rewards dot.
                if (Perloader.ins.WatchVideo[i] == 0)
                {
                    videoRewardsImg.SetActive(true);
                }
            }
            ///CHECK RANK
            for (int i = 0; i < Perloader.ins.level; i++)
            {
                // Checks rank entries 1 through level-1 and skips index 0. For example, at level 3
                // it looks at ClaimRank[1] and ClaimRank[2], and either being 0 lights the rank
                // dot. At level 1 nothing is checked.
                if (i != 0)
                {
                    if (Perloader.ins.ClaimRank[i] == 0)
                    {
                        rankImg.SetActive(true);
                    }
                }
            }
            // Finds the last skill index with a level above 0. If no skill has a level, it stays
            // 0. For example, SkillLevel {2, 1, 0} gives index 1.
            int indexSkillCheck =0;
            for (int i = 0; i < Perloader.ins.SkillLevel.Length; i++)
            {
                if(Perloader.ins.SkillLevel[i]>0)
                {
                    indexSkillCheck = i;
                }
               
            }
            // Level 5 is the cap: a skill at 5 or higher is never priced. Below the cap, the cost
            // is CostSkill indexed by the current level. For example, a skill at level 1 costs
            // CostSkill[1], and the upgrade dot lights if SkillPoint covers it.
            if (Perloader.ins.SkillLevel[indexSkillCheck] < 5)
            {
                int costUpgrade = Perloader.ins.skillInfomations[indexSkillCheck].CostSkill[Perloader.ins.SkillLevel[indexSkillCheck]];
                if (Perloader.ins.SkillPoint >= costUpgrade)
                {
                    upgradeRedImg.SetActive(true);
                }
            }

            nameText.text = Perloader.ins.Name;
            // Casting to float avoids integer division. For example, Exp 30 against a level
            // threshold of 120 fills a quarter of the bar.
            imgExp.fillAmount = (Perloader.ins.Exp / (float)CONSTANTS.ExpLevel[Perloader.ins.level - 1]);
        }
        /// <summary>
        /// open upgrade screen
        /// </summary>
        private void OpenUpgrade()
        {
            // Like the handlers below, this only asks GameManager to show a screen or dialog and
            // keeps no state here.
            GameManager.ins.upgradeScreen.Show();
        }
        private void OpenAchievement()
        {
            GameManager.ins.achievementDialog.Show();
        }
        private void OpenDailyQuest()
        {
            GameManager.ins.dailyQuestDialog.Show();
        }
        private void OpenMap()
        {
            // Shared by fightBtn, tutorial2Btn and the startup redirect.
            GameManager.ins.mapScreen.Show();
        }
        private void OnSetting()
        {
            GameManager.ins.settingDialog.Show();
        }
        private void OnStarterPack()
        {
            GameManager.ins.starterPackDialog.Show();
        }
        private void OnPackage()
        {

            // The shop is shown first, then switched to tab 0. OnInvestment uses the same dialog
            // with tab 1.
            GameManager.ins.shopDialog.Show();
            GameManager.ins.shopDialog.SetToggle(0);
        }
        private void OnVideoRewards()
        {
            GameManager.ins.videoRewardsDialog.Show();
        }
        private void OpenTournament()
        {
            ///show noti
            GameManager.ins.notificationDialog.SetText("Comming Soon");
            // The tournament button shows this notification text instead of a screen.
            GameManager.ins.notificationDialog.Show();
        }
        private void OnInvestment()
        {
          
            // A positive InvestmentType marks a running investment whose end time is stored as
            // text in TimeLeftInvestment.
            if (Perloader.ins.InvestmentType > 0)
            {
              
                    DateTime timeLeft;

                // If parsing fails, timeLeft is left at DateTime.MinValue, so the comparison below
                // treats the investment as ended.
                if (!DateTime.TryParse(Perloader.ins.TimeLeftInvestment, out timeLeft))
                {
                    Debug.Log("Error when try parce datetime");

                }
                // DateTime.Compare is positive only while the stored end time is still later than
                // the local time now, which keeps the investment dialog open.
                int check = DateTime.Compare(timeLeft, DateTime.Now);
                Debug.Log(check.ToString() + "compare");
                if (check > 0)
                {
                    GameManager.ins.invesmentDialog.Show();
                }
                else
                {
                    //next day not show
                    Perloader.ins.InvestmentType = 0;
                    // After the type is reset to 0, later clicks go straight to the else branch
                    // below.
                    GameManager.ins.shopDialog.Show();
                    GameManager.ins.shopDialog.SetToggle(1);
                }
            }
            else
            {
                // With no running investment, the shop opens on tab 1.
                GameManager.ins.shopDialog.Show();
                GameManager.ins.shopDialog.SetToggle(1);
            }
        }
        private void OnRankDialog()
        {
            GameManager.ins.rankStatsDialog.Show();

        }
        private void CheckLevel(int level)
        {
            // Levels are 1-based, so level n uses sprite n-1. spriteRank needs at least as many
            // sprites as the highest level.
            imgRank.sprite = spriteRank[level - 1];
        }
        private void OpenLeaderBoardDialog()
        {
            GameManager.ins.leaderboardDialog.Show();
        }
        private void OnAds()
        {
           
            // Starts the no-ads purchase through IAPManager.
            IAPManager.ins.BuyNoAds();
        }
        /// <summary>
        /// change hero
        /// </summary>
        private void OpenHero()
        {
            // Swaps between the two heroes and refreshes labels, models and stats; each hero's
            // values are read from its own table and scaled by the level 20 entry (index 19), as
            // in Init.
            if(Perloader.ins.indexHero ==0)
            {
                // The new index is written to Perloader, so later calls to Init and OnShow read
                // the switched hero.
                Perloader.ins.indexHero = 1;
                nameHeroText.text = nameHero[1];
                herosObj[0].SetActive(false);
                herosObj[1].SetActive(true);
                herosObjSlot[0].SetActive(true);
                herosObjSlot[1].SetActive(false);
                sliderAttack.value = (hero2DB[Perloader.ins.levelWeapon1Hero2 - 1].damage + hero2DB[Perloader.ins.levelWeapon2Hero2 - 1].damage2) / (hero2DB[19].damage + hero2DB[19].damage2);
                sliderHealth.value = (hero2DB[Perloader.ins.levelHealthHero2 - 1].health) / (hero2DB[19].health);
                sliderShield.value = (hero2DB[Perloader.ins.levelArmorHero2 - 1].isDef ) / (hero2DB[19].isDef );
                sliderMove.value = (hero2DB[Perloader.ins.levelSpeedHero2 - 1].moveSpeed ) / (hero2DB[19].moveSpeed );
                attackTxt.text = (Mathf.Ceil(hero2DB[Perloader.ins.levelWeapon1Hero2 - 1].damage + hero2DB[Perloader.ins.levelWeapon2Hero2 - 1].damage2)).ToString();
                healthTxt.text = (hero2DB[Perloader.ins.levelHealthHero2 - 1].health).ToString();
                shieldTxt.text = (hero2DB[Perloader.ins.levelArmorHero2 - 1].isDef).ToString();
                moveTxt.text = (hero2DB[Perloader.ins.levelSpeedHero2 - 1].moveSpeed).ToString();
            }else
            {
                // Any index other than 0 falls into this branch and switches back to hero 0.
                Perloader.ins.indexHero = 0;
                nameHeroText.text = nameHero[0];
                herosObj[0].SetActive(true);
                herosObj[1].SetActive(false);
                herosObjSlot[0].SetActive(false);
                herosObjSlot[1].SetActive(true);
                sliderAttack.value = (hero1DB[Perloader.ins.levelWeapon1 - 1].damage + hero1DB[Perloader.ins.levelWeapon2 - 1].damage2) / (hero1DB[19].damage + hero1DB[19].damage2);
                sliderHealth.value = (hero1DB[Perloader.ins.levelHealth - 1].health) / (hero1DB[19].health);
                sliderShield.value = (hero1DB[Perloader.ins.levelArmor - 1].isDef) / (hero1DB[19].isDef);
                sliderMove.value = (hero1DB[Perloader.ins.levelSpeed - 1].moveSpeed) / (hero1DB[19].moveSpeed);
                attackTxt.text = (Mathf.Ceil(hero1DB[Perloader.ins.levelWeapon1 - 1].damage + hero1DB[Perloader.ins.levelWeapon2 - 1].damage2)).ToString();
                healthTxt.text = (hero1DB[Perloader.ins.levelHealth - 1].health).ToString();
                shieldTxt.text = (hero1DB[Perloader.ins.levelArmor - 1].isDef).ToString();
                moveTxt.text = (hero1DB[Perloader.ins.levelSpeed - 1].moveSpeed).ToString();
            }
        }
    }
    /// <summary>
    /// Overlay that points the player to the upgrade screen. MainScreen.Show decides whether it is
    /// visible.
    /// </summary>
    public class TutorialClickUpgrade :MonoBehaviour
    {
        [SerializeField]
        private Button btnUpgrade;
        [SerializeField]
        private Button skipBtn;
        private void Start()
        {
            skipBtn.onClick.AddListener(OnSkip);
            // The upgrade button opens the screen but neither hides this overlay nor sets
            // Tutorials[4]. While that flag stays 0, the next MainScreen.Show displays the overlay
            // again.
            btnUpgrade.onClick.AddListener(OpenUpgrade);
        }
        public void Show()
        {
            gameObject.SetActive(true);
        }
        public void Hide()
        {
            gameObject.SetActive(false);
        }
        /// <summary>
        /// tut skip
        /// </summary>
        private void OnSkip()
        {
            Hide();
            // Marks this tutorial as done, so MainScreen.Show hides the overlay from then on.
            Perloader.ins.Tutorials[4] = 1;
        }
        /// <summary>
        /// open upgde
        /// </summary>
        private void OpenUpgrade()
        {
            Debug.Log("TODO:Open Upgrade");
            GameManager.ins.upgradeScreen.Show();

        }
    }
    /// <summary>
    /// click on fight with monster tut
    /// </summary>
    public class TutorialFightGame : MonoBehaviour
    {
        /// <summary>
        /// Overlay that points the player to the map. Clicking fight opens the map without setting
        /// Tutorials[1].
        /// </summary>
        [SerializeField]
        private Button fightBtn;
        [SerializeField]
        private Button skipBtn;
        private void Start()
        {
            fightBtn.onClick.AddListener(OpenMap);
            skipBtn.onClick.AddListener(OnSkip);
        }
        private void OpenMap()
        {
            
            Debug.Log("TODO:Open OpenMap");
            GameManager.ins.mapScreen.Show();
        }
        /// <summary>
        /// tut skip
        /// </summary>
        private void OnSkip()
        {
            Hide();
            // Setting Tutorials[1] to 1 makes MainScreen.Show call Hide on this overlay from then
            // on.
            Perloader.ins.Tutorials[1] = 1;
        }
        public void Show()
        {
            gameObject.SetActive(true);
        }
        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
