/*
 * Lose screen for a battle. Show activates the panel, formats the elapsed time, and fills the two
 * mission texts and the level name from Perloader and LevelManager. Its three buttons pass control
 * to BattleManager: back to the menu, to the menu with the upgrade screen requested, or a restart.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using BRITEVEX.Battle;
namespace BRITEVEX.UI.InGame
{
    public class PanelLose : MonoBehaviour
    {
        [SerializeField]
        Button mainMenuBtn;
        [SerializeField]
        Button upgradeBtn;
        [SerializeField]
        Button restartBtn;
        [SerializeField]
        TextMeshProUGUI mission2Txt;
        [SerializeField]
        TextMeshProUGUI mission3Txt;
        [SerializeField]
        TextMeshProUGUI timeTxt;
        [SerializeField]
        TextMeshProUGUI nameLevelText;
        // Start is called before the first frame update
        void Start()
        {
            mainMenuBtn.onClick.AddListener(OnMenu);
            upgradeBtn.onClick.AddListener(OnUpgradeScreen);
            restartBtn.onClick.AddListener(OnRestart);
        }

        void OnMenu()
        {
            BattleManager.ins.OnMenu();
        }
        void OnUpgradeScreen()
        {
            // This differs from OnMenu only in storing ScreenFirst.Uprgade in Perloader before the
            // same BattleManager.OnMenu call.
            Perloader.ins.screenFirst = ScreenFirst.Uprgade;
            BattleManager.ins.OnMenu();
        }
        void OnRestart()
        {
            BattleManager.ins.PlayAgain();
        }
        public void Show(int time)
        {
            gameObject.SetActive(true);
            timeTxt.text = time.ToMinandSec();
            CompleteMission();
        }

        void CompleteMission()
        {
            // indexMap is used as 1-based while missionInformations is indexed from 0: map 1 reads
            // entry 0.
            mission2Txt.text = Perloader.ins.missionInformations[LevelManager.ins.indexMap - 1].Mission2;
            mission3Txt.text = Perloader.ins.missionInformations[LevelManager.ins.indexMap - 1].Mission3;
            nameLevelText.text = "Lagash world " + LevelManager.ins.indexWorld + "-" + LevelManager.ins.indexMap;
        }
    }
}
