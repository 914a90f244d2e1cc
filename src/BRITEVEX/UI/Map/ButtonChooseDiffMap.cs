using BRITEVEX.Battle;
using BRITEVEX.Contans;
using UnityEngine;
using UnityEngine.UI;

namespace BRITEVEX.UI.Map
{
    /// <summary>
    /// button choose mode in map screen
    /// </summary>
    public class ButtonChooseDiffMap : MonoBehaviour
    {
        /// <summary>
        /// map screen refer
        /// </summary>
        public MapScreen mapScreen;
        /// <summary>
        /// difficult
        /// </summary>
        public CONSTANTS.Difficulty diff;
        /// <summary>
        /// Read from this GameObject in Start, so the button must sit on an object holding a
        /// Toggle.
        /// </summary>
        private Toggle toggleChoose;
        /// <summary>
        /// list toggle 
        /// </summary>
        [SerializeField]
        private Toggle[] toogleAll;
        private void Start()
        {
            toggleChoose = GetComponent<Toggle>();
            // The listener fires on both switching on and off; ChooseDiff runs only when this
            // toggle is turned on.
            toggleChoose.onValueChanged.AddListener((on) => { if (on) ChooseDiff(); });
        }
        /// <summary>
        /// check difficulti
        /// </summary>
        private void ChooseDiff()
        {
            Debug.Log(LevelManager.ins.indexWorldNow + "dsdsds" +LevelManager.ins.indexWorld);
            // Blocked when the difficulty is above the unlocked maximum in a world reached so far,
            // or when the chosen world is beyond the current one.
            if ((diff > LevelManager.ins.maxDiff && LevelManager.ins.indexWorldNow <= LevelManager.ins.indexWorld) || LevelManager.ins.indexWorld > LevelManager.ins.indexWorldNow)
            {
                GameManager.ins.notificationDialog.SetText("You must complete the  " + CheckDiff() + " mode first");
                GameManager.ins.notificationDialog.Show();
                // Turns the previously chosen difficulty's toggle back on; this relies on
                // toogleAll being ordered by the Difficulty enum values.
                toogleAll[(int)LevelManager.ins.diff].isOn = true;
            }
            else
            {
                // Only worlds 1 and 2 rebuild the map; any other world stores the difficulty
                // without redrawing.
                LevelManager.ins.diff = diff;
                if(LevelManager.ins.indexWorld == 1)
                {
                    mapScreen.InitMap1(diff);
                    Debug.Log("Click" + LevelManager.ins.diff);
                }
                else if(LevelManager.ins.indexWorld == 2)
                {
                    mapScreen.InitMap2(diff);
                    Debug.Log("Click" + LevelManager.ins.diff);
                }
            }
        }
        /// <summary>
        /// check dff
        /// </summary>
        private string CheckDiff()
        {
            // Names the prerequisite mode: Hard needs normal, Crazy needs hard, and Normal, blocked
            // only in a world beyond the current one, needs the previous world's crazy.
            string requiredMode = string.Empty;
            if(diff == CONSTANTS.Difficulty.Hard)
            {
                requiredMode = "normal";
            }
            else if(diff == CONSTANTS.Difficulty.Normal)
            {
                requiredMode = "crazy";
            }
            else
            {
                requiredMode = "hard";
            }
            return requiredMode;            
        }
    }
}
