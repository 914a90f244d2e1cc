/*
 * Shop screen with three tabs, where each toggle shows its own frame and hides the other two when
 * switched on, and SetToggle picks a tab from code. Package buttons ask IAPManager.ins for
 * packages 1, 2 and 3, and gem buttons ask for gem offers numbered from 1.
 */
using BRITEVEX.UISystem;
using UnityEngine;
using UnityEngine.UI;

namespace BRITEVEX.UI.Shop
{
	public class ShopDialog : UISystemScreen {
		[SerializeField]
		Toggle tooglePackage, toogleInvestment, toogleGem;
		[SerializeField]
		GameObject framePackage, frameInvestment, frameGem;

		[SerializeField]
		Button btnMost, btnSupply, btnBest;
		[SerializeField]
		Button[] btnGem;
		void Start () {
			tooglePackage.onValueChanged.AddListener(on => {
				if(on){
					framePackage.SetActive(true);
					frameInvestment.SetActive(false);
					frameGem.SetActive(false);				
				}
			});
			toogleInvestment.onValueChanged.AddListener(on => {
				if(on){
					framePackage.SetActive(false);
					frameInvestment.SetActive(true);
					frameGem.SetActive(false);				
				}
			});
			toogleGem.onValueChanged.AddListener(on => {
				if(on){
					framePackage.SetActive(false);
					frameInvestment.SetActive(false);
					frameGem.SetActive(true);				
				}
			});
			btnMost.onClick.AddListener(BuyPackageMost);
			btnSupply.onClick.AddListener(BuyPackageSupply);
			btnBest.onClick.AddListener(BuyPackageBest);
			for(int i = 0; i < btnGem.Length; i++){
				// A fresh copy per iteration gives each lambda its own number, since the loop
				// variable i is shared; button 0 buys gem offer 1, button 2 offer 3.
				int gemNumber = i + 1;
				btnGem[i].onClick.AddListener(() => {BuyGem(gemNumber);});
			}
		}
		public void SetToggle(int tab){
			// Frames are set directly as well, because assigning isOn a value it already holds
			// raises no change event; tab 0 is packages, 1 is investment, and any other number
			// shows gems.
			if(tab == 0) {
				tooglePackage.isOn = true;
				framePackage.SetActive(true);
				frameInvestment.SetActive(false);
				frameGem.SetActive(false);
			}
			else if(tab == 1) {
				toogleInvestment.isOn = true;
				framePackage.SetActive(false);
				frameInvestment.SetActive(true);
				frameGem.SetActive(false);
			}else{
				toogleGem.isOn = true;
				framePackage.SetActive(false);
				frameInvestment.SetActive(false);
				frameGem.SetActive(true);
			}
		}
		void BuyPackageMost(){
			IAP.IAPManager.ins.BuyPackage(1);
		}
		void BuyPackageSupply(){
			IAP.IAPManager.ins.BuyPackage(2);
		}
		void BuyPackageBest(){
			IAP.IAPManager.ins.BuyPackage(3);
		}
		void BuyGem(int number){
			IAP.IAPManager.ins.BuyGem(number);
		}
	}
}
