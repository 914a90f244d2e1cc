/*
 * Tests of the map screen and its level data, run through a Play session that registers a new
 * player, clicks through menus and reads the text dumps that "show" returns, alongside
 * LevelManager and Perloader state. Progress is set by writing Perloader's mission arrays
 * directly; where the map must read that progress afresh, the test quits and calls Start on the
 * same session. The checks cover which cells light up, how the difficulty toggles refuse or
 * accept, the mission dialog, buying and picking boosters, the switch to world 2, and the spawn
 * lists of every level.
 */
using System.Linq;
using BRITEVEX.Battle;
using BRITEVEX.Contans;
using BRITEVEX.DailyQuest;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MapTests
    {
        /// <summary>
        /// A cell counts as open when a child named lightObj can be found under it; locked and
        /// finished cells have none.
        /// </summary>
        static bool Open(string cell) => Play.Find(cell + "/lightObj") != null;

        /// <summary>
        /// Returns the sprite name of the Image at that path, which tells a locked cell
        /// (mapOpenOrNot[1]) from a finished one (mapOpenOrNot[0]).
        /// </summary>
        static string Sprite(string name) => Play.Find(name).GetComponent<UnityEngine.UI.Image>().sprite.name;

        [Fact]
        public void MapOpensOnWorld1NormalWithFirstMissionAndHint()
        {
            using var p = new Play();
            p.Register();
            var map = p.Do("click fightBtn", "show MapScreen");
            Assert.Contains("mapObject[0]", map);
            Assert.DoesNotContain("mapObject[1]", map);
            Assert.Contains("toggleDiff[0] [toggle on]", map);
            Assert.Contains("toggleDiff[1] [toggle off]", map);
            // For a new player only the first cell is lit, and each of the other nine shows the
            // locked sprite.
            Assert.True(Open("cellMapsWorld1[0]"));
            for (int i = 1; i < 10; i++)
            {
                Assert.False(Open($"cellMapsWorld1[{i}]"));
                Assert.Equal("mapOpenOrNot[1]", Sprite($"cellMapsWorld1[{i}]/mapOpen"));
            }
            // Clicking a locked cell opens no mission dialog.
            p.Do("click cellMapsWorld1[1]/button");
            Assert.False(Play.Shown("PlayGameDialog"));

            // Hard is refused before Normal is done: a notice shows, and both the toggles and
            // LevelManager.diff stay on Normal.
            map = p.Do("click toggleDiff[1]", "show MapScreen");
            Assert.Contains("\"You must complete the  normal mode first\"", p.Do("show NotificationDialog"));
            Assert.Contains("toggleDiff[0] [toggle on]", map);
            Assert.Contains("toggleDiff[1] [toggle off]", map);
            Assert.Equal(CONSTANTS.Difficulty.Normal, LevelManager.ins.diff);

            Assert.True(Play.Shown("choosemapTutorials"));
            // Skipping the map tutorial records it in slot 1 of Tutorials.
            p.Do("click choosemapTutorials/skipBtn");
            Assert.False(Play.Shown("choosemapTutorials"));
            Assert.Equal(1, Perloader.ins.Tutorials[1]);
        }

        [Fact]
        public void MissionOpensDialogWithTextsGemsAndCounts()
        {
            using var p = new Play();
            p.Register();
            // Three of booster 4 owned show as "3" in the dialog, while the unowned booster 2
            // shows "0".
            Perloader.ins.CountBooster[4] = 3;
            var dialog = p.Do("click fightBtn", "click cellMapsWorld1[0]/button", "show PlayGameDialog");
            var info = Perloader.ins.missionInformations[0];
            Assert.Equal(1, LevelManager.ins.indexMap);
            Assert.Contains($"mission2 \"{info.Mission2}\"", dialog);
            Assert.Contains($"mission3 \"{info.Mission3}\"", dialog);
            Assert.Contains("valueMission1 \"1\"", dialog);
            Assert.Contains("valueMission2 \"2\"", dialog);
            Assert.Contains("valueMission3 \"3\"", dialog);
            Assert.Contains("numberBooster[4] \"3\"", dialog);
            Assert.Contains("numberBooster[2] \"0\"", dialog);
            // The buy panel stays hidden until a booster is clicked.
            Assert.DoesNotContain("panelBottom", dialog);
        }

        [Fact]
        public void BuyBoosterWithExactlyThePrice()
        {
            using var p = new Play();
            p.Register();
            // The Damage Potion costs 500, so 500 gold is exactly enough.
            Perloader.ins.Gold = 500;
            int quest = DailyQuestManager.ins.valueReallyDialyQuest[11];
            var panel = p.Do("click fightBtn", "click cellMapsWorld1[0]/button", "click booster2", "show panelBottom");
            Assert.Contains("nameText \"Damage Potion\"", panel);
            Assert.Contains("desText \"Gain 30% extra damage for this battle\"", panel);
            Assert.Contains("valueText \"500\"", panel);
            Assert.Contains("btnBuy [button]", panel);
            // Buying takes all 500 gold, adds one potion and raises daily quest slot 11 by one;
            // with 0 gold left the buy button shows off.
            var dialog = p.Do("click btnBuy", "show PlayGameDialog");
            Assert.Equal(0, Perloader.ins.Gold);
            Assert.Equal(1, Perloader.ins.CountBooster[2]);
            Assert.Equal(quest + 1, DailyQuestManager.ins.valueReallyDialyQuest[11]);
            Assert.Contains("numberBooster[2] \"1\"", dialog);
            Assert.Contains("circles[2]", dialog);
            Assert.Contains("btnBuy [button off]", dialog);

            // At 499, one short of the price, the button stays off.
            Perloader.ins.Gold = 499;
            Assert.Contains("btnBuy [button off]", p.Do("click booster2", "show panelBottom"));
        }

        [Fact]
        public void PlayHandsPicksAndLoadsBattle()
        {
            using var p = new Play();
            p.Register();
            Perloader.ins.CountBooster[0] = 1;
            Perloader.ins.CountBooster[2] = 1;
            Perloader.ins.CountBooster[3] = 2;
            // Counts start at 1, 0, 1, 2, 0, 0 for the six boosters.
            p.Do("click fightBtn", "click cellMapsWorld1[0]/button", "click booster0", "click booster2", "click booster3", "click btnPlayGame", "wait 0.1");
            // Boosters 0, 2 and 3 are marked for use, yet only 2 and 3 lose one each, leaving 1,
            // 0, 0, 1, 0, 0.
            Assert.Equal(new[] { true, false, true, true, false, false }, LevelManager.ins.boosterCanUse);
            Assert.Equal(new[] { 1, 0, 0, 1, 0, 0 }, Perloader.ins.CountBooster);
            Assert.Null(Object.FindObjectOfType<GameManager>());
            Assert.False(Play.Shown("LoadingPanel/panel"));
            Assert.Equal(1, LevelManager.ins.indexMap);
        }

        [Fact]
        public void ProgressPicksDifficultyAndNextMission()
        {
            using var p = new Play();
            p.Register();
            var normal = Perloader.ins.World1Mission_Normal;
            // Three stars on the first three maps light the fourth cell (index 3), unlight the
            // first and give finished cells the done sprite.
            for (int i = 0; i < 3; i++) normal[i] = 3;
            var map = p.Do("click fightBtn", "show MapScreen");
            Assert.True(Open("cellMapsWorld1[3]"));
            Assert.False(Open("cellMapsWorld1[0]"));
            Assert.Equal("mapOpenOrNot[0]", Sprite("cellMapsWorld1[2]/mapOpen"));
            p.Do("click cellMapsWorld1[3]/button");
            Assert.Equal(4, LevelManager.ins.indexMap);
            p.Do("click PlayGameDialog/btnClose");
            Assert.False(Play.Shown("PlayGameDialog"));

            // All ten Normal missions done, even with one star each, make Hard the highest
            // difficulty; it is selected once the session restarts.
            for (int i = 0; i < 10; i++) normal[i] = 1;
            p.Do("quit");
            p.Start();
            map = p.Do("click fightBtn", "show MapScreen");
            Assert.Contains("toggleDiff[1] [toggle on]", map);
            Assert.Equal(CONSTANTS.Difficulty.Hard, LevelManager.ins.maxDiff);
            Assert.True(Open("cellMapsWorld1[0]"));
            // Crazy is refused while Hard is unfinished, and the Normal toggle still switches
            // back.
            p.Do("click toggleDiff[2]");
            Assert.Contains("\"You must complete the  hard mode first\"", p.Do("show NotificationDialog"));
            p.Do("click NotificationDialog/btnClose", "click toggleDiff[0]");
            Assert.Equal(CONSTANTS.Difficulty.Normal, LevelManager.ins.diff);
            Assert.False(Play.Shown("NotificationDialog"));
        }

        [Fact]
        public void World2OpensOnceWorld1CrazyIsDone()
        {
            using var p = new Play();
            p.Register();
            // The last Crazy mission of world 1 being done is enough for the map to open on world
            // 2, which has a back button but no next one.
            Perloader.ins.World1Mission_Crazy[9] = 4;
            var map = p.Do("click fightBtn", "show MapScreen");
            Assert.Equal(2, LevelManager.ins.indexWorld);
            Assert.Contains("mapObject[1]", map);
            Assert.DoesNotContain("mapObject[0]", map);
            Assert.True(Open("cellMapsWorld2[0]"));
            Assert.Contains("backBtn", map);
            Assert.DoesNotContain("nextBtn", map);

            // World 1 viewed on Crazy, the map closed and shown again: world 2 still opens on Normal.
            map = p.Do("click backBtn", "click toggleDiff[2]", "click MapScreen/btnClose", "click fightBtn", "show MapScreen");
            Assert.Contains("mapObject[1]", map);
            Assert.Contains("toggleDiff[0] [toggle on]", map);
            Assert.Equal(CONSTANTS.Difficulty.Normal, LevelManager.ins.diff);
            Assert.Equal(CONSTANTS.Difficulty.Normal, LevelManager.ins.maxDiff);

            // World 2 cleared on every difficulty: the map shows Crazy and its missions open.
            foreach (var w in new[] { Perloader.ins.World2Mission_Normal, Perloader.ins.World2Mission_Hard, Perloader.ins.World2Mission_Crazy })
                for (int i = 0; i < 10; i++) w[i] = 3;
            // Restarting makes the map read the new world 2 progress; with Crazy done, all ten
            // cells show the done sprite and a cell still opens its dialog.
            p.Do("quit");
            p.Start();
            map = p.Do("click fightBtn", "show MapScreen");
            Assert.Contains("toggleDiff[2] [toggle on]", map);
            Assert.Equal("mapOpenOrNot[0]", Sprite("cellMapsWorld2[9]/mapOpen"));
            p.Do("click cellMapsWorld2[3]/button");
            Assert.True(Play.Shown("PlayGameDialog"));
        }

        [Fact]
        public void LevelsMeetEveryEnemyWithBossesLast()
        {
            using var p = new Play();
            var lm = LevelManager.ins;
            var bosses = new[] { CONSTANTS.EnemyName.B1, CONSTANTS.EnemyName.B3, CONSTANTS.EnemyName.B10, CONSTANTS.EnemyName.B20 };
            var met = new System.Collections.Generic.HashSet<CONSTANTS.EnemyName>();
            // The inner loop counts with lm.indexMap itself, so each Apply call reads the map from
            // LevelManager; world 1 and world 2 use different Apply methods.
            for (int world = 1; world <= 2; world++)
                for (lm.indexMap = 1; lm.indexMap <= 10; lm.indexMap++)
                {
                    if (world == 1) lm.ApplyCheckPoint(); else lm.ApplyCheckPoint2();
                    // Every level has three checkpoints, and a boss may appear only in the third
                    // (index 2), each spawn at a level from 1 to 10.
                    Assert.Equal(3, lm.level.spawnLevel.Count);
                    for (int cp = 0; cp < 3; cp++)
                        foreach (var s in lm.level.spawnLevel[cp].spawnCheckPoint)
                        {
                            met.Add(s.type);
                            Assert.True(cp == 2 || !bosses.Contains(s.type));
                            Assert.InRange(s.level, 1, 10);
                        }
                }
            // Across the twenty levels each of these sixteen enemy types must appear at least
            // once.
            foreach (var name in new[] { "M1", "M2", "M3", "M5", "M6", "M7", "E1", "E2", "E3", "E5", "E7", "T1", "B1", "B3", "B10", "B20" })
                Assert.Contains(System.Enum.Parse<CONSTANTS.EnemyName>(name), met);
            // The loop leaves indexMap at 11, so it is reset to 1 before map 1 is checked: all M1,
            // the first checkpoint at 3, 3, 13 and 13 seconds.
            lm.indexMap = 1;
            lm.ApplyCheckPoint();
            var first = lm.level.spawnLevel[0].spawnCheckPoint;
            Assert.All(lm.level.spawnLevel.SelectMany(c => c.spawnCheckPoint), s => Assert.Equal(CONSTANTS.EnemyName.M1, s.type));
            Assert.Equal(new[] { 3f, 3f, 13f, 13f }, first.Select(s => s.time));
            lm.indexMap = 10;
            // Map 10 allows at most 75 coins with a 30 percent spawn chance.
            lm.ApplyCoinLevel();
            Assert.Equal(75, lm.coinMax);
            Assert.Equal(30, lm.percentSpawn);
        }
    }
}
