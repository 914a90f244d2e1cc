/*
 * Tests for first launch, name registration and saving, each driving the game through a Play
 * session with text commands ("show", "click", "wait", "quit") and checking the screen dumps it
 * returns, Perloader.ins and the database file at p.Db. A name must be free and the game must be
 * online for it to register. A registered profile is written out on quit, and the next p.Start()
 * loads it without showing the register panel again.
 */
using System;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>First launch, name registration, saving.</summary>
    public class StartTests
    {
        [Fact]
        public void FirstLaunchShowsTheRegisterPanel()
        {
            using var p = new Play();
            var screen = p.Do("show registerPanel");
            Assert.Contains("inputFieldName", screen);
            Assert.Contains("btnCreate [button]", screen);
            Assert.Contains("btnRandom [button]", screen);
        }

        [Fact]
        public void RandomFillsTheFieldFromTheNamesList()
        {
            using var p = new Play();
            p.Do("click btnRandom");
            // The names file is split on CRLF with empty entries dropped, so a trailing newline
            // adds no blank name that could match an empty field.
            var names = File.ReadAllText(Path.Combine(GameHost.Build.DataDir, "names.txt")).Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
            // The true argument also searches inactive children, so the field is found whether or
            // not its panel is still shown.
            Assert.Contains(Perloader.ins.GetComponentInChildren<TMPro.TMP_InputField>(true).text, names);
        }

        [Fact]
        public void RegisteringHidesThePanelAndStoresTheName()
        {
            using var p = new Play();
            p.Register("Ana");
            Assert.False(Play.Shown("registerPanel"));
            // The dump is compared exactly, so the hidden panel must report no children at all,
            // only its inactive marker.
            Assert.Equal("registerPanel (inactive)", p.Do("show registerPanel"));
            Assert.Equal("Ana", Perloader.ins.Name);
            Assert.Contains("\"Ana\"", File.ReadAllText(p.Db));
        }

        [Fact]
        public void ATakenNameIsRefusedAndThePanelStays()
        {
            // The database is seeded with "Ana" already under Names, so registering the same name
            // must be refused.
            using var p = new Play(db: "{\"Names\":{\"Ana\":true}}");
            p.Register("Ana");
            Assert.Contains("This Name already exists", p.Do("show alreadyName"));
            Assert.True(Play.Shown("registerPanel"));
        }

        [Fact]
        public void OfflineOrEmptyCreatesNothing()
        {
            using (var p = new Play(offline: true))
            {
                p.Register("Ana");
                Assert.Contains("You Need internet for create name", p.Do("show alreadyName"));
                // The name stays "0", the value Perloader holds before any registration.
                Assert.Equal("0", Perloader.ins.Name);
            }
            using (var p = new Play())
            {
                // The field is left empty; the short wait gives any delayed reaction time to
                // appear before the checks.
                p.Do("click btnCreate", "wait 0.2");
                Assert.False(Play.Shown("alreadyName"));
                Assert.True(Play.Shown("registerPanel"));
                // A missing database file also passes; the check only fails if a file exists and
                // has a Names entry.
                Assert.False(File.Exists(p.Db) && File.ReadAllText(p.Db).Contains("Names"));
            }
        }

        [Fact]
        public void QuitSavesAndTheNextStartLoadsTheProfile()
        {
            using var p = new Play();
            p.Register("Ana");
            Perloader.ins.Gold = 1234;
            p.Do("quit");
            p.Start();
            // The wait lets the restarted game finish loading the profile before its values are
            // read.
            p.Do("wait 0.1");
            Assert.False(Play.Shown("registerPanel"));
            Assert.Equal("Ana", Perloader.ins.Name);
            Assert.Equal(1234, Perloader.ins.Gold);
        }
    }
}
