/*
 * Starter pack screen whose buy button, wired once in Start, asks IAPManager.ins to purchase the
 * starter pack.
 */
using BRITEVEX.UISystem;
using UnityEngine;
using UnityEngine.UI;

namespace BRITEVEX.UI.StarterPack
{
	public class StarterPackDialog : UISystemScreen
	{
		[SerializeField]
		Button btnBuy;
		// Use this for initialization
		void Start()
		{
			btnBuy.onClick.AddListener(OnBuy);
		}
		void OnBuy(){
			IAP.IAPManager.ins.BuyStarterPack();
		}
	}
}
