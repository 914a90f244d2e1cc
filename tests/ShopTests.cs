/*
 * Exercises the shop tabs, starter pack, no-ads, investment plans and video rewards. Purchases
 * made outside a Store.Paying() scope are refused and must grant nothing. Inside the scope they go
 * through, and the tests add up the gold, gems, boosters and flags written to Perloader. Row reads
 * one investment day's state from its cell view. The investment and video tests move the saved day
 * or end time, or edit the prefs file, to check day-based progress.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using AppStore;
using BRITEVEX.DailyQuest;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ShopTests
    {
        static Perloader P => Perloader.ins;

        /// <summary>Row i of the investment dialog: its claim button shown, interactable, and its done mark's sprite.</summary>
        static string Row(int i)
        {
            // Returns the done mark's sprite name when the mark shows; otherwise "claim" for an
            // active button that can be clicked, "later" for an active disabled one, and "none"
            // when neither shows.
            var row = Play.Find($"InvestmentCellView[{i}]").transform;
            var claim = row.Find("btnClaim").gameObject;
            var done = row.Find("imgDone").gameObject;
            if (done.activeSelf) return done.GetComponent<Image>().sprite.name;
            return claim.activeSelf ? (claim.GetComponent<Button>().interactable ? "claim" : "later") : "none";
        }

        [Fact]
        public void ShopTabsSwitchAndRefusedGemBuyGrantsNothing()
        {
            using var p = new Play().Register();
            p.Do("click packageBtn");
            Assert.True(Play.Shown("btnMost"));
            Assert.False(Play.Shown("frameGem"));
            // Clicking the tab that is already selected keeps it selected.
            p.Do("click toogleGem");
            Assert.True(Play.Shown("frameGem"));
            Assert.False(Play.Shown("framePackage"));
            Assert.Contains("toogleGem [toggle on]", p.Do("show ShopDialog"));
            Assert.Contains("tooglePackage [toggle off]", p.Do("show ShopDialog"));
            p.Do("click toogleGem");
            Assert.True(Play.Shown("frameGem"));
            // No Paying scope here, so the gem purchase is refused and Gem stays at 0.
            p.Do("click btnGem[0]", "click toogleInvestment");
            Assert.Equal(0, P.Gem);
            Assert.True(Play.Shown("frameInvestment"));
        }

        [Fact]
        public void StarterPackAndNoAdsRefusedGrantNothing()
        {
            using var p = new Play().Register();
            int gold = P.Gold;
            // The starter pack purchase and the no-ads click both go unpaid.
            p.Do("click starterPackBtn", "click StarterPackDialog/btnBuy", "click adsBtn");
            Assert.Equal(gold, P.Gold);
            Assert.Equal(0, P.Gem);
            Assert.Equal(0, P.CountBooster[0]);
            Assert.Equal(0, P.Ads);
        }

        [Fact]
        public void PaidPurchasesGrantTheirProducts()
        {
            using var p = new Play().Register();
            int gold = P.Gold, goldAll = P.GoldAll;
            // Inside Paying, every purchase succeeds: starter pack, no-ads, the supply package and
            // gem pack 1.
            using (Store.Paying())
                p.Do("click starterPackBtn", "click StarterPackDialog/btnBuy", "click StarterPackDialog/btnClose",
                     "click adsBtn", "click packageBtn", "click btnSupply", "click toogleGem", "click btnGem[1]");
            // Two of the products grant 3000 and 15000 gold, and GoldAll rises by the same total.
            Assert.Equal(gold + 3000 + 15000, P.Gold);
            Assert.Equal(goldAll + 3000 + 15000, P.GoldAll);
            // Three of the products grant 30, 150 and 120 gems; buying gem pack 1 again outside
            // Paying leaves the total at 300.
            Assert.Equal(30 + 150 + 120, P.Gem);
            Assert.Equal(6, P.CountBooster[5]);
            Assert.Equal(1, P.Ads);
            p.Do("click btnGem[1]");
            Assert.Equal(300, P.Gem);
        }

        [Fact]
        public void InvestmentOpensShopUntilPaidThenDailyClaims()
        {
            using var p = new Play().Register();
            p.Do("click investmentBtn");
            Assert.True(Play.Shown("frameInvestment"));
            // A stale claim flag set beforehand must be cleared when the plan is bought.
            P.claimInvestment1[0] = 1;
            using (Store.Paying()) p.Do("click btnInvestment[0]", "click ShopDialog/btnClose");
            // InvestmentType 1 is the seven-day plan, whose claims are kept in claimInvestment1.
            Assert.Equal(1, P.InvestmentType);
            Assert.Equal(0, P.claimInvestment1[0]);
            p.Do("click investmentBtn");
            // Once the plan is paid for, the investment button opens the plan dialog instead of
            // the shop.
            Assert.False(Play.Shown("ShopDialog"));
            Assert.Contains("dayText \"Day7\"", p.Do("show InvestmentDialog"));
            Assert.Equal("claim", Row(0));
            Assert.Equal("later", Row(1));
            // Day 0 pays 50 gems and its mark turns to sprite 1; a second claim on the same day
            // pays nothing.
            p.Do("click btnClaim");
            Assert.Equal(50, P.Gem);
            Assert.Equal("doneOrNot[1]", Row(0));
            p.Do("click InvestmentDialog/btnClose", "click investmentBtn", "click btnClaim");
            Assert.Equal(50, P.Gem);
            Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0 }, P.claimInvestment1);
        }

        [Fact]
        public void SavedInvestmentShowsPastDaysClaimedOrMissed()
        {
            using var p = new Play().Register();
            P.InvestmentType = 1;
            // With the seven-day plan ending four days ahead, today is day 3 (7 − 4); past days
            // show sprite 1 if claimed and sprite 0 if missed.
            P.TimeLeftInvestment = DateTime.Today.AddDays(4).ToString();
            P.claimInvestment1[1] = 1;
            p.Do("quit");
            p.Start();
            p.Do("wait 0.1", "click investmentBtn");
            Assert.Equal(new[] { "doneOrNot[0]", "doneOrNot[1]", "doneOrNot[0]", "claim", "later", "later", "later" },
                new[] { Row(0), Row(1), Row(2), Row(3), Row(4), Row(5), Row(6) });
            p.Do("click btnClaim");
            Assert.Equal(1, P.claimInvestment1[3]);
        }

        [Fact]
        public void ThirtyDayInvestmentPays70AndEndedOneOpensShop()
        {
            using var p = new Play().Register();
            // Plan 2 runs 30 days, with 30 cells and claims kept in claimInvestment2; its first
            // day pays 70 gems.
            using (Store.Paying()) p.Do("click investmentBtn", "click btnInvestment[1]", "click ShopDialog/btnClose");
            p.Do("click investmentBtn", "click btnClaim");
            Assert.Equal(30, Play.Find("myScroller").transform.childCount);
            Assert.Equal(70, P.Gem);
            Assert.Equal(1, P.claimInvestment2[0]);
            p.Do("click InvestmentDialog/btnClose");
            // An end time of today counts as ended; opening the dialog then resets InvestmentType
            // to 0 and shows the shop.
            P.TimeLeftInvestment = DateTime.Today.ToString();
            p.Do("click investmentBtn");
            Assert.True(Play.Shown("frameInvestment"));
            Assert.Equal(0, P.InvestmentType);
        }

        [Fact]
        public void VideoRewardsUnlockInOrderAndCountForQuest24()
        {
            using var p = new Play().Register();
            int gold = P.Gold, gem = P.Gem;
            p.Do("click videoRewardsPackBtn");
            // Only the first video is open; each one watched unlocks the next.
            Assert.Contains("btn[1] [button off]", p.Do("show VideoRewardsDialog"));
            p.Do("click btn[0]");
            Assert.Equal(gold + 300, P.Gold);
            Assert.Equal(1, P.WatchVideo[0]);
            Assert.True(Play.Shown("done[0]"));
            Assert.False(Play.Shown("btn[0]"));
            Assert.Contains("btn[1] [button]", p.Do("show VideoRewardsDialog"));
            Assert.Contains("btn[2] [button off]", p.Do("show VideoRewardsDialog"));
            p.Do("click btn[1]", "click btn[2]", "click btn[3]", "click btn[4]");
            // The five videos pay 300, 500 and 750 gold and 3 and 10 gems, and each watch adds one
            // to quest 24's counter.
            Assert.Equal(gold + 300 + 500 + 750, P.Gold);
            Assert.Equal(gem + 3 + 10, P.Gem);
            Assert.Equal(new[] { 4, 4, 4, 5, 3, 4 }, P.CountBooster);
            Assert.Equal(5, DailyQuestManager.ins.valueReallyDialyQuest[24]);
            // The hub's badge stays while the dialog is open and clears when the dialog closes.
            Assert.True(Play.Shown("videoRewardsImg"));
            p.Do("click VideoRewardsDialog/btnClose");
            Assert.False(Play.Shown("videoRewardsImg"));
        }

        [Fact]
        public void NewDayResetsWatchedVideos()
        {
            using var p = new Play().Register();
            p.Do("click videoRewardsPackBtn", "click btn[0]", "quit");
            p.Start();
            Assert.Equal(1, P.WatchVideo[0]);
            p.Do("quit");
            // A save holding only today's day number was made on that day of an earlier month.
            File.WriteAllText(p.Prefs, Regex.Replace(File.ReadAllText(p.Prefs), "\"SaveData\": \"\\d+\\|", "\"SaveData\": \"" + DateTime.Today.Day + "|"));
            p.Start();
            p.Do("wait 0.1", "click videoRewardsPackBtn");
            // A changed day clears all five watch flags, which leaves only the first video open.
            Assert.Equal(new int[5], P.WatchVideo);
            Assert.True(Play.Shown("btn[0]"));
            Assert.Contains("btn[1] [button off]", p.Do("show VideoRewardsDialog"));
        }
    }
}
