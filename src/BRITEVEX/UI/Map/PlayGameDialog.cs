/*
 * Pre-battle screen for the selected world, map and difficulty. Show fills the title, the six
 * booster counts from Perloader.ins.CountBooster, and the three mission rows with their gem
 * rewards and earned stars. Tapping a booster slot calls OnClickBooster, which fills the bottom
 * detail panel, flips that slot's selection circle, and remembers the slot, price and currency in
 * fields that OnBuy later reads. OnBuy uses them to charge the player, add one booster and bump a
 * daily quest counter. OnPlayGame turns the active circles into the flag array handed to
 * LevelManager.ins, and spends one stored booster for each selected slot from index 2 up.
 */
using BRITEVEX.Battle;
using BRITEVEX.DailyQuest;
using BRITEVEX.Map;
using BRITEVEX.Sound;
using BRITEVEX.UISystem;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace BRITEVEX.UI.Map
{
	public class PlayGameDialog : UISystemScreen
	{
		[SerializeField]
		TextMeshProUGUI nameLevel;
		[SerializeField]
		Button btnPlayGame;
		[SerializeField]
		TextMeshProUGUI[] numberBooster;
		[SerializeField]
		Image imgBooster;
		[SerializeField]
		TextMeshProUGUI nameText;
		[SerializeField]
		TextMeshProUGUI desText;
		[SerializeField]
		Button btnBuy;
		[SerializeField]
		TextMeshProUGUI valueText;
		[SerializeField]
		Image goldOrGem;
		[SerializeField]
		Sprite[] boosterSprite;
		/// <summary>
		/// Currency icons: index 0 is shown for Gold prices, index 1 for any other price type.
		/// </summary>
		[SerializeField]
		Sprite[] goldorGemSprite;
		/// <summary>
		/// Selection markers per booster slot, where an active circle means the slot is chosen and
		/// OnPlayGame reads exactly these states. Show never resets them, so selections carry over
		/// between openings.
		/// </summary>
		[SerializeField]
		GameObject[] circles;
		[SerializeField]
		GameObject panelBottom;
		/// <summary>
		/// Slot, price and currency of the last booster picked in OnClickBooster; OnBuy charges and
		/// credits through these fields, so it depends on a booster having been picked first.
		/// </summary>
		int numberBoost, value;
		BRITEVEX.Map.Types typeValue;

		[SerializeField]
		TextMeshProUGUI mission2, mission3, valueMission1, valueMission2, valueMission3;
		[SerializeField]
		Image starMission1, starMission2, starMission3;
		/// <summary>
		/// Index 0 marks an earned mission star, index 1 is the unearned look that every star is
		/// reset to.
		/// </summary>
		[SerializeField]
		Sprite[] spriteStarOnOrOff;
		void Start()
		{
			// Both handlers are attached once in Start, so repeated Show calls add no duplicate
			// listeners.
			btnPlayGame.onClick.AddListener(OnPlayGame);
			btnBuy.onClick.AddListener(OnBuy);
		}
		void OnPlayGame(){
			// The Battle scene load is started first; the booster flags built below are then
			// written to LevelManager.ins.boosterCanUse.
			LoadingPanel.ins.LoadLevel("Battle");
			// Six flags, one per booster slot, filled by matching circle index, so circle i sets
			// flag i and spends from CountBooster i.
			bool[] boosterCanUse = new bool[6];
			for(int i = 0; i < circles.Length; i++){
				if(circles[i].activeInHierarchy){
					boosterCanUse[i] = true;
					// Slots 0 and 1 are flagged without touching the stored count; slots 2 to 5
					// spend one each, e.g. a stored 3 in slot 4 becomes 2.
					if(i != 0 && i != 1) Perloader.ins.CountBooster[i]--;
				}
			}
			LevelManager.ins.boosterCanUse = boosterCanUse;
		}
		public override void Show()
		{
			// Passing -1 hides the booster detail panel, so each opening starts with no booster
			// shown in it.
			OnClickBooster(-1);
			DefaultCountBooster();
			DefaultMission();
            // The title ends with world and map joined by a dash, e.g. world 1 map 4 gives the
            // suffix 1-4.
            nameLevel.text = "Lagash World " + LevelManager.ins.indexWorld + "-" + LevelManager.ins.indexMap;
			base.Show();
		}
		void DefaultCountBooster()
		{
			// Writes the stored count of each of the six boosters into its label as text.
			numberBooster[0].text = Perloader.ins.CountBooster[0] + "";
			numberBooster[1].text = Perloader.ins.CountBooster[1] + "";
			numberBooster[2].text = Perloader.ins.CountBooster[2] + "";
			numberBooster[3].text = Perloader.ins.CountBooster[3] + "";
			numberBooster[4].text = Perloader.ins.CountBooster[4] + "";
			numberBooster[5].text = Perloader.ins.CountBooster[5] + "";
		}

		void DefaultMission()
		{
            // indexMap is one-based here: map 1 reads entry 0 of missionInformations, so an
            // indexMap of 0 would be out of range.
            mission2.text = Perloader.ins.missionInformations[LevelManager.ins.indexMap - 1].Mission2;
            mission3.text = Perloader.ins.missionInformations[LevelManager.ins.indexMap - 1].Mission3;
			int valueGem = Perloader.ins.missionInformations[LevelManager.ins.indexMap - 1].valueGem;
			// All stars start unearned; the branches below light some of them according to the
			// saved progress value for this map.
			starMission1.sprite = spriteStarOnOrOff[1];
			starMission2.sprite = spriteStarOnOrOff[1];
			starMission3.sprite = spriteStarOnOrOff[1];
			// Only worlds 1 and 2 are handled; for any other world the gem labels keep their
			// earlier text and all three stars stay unearned.
			if(LevelManager.ins.indexWorld == 1)
			{
				if(LevelManager.ins.diff == Contans.CONSTANTS.Difficulty.Normal)
				{
                    // Normal shows the base gem reward and the next two values, e.g. valueGem 5
                    // gives 5, 6, 7.
                    valueMission1.text = valueGem + "";
                    valueMission2.text = (valueGem + 1) + "";
                    valueMission3.text = (valueGem + 2) + "";
					// Saved value 1 lights star 1, 2 lights stars 1 and 2, 3 lights stars 1 and 3,
					// and any other positive value lights all three; zero or less leaves every
					// star unearned.
					if(Perloader.ins.World1Mission_Normal[LevelManager.ins.indexMap - 1] > 0)
					{
						if(Perloader.ins.World1Mission_Normal[LevelManager.ins.indexMap - 1] == 1){
							starMission1.sprite = spriteStarOnOrOff[0];
						}else if(Perloader.ins.World1Mission_Normal[LevelManager.ins.indexMap - 1] == 2){
							starMission1.sprite = spriteStarOnOrOff[0];
							starMission2.sprite = spriteStarOnOrOff[0];
						}else if(Perloader.ins.World1Mission_Normal[LevelManager.ins.indexMap - 1] == 3){
							starMission1.sprite = spriteStarOnOrOff[0];
							starMission3.sprite = spriteStarOnOrOff[0];
						}else {
							starMission1.sprite = spriteStarOnOrOff[0];
							starMission2.sprite = spriteStarOnOrOff[0];
							starMission3.sprite = spriteStarOnOrOff[0];
						}
					}
				}
				else if(LevelManager.ins.diff == Contans.CONSTANTS.Difficulty.Hard)
				{
                    // Hard shifts the rewards up by one, e.g. valueGem 5 gives 6, 7, 8.
                    valueMission1.text = (valueGem + 1) + "";
                    valueMission2.text = (valueGem + 2) + "";
                    valueMission3.text = (valueGem + 3) + "";
					if(Perloader.ins.World1Mission_Hard[LevelManager.ins.indexMap - 1] > 0)
					{
						if(Perloader.ins.World1Mission_Hard[LevelManager.ins.indexMap - 1] == 1){
							starMission1.sprite = spriteStarOnOrOff[0];
						}else if(Perloader.ins.World1Mission_Hard[LevelManager.ins.indexMap - 1] == 2){
							starMission1.sprite = spriteStarOnOrOff[0];
							starMission2.sprite = spriteStarOnOrOff[0];
						}else if(Perloader.ins.World1Mission_Hard[LevelManager.ins.indexMap - 1] == 3){
							starMission1.sprite = spriteStarOnOrOff[0];
							starMission3.sprite = spriteStarOnOrOff[0];
						}else {
							starMission1.sprite = spriteStarOnOrOff[0];
							starMission2.sprite = spriteStarOnOrOff[0];
							starMission3.sprite = spriteStarOnOrOff[0];
						}
					}
				}
				else
				{
                    // Any difficulty other than Normal or Hard shifts them by two, e.g. valueGem 5
                    // gives 7, 8, 9.
                    valueMission1.text = (valueGem + 2) + "";
                    valueMission2.text = (valueGem + 3) + "";
                    valueMission3.text = (valueGem + 4) + "";
					if(Perloader.ins.World1Mission_Crazy[LevelManager.ins.indexMap - 1] > 0)
					{
						if(Perloader.ins.World1Mission_Crazy[LevelManager.ins.indexMap - 1] == 1){
							starMission1.sprite = spriteStarOnOrOff[0];
						}else if(Perloader.ins.World1Mission_Crazy[LevelManager.ins.indexMap - 1] == 2){
							starMission1.sprite = spriteStarOnOrOff[0];
							starMission2.sprite = spriteStarOnOrOff[0];
						}else if(Perloader.ins.World1Mission_Crazy[LevelManager.ins.indexMap - 1] == 3){
							starMission1.sprite = spriteStarOnOrOff[0];
							starMission3.sprite = spriteStarOnOrOff[0];
						}else {
							starMission1.sprite = spriteStarOnOrOff[0];
							starMission2.sprite = spriteStarOnOrOff[0];
							starMission3.sprite = spriteStarOnOrOff[0];
						}
					}
				}
			}
			else if(LevelManager.ins.indexWorld == 2)
			{
				// World 2 applies the same reward offsets and star rules, read from the
				// World2Mission arrays.
				if(LevelManager.ins.diff == Contans.CONSTANTS.Difficulty.Normal)
				{
                    valueMission1.text = valueGem + "";
                    valueMission2.text = (valueGem + 1) + "";
                    valueMission3.text = (valueGem + 2) + "";
					if(Perloader.ins.World2Mission_Normal[LevelManager.ins.indexMap - 1] > 0)
					{
						if(Perloader.ins.World2Mission_Normal[LevelManager.ins.indexMap - 1] == 1){
							starMission1.sprite = spriteStarOnOrOff[0];
						}else if(Perloader.ins.World2Mission_Normal[LevelManager.ins.indexMap - 1] == 2){
							starMission1.sprite = spriteStarOnOrOff[0];
							starMission2.sprite = spriteStarOnOrOff[0];
						}else if(Perloader.ins.World2Mission_Normal[LevelManager.ins.indexMap - 1] == 3){
							starMission1.sprite = spriteStarOnOrOff[0];
							starMission3.sprite = spriteStarOnOrOff[0];
						}else {
							starMission1.sprite = spriteStarOnOrOff[0];
							starMission2.sprite = spriteStarOnOrOff[0];
							starMission3.sprite = spriteStarOnOrOff[0];
						}
					}
				}
				else if(LevelManager.ins.diff == Contans.CONSTANTS.Difficulty.Hard)
				{
                    valueMission1.text = (valueGem + 1) + "";
                    valueMission2.text = (valueGem + 2) + "";
                    valueMission3.text = (valueGem + 3) + "";
					if(Perloader.ins.World2Mission_Hard[LevelManager.ins.indexMap - 1] > 0)
					{
						if(Perloader.ins.World2Mission_Hard[LevelManager.ins.indexMap - 1] == 1){
							starMission1.sprite = spriteStarOnOrOff[0];
						}else if(Perloader.ins.World2Mission_Hard[LevelManager.ins.indexMap - 1] == 2){
							starMission1.sprite = spriteStarOnOrOff[0];
							starMission2.sprite = spriteStarOnOrOff[0];
						}else if(Perloader.ins.World2Mission_Hard[LevelManager.ins.indexMap - 1] == 3){
							starMission1.sprite = spriteStarOnOrOff[0];
							starMission3.sprite = spriteStarOnOrOff[0];
						}else {
							starMission1.sprite = spriteStarOnOrOff[0];
							starMission2.sprite = spriteStarOnOrOff[0];
							starMission3.sprite = spriteStarOnOrOff[0];
						}
					}
				}
				else
				{
                    valueMission1.text = (valueGem + 2) + "";
                    valueMission2.text = (valueGem + 3) + "";
                    valueMission3.text = (valueGem + 4) + "";
					if(Perloader.ins.World2Mission_Crazy[LevelManager.ins.indexMap - 1] > 0)
					{
						if(Perloader.ins.World2Mission_Crazy[LevelManager.ins.indexMap - 1] == 1){
							starMission1.sprite = spriteStarOnOrOff[0];
						}else if(Perloader.ins.World2Mission_Crazy[LevelManager.ins.indexMap - 1] == 2){
							starMission1.sprite = spriteStarOnOrOff[0];
							starMission2.sprite = spriteStarOnOrOff[0];
						}else if(Perloader.ins.World2Mission_Crazy[LevelManager.ins.indexMap - 1] == 3){
							starMission1.sprite = spriteStarOnOrOff[0];
							starMission3.sprite = spriteStarOnOrOff[0];
						}else {
							starMission1.sprite = spriteStarOnOrOff[0];
							starMission2.sprite = spriteStarOnOrOff[0];
							starMission3.sprite = spriteStarOnOrOff[0];
						}
					}
				}
			}
		}
		/// <summary>
		/// Fills the detail panel for booster slot 0 to 5 and flips that slot's selection, or hides
		/// the panel for -1; any other number changes nothing. Every numbered case runs the same
		/// steps with its own index.
		/// </summary>
		public void OnClickBooster(int number)
		{
			switch (number)
			{
				case 0:
					// The panel is reopened on demand, so a tap after Show has hidden it brings it
					// back.
					if (!panelBottom.activeInHierarchy) { panelBottom.SetActive(true); }
					imgBooster.sprite = boosterSprite[0];
					nameText.text = Perloader.ins.boosterInformations[0].name;
					desText.text = Perloader.ins.boosterInformations[0].des;
					valueText.text = Perloader.ins.boosterInformations[0].value + "";
					// Buy is enabled only when the matching balance covers the price, e.g. price
					// 100 with Gold 80 leaves it off.
					if (Perloader.ins.boosterInformations[number].type == BRITEVEX.Map.Types.Gold)
					{
						goldOrGem.sprite = goldorGemSprite[0];
						// Buy is enabled when the balance covers the price, as OnBuy accepts it.
						if (Perloader.ins.boosterInformations[number].value <= Perloader.ins.Gold) { btnBuy.interactable = true; }
						else { btnBuy.interactable = false; }
					}
					else
					{
						goldOrGem.sprite = goldorGemSprite[1];
						if (Perloader.ins.boosterInformations[number].value <= Perloader.ins.Gem) { btnBuy.interactable = true; }
						else { btnBuy.interactable = false; }
					}
					// A second tap on a chosen slot clears its circle; an unchosen slot can be
					// chosen only with at least one booster in stock.
					if (circles[number].activeInHierarchy) { circles[number].SetActive(false); }
					else if (Perloader.ins.CountBooster[number] > 0) { circles[number].SetActive(true); }
					// Remembered for OnBuy, which takes no parameter and acts on this slot.
					numberBoost = number;
					value = Perloader.ins.boosterInformations[number].value;
					typeValue = Perloader.ins.boosterInformations[0].type;
					break;
				case 1:
					if (!panelBottom.activeInHierarchy) { panelBottom.SetActive(true); }
					imgBooster.sprite = boosterSprite[1];
					nameText.text = Perloader.ins.boosterInformations[1].name;
					desText.text = Perloader.ins.boosterInformations[1].des;
					valueText.text = Perloader.ins.boosterInformations[1].value + "";
					if (Perloader.ins.boosterInformations[number].type == BRITEVEX.Map.Types.Gold)
					{
						goldOrGem.sprite = goldorGemSprite[0];
						if (Perloader.ins.boosterInformations[number].value <= Perloader.ins.Gold) { btnBuy.interactable = true; }
						else { btnBuy.interactable = false; }
					}
					else
					{
						goldOrGem.sprite = goldorGemSprite[1];
						if (Perloader.ins.boosterInformations[number].value <= Perloader.ins.Gem) { btnBuy.interactable = true; }
						else { btnBuy.interactable = false; }
					}
					if (circles[number].activeInHierarchy) { circles[number].SetActive(false); }
					else if (Perloader.ins.CountBooster[number] > 0) { circles[number].SetActive(true); }
					numberBoost = number;
					value = Perloader.ins.boosterInformations[number].value;
					typeValue = Perloader.ins.boosterInformations[number].type;
					break;
				case 2:
					if (!panelBottom.activeInHierarchy) { panelBottom.SetActive(true); }
					imgBooster.sprite = boosterSprite[2];
					nameText.text = Perloader.ins.boosterInformations[2].name;
					desText.text = Perloader.ins.boosterInformations[2].des;
					valueText.text = Perloader.ins.boosterInformations[2].value + "";
					if (Perloader.ins.boosterInformations[number].type == BRITEVEX.Map.Types.Gold)
					{
						goldOrGem.sprite = goldorGemSprite[0];
						if (Perloader.ins.boosterInformations[number].value <= Perloader.ins.Gold) { btnBuy.interactable = true; }
						else { btnBuy.interactable = false; }
					}
					else
					{
						goldOrGem.sprite = goldorGemSprite[1];
						if (Perloader.ins.boosterInformations[number].value <= Perloader.ins.Gem) { btnBuy.interactable = true; }
						else { btnBuy.interactable = false; }
					}
					if (circles[number].activeInHierarchy) { circles[number].SetActive(false); }
					else if (Perloader.ins.CountBooster[number] > 0) { circles[number].SetActive(true); }
					numberBoost = number;
					value = Perloader.ins.boosterInformations[number].value;
					typeValue = Perloader.ins.boosterInformations[number].type;
					break;
				case 3:
					if (!panelBottom.activeInHierarchy) { panelBottom.SetActive(true); }
					imgBooster.sprite = boosterSprite[3];
					nameText.text = Perloader.ins.boosterInformations[3].name;
					desText.text = Perloader.ins.boosterInformations[3].des;
					valueText.text = Perloader.ins.boosterInformations[3].value + "";
					if (Perloader.ins.boosterInformations[number].type == BRITEVEX.Map.Types.Gold)
					{
						goldOrGem.sprite = goldorGemSprite[0];
						if (Perloader.ins.boosterInformations[number].value <= Perloader.ins.Gold) { btnBuy.interactable = true; }
						else { btnBuy.interactable = false; }
					}
					else
					{
						goldOrGem.sprite = goldorGemSprite[1];
						if (Perloader.ins.boosterInformations[number].value <= Perloader.ins.Gem) { btnBuy.interactable = true; }
						else { btnBuy.interactable = false; }
					}
					if (circles[number].activeInHierarchy) { circles[number].SetActive(false); }
					else if (Perloader.ins.CountBooster[number] > 0) { circles[number].SetActive(true); }
					numberBoost = number;
					value = Perloader.ins.boosterInformations[number].value;
					typeValue = Perloader.ins.boosterInformations[number].type;
					break;
				case 4:
					if (!panelBottom.activeInHierarchy) { panelBottom.SetActive(true); }
					imgBooster.sprite = boosterSprite[4];
					nameText.text = Perloader.ins.boosterInformations[4].name;
					desText.text = Perloader.ins.boosterInformations[4].des;
					valueText.text = Perloader.ins.boosterInformations[4].value + "";
					if (Perloader.ins.boosterInformations[number].type == BRITEVEX.Map.Types.Gold)
					{
						goldOrGem.sprite = goldorGemSprite[0];
						if (Perloader.ins.boosterInformations[number].value <= Perloader.ins.Gold) { btnBuy.interactable = true; }
						else { btnBuy.interactable = false; }
					}
					else
					{
						goldOrGem.sprite = goldorGemSprite[1];
						if (Perloader.ins.boosterInformations[number].value <= Perloader.ins.Gem) { btnBuy.interactable = true; }
						else { btnBuy.interactable = false; }
					}
					if (circles[number].activeInHierarchy) { circles[number].SetActive(false); }
					else if (Perloader.ins.CountBooster[number] > 0) { circles[number].SetActive(true); }
					numberBoost = number;
					value = Perloader.ins.boosterInformations[number].value;
					typeValue = Perloader.ins.boosterInformations[number].type;
					break;
				case 5:

					if (!panelBottom.activeInHierarchy) { panelBottom.SetActive(true); }
					imgBooster.sprite = boosterSprite[5];
					nameText.text = Perloader.ins.boosterInformations[5].name;
					desText.text = Perloader.ins.boosterInformations[5].des;
					valueText.text = Perloader.ins.boosterInformations[5].value + "";
					if (Perloader.ins.boosterInformations[number].type == BRITEVEX.Map.Types.Gold)
					{
						goldOrGem.sprite = goldorGemSprite[0];
						if (Perloader.ins.boosterInformations[5].value <= Perloader.ins.Gold) { btnBuy.interactable = true; }
						else { btnBuy.interactable = false; }
					}
					else
					{
						goldOrGem.sprite = goldorGemSprite[1];
						if (Perloader.ins.boosterInformations[5].value <= Perloader.ins.Gem) { btnBuy.interactable = true; }
						else { btnBuy.interactable = false; }
					}
					if (circles[number].activeInHierarchy) { circles[number].SetActive(false); }
					else if (Perloader.ins.CountBooster[number] > 0) { circles[number].SetActive(true); }
					numberBoost = number;
					value = Perloader.ins.boosterInformations[number].value;
					typeValue = Perloader.ins.boosterInformations[number].type;
					break;
				case -1:
					// Only hides the panel; circles and the remembered slot, price and currency
					// keep their values.
					panelBottom.SetActive(false);
					break;
			}
		}
		public void OnBuy()
		{
			// Takes the price from Gold or Gem, as remembered by OnClickBooster, only when that
			// balance covers it.
			if (typeValue == BRITEVEX.Map.Types.Gold) { if (Perloader.ins.Gold >= value) { Perloader.ins.Gold -= value; } }
			else { if (Perloader.ins.Gem >= value) { Perloader.ins.Gem -= value; } }
			// One booster is added to the remembered slot's stored count, and its label is
			// refreshed further down.
			Perloader.ins.CountBooster[numberBoost]++;
			// Each slot has its own daily quest counter: slots 0, 1 and 2 use entries 13, 12 and
			// 11, and slots 3, 4 and 5 use entries 15, 16 and 14.
			switch(numberBoost)
			{
				case 0:
					DailyQuestManager.ins.valueReallyDialyQuest[13]++;
					break;
				case 1:
					DailyQuestManager.ins.valueReallyDialyQuest[12]++;
					break;
				case 2:
					DailyQuestManager.ins.valueReallyDialyQuest[11]++;
					break;
				case 3:
					DailyQuestManager.ins.valueReallyDialyQuest[15]++;
					break;
				case 4:
					DailyQuestManager.ins.valueReallyDialyQuest[16]++;
					break;
				case 5:
					DailyQuestManager.ins.valueReallyDialyQuest[14]++;
					break;
			}
			numberBooster[numberBoost].text = Perloader.ins.CountBooster[numberBoost] + "";
			// The bought booster is marked chosen at once, so OnPlayGame will flag it for the
			// battle.
			circles[numberBoost].SetActive(true);
			// Buy is switched off once the remaining balance is below the price, e.g. Gold 150
			// minus price 100 leaves 50 and disables it; nothing here switches it back on.
			if (typeValue == BRITEVEX.Map.Types.Gold) { if (Perloader.ins.Gold < value) { btnBuy.interactable = false; } }
			else { if (Perloader.ins.Gem < value) { btnBuy.interactable = false; } }
		}
	}

}
