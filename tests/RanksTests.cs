/*
 * Covers the rank, stats, leaderboard, achievement and daily quest dialogs. Tests set the game's
 * singletons (Perloader, AchievementManager, DailyQuestManager) directly to reach a state, then
 * drive the UI through Play's commands and compare rewards and printed texts. Restarted quits and
 * relaunches over the same files to show what a fresh hub builds from saved data. Board pumps the
 * host with real sleeps until the leaderboard's loading panel is gone, and Finish sets one of
 * today's daily quests to its target.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using BRITEVEX.Achievement;
using BRITEVEX.Battle;
using BRITEVEX.DailyQuest;
using BRITEVEX.UI.LeaderBoardDialog;
using GameHost;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RanksTests
    {
        static AchievementManager A => AchievementManager.ins;
        static DailyQuestManager Q => DailyQuestManager.ins;

        /// <summary>
        /// Returns the rebuilt hub, after a short wait so the relaunched scene has loaded.
        /// </summary>
        static string Restarted(Play p)
        {
            p.Do("quit");
            p.Start();
            return p.Do("wait 0.1", "show MainScreen");
        }

        [Fact]
        public void ReachedRanksAreClaimedOnceAndBadgeFollows()
        {
            using var p = new Play();
            p.Register();
            // 300 exp from the start is enough for level 2; after that, rank row 1 is claimable
            // while rows 0 and 2 stay off.
            Perloader.ins.Exp += 300;
            Assert.Equal(2, Perloader.ins.level);
            // The hub shows the badge once it is rebuilt by the restart.
            Assert.Contains("rankImg", Restarted(p));
            var ranks = p.Do("click rankBtn", "show rankFrame");
            Assert.Contains("nameText \"Private\"", ranks);
            Assert.Contains("desText \"+ Earn 2% extra coins in call case + Earn 2% extra exp in call case\"", ranks);
            Assert.Equal("claimBtn [button off]", p.Do("show rank[0]/claimBtn"));
            Assert.Equal("claimBtn [button off]", p.Do("show rank[2]/claimBtn"));
            int gem = Perloader.ins.Gem, gold = Perloader.ins.Gold;
            p.Do("click rank[1]/claimBtn");
            // The claim pays 500 gems and 1000 gold and sets ClaimRank[1]; its button is then
            // removed, so a second click finds no object.
            Assert.Equal(new[] { gem + 500, gold + 1000, 1 }, new[] { Perloader.ins.Gem, Perloader.ins.Gold, Perloader.ins.ClaimRank[1] });
            Assert.Contains("claimed \"Claimed\"", p.Do("show rank[1]"));
            Assert.Contains("no such object", p.Do("click rank[1]/claimBtn"));
            // With no reached rank left unclaimed, the badge goes at once and stays gone after a
            // restart.
            Assert.False(Play.Shown("MainScreen/rankImg"));
            Assert.DoesNotContain("rankImg", Restarted(p));
        }

        [Fact]
        public void BadgeStaysWhileAReachedRankIsUnclaimed()
        {
            using var p = new Play();
            p.Register();
            Perloader.ins.Exp += 300;
            // Two separate gains make 900 exp in all, enough for rank row 2 to be claimable as
            // well as row 1.
            Perloader.ins.Exp += 600;
            Restarted(p);
            p.Do("click rankBtn", "click rank[2]/claimBtn");
            Assert.Equal(new[] { 0, 1 }, new[] { Perloader.ins.ClaimRank[1], Perloader.ins.ClaimRank[2] });
            // Claiming the higher rank first leaves row 1 pending, so the badge stays until that
            // one is claimed too.
            Assert.True(Play.Shown("MainScreen/rankImg"));
            p.Do("click rank[1]/claimBtn");
            Assert.False(Play.Shown("MainScreen/rankImg"));
        }

        [Fact]
        public void TheLastRankKeepsGainingExp()
        {
            using var p = new Play();
            p.Register();
            // At level 19, extra exp accumulates without changing the level.
            Perloader.ins.level = 19;
            Perloader.ins.Exp += 40000;
            Perloader.ins.Exp += 10;
            Assert.Equal(new[] { 19, 40010 }, new[] { Perloader.ins.level, Perloader.ins.Exp });
            // toogleStats switches the rank dialog to its stats frame, where the rank name at this
            // level is General.
            Assert.Contains("rankText \"General\"", p.Do("click rankBtn", "click toogleStats", "show statsFrame"));

            // So does a kill's exp in battle.
            Perloader.ins.Tutorials[2] = 1;
            // Loads world 1, map 1 directly with no boosters, after marking the in-battle tutorial
            // done.
            LevelManager.ins.indexWorld = 1;
            LevelManager.ins.indexMap = 1;
            LevelManager.ins.boosterCanUse = new bool[6];
            LoadingPanel.ins.LoadLevel("Battle");
            M1Enemy m1 = null;
            // Polls up to 100 ticks of 0.1 s until the level's first M1 has spawned.
            for (int i = 0; i < 100 && (m1 = UnityEngine.Object.FindObjectOfType<M1Enemy>()) == null; i++) p.Do("wait 0.1");
            // A huge hit kills the enemy; the exp it grants must still be added at level 19, and
            // the battle hero stays at 19.
            m1.TakeDamage(1e6f, false, false);
            p.Do("wait 0.1");
            Assert.True(Perloader.ins.Exp > 40010);
            Assert.Equal(19, BattleManager.ins.heroPlayer.level);
        }

        [Fact]
        public void StatsShowWinsRateKillsAndStars()
        {
            using var p = new Play();
            p.Register();
            // The achievement counters for games won and played are set to 3 of 12, which prints
            // as 25%.
            A.valueReallyAchievement[(int)Achievementype.TotalGameWon] = 3;
            A.valueReallyAchievement[(int)Achievementype.TotalGamePlayed] = 12;
            Perloader.ins.allEnemyKill = 40;
            Perloader.ins.World1Mission_Normal[0] = 4;
            Perloader.ins.World1Mission_Normal[1] = 3;
            Perloader.ins.World1Mission_Hard[0] = 1;
            Perloader.ins.World2Mission_Crazy[0] = 2;
            var stats = p.Do("click rankBtn", "click toogleStats", "show RankAndStatsDialog");
            // Opening the stats tab hides the rank frame.
            Assert.False(Play.Shown("rankFrame"));
            Assert.Contains("rankText \"Recruit\"", stats);
            Assert.Contains("gameWonText \"3\"", stats);
            Assert.Contains("winPerText \"25%\"", stats);
            Assert.Contains("monsterKilledText \"40\"", stats);
            Assert.Contains("textStarWorld1 \"6/90\"", stats);
            Assert.Contains("textStarWorld2 \"2/90\"", stats);
            Assert.DoesNotContain("achievement1", stats);
            // With no wins the rate prints 0%; toggling away and back reopens the stats frame so
            // it reads the counters again.
            A.valueReallyAchievement[(int)Achievementype.TotalGameWon] = 0;
            // Setting achievenment3Close slot 0 to 2 fills the first badge with achievement sprite
            // 2 the next time the frame opens.
            A.achievenment3Close[0] = 2;
            stats = p.Do("click toogleRank", "click toogleStats", "show statsFrame");
            Assert.Contains("winPerText \"0%\"", stats);
            // A badge slot filled since the last opening shows its achievement.
            Assert.Equal("achievementSprites[2]", Play.Find("achievement1").GetComponent<UnityEngine.UI.Image>().sprite.name);
        }

        /// <summary>
        /// Opens the leaderboard and pumps the host up to 200 times, sleeping 10 ms of real time
        /// each, so the database reply can arrive and a frame can hide the loading panel.
        /// </summary>
        static string Board(Play p)
        {
            p.Do("click leaderBoardBtn");
            for (int i = 0; i < 200 && Play.Shown("panelLoading"); i++)
            {
                Thread.Sleep(10);
                p.Do("wait 0.02");
            }
            return p.Do("show frameCoin");
        }

        [Fact]
        public void LeaderboardListsTopThirtyHighestFirstOrNeedsInternet()
        {
            // 35 entries, P1 to P35, with scores 10 to 350 under Gold; only the top 30 by score,
            // P35 down to P6, may appear.
            var rows = string.Join(",", Enumerable.Range(1, 35).Select(i => $"{{\"name\":\"P{i}\",\"score\":{i * 10}}}"));
            using (var p = new Play(db: "{\"Gold\":[" + rows + "]}"))
            {
                p.Register();
                var board = Board(p);
                Assert.DoesNotContain("panelLoading", board);
                // Each list entry prints as an indented row[n] line, so counting those lines
                // counts the entries.
                Assert.Equal(30, Regex.Matches(board, "  row\\[\\d+\\]\n").Count);
                Assert.Matches("rankText \"1\"\\s+nameText \"P35\"\\s+scoreText \"350\"", board);
                Assert.Matches("rankText \"30\"\\s+nameText \"P6\"\\s+scoreText \"60\"", board);
                Assert.DoesNotContain("P5\"", board);
                Assert.DoesNotContain("textNeedInternet", board);
                // The database's answer waits for the main thread's next frame.
                var coin = (FrameCoin)Build.Get(GameManager.ins.leaderboardDialog, "frameCoin");
                var loading = (GameObject)Build.Get(coin, "panelLoading");
                loading.SetActive(true);
                coin.GetListGold();
                // 200 ms of real time without a host tick leaves the panel on; the next wait tick
                // hides it.
                Thread.Sleep(200);
                Assert.True(loading.activeSelf);
                p.Do("wait 0.02");
                Assert.False(loading.activeSelf);
            }
            using (var p = new Play())
            {
                // Registers while online, then relaunches offline over the same files.
                p.Register().Do("quit");
                p.Start(offline: true);
                p.Do("wait 0.1");
                var board = Board(p);
                Assert.Contains("textNeedInternet \"No internet connection\"", board);
                // Offline, not a single row is built.
                Assert.DoesNotContain("row", board);
            }
        }

        [Fact]
        public void ReachedAchievementIsClaimedForItsRewardAndMovesOn()
        {
            using var p = new Play();
            p.Register();
            // Counters of 5 and 10 reach the first goals of achievements 0 and 1, so the hub shows
            // the red mark after a restart.
            A.valueReallyAchievement[0] = 5;
            A.valueReallyAchievement[1] = 10;
            Assert.Contains("achievementRedImg", Restarted(p));
            var list = p.Do("click achievementBtn", "show myScroller");
            // There is one row for each entry of listAchievements.
            Assert.Equal(A.listAchievements.Count, Regex.Matches(list, "  row\\[\\d+\\]\n").Count);
            Assert.Contains("achievementNameTxt \"Victor\"", list);
            Assert.Contains("achievementLevelTxt \"Level 1\"", list);
            Assert.Contains("achievementValueTxt \"5/5\"", list);
            Assert.Contains("remun2Txt \"X500\"", list);
            int gold = Perloader.ins.Gold, exp = Perloader.ins.Exp;
            p.Do("click row[0]/btnClaim");
            // Claiming Victor's level 1 pays 500 gold and 50 exp and raises its level; the next
            // goal is 25, so 5/25 leaves the button off.
            Assert.Equal(new[] { gold + 500, exp + 50, 1 }, new[] { Perloader.ins.Gold, Perloader.ins.Exp, A.levelAchievement[0] });
            list = p.Do("show row[0]");
            Assert.Contains("achievementLevelTxt \"Level 2\"", list);
            Assert.Contains("achievementValueTxt \"5/25\"", list);
            Assert.Contains("btnClaim [button off]", list);
            // Each row is reached by its index.
            Assert.Contains("achievementNameTxt \"Challenger\"", p.Do("show row[1]"));
            p.Do("click row[1]/btnClaim");
            Assert.Equal(1, A.levelAchievement[1]);
            // The red mark stays while the dialog is open, even after both claims, and clears only
            // when the dialog closes.
            Assert.True(Play.Shown("MainScreen/achievementRedImg"));
            p.Do("click AchievementDialog/btnClose");
            Assert.False(Play.Shown("AchievementDialog"));
            Assert.False(Play.Shown("MainScreen/achievementRedImg"));
        }

        [Fact]
        public void AchievementDialogListsOnFirstOpenAndKeepsLastLevel()
        {
            using var p = new Play();
            p.Register();
            // Levels are stored from 0 and shown from 1; at stored level 3 the goal reads 100, and
            // the button stays off although the counter is past it.
            A.levelAchievement[0] = 3;
            A.valueReallyAchievement[0] = 500;
            var row = p.Do("click achievementBtn", "show row[0]");
            Assert.Contains("achievementLevelTxt \"Level 4\"", row);
            Assert.Contains("achievementValueTxt \"500/100\"", row);
            Assert.Contains("btnClaim [button off]", row);
            Assert.Contains("remun3Txt \"X3\"", row);
        }

        /// <summary>
        /// Sets the counter of the quest in today's given slot to that quest's target value, so the
        /// row reads 100%.
        /// </summary>
        static void Finish(int slot) => Q.valueReallyDialyQuest[Q.numberDialyQuestToday[slot]] = Q.listDailyQuestToDay[slot].value;

        [Fact]
        public void FinishedDailyQuestIsClaimedOnceAndNextDayBringsNew()
        {
            using var p = new Play();
            p.Register();
            var quests = p.Do("click dailyQuestBtn", "show DailyQuestDialog");
            for (int i = 0; i < 5; i++)
                Assert.Contains($"descriptionTxt \"{Q.listDailyQuestToDay[i].description}\"", quests);
            // Today's fifth slot holds quest 26, whose counter goes up by one with each claim of
            // another quest.
            Assert.Equal(26, Q.numberDialyQuestToday[4]);
            Finish(1);
            var quest = Q.listDailyQuestToDay[1];
            // Closing and reopening rebuilds the rows from the counters.
            var row = p.Do("click DailyQuestDialog/btnClose", "click dailyQuestBtn", "show dailyQuestItems[1]");
            Assert.Contains("percentValueTxt \"100%\"", row);
            Assert.Contains("claimBtn [button]", row);
            int gold = Perloader.ins.Gold, gem = Perloader.ins.Gem, exp = Perloader.ins.Exp;
            p.Do("click dailyQuestItems[1]/claimBtn");
            bool coin = quest.type == TypeBonusDailyQuest.Coin;
            // A quest pays gold or gems according to its type, and always its exp.
            Assert.Equal(new[] { gold + (coin ? quest.numberBonus : 0), gem + (coin ? 0 : quest.numberBonus), exp + quest.numberExp },
                new[] { Perloader.ins.Gold, Perloader.ins.Gem, Perloader.ins.Exp });
            Assert.Equal(1, Q.valueReallyDialyQuest[26]);
            row = p.Do("show dailyQuestItems[1]");
            // A claimed row shows chooseObj in place of its button, including after the dialog is
            // opened again.
            Assert.Contains("chooseObj", row);
            Assert.DoesNotContain("claimBtn", row);
            Assert.DoesNotContain("claimBtn", p.Do("click DailyQuestDialog/btnClose", "click dailyQuestBtn", "show dailyQuestItems[1]"));

            // The same day keeps the claims; a save holding only today's day number, as one made
            // on that day of an earlier month did, brings new quests.
            Restarted(p);
            Assert.Equal(1, Q.levelDialyQuestToday[1]);
            p.Do("quit");
            // Rewrites only the leading number of the SaveData string; the first group keeps the
            // key and opening quote.
            File.WriteAllText(p.Prefs, Regex.Replace(File.ReadAllText(p.Prefs), "(\"SaveData\":\\s*\")\\d+\\|", "${1}" + DateTime.Today.Day + "|"));
            p.Start();
            p.Do("wait 0.1");
            // All five claim levels and quest 26's counter are back at zero, and row 1 is
            // unfinished again.
            Assert.Equal(new int[5], Q.levelDialyQuestToday);
            Assert.Equal(0, Q.valueReallyDialyQuest[26]);
            Assert.Contains("claimBtn [button off]", p.Do("click dailyQuestBtn", "show dailyQuestItems[1]"));
        }

        [Fact]
        public void FourClaimsFinishTheLastQuest()
        {
            using var p = new Play();
            p.Register();
            for (int i = 0; i < 4; i++) Finish(i);
            p.Do("click dailyQuestBtn");
            // With the other four finished but not claimed, quest 26 is not done yet.
            Assert.Contains("claimBtn [button off]", p.Do("show dailyQuestItems[4]"));
            for (int i = 0; i < 4; i++) p.Do($"click dailyQuestItems[{i}]/claimBtn");
            var last = p.Do("show dailyQuestItems[4]");
            Assert.Contains("percentValueTxt \"100%\"", last);
            Assert.Contains("claimBtn [button]", last);
            p.Do("click dailyQuestItems[4]/claimBtn");
            // Four claims take quest 26 to its target, and claiming it adds one more, giving 5.
            Assert.Equal(5, Q.valueReallyDialyQuest[26]);
            Assert.Equal(new[] { 1, 1, 1, 1, 1 }, Q.levelDialyQuestToday);
        }
    }
}
