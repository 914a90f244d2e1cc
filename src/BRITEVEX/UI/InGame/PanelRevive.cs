/*
 * Revive offer shown during a battle. One button spends 1000 gold and calls
 * BattleManager.Revive(true), one asks AdManager for a rewarded revive video, and one hides the
 * panel and calls BattleManager.ExitRevive.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
namespace BRITEVEX.UI.InGame
{
    public class PanelRevive : MonoBehaviour
    {
        [SerializeField]
        Button goldRevive;
        [SerializeField]
        Button watchVideoRevive;
        [SerializeField]
        Button btnExit;
        // Start is called before the first frame update
        void Start()
        {
            goldRevive.onClick.AddListener(GoldReive);
            watchVideoRevive.onClick.AddListener(WatchVideo);
            btnExit.onClick.AddListener(Exit);
        }

        public void Show()
        {
            gameObject.SetActive(true);
            // The gold button follows the gold on each Show.
            goldRevive.interactable = true;
            if(Perloader.ins.Gold<1000)
            {
                goldRevive.interactable = false;
            }
        }
        void GoldReive()
        {
            // Gold is checked again when the button is clicked, so the 1000 is deducted only when
            // at least that much is held at that moment.
            if (Perloader.ins.Gold >= 1000)
            {
                Perloader.ins.Gold -= 1000;
                Battle.BattleManager.ins.Revive(true);
            }
        }
        void WatchVideo()
        {
            AdManager.ins.RequestRewardsVideoRevive();
        }
        void Exit()
        {
            gameObject.SetActive(false);
            Battle.BattleManager.ins.ExitRevive();
        }
    }
}
