/*
 * Tests for the skill upgrade screen, each registering a player, setting SkillPoint or Gem on
 * Perloader.ins, opening the screen and checking its text dump, node lock flags and saved skill
 * levels. Buying a level spends points or gems, unlocks child nodes, counts toward daily quest
 * entry 17 and survives a quit and restart. The second hero keeps separate levels, and the hub
 * badge is set on close by whether anything can be bought.
 */
using BRITEVEX.DailyQuest;
using BRITEVEX.UI.Upgrade;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class UpgradeTests
    {
        /// <summary>
        /// Currencies are set before upgradeBtn is clicked, so the screen opens showing these
        /// amounts.
        /// </summary>
        static Play Open(int skillPoint = 0, int gem = 0)
        {
            var p = new Play().Register();
            Perloader.ins.SkillPoint = skillPoint;
            Perloader.ins.Gem = gem;
            p.Do("click upgradeBtn");
            return p;
        }

        static string Screen(Play p) => p.Do("show UpgradeScreen");

        /// <summary>
        /// Overload resolution picks this Open for a single positional int, as in Open(2), because
        /// the other overload would need its default for gem; Open() and named-argument calls reach
        /// the Play overload.
        /// </summary>
        static bool Open(int node) => Play.Find($"itemSkills[{node}]").GetComponent<SkillItemScript>().isUnLock;

        [Fact]
        public void OpensWithBladeFurySelectedAndMistCoilOpen()
        {
            using var p = Open();
            var s = Screen(p);
            Assert.Contains("skillNameText \"Blade Fury\"", s);
            Assert.Contains("levelText \"1/5\"", s);
            Assert.Contains("skillPointText \"0\"", s);
            Assert.Contains("tutorialUpgrade", s);
            // Exact child lists: node 0 has lineLight and lightObj, node 1 has neither and is not
            // locked, node 2 shows lockImg.
            Assert.Equal("itemSkills[0] [button]\n  lineLight\n  lightObj", p.Do("show itemSkills[0]"));
            Assert.Equal("itemSkills[1] [button]", p.Do("show itemSkills[1]"));
            Assert.Equal("itemSkills[2] [button]\n  lockImg", p.Do("show itemSkills[2]"));
        }

        [Fact]
        public void SkillPointsOpenMistCoilThenItsNextLevelCostsGems()
        {
            using var p = Open(skillPoint: 2);
            p.Do("click itemSkills[1]");
            var s = Screen(p);
            Assert.Contains("skillNameText \"Mist Coil\"", s);
            Assert.Contains("costText \"2\"", s);
            Assert.Contains("levelText \"0/5\"", s);
            // Opening Mist Coil costs 2 skill points, shown with the second gem-or-checkpoint
            // sprite; after buying it the first sprite shows, matching the test name's gem cost
            // for later levels.
            Assert.Equal("spriteGemOrCP[1]", Play.Find("gemOrCheckPoint").GetComponent<Image>().sprite.name);
            p.Do("click btnBuy");
            s = Screen(p);
            Assert.Equal(0, Perloader.ins.SkillPoint);
            Assert.Contains("skillPointText \"0\"", s);
            Assert.Contains("levelText \"1/5\"", s);
            Assert.Contains("btnBuy [button off]", s);
            Assert.Equal(1, Perloader.ins.SkillLevel[1]);
            // One Mist Coil level unlocks nodes 2 and 3 but not node 4.
            Assert.True(Open(2) && Open(3));
            Assert.False(Open(4));
            Assert.Equal(1, DailyQuestManager.ins.valueReallyDialyQuest[17]);
            Assert.Equal("spriteGemOrCP[0]", Play.Find("gemOrCheckPoint").GetComponent<Image>().sprite.name);
            p.Do("quit");
            p.Start();
            Assert.Equal(1, Perloader.ins.SkillLevel[1]);
        }

        [Fact]
        public void GemsLevelUpToMaxAndTooFewTurnBuyOff()
        {
            using var p = Open(gem: 1);
            // With 1 gem the first purchase is unaffordable, and clicking the disabled button
            // reports it as off.
            Assert.Contains("btnBuy [button off]", Screen(p));
            Assert.Equal("btnBuy is off", p.Do("click btnBuy"));
            Perloader.ins.Gem = 20;
            p.Do("click itemSkills[0]", "click btnBuy");
            // From 20 gems, level 1→2 costs 2 (18 left), the next shows 3, and the last three buys
            // use all 18, so levels 1→5 cost 20 in total.
            Assert.Equal(18, Perloader.ins.Gem);
            Assert.Contains("costText \"3\"", Screen(p));
            p.Do("click btnBuy", "click btnBuy", "click btnBuy");
            Assert.Equal(0, Perloader.ins.Gem);
            Assert.Equal(5, Perloader.ins.SkillLevel[0]);
            var s = Screen(p);
            Assert.Contains("levelText \"5/5\"", s);
            Assert.Contains("maxText", s);
            Assert.DoesNotContain("btnBuy", s);
            // Entry 17 counts one per purchase: four buys give 4.
            Assert.Equal(4, DailyQuestManager.ins.valueReallyDialyQuest[17]);
        }

        [Fact]
        public void Hero2HasItsOwnTree()
        {
            using var p = new Play().Register();
            Perloader.ins.SkillPoint = 2;
            // After btnHero the purchase goes to SkillLevelHero2 and leaves SkillLevel untouched.
            p.Do("click btnHero", "click upgradeBtn", "click itemSkills[1]", "click btnBuy", "click UpgradeScreen/btnClose");
            Assert.Equal(1, Perloader.ins.SkillLevelHero2[1]);
            Assert.Equal(0, Perloader.ins.SkillLevel[1]);
            // Clicking btnHero again shows a tree where Mist Coil is 0/5 and node 2 is locked,
            // since SkillLevel was never raised.
            p.Do("click btnHero", "click upgradeBtn", "click itemSkills[1]");
            Assert.Contains("levelText \"0/5\"", Screen(p));
            Assert.False(Open(2));
        }

        [Fact]
        public void ClosingSetsTheHubBadgeByWhatCanBeBought()
        {
            using var p = Open(skillPoint: 2);
            // With the screen open the badge is absent; it only appears once the screen is closed
            // while 2 points can buy something.
            Assert.DoesNotContain("upgradeRedImg", p.Do("show MainScreen"));
            p.Do("click UpgradeScreen/btnClose");
            Assert.False(Play.Shown("UpgradeScreen"));
            Assert.Contains("upgradeRedImg", p.Do("show MainScreen"));
            p.Do("click upgradeBtn", "click itemSkills[1]", "click btnBuy", "click UpgradeScreen/btnClose");
            // With the points spent, closing clears the badge again.
            Assert.DoesNotContain("upgradeRedImg", p.Do("show MainScreen"));
        }

        [Fact]
        public void MenuOpensOnUpgradeAfterLoseAndTutorialSkipIsKept()
        {
            using var p = new Play().Register();
            // Uprgade is the enum member as spelled; loading Menu with it opens UpgradeScreen and
            // resets the value to Main.
            Perloader.ins.screenFirst = ScreenFirst.Uprgade;
            SceneManager.LoadScene("Menu");
            p.Do("wait 0.1");
            Assert.True(Play.Shown("UpgradeScreen"));
            Assert.Equal(ScreenFirst.Main, Perloader.ins.screenFirst);
            p.Do("click tutorialUpgrade/btnSkip", "click UpgradeScreen/btnClose", "click upgradeBtn");
            // Skipping the tutorial stores 1 in Tutorials[4], so reopening the screen no longer
            // shows it.
            Assert.Equal(1, Perloader.ins.Tutorials[4]);
            Assert.False(Play.Shown("tutorialUpgrade"));
        }

        [Fact]
        public void SkillFiveNeedsBothParentsAndReopensFromSavedLevels()
        {
            using var p = Open(skillPoint: 6);
            // Six points pay for nodes 1 and 2 at 2 each; node 4 stays locked while node 3 is
            // unbought.
            p.Do("click itemSkills[1]", "click btnBuy", "click itemSkills[2]", "click btnBuy");
            Assert.False(Open(4));
            p.Do("click itemSkills[3]", "click btnBuy");
            Assert.True(Open(4));
            p.Do("click UpgradeScreen/btnClose", "quit");
            p.Start();
            p.Do("wait 0.1", "click upgradeBtn");
            var s = Screen(p);
            Assert.Contains("skillNameText \"Kraken Shell\"", s);
            Assert.True(Open(4));
            Assert.False(Open(5));
            // After restart the lock state is rebuilt from saved levels, with exactly one lightObj
            // in the dump.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(s, "lightObj"));
        }

        [Fact]
        public void LockedSkillCannotBeBoughtEvenWithPoints()
        {
            using var p = Open(skillPoint: 10);
            // Node 4 is still locked here, so even 10 points leave btnBuy off.
            p.Do("click itemSkills[4]");
            var s = Screen(p);
            Assert.Contains("skillNameText \"Finger of Death\"", s);
            Assert.Contains("btnBuy [button off]", s);
        }
    }
}
