/*
 * xUnit tests that play the game through a Play harness, feeding it text commands (click, stick,
 * key, press and release, wait, show) and checking the singletons BattleManager.ins,
 * Perloader.ins, DailyQuestManager.ins and AchievementManager.ins. Every test starts from Battle,
 * which registers a player, opens level 1 from the map, picks boosters and skips the tutorial, and
 * disposes the Play with using at the end. WaitFor and Fight advance game time one second per try
 * until a panel shows. Field reads members by name, so a renamed member fails only when the test
 * runs, not when it compiles.
 */
using BRITEVEX.Achievement;
using BRITEVEX.Battle;
using BRITEVEX.Contans;
using BRITEVEX.DailyQuest;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BattleTests
    {
        /// <summary>A new player starts level 1 (Normal) from the map with the picked boosters
        /// and skips the in-game tutorial; the hero has appeared.</summary>
        static Play Battle(params int[] boosters)
        {
            var p = new Play(seed: 1);
            p.Register();
            p.Do("click fightBtn", "click cellMapsWorld1[0]/button");
            foreach (var b in boosters)
            {
                // Each picked booster gets a count of exactly 1 before its button is clicked, so a
                // single use in BoostersWorkInBattle brings it to 0.
                Perloader.ins.CountBooster[b] = 1;
                p.Do("click booster" + b);
            }
            // On a new profile nothing moves until the in-game tutorial is done.
            p.Do("click btnPlayGame", "stick 1", "wait 4", "stick 0");
            Assert.True(Play.Shown("tutorialInGame"));
            // Even with the stick held for 4 seconds the hero is still at x = -4 and no M1Enemy
            // exists yet, which shows that the tutorial holds the level until skipBtn.
            Assert.Equal(-4, Hero.transform.position.x);
            Assert.Null(Object.FindObjectOfType<M1Enemy>());
            p.Do("click skipBtn", "wait 1");
            return p;
        }

        static UnitHeroObject Hero => BattleManager.ins.heroPlayer;

        static object Field(object owner, string name) => GameHost.Build.Get(owner, name);

        /// <summary>Waits (up to a limit) until the object shows.</summary>
        static void WaitFor(Play p, string name, float limit = 200)
        {
            // Each try waits one second of game time, so the default limit of 200 allows about 200
            // game seconds; if the object never shows, the assert fails with its name.
            for (float t = 0; t < limit && !Play.Shown(name); t += 1) p.Do("wait 1");
            Assert.True(Play.Shown(name), name + " not shown");
        }

        /// <summary>Holds the attack key until the level is won.</summary>
        static void Fight(Play p)
        {
            // The key is never released here; it stays held through the whole WaitFor.
            p.Do("key L down");
            WaitFor(p, "panelWin");
        }

        [Fact]
        public void WinPaysAndOpensNextMission()
        {
            using var p = Battle();
            p.Do("stick 1", "wait 0.5", "stick 0");
            // Half a second of stick must carry the hero more than half a unit to the right of its
            // start at -4.
            Assert.True(Hero.transform.position.x > -3.5f);
            p.Do("key Jump down", "wait 0.2", "key Jump up");
            Assert.True(Hero.transform.position.y > 0);
            p.Do("wait 1", "press btnAttack", "wait 6", "release btnAttack");
            Assert.True(BattleManager.ins.maxCombo > 0);

            // Once the first checkpoint is clear the next gate opens: the camera follows the hero
            // past the first screen.
            p.Do("key L down");
            // The cast to int assumes that checkPoint holds an int; the loop stops as soon as it
            // leaves 0 or after 200 one-second waits.
            for (int i = 0; i < 200 && (int)Field(BattleManager.ins, "checkPoint") == 0; i++) p.Do("wait 1");
            p.Do("key L up", "stick 1", "wait 3", "stick 0", "wait 1");
            Assert.True(Hero.transform.position.x > CONSTANTS.gate1_2.x);
            // The camera must sit within 0.1 of the hero's x once the hero has passed gate1_2.
            Assert.True(Mathf.Abs(Camera.main.transform.position.x - Hero.transform.position.x) < 0.1f);

            Fight(p);
            Assert.Equal(15, BattleManager.ins.enemyM1);
            var win = p.Do("show panelWin");
            // The panel dump shows each object as its name and then its quoted text; "01:" means
            // the shown clear time is between one and two minutes.
            Assert.Contains("mission2Txt \"Clearance within 90 sec\"", win);
            Assert.Contains("goldText \"300\"", win);
            Assert.Contains("expText \"100\"", win);
            Assert.Contains("timeTxt \"01:", win);
            // Gold and experience are checked as lower bounds because coins and earlier play can
            // add to them, while the panel shows exactly 300 and 100.
            Assert.True(Perloader.ins.Gold >= 300);
            Assert.True(Perloader.ins.ExpAll > 100);
            Assert.Equal(1, DailyQuestManager.ins.valueReallyDialyQuest[7]);
            // Knockbacks, the best combo, the gold paid and the two missions met count for their achievements.
            var a = AchievementManager.ins.valueReallyAchievement;
            Assert.True(BattleManager.ins.countKnockback > 0);
            Assert.Equal(new[] { BattleManager.ins.countKnockback, BattleManager.ins.maxCombo, 300, 2 },
                new[] { a[(int)Achievementype.TotalKnockback], a[(int)Achievementype.TotalCombo], a[(int)Achievementype.TotalGold], a[(int)Achievementype.TotalMission] });

            p.Do("click mainMenuBtn", "wait 0.5");
            Assert.True(Play.Shown("MapScreen"));
            Assert.Equal(4, Perloader.ins.World1Mission_Normal[0]);
            Assert.True(Play.Shown("cellMapsWorld1[1]/lightObj"));
        }

        [Fact]
        public void DeathRevivesForGoldThenLoses()
        {
            using var p = Battle();
            // With 1000 gold the gold revive button is on (compare "[button off]" in the video
            // test), and after the revive the test expects 0 gold left.
            Perloader.ins.Gold = 1000;
            WaitFor(p, "panelRevive");
            Assert.Contains("goldRevive [button]", p.Do("show panelRevive"));
            var enemy = Object.FindObjectOfType<M1Enemy>().GetComponentInChildren<Animator>();
            // While the revive panel is up the enemy's animator runs at 0.2 speed, and it is back
            // to 1 after the revive.
            Assert.Equal(0.2f, enemy.speed);

            p.Do("click goldRevive");
            Assert.False(Play.Shown("panelRevive"));
            Assert.Equal(0, Perloader.ins.Gold);
            // A gold revive restores 30% of max health, and a video revive restores 50%.
            Assert.Equal(Hero.maxhitPoint * 0.3f, Hero.currenthitPoint, 3);
            Assert.Equal(1f, enemy.speed);

            WaitFor(p, "panelLose");
            p.Do("click upgradeBtn", "wait 0.5");
            Assert.True(Play.Shown("UpgradeScreen"));
            Assert.Equal(1, BRITEVEX.Achievement.AchievementManager.ins.valueReallyAchievement[1]);
        }

        [Fact]
        public void VideoRevivesAtHalfAndExitLoses()
        {
            using var p = Battle();
            p.Do("wait 5");
            // Dropping health to 1 makes the hero's death, and the revive panel, come sooner.
            Hero.currenthitPoint = 1;
            WaitFor(p, "panelRevive");
            Assert.Contains("goldRevive [button off]", p.Do("show panelRevive"));
            p.Do("click watchVideoRevive");
            Assert.Equal(Hero.maxhitPoint * 0.5f, Hero.currenthitPoint, 3);

            // A revive is used: the next death ends the battle.
            Hero.currenthitPoint = 1;
            WaitFor(p, "panelLose");
            Assert.False(BattleManager.ins.isPlay);
        }

        [Fact]
        public void PauseStopsTimeAndItsButtonsWork()
        {
            using var p = Battle();
            p.Do("click pauseBtn");
            // With timeScale 0 each frame's deltaTime is dt * 0 = 0, so a second of stick leaves
            // the hero's x unchanged.
            Assert.Equal(0, Time.timeScale);
            var x = Hero.transform.position.x;
            p.Do("stick 1", "wait 1");
            Assert.Equal(x, Hero.transform.position.x);
            p.Do("stick 0", "click continueBtn");
            Assert.Equal(1, Time.timeScale);
            Assert.False(Play.Shown("PanelPause"));

            var first = BattleManager.ins;
            p.Do("click pauseBtn", "click playAgianBtn", "wait 0.5");
            // Play again builds a new BattleManager, and both Play again and Menu must restore
            // timeScale to 1, or the next scene would stay frozen.
            Assert.NotEqual(first, BattleManager.ins);
            Assert.Equal(1, Time.timeScale);

            p.Do("click pauseBtn", "click menuBtn", "wait 0.5");
            Assert.Equal(1, Time.timeScale);
            Assert.True(Play.Shown("MapScreen"));
        }

        [Fact]
        public void BoostersWorkInBattle()
        {
            using var p = Battle(0, 1, 2, 3, 4, 5);
            // Level 1: damage 10, speed 100 (4 units/s), health 200; the skills' shares (Coup de
            // Grace 5%, Mist Coil 2%) count.
            Assert.Equal(10 * 1.05f * 1.3f, (float)Field(Hero, "damageWeapon1"), 3);
            Assert.Equal(4 * 1.3f, (float)Field(Hero, "runSpeed"), 3);
            Assert.Equal(5, (int)Field(Hero, "numberComboToCrit"));
            Assert.Equal(204, Hero.maxhitPoint);
            var quests = DailyQuestManager.ins.valueReallyDialyQuest;
            Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { quests[18], quests[19], quests[20], quests[22] });

            var coin = BattleManager.ins.CreateCoin();
            // A coin placed 4 units right of and 1 unit above the hero must be collected within
            // 1.5 s, paying 3 gold.
            coin.transform.position = Hero.transform.position + new Vector3(4, 1, 0);
            var gold = Perloader.ins.Gold;
            p.Do("wait 1.5");
            Assert.Equal(gold + 3, Perloader.ins.Gold);

            Hero.currenthitPoint = 50;
            // Two presses against a count of 1 leave the count at 0 and quest 21 at 1.
            p.Do("press btnHpPotion", "release btnHpPotion", "press btnHpPotion");
            Assert.Equal(Hero.maxhitPoint, Hero.currenthitPoint);
            Assert.Equal(0, Perloader.ins.CountBooster[0]);
            Assert.Equal(1, quests[21]);
            // The newline and four spaces come from the indented layout of the Canvas dump, with
            // count as a child of btnHpPotion.
            Assert.Contains("btnHpPotion\n    count \"0\"", p.Do("show Canvas"));
            p.Do("press btnPowerPotion");
            Assert.True(Hero.isRage);
            Assert.Equal(new[] { 0, 1 }, new[] { Perloader.ins.CountBooster[1], quests[23] });
            Assert.True(Play.Shown("backGroundRage"));
        }

        [Fact]
        public void MissionsLightTheirStarOnlyWhenMet()
        {
            using var p = Battle();
            var mission = Perloader.ins.missionInformations[0];
            mission.Mission2 = "Using Flash Skill 3 Times";
            mission.Mission3 = "Kill 5 Enemies By Secondary Weapon";
            // Mission 3 was done in an earlier clear, in a better time.
            Perloader.ins.World1Mission_Normal[0] = 3;
            Perloader.ins.World1_TimeBest[0] = 30;
            // Each flash key press is followed by 3.1 s of waiting before the next press.
            for (int i = 0; i < 3; i++) p.Do("key B down", "key B up", "wait 3.1");
            Assert.Equal(3, BattleManager.ins.countFlash);

            Fight(p);
            var win = p.Do("show panelWin");
            Assert.Contains("doneOrNotImg2", win);
            // Star 3 stays unlit because its mission was met only in the earlier clear, while star
            // 2 lights up for the three flashes.
            Assert.DoesNotContain("doneOrNotImg3", win);
            Assert.Contains("bestTimeText \"00:30\"", win);
            Assert.Contains("gemText \"3\"", win);
            // Progress goes from 3 to 4, and the best time stays at 00:30 rather than this run's
            // time.
            Assert.Equal(4, Perloader.ins.World1Mission_Normal[0]);
        }
    }
}
