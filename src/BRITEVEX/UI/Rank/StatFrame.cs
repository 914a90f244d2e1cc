/*
 * Fills a player stats panel when Show is called. It sets the rank badge and name, the experience
 * bar, the win count and win rate, kills, total gold, the star totals per world and three
 * achievement slots. Values come from the Perloader and AchievementManager singletons and from
 * CONSTANTS tables indexed by the 1-based player level. Star totals are summed over each world's
 * Normal, Hard and Crazy mission arrays with one shared mapping from mission result to stars. Show
 * also activates the panel and rewires the achievement button, which opens the shared achievement
 * dialog.
 */
using BRITEVEX.Achievement;
using BRITEVEX.Contans;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BRITEVEX.UI.Rank
{
    /// <summary>
    /// Class to refer to the stats of the player in the ranking screen
    /// </summary>
    public class StatFrame : MonoBehaviour
    {
        /// <summary>
        /// rank player's picture
        /// </summary>
        [SerializeField]
        private Image rankImg;
        /// <summary>
        /// name player's text
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI nameText;
        #region Exp
        /// <summary>
        /// slider exp player's image
        /// </summary>
        [SerializeField]
        private Slider sliderExp;
        /// <summary>
        /// next time level up player's text
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI nextLevel;
        /// <summary>
        /// rank player's text
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI rankText;
        /// <summary>
        /// number of game win text
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI gameWonText;
        /// <summary>
        /// win per text
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI winPerText;
        /// <summary>
        /// number monster killed text
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI monsterKilledText;
        /// <summary>
        /// tour text
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI tourText;
        /// <summary>
        /// total coin text
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI totalCoin;
        /// <summary>
        /// sprites rank
        /// </summary>
        [SerializeField]
        private Sprite[] spritesRank;

        #endregion
        /// <summary>
        /// stars text on world 1
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI textStarWorld1;
        /// <summary>
        /// stars text on world 2
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI textStarWorld2;
        /// <summary>
        /// stars text on world 3
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI textStarWorld3;
        #region achievement
        /// <summary>
        /// button achievement
        /// </summary>
        [SerializeField]
        private Button btnAchievement;
        /// <summary>
        /// achievement 3 close the last time 
        /// </summary>
        [SerializeField]
        private Image achievement1, achievement2, achievement3;
        /// <summary>
        /// sprites achievement
        /// </summary>
        [SerializeField]
        private Sprite[] achievementSprites;
        #endregion

        /// <summary>
        /// show stats 
        /// </summary>
        public void Show()
        {
            // The level is 1-based, so level n reads sprite n-1, and the same offset indexes
            // ExpLevel and NameLevel below.
            rankImg.sprite = spritesRank[Perloader.ins.level - 1];
            nameText.text = Perloader.ins.Name;
            // The float cast keeps the division fractional. For example, Exp 45 against a
            // threshold of 90 sets the slider to 0.5.
            sliderExp.value = (Perloader.ins.Exp / (float)CONSTANTS.ExpLevel[Perloader.ins.level - 1]);
            // Shows the experience threshold of the current level, not the amount still missing.
            nextLevel.text = CONSTANTS.ExpLevel[Perloader.ins.level - 1].ToString();
            rankText.text = CONSTANTS.NameLevel[Perloader.ins.level - 1];
            gameWonText.text = AchievementManager.ins.valueReallyAchievement[(int)Achievementype.TotalGameWon].ToString();
            // Both counts must be nonzero. This avoids dividing by zero games played, and with
            // zero wins the rate is 0 anyway. The float is printed unrounded: 3 wins of 4 gives
            // 75%, while 1 of 3 gives about 33.33%.
            if (AchievementManager.ins.valueReallyAchievement[(int)Achievementype.TotalGamePlayed] != 0 && AchievementManager.ins.valueReallyAchievement[(int)Achievementype.TotalGameWon] != 0)
            {
                winPerText.text = ((AchievementManager.ins.valueReallyAchievement[(int)Achievementype.TotalGameWon] / (float)AchievementManager.ins.valueReallyAchievement[(int)Achievementype.TotalGamePlayed])  * 100) + "%" ;
            }else
            {
                winPerText.text = "0" + "%";
            }
            monsterKilledText.text = Perloader.ins.allEnemyKill.ToString();
            // The tournament count is fixed text.
            tourText.text = "0 of 0";
            totalCoin.text = Perloader.ins.GoldAll.ToString();
            //star
            int starsWorld1 = 0;
            // Maps each mission result to stars: 1 gives one, 2 or 3 give two, and 4 gives three.
            // Any other value, such as 0, adds nothing. For example, {1, 3, 4, 0} adds 6.
            for (int i = 0; i < Perloader.ins.World1Mission_Normal.Length; i++)
            {
                if (Perloader.ins.World1Mission_Normal[i] == 1)
                {
                    starsWorld1 += 1;
                }
                else if (Perloader.ins.World1Mission_Normal[i] == 2 || Perloader.ins.World1Mission_Normal[i] == 3)
                {
                    starsWorld1 += 2;
                }
                else if (Perloader.ins.World1Mission_Normal[i] == 4)
                {
                    starsWorld1 += 3;
                }
            }
            // Hard missions use the same mapping and add to the same world 1 total.
            for (int i = 0; i < Perloader.ins.World1Mission_Hard.Length; i++)
            {
                if (Perloader.ins.World1Mission_Hard[i] == 1)
                {
                    starsWorld1 += 1;
                }
                else if (Perloader.ins.World1Mission_Hard[i] == 2 || Perloader.ins.World1Mission_Hard[i] == 3)
                {
                    starsWorld1 += 2;
                }
                else if (Perloader.ins.World1Mission_Hard[i] == 4)
                {
                    starsWorld1 += 3;
                }
            }
            // Crazy missions count into the world 1 total too, so starsWorld1 sums all three
            // difficulties.
            for (int i = 0; i < Perloader.ins.World1Mission_Crazy.Length; i++)
            {
                if (Perloader.ins.World1Mission_Crazy[i] == 1)
                {
                    starsWorld1 += 1;
                }
                else if (Perloader.ins.World1Mission_Crazy[i] == 2 || Perloader.ins.World1Mission_Crazy[i] == 3)
                {
                    starsWorld1 += 2;
                }
                else if (Perloader.ins.World1Mission_Crazy[i] == 4)
                {
                    starsWorld1 += 3;
                }
            }
            // World 2 is totalled the same way over its Normal, Hard and Crazy arrays.
            int starsWorld2 = 0;
            for (int i = 0; i < Perloader.ins.World2Mission_Normal.Length; i++)
            {
                if (Perloader.ins.World2Mission_Normal[i] == 1)
                {
                    starsWorld2 += 1;
                }
                else if (Perloader.ins.World2Mission_Normal[i] == 2 || Perloader.ins.World2Mission_Normal[i] == 3)
                {
                    starsWorld2 += 2;
                }
                else if (Perloader.ins.World2Mission_Normal[i] == 4)
                {
                    starsWorld2 += 3;
                }
            }
            for (int i = 0; i < Perloader.ins.World2Mission_Hard.Length; i++)
            {
                if (Perloader.ins.World2Mission_Hard[i] == 1)
                {
                    starsWorld2 += 1;
                }
                else if (Perloader.ins.World2Mission_Hard[i] == 2 || Perloader.ins.World2Mission_Hard[i] == 3)
                {
                    starsWorld2 += 2;
                }
                else if (Perloader.ins.World2Mission_Hard[i] == 4)
                {
                    starsWorld2 += 3;
                }
            }
            for (int i = 0; i < Perloader.ins.World2Mission_Crazy.Length; i++)
            {
                if (Perloader.ins.World2Mission_Crazy[i] == 1)
                {
                    starsWorld2 += 1;
                }
                else if (Perloader.ins.World2Mission_Crazy[i] == 2 || Perloader.ins.World2Mission_Crazy[i] == 3)
                {
                    starsWorld2 += 2;
                }
                else if (Perloader.ins.World2Mission_Crazy[i] == 4)
                {
                    starsWorld2 += 3;
                }
            }
            // Each world is shown out of a fixed 90. World 3 always reads 0/90.
            textStarWorld1.text = starsWorld1 + "/90";
            textStarWorld2.text = starsWorld2 + "/90";
            textStarWorld3.text = "0/90";
            //achievement
            btnAchievement.onClick.RemoveListener(OpenAchievement);
            btnAchievement.onClick.AddListener(OpenAchievement);
            // The panel is activated before the achievement slots are filled.
            gameObject.SetActive(true);
            // A value of 0 marks an empty slot, which is hidden. Any other value indexes
            // achievementSprites directly, so sprite 0 is never used by these slots.
            if (AchievementManager.ins.achievenment3Close[0] == 0)
            {
                achievement1.gameObject.SetActive(false);
            }else
            {
                // A slot hidden on an earlier call is shown again once it is filled.
                achievement1.gameObject.SetActive(true);
                achievement1.sprite = achievementSprites[AchievementManager.ins.achievenment3Close[0]];
            }
            if (AchievementManager.ins.achievenment3Close[1] == 0)
            {
                achievement2.gameObject.SetActive(false);
            }else
            {
                // The same rule as the first slot, applied to the second stored value.
                achievement2.gameObject.SetActive(true);
                achievement2.sprite = achievementSprites[AchievementManager.ins.achievenment3Close[1]];
            }
            if (AchievementManager.ins.achievenment3Close[2] == 0)
            {
                achievement3.gameObject.SetActive(false);
            }else
            {
                // The same rule again for the third slot. A hidden slot is shown again once its
                // value becomes nonzero.
                achievement3.gameObject.SetActive(true);
                achievement3.sprite = achievementSprites[AchievementManager.ins.achievenment3Close[2]];
            }

        }
        /// <summary>
        /// open dialog achievement
        /// </summary>
        private void OpenAchievement()
        {
            // Runs from the button wired in Show and opens the same achievement dialog that
            // MainScreen uses.
            Debug.Log("TODO:Open Achievement");
            GameManager.ins.achievementDialog.Show();
        }
    }

}
