/*
 * Checks the main menu by driving a fresh game through the host's command lines and reading the
 * object trees it prints. Each test builds a Play, which starts the game in its own temporary
 * folder, and registers the default player. It then sends clicks, key presses, waits and "show"
 * commands, and Hub prints the MainScreen tree so tests can search it. Tests that quit and call
 * Start again check what the prefs file carries into the next run, such as the chosen hero, the
 * music volume, the exit save and a skipped tutorial.
 */
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Prints MainScreen's subtree; the assertions search it for name "text" pairs and for
        /// markers such as [fill 0].
        /// </summary>
        static string Hub(Play p) => p.Do("show MainScreen");

        [Fact]
        public void SplashUntilRegisteredThenHub()
        {
            using var p = new Play();
            // Before a name is registered only the splash is up; Register's create click replaces
            // it with the hub.
            Assert.True(Play.Shown("SplashScreen"));
            Assert.False(Play.Shown("MainScreen"));
            p.Register();
            Assert.False(Play.Shown("SplashScreen"));
            var main = Hub(p);
            Assert.Contains("nameText \"Ana\"", main);
            Assert.Contains("nameHeroText \"Slayer\"", main);
            Assert.Contains("attackTxt \"16\"", main);
            Assert.Contains("healthTxt \"200\"", main);
            Assert.Contains("shieldTxt \"1\"", main);
            Assert.Contains("moveTxt \"100\"", main);
            Assert.Contains("imgRank", main);
            // A freshly registered player's experience bar starts empty.
            Assert.Contains("imgExp [fill 0]", main);
            Assert.Contains("videoRewardsImg", main);
            // rankImg, the badge for a reached but unclaimed rank, is absent at the starting
            // level.
            Assert.DoesNotContain("rankImg", main);
        }

        [Fact]
        public void VideoBadgeOffWhenAllWatched()
        {
            using var p = new Play();
            p.Register();
            // Marks all five video rewards as watched, then restarts so the hub is rebuilt from
            // that saved array and drops its badge.
            Perloader.ins.WatchVideo = new[] { 1, 1, 1, 1, 1 };
            p.Do("quit");
            p.Start();
            var hub = Hub(p);
            Assert.Contains("nameText \"Ana\"", hub);
            Assert.DoesNotContain("videoRewardsImg", hub);
        }

        [Fact]
        public void SwitchHeroReadsHero2TableScaledByLevel20()
        {
            using var p = new Play();
            p.Register();
            // Raises hero 2's health level before switching, so the health shown comes from hero
            // 2's values at that level rather than hero 1's 200.
            Perloader.ins.levelHealthHero2 = 15;
            p.Do("click btnHero");
            var main = Hub(p);
            Assert.Contains("nameHeroText \"Farmine\"", main);
            Assert.Contains("attackTxt \"17\"", main);
            Assert.Contains("healthTxt \"488\"", main);
            Assert.Contains("shieldTxt \"2\"", main);
            Assert.Contains("moveTxt \"110\"", main);
            // The health slider holds the shown 488 as a fraction of 598, compared to four
            // decimals.
            Assert.Equal(488f / 598f, Play.Find("sliderHealth").GetComponent<Slider>().value, 4);
            // indexHero 1 is the second hero; it is saved, which is why the restart below opens on
            // it.
            Assert.Equal(1, Perloader.ins.indexHero);
            // The next start shows the saved hero.
            p.Do("quit");
            p.Start();
            // The short wait lets the restarted scene load before the hub is printed.
            Assert.Contains("nameHeroText \"Farmine\"", p.Do("wait 0.1", "show MainScreen"));
            main = p.Do("click btnHero", "show MainScreen");
            Assert.Contains("nameHeroText \"Slayer\"", main);
            Assert.Contains("attackTxt \"16\"", main);
            Assert.Equal(0, Perloader.ins.indexHero);
        }

        [Fact]
        public void MusicVolumeDrivesMixerAndIsKept()
        {
            using var p = new Play();
            p.Register();
            // "set" moves the slider; the mixer's BackGroundVol parameter must follow with the
            // same value.
            p.Do("click settingBtn", "set sliderBG -20");
            var mix = UnityEngine.Object.FindObjectOfType<MixLevels>();
            Assert.True(mix.masterMixer.GetFloat("BackGroundVol", out var bg));
            Assert.Equal(-20f, bg);
            p.Do("quit");
            p.Start();
            p.Do("click settingBtn");
            Assert.Contains("sliderBG [slider -20]", p.Do("show SettingDialog"));
            // The effects slider was never touched and stays at 0.
            Assert.Contains("sliderFX [slider 0]", p.Do("show SettingDialog"));
        }

        [Fact]
        public void BackKeyOpensExitWhichSavesAndEnds()
        {
            using var p = new Play();
            p.Register();
            Assert.False(Play.Shown("ExitDialog"));
            // Escape is sent as a down and then an up; the dialog must already be open after the
            // down.
            p.Do("key Escape down");
            Assert.True(Play.Shown("ExitDialog"));
            p.Do("key Escape up", "click btnExitGame");
            // Host.Ended reports that the game quit; the next Start finding the name and skipping
            // the splash shows the exit saved first.
            Assert.True(p.Host.Ended);
            p.Start();
            Assert.Equal("Ana", Perloader.ins.Name);
            Assert.True(Play.Shown("MainScreen"));
        }

        [Fact]
        public void TournamentIsComingSoon()
        {
            using var p = new Play();
            p.Register();
            p.Do("click tournamentBtn");
            Assert.Contains("\"Comming Soon\"", p.Do("show NotificationDialog"));
            p.Do("click NotificationDialog/btnClose");
            Assert.False(Play.Shown("NotificationDialog"));
        }

        [Fact]
        public void FightHintSkippedForGood()
        {
            using var p = new Play();
            p.Register();
            // Right after registering, the fight hint shows and the upgrade hint does not.
            Assert.True(Play.Shown("fightGameTutorial"));
            Assert.False(Play.Shown("clickUpgradeTutorial"));
            p.Do("click fightGameTutorial/skipBtn");
            Assert.False(Play.Shown("fightGameTutorial"));
            // Tutorials slot 1 holds the fight hint's done flag, which keeps it hidden after the
            // restart.
            Assert.Equal(1, Perloader.ins.Tutorials[1]);
            p.Do("quit");
            p.Start();
            Assert.True(Play.Shown("MainScreen"));
            Assert.False(Play.Shown("fightGameTutorial"));
        }
    }
}
