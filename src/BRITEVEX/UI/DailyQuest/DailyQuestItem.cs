/*
 * Drives one row of the daily quest panel: it shows a quest's text, reward and progress, and
 * grants the reward when claimed. SetDailyQuestItem reads progress from
 * DailyQuestManager.ins.valueReallyDialyQuest by quest index, and the claim mark from
 * levelDialyQuestToday by numberDialog, the row's slot number, which is set outside this class.
 * OnClaim, wired to the claim button in Start, marks the slot as claimed, adds gold or gems and
 * experience to Perloader.ins, and counts the claim toward quest 26.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace BRITEVEX.UI.DailyQuest
{
    public class DailyQuestItem : MonoBehaviour
    {
        public delegate void CallBackOnClick();
        public CallBackOnClick callbackOnClick;
        public int numberDialog;
        public TextMeshProUGUI goldOrGemText;
        public TextMeshProUGUI expText;
        public Sprite[] goldorGem;
        public TextMeshProUGUI descriptionTxt;
        public Slider sliderValue;
        public TextMeshProUGUI percentValueTxt;
        public Image gemorGoldImg;
        public Button claimBtn;
        public GameObject chooseObj;
        BRITEVEX.DailyQuest.TypeBonusDailyQuest typeBonus;
        int numberBonusGoldorGem;
        int numberExp;

        void Start()
        {           
            claimBtn.onClick.AddListener(OnClaim);           
        }
        public void SetDailyQuestItem(int index , string des, int maxvalue ,BRITEVEX.DailyQuest.TypeBonusDailyQuest type,int numberbonus, int numberexp, CallBackOnClick callback = null)
        {   
            descriptionTxt.text = des;
            // Progress is a ratio: 15 of 30 gives 0.5 and the text "50%". The Slider clamps its
            // value to its range, so the percent text and the claim check below read the clamped
            // value.
            sliderValue.value = (float)BRITEVEX.DailyQuest.DailyQuestManager.ins.valueReallyDialyQuest[index] / maxvalue;
            percentValueTxt.text = sliderValue.value * 100 + "%";
            if(type == BRITEVEX.DailyQuest.TypeBonusDailyQuest.Coin)
            {
                gemorGoldImg.sprite = goldorGem[0];
            }
            else
            {
                gemorGoldImg.sprite = goldorGem[1];
            }
            goldOrGemText.text = "X" + numberbonus.ToString();
            expText.text = "X" + numberexp.ToString();
            // The claim button opens only at exactly full progress. A slot already claimed today
            // swaps the button for chooseObj regardless of progress.
            if (sliderValue.value == 1)
            {
                claimBtn.interactable = true;
            }
            else
            {
                claimBtn.interactable = false;
            }
            if (BRITEVEX.DailyQuest.DailyQuestManager.ins.levelDialyQuestToday[numberDialog] > 0)
            {
                claimBtn.gameObject.SetActive(false);
                chooseObj.gameObject.SetActive(true);
            }
            typeBonus = type;
            numberBonusGoldorGem = numberbonus;
            numberExp = numberexp;
            this.callbackOnClick = callback;
        }
        void OnClaim()
        {
            
            claimBtn.gameObject.SetActive(false);
            chooseObj.gameObject.SetActive(true);
            BRITEVEX.DailyQuest.DailyQuestManager.ins.levelDialyQuestToday[numberDialog] += 1;
            if (typeBonus == BRITEVEX.DailyQuest.TypeBonusDailyQuest.Coin)
            {
                Perloader.ins.Gold += numberBonusGoldorGem;
                Perloader.ins.GoldAll += numberBonusGoldorGem;
            }
            else
            {
                Perloader.ins.Gem += numberBonusGoldorGem;
            }
            Perloader.ins.Exp += numberExp;
            Perloader.ins.ExpAll += numberExp;
            // The counter for quest 26 stops at 5, and callbackOnClick fires only when the counter
            // was below 5 at this claim.
            if (BRITEVEX.DailyQuest.DailyQuestManager.ins.valueReallyDialyQuest[26] < 5)
            {
                BRITEVEX.DailyQuest.DailyQuestManager.ins.valueReallyDialyQuest[26] += 1;
                if (callbackOnClick != null)
                {
                    callbackOnClick();
                }
            }
        }
       
    }
}
