// Part of the Google Play Games stand-in (no counterpart in the plugin): the plain text files that keep the service's state; plain stand-in for the service (the server is not rebuilt).
namespace GooglePlayGames
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using GooglePlayGames.BasicApi;

    /// <summary>
    /// The stand-in's "server": three plain text files in Application.persistentDataPath, read and
    /// written on every call, tab-separated, one record a line, lines starting with '#' ignored.
    /// - gpgs_scores.txt: board, player id, player name, value, day (yyyy-MM-dd, local date).
    ///   One line per board, player and day, holding that day's best value.
    /// - gpgs_achievements.txt: id, unlocked (0/1), steps, percent.
    /// - gpgs_session.txt: "signed_in" or "signed_out" (what a silent sign-in finds).
    /// On boards for times (id containing RACE, HURDLE or SWIM, any case) lower is better; on all
    /// others higher is better.
    /// </summary>
    internal static class PlayGamesStore
    {
        internal const string ScoresFile = "gpgs_scores.txt";
        internal const string AchievementsFile = "gpgs_achievements.txt";
        internal const string SessionFile = "gpgs_session.txt";
        private const string DayFormat = "yyyy-MM-dd";

        internal class ScoreRow
        {
            public string Board;
            public string PlayerId;
            public string PlayerName;
            public long Value;
            public DateTime Day;
        }

        internal class AchievementRow
        {
            public string Id;
            public bool Unlocked;
            public int Steps;
            public double Percent;
        }

        private static string PathOf(string file)
        {
            string dir = UnityEngine.Application.persistentDataPath;
            if (string.IsNullOrEmpty(dir))
            {
                dir = ".";
            }
            return Path.Combine(dir, file);
        }

        private static List<string[]> ReadRecords(string file)
        {
            List<string[]> records = new List<string[]>();
            string path = PathOf(file);
            if (!File.Exists(path))
            {
                return records;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                records.Add(line.Split('\t'));
            }
            return records;
        }

        private static void WriteLines(string file, List<string> lines)
        {
            string path = PathOf(file);
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.WriteAllLines(path, lines.ToArray());
        }

        private static string Clean(string s)
        {
            return (s ?? string.Empty).Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
        }

        // ---------- session ----------

        internal static bool SessionSignedIn()
        {
            string path = PathOf(SessionFile);
            return File.Exists(path) && File.ReadAllText(path).Trim() == "signed_in";
        }

        internal static void SetSession(bool signedIn)
        {
            WriteLines(SessionFile, new List<string> { signedIn ? "signed_in" : "signed_out" });
        }

        // ---------- scores ----------

        internal static bool LowerIsBetter(string board)
        {
            string b = (board ?? string.Empty).ToUpperInvariant();
            return b.Contains("RACE") || b.Contains("HURDLE") || b.Contains("SWIM");
        }

        private static bool Better(string board, long a, long b)
        {
            return LowerIsBetter(board) ? a < b : a > b;
        }

        internal static List<ScoreRow> LoadScoreRows()
        {
            List<ScoreRow> rows = new List<ScoreRow>();
            foreach (string[] f in ReadRecords(ScoresFile))
            {
                long value;
                DateTime day;
                if (f.Length < 5
                    || !long.TryParse(f[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out value)
                    || !DateTime.TryParseExact(f[4], DayFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out day))
                {
                    continue;
                }
                rows.Add(new ScoreRow { Board = f[0], PlayerId = f[1], PlayerName = f[2], Value = value, Day = day });
            }
            return rows;
        }

        /// <summary>Keeps the value if it is the player's best on that board today.</summary>
        internal static void AddScore(string board, string playerId, string playerName, long value)
        {
            DateTime today = DateTime.Now.Date;
            List<ScoreRow> rows = LoadScoreRows();
            ScoreRow found = rows.Find(r => r.Board == board && r.PlayerId == playerId && r.Day == today);
            if (found == null)
            {
                rows.Add(new ScoreRow { Board = board, PlayerId = playerId, PlayerName = playerName, Value = value, Day = today });
            }
            else
            {
                found.PlayerName = playerName;
                if (Better(board, value, found.Value))
                {
                    found.Value = value;
                }
            }
            List<string> lines = new List<string> { "# board\tplayer id\tplayer name\tvalue\tday (best per board, player and day)" };
            foreach (ScoreRow r in rows)
            {
                lines.Add(Clean(r.Board) + "\t" + Clean(r.PlayerId) + "\t" + Clean(r.PlayerName) + "\t"
                    + r.Value.ToString(CultureInfo.InvariantCulture) + "\t" + r.Day.ToString(DayFormat, CultureInfo.InvariantCulture));
            }
            WriteLines(ScoresFile, lines);
        }

        /// <summary>
        /// The board's rows in the time span, one per player (their best), best first. A tie keeps
        /// the earlier day first.
        /// </summary>
        internal static List<ScoreRow> Ranked(string board, LeaderboardTimeSpan span)
        {
            DateTime today = DateTime.Now.Date;
            Dictionary<string, ScoreRow> best = new Dictionary<string, ScoreRow>();
            foreach (ScoreRow r in LoadScoreRows())
            {
                if (r.Board != board)
                {
                    continue;
                }
                if (span == LeaderboardTimeSpan.Daily && r.Day != today)
                {
                    continue;
                }
                if (span == LeaderboardTimeSpan.Weekly && r.Day <= today.AddDays(-7))
                {
                    continue;
                }
                ScoreRow b;
                if (!best.TryGetValue(r.PlayerId, out b) || Better(board, r.Value, b.Value)
                    || (r.Value == b.Value && r.Day < b.Day))
                {
                    best[r.PlayerId] = r;
                }
            }
            List<ScoreRow> ranked = new List<ScoreRow>(best.Values);
            bool lower = LowerIsBetter(board);
            ranked.Sort((a, b) =>
            {
                int c = lower ? a.Value.CompareTo(b.Value) : b.Value.CompareTo(a.Value);
                return c != 0 ? c : a.Day.CompareTo(b.Day);
            });
            return ranked;
        }

        /// <summary>The last name seen for a player id in the score file, or null.</summary>
        internal static string NameOf(string playerId)
        {
            string name = null;
            foreach (ScoreRow r in LoadScoreRows())
            {
                if (r.PlayerId == playerId)
                {
                    name = r.PlayerName;
                }
            }
            return name;
        }

        // ---------- achievements ----------

        internal static List<AchievementRow> LoadAchievements()
        {
            List<AchievementRow> rows = new List<AchievementRow>();
            foreach (string[] f in ReadRecords(AchievementsFile))
            {
                if (f.Length < 4)
                {
                    continue;
                }
                AchievementRow a = new AchievementRow { Id = f[0], Unlocked = f[1] == "1" };
                int.TryParse(f[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out a.Steps);
                double.TryParse(f[3], NumberStyles.Float, CultureInfo.InvariantCulture, out a.Percent);
                rows.Add(a);
            }
            return rows;
        }

        /// <summary>Changes one achievement (created if new) and writes the file back.</summary>
        internal static AchievementRow UpdateAchievement(string id, Action<AchievementRow> change)
        {
            List<AchievementRow> rows = LoadAchievements();
            AchievementRow a = rows.Find(r => r.Id == id);
            if (a == null)
            {
                a = new AchievementRow { Id = id };
                rows.Add(a);
            }
            change(a);
            List<string> lines = new List<string> { "# id\tunlocked (0/1)\tsteps\tpercent" };
            foreach (AchievementRow r in rows)
            {
                lines.Add(Clean(r.Id) + "\t" + (r.Unlocked ? "1" : "0") + "\t"
                    + r.Steps.ToString(CultureInfo.InvariantCulture) + "\t" + r.Percent.ToString("0.##", CultureInfo.InvariantCulture));
            }
            WriteLines(AchievementsFile, lines);
            return a;
        }
    }
}
