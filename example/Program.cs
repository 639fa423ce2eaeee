// Part of the host that plays Unity's part: the command line (options, then actions from the arguments or standard input).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Host
{
    public static class Program
    {
        const string Usage = "usage: example [--data DIR] [--seed N] [--scene NAME [--practice]] [--verbose] [actions...]\n" +
            "actions (one per argument or per stdin line): wait S | tap [X Y|left|right] | swipe up|down|left|right [left|right] | drag DX DY |\n" +
            "  press NAME | release NAME | click NAME | key NAME | fire | remote match|join|send|leave|fail|show ... | show | quit";

        public static int Main(string[] args)
        {
            string data = Path.Combine(Directory.GetCurrentDirectory(), "data"), scene = null;
            int seed = 1;
            bool verbose = false, practice = false;
            var actions = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                if (a == "--data" && i + 1 < args.Length) data = args[++i];
                else if (a == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i], CultureInfo.InvariantCulture);
                else if (a == "--scene" && i + 1 < args.Length) scene = args[++i];
                else if (a == "--practice") practice = true;
                else if (a == "--verbose" || a == "-v") verbose = true;
                else if (a == "--help" || a == "-h") { Console.WriteLine(Usage); return 0; }
                else if (a.StartsWith("--")) { Console.Error.WriteLine(Usage); return 2; }
                else actions.Add(a);
            }
            // On the command line each action is one argument ("wait 5") or spread over several (wait 5 show): regroup by verb.
            actions = Regroup(actions);

            var player = new Player(data, seed, verbose);
            if (scene == null) player.Start();
            else if (!player.StartIn(scene, practice)) return 2;

            if (actions.Count > 0)
            {
                foreach (var a in actions) if (!player.Do(a)) break;
                return 0;
            }
            bool any = false;
            string line;
            while (!player.Stopped && (line = Console.In.ReadLine()) != null)
            {
                any = true;
                if (!player.Do(line)) break;
            }
            if (!any)
            {
                // nothing to do: the start and a wait so the menu shows, then the screen
                player.Do("wait 3");
                player.Do("show");
            }
            return 0;
        }

        /// <summary>Joins each verb with its arguments: wait S, click NAME, drag DX DY, tap [X Y|left|right]... (an argument with spaces is a whole action).</summary>
        static List<string> Regroup(List<string> words)
        {
            var list = new List<string>();
            for (int i = 0; i < words.Count; i++)
            {
                string w = words[i];
                int need = 0;
                switch (w.ToLowerInvariant())
                {
                    case "wait": case "press": case "release": case "click": case "key": need = 1; break;
                    case "drag": need = 2; break;
                    case "swipe": need = i + 2 < words.Count && (words[i + 2] == "left" || words[i + 2] == "right") ? 2 : 1; break;
                    case "tap":
                        if (i + 1 < words.Count && (words[i + 1] == "left" || words[i + 1] == "right")) need = 1;
                        else if (i + 1 < words.Count && float.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out _)) need = 2;
                        break;
                }
                for (int k = 0; k < need && i + 1 < words.Count; k++) w += " " + words[++i];
                list.Add(w);
            }
            return list;
        }
    }
}
