/*
 * Wraps one GameHost run for the tests. Each instance gets a unique temporary folder holding its
 * prefs and database JSON files, so no two tests share saved state. The assembly attribute turns
 * off parallel test runs, since lookups such as Find are static. Start can be called again after a
 * "quit" command to relaunch the game over the same files.
 */
using System;
using System.IO;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A game started through the host, with its own prefs and database files.</summary>
    public sealed class Play : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
        public string Prefs => Path.Combine(Dir, "PlayerPrefs.json");
        public string Db => Path.Combine(Dir, "firebase.json");
        public GameHost.GameHost Host;

        /// <summary>
        /// Optional prefs and db text seed the files before the first start; offline and seed go
        /// straight to the host.
        /// </summary>
        public Play(bool offline = false, int seed = 1, string prefs = null, string db = null)
        {
            Directory.CreateDirectory(Dir);
            if (prefs != null) File.WriteAllText(Prefs, prefs);
            if (db != null) File.WriteAllText(Db, db);
            Start(offline, seed);
        }

        public void Start(bool offline = false, int seed = 1) => Host = new GameHost.GameHost(Prefs, Db, offline, seed);

        /// <summary>Runs each command line; returns what the last printed.</summary>
        public string Do(params string[] lines)
        {
            string output = "";
            // Only the last command's output is kept; earlier outputs are overwritten.
            foreach (var line in lines) output = Host.Run(line);
            return output;
        }

        /// <summary>Registers a name, as a new player does first.</summary>
        public Play Register(string name = "Ana")
        {
            Do("set inputFieldName " + name, "click btnCreate", "wait 0.2");
            return this;
        }

        public static GameObject Find(string name) => GameHost.GameHost.Find(name);

        /// <summary>
        /// An object counts as shown when the host's Find returns it, so hidden objects read as
        /// absent.
        /// </summary>
        public static bool Shown(string name) => Find(name) != null;

        public void Dispose()
        {
            // IOExceptions from deleting the folder are swallowed so that disposing never fails a
            // test.
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
