using System;
using System.Collections.Generic;
using UnityEngine;

namespace BRITEVEX.UI.IAP
{
    /// <summary>
    /// In-app purchases: each asks the store and grants the product only when it is paid.
    /// </summary>
    public class IAPManager : MonoBehaviour
    {
        public static IAPManager ins;
        [SerializeField]
        List<IAPProduct> products;

        void Awake()
        {
            ins = this;
        }

        public void BuyNoAds()
        {
            Buy("noads");
        }

        public void BuyPackage(int number)
        {
            Buy("package" + number);
        }

        public void BuyGem(int number)
        {
            Buy("gem" + number);
        }

        public void BuyStarterPack()
        {
            Buy("starterpack");
        }

        /// <summary>
        /// type 1 is the 7-day investment, 2 the 30-day one.
        /// </summary>
        public void BuyInvestment(int type)
        {
            Buy("investment" + type);
        }

        void Buy(string id)
        {
            if (!AppStore.Store.Buy(id)) return;
            IAPProduct product = products.Find(p => p.id == id);
            Perloader.ins.Gold += product.gold;
            Perloader.ins.GoldAll += product.gold;
            Perloader.ins.Gem += product.gem;
            if (product.booster != null)
            {
                for (int i = 0; i < product.booster.Length; i++)
                {
                    Perloader.ins.CountBooster[i] += product.booster[i];
                }
            }
            if (product.ads > 0)
            {
                Perloader.ins.Ads = 1;
            }
            if (product.investment > 0)
            {
                // The investment ends at midnight after its last day; InvestmentCellView pays 50
                // gems a day for 7 days with type 1, 70 for 30 days otherwise.
                Perloader.ins.InvestmentType = product.investment;
                Perloader.ins.TimeLeftInvestment = DateTime.Today.AddDays(product.investment == 1 ? 7 : 30).ToString();
                Perloader.ins.claimInvestment1 = new int[7];
                Perloader.ins.claimInvestment2 = new int[30];
            }
        }
    }
}
