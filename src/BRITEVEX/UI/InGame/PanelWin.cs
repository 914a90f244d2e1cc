/*
 * Win screen for a battle. Show activates the panel, shows the elapsed time and opens the
 * win-panel tutorial while Tutorials[3] is 0. CompleteMission fills the mission texts, stars,
 * reward figures, best time and level name, and adds the gold reward to Perloader. The optional x2
 * button plays a Unity Ads rewarded video; when it finishes the same gold is added again from
 * goldHold, doubling the reward. The menu, restart and next-level buttons pass control to
 * BattleManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using BRITEVEX.Battle;
using TMPro;
using BRITEVEX.DailyQuest;
using UnityEngine.Advertisements;
namespace BRITEVEX.UI.InGame
{
    public class PanelWin : MonoBehaviour
    {
        [SerializeField]
        Button mainMenuBtn;
        [SerializeField]
        Button restartBtn;
        [SerializeField]
        Button nextLevelBtn;
        [SerializeField]
        TextMeshProUGUI mission2Txt;
        [SerializeField]
        TextMeshProUGUI mission3Txt;
        [SerializeField]
        TextMeshProUGUI timeTxt;
        [SerializeField]
        GameObject doneOrNotImg2;
        [SerializeField]
        GameObject doneOrNotImg3;
        [SerializeField]
        Image starMission2;
        [SerializeField]
        Image starMission3;
        [SerializeField]
        Sprite spriteStar;
        [SerializeField]
        GameObject star2;
        [SerializeField]
        GameObject star3;
        [SerializeField]
        TextMeshProUGUI expText;
        [SerializeField]
        TextMeshProUGUI goldText;
        [SerializeField]
        TextMeshProUGUI gemText;
        [SerializeField]
        TextMeshProUGUI skillPointText;
        [SerializeField]
        TextMeshProUGUI bestTimeText;
        [SerializeField]
        TextMeshProUGUI nameLevelText;
        [SerializeField]
        Button videoX2Btn;
        /// <summary>
        /// Gold passed to the latest CompleteMission call, kept so a finished video can pay the
        /// same amount again.
        /// </summary>
        int goldHold;

        public TutorialPanelWin tutorial;
        // Start is called before the first frame update
        void Start()
        {
            mainMenuBtn.onClick.AddListener(OnMenu);
            restartBtn.onClick.AddListener(OnPlayAgian);
            nextLevelBtn.onClick.AddListener(NextLevel);
            videoX2Btn.onClick.AddListener(ShowAdWatch);
        }

        void OnMenu()
        {
            BattleManager.ins.OnMenu();
        }
        void OnPlayAgian()
        {
            BattleManager.ins.PlayAgain();
        }
        void NextLevel()
        {
            BattleManager.ins.PlayNext();
        }
        public void Show(int time)
        {
            gameObject.SetActive(true);
            timeTxt.text = time.ToMinandSec();

            // TutorialPanelWin sets Tutorials[3] to 1 on a skip or after its last step, so the
            // tutorial is no longer opened after that.
            if (Perloader.ins.Tutorials[3] == 0)
            {
                tutorial.Show();
            }
        }
        public void CompleteMission(bool isMisson2,bool isMisson3,int gold,int exp,int gem,int skillPoint,int bestTime,bool isX2Video)
        {
            mission2Txt.text = Perloader.ins.missionInformations[LevelManager.ins.indexMap - 1].Mission2;
            mission3Txt.text = Perloader.ins.missionInformations[LevelManager.ins.indexMap - 1].Mission3;
            goldHold = gold;
            // Each completed mission shows its check object and the filled star sprite; star3 is
            // turned on only when both missions are complete.
            if (isMisson2)
            {            
                doneOrNotImg2.SetActive(true);
                starMission2.sprite = spriteStar;
                star2.SetActive(true);
            }
            if(isMisson3)
            {             
                doneOrNotImg3.SetActive(true);
                starMission3.sprite = spriteStar;
                star2.SetActive(true);
            }
            if(isMisson2&&isMisson3)
            {
                star3.SetActive(true);
            }

            goldText.text = gold.ToString();
            expText.text = exp.ToString();
            gemText.text = gem.ToString();
            skillPointText.text = skillPoint.ToString();
            bestTimeText.text = bestTime.ToMinandSec();
            nameLevelText.text = "Lagash world " + LevelManager.ins.indexWorld + "-" + LevelManager.ins.indexMap;
            // The reward is credited as soon as the results are filled in, to both spendable Gold
            // and the GoldAll total.
            Perloader.ins.Gold += gold;
            Perloader.ins.GoldAll += gold;

            // The x2 button is only turned on here; it is turned off again after a finished video.
            if(isX2Video)
            {
                videoX2Btn.gameObject.SetActive(true);
            }
        }
        public void ShowAdWatch()
        {
            // When no rewarded video is ready, the click does nothing.
            if (Advertisement.IsReady("rewardedVideo"))
            {
                var options = new ShowOptions { resultCallback = HandleAdResultWatchVideo };
                Advertisement.Show("rewardedVideo", options);
            }
        }
        void HandleAdResultWatchVideo(ShowResult result)
        {
            switch (result)
            {
                // Only a finished video pays; skipped and failed results match no case. Example:
                // with gold 150, CompleteMission credits 150, this credits another 150, and the
                // label shows 300.
                case ShowResult.Finished:
                    {

                        Perloader.ins.Gold += goldHold;
                        Perloader.ins.GoldAll += goldHold;
                        videoX2Btn.gameObject.SetActive(false);
                        goldText.text = (goldHold * 2).ToString();
                        // Adds one to daily-quest counter 24 in valueReallyDialyQuest.
                        DailyQuestManager.ins.valueReallyDialyQuest[25] += 1;
                        break;
                    }
            }
        }

    }
}
