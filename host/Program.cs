// dotnet run --project host -- [--prefs FILE] [--db FILE] [--offline] [--seed N]
using System;
using System.Globalization;

namespace GameHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string prefs = "PlayerPrefs.json", db = "firebase.json";
            bool offline = false;
            int? seed = null;
            // Options are read before the host is built; an unknown one ends the program with code
            // 2 before anything starts.
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--prefs": prefs = args[++i]; break;
                    case "--db": db = args[++i]; break;
                    case "--offline": offline = true; break;
                    case "--seed": seed = int.Parse(args[++i], CultureInfo.InvariantCulture); break;
                    default: Console.Error.WriteLine("unknown option: " + args[i]); return 2;
                }
            }
            var host = new GameHost(prefs, db, offline, seed);
            string line;
            // Lines are read until the host ends or input runs out, and commands that print
            // nothing add no empty line.
            while (!host.Ended && (line = Console.ReadLine()) != null)
            {
                var output = host.Run(line);
                if (output.Length > 0) Console.WriteLine(output);
            }
            // When input ends without a quit, the host still runs one, so the engine's quit runs
            // on every normal exit.
            if (!host.Ended) host.Run("quit");
            return 0;
        }
    }
}
