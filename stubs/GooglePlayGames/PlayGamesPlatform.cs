// Replaces the Google Play Games plugin's PlayGamesPlatform (sign-in, leaderboards, achievements); plain stand-in for the service (the server is not rebuilt).
namespace GooglePlayGames
{
    using System;
    using System.Collections.Generic;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.OurUtils;
    using UnityEngine;
    using UnityEngine.SocialPlatforms;

    /// <summary>
    /// The Play Games social platform, answered on this machine:
    /// - Sign-in succeeds as the local player: name from the environment variable GPGS_PLAYER_NAME
    ///   (default "Player"), id "local_player". A silent sign-in succeeds only if the player signed
    ///   in before and has not signed out since (gpgs_session.txt).
    /// - Reported scores are kept in gpgs_scores.txt (see PlayGamesStore) and LoadScores ranks them
    ///   for the board's time span.
    /// - Achievements are kept in gpgs_achievements.txt; ShowAchievementsUI logs them.
    /// - Signed out, reports call back false and LoadScores calls back an invalid, empty page.
    /// Sign-in, reports and achievements call back before the call returns; the loads of scores
    /// and users call back on the next frame, as the service answers later (PlayGamesHelperObject).
    /// </summary>
    public class PlayGamesPlatform : ISocialPlatform
    {
        internal const string LocalPlayerId = "local_player";
        internal const string PlayerNameSetting = "GPGS_PLAYER_NAME";

        private static volatile PlayGamesPlatform sInstance = null;

        private readonly PlayGamesLocalUser mLocalUser;
        private bool mAuthenticated;
        private string mPlayerName = string.Empty;
        private string mDefaultLbUi;

        internal PlayGamesPlatform()
        {
            mLocalUser = new PlayGamesLocalUser(this);
        }

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (sInstance == null)
                {
                    Log("Instance was not initialized, using default configuration.");
                    InitializeInstance(PlayGamesClientConfiguration.DefaultConfiguration);
                }
                return sInstance;
            }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (sInstance != null)
            {
                Debug.LogWarning("[GPGS] PlayGamesPlatform already initialized. Ignoring this call.");
                return;
            }
            sInstance = new PlayGamesPlatform();
        }

        /// <summary>Makes this platform Social.Active and answers it.</summary>
        public static PlayGamesPlatform Activate()
        {
            Log("Activating PlayGamesPlatform.");
            Social.Active = PlayGamesPlatform.Instance;
            return PlayGamesPlatform.Instance;
        }

        /// <summary>Test hook: forgets the in-memory sign-in (the files stay).</summary>
        internal static void ResetStandIn()
        {
            if (sInstance != null)
            {
                sInstance.mAuthenticated = false;
                sInstance.mPlayerName = string.Empty;
            }
        }

        public ILocalUser localUser
        {
            get { return mLocalUser; }
        }

        /// <summary>Real-time multiplayer (see RealTimeMultiplayerClient).</summary>
        public GooglePlayGames.BasicApi.Multiplayer.RealTimeMultiplayerClient RealTime
        {
            get { return GooglePlayGames.BasicApi.Multiplayer.RealTimeMultiplayerClient.Instance; }
        }

        // ---------- sign-in ----------

        public void Authenticate(Action<bool> callback)
        {
            Authenticate(callback, false);
        }

        public void Authenticate(Action<bool> callback, bool silent)
        {
            Authenticate((bool ok, string msg) => { if (callback != null) callback(ok); }, silent);
        }

        public void Authenticate(Action<bool, string> callback, bool silent)
        {
            if (!mAuthenticated)
            {
                if (silent && !PlayGamesStore.SessionSignedIn())
                {
                    Log("Silent sign-in failed: the player is not signed in on this device (never signed in, or signed out).");
                    if (callback != null)
                    {
                        callback(false, "Authentication failed");
                    }
                    return;
                }
                string name = Environment.GetEnvironmentVariable(PlayerNameSetting);
                mPlayerName = string.IsNullOrEmpty(name) ? "Player" : name;
                mAuthenticated = true;
                PlayGamesStore.SetSession(true);
                Debug.Log("[GPGS] Signed in as " + mPlayerName + " (" + LocalPlayerId + ").");
            }
            if (callback != null)
            {
                callback(true, string.Empty);
            }
        }

        public void Authenticate(ILocalUser unused, Action<bool> callback)
        {
            Authenticate(callback, false);
        }

        public bool IsAuthenticated()
        {
            return mAuthenticated;
        }

        public void SignOut()
        {
            if (mAuthenticated)
            {
                Debug.Log("[GPGS] Signed out.");
            }
            mAuthenticated = false;
            mPlayerName = string.Empty;
            PlayGamesStore.SetSession(false);
        }

        /// <summary>The player id, or "0" while signed out.</summary>
        public string GetUserId()
        {
            return mAuthenticated ? LocalPlayerId : "0";
        }

        /// <summary>The player name, or "" while signed out.</summary>
        public string GetUserDisplayName()
        {
            return mAuthenticated ? mPlayerName : string.Empty;
        }

        public void LoadUsers(string[] userIds, Action<IUserProfile[]> callback)
        {
            List<IUserProfile> users = new List<IUserProfile>();
            if (mAuthenticated && userIds != null)
            {
                foreach (string uid in userIds)
                {
                    if (uid == LocalPlayerId)
                    {
                        users.Add(new PlayGamesUserProfile(mPlayerName, LocalPlayerId, null));
                        continue;
                    }
                    string name = PlayGamesStore.NameOf(uid);
                    if (name != null)
                    {
                        users.Add(new PlayGamesUserProfile(name, uid, null));
                    }
                }
            }
            if (callback != null)
            {
                IUserProfile[] result = users.ToArray();
                PlayGamesHelperObject.RunOnGameThread(() => callback(result));
            }
        }

        // ---------- achievements ----------

        /// <summary>100 or more unlocks; less keeps the percent (0 reveals).</summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!mAuthenticated || string.IsNullOrEmpty(achievementID))
            {
                Log("ReportProgress can only be called after authentication.");
                if (callback != null)
                {
                    callback(false);
                }
                return;
            }
            PlayGamesStore.AchievementRow a = PlayGamesStore.UpdateAchievement(achievementID, r =>
            {
                if (progress >= 100.0)
                {
                    r.Unlocked = true;
                    r.Percent = 100.0;
                }
                else if (progress > r.Percent)
                {
                    r.Percent = progress;
                }
            });
            Debug.Log("[GPGS] Achievement " + achievementID + (a.Unlocked ? " unlocked." : " at " + a.Percent + "%."));
            if (callback != null)
            {
                callback(true);
            }
        }

        /// <summary>
        /// Adds steps. The total number of steps is set on the server, which is not rebuilt, so an
        /// incremental achievement is not unlocked by its steps here.
        /// </summary>
        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            if (!mAuthenticated || string.IsNullOrEmpty(achievementID))
            {
                Log("IncrementAchievement can only be called after authentication.");
                if (callback != null)
                {
                    callback(false);
                }
                return;
            }
            PlayGamesStore.AchievementRow a = PlayGamesStore.UpdateAchievement(achievementID, r => r.Steps += steps);
            Debug.Log("[GPGS] Achievement " + achievementID + " incremented by " + steps + " to " + a.Steps + " steps.");
            if (callback != null)
            {
                callback(true);
            }
        }

        /// <summary>Logs the kept achievements, as the achievements screen would show them.</summary>
        public void ShowAchievementsUI()
        {
            if (!mAuthenticated)
            {
                Log("ShowAchievementsUI can only be called after authentication.");
                return;
            }
            List<PlayGamesStore.AchievementRow> rows = PlayGamesStore.LoadAchievements();
            Debug.Log("[GPGS] Achievements (" + rows.Count + "):");
            foreach (PlayGamesStore.AchievementRow r in rows)
            {
                Debug.Log("[GPGS]   " + r.Id + ": " + (r.Unlocked ? "unlocked" : "locked")
                    + ", steps " + r.Steps + ", " + r.Percent + "%");
            }
        }

        // ---------- leaderboards ----------

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!mAuthenticated || string.IsNullOrEmpty(board))
            {
                Log("ReportScore can only be called after authentication.");
                if (callback != null)
                {
                    callback(false);
                }
                return;
            }
            PlayGamesStore.AddScore(board, LocalPlayerId, mPlayerName, score);
            Debug.Log("[GPGS] Score " + score + " reported to " + board + ".");
            if (callback != null)
            {
                callback(true);
            }
        }

        /// <summary>The ISocialPlatform form: the top 25 all-time public scores.</summary>
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount,
            LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            LeaderboardScoreData data = MakePage(leaderboardId, start, 1, rowCount, collection, timeSpan, null);
            if (callback != null)
            {
                PlayGamesHelperObject.RunOnGameThread(() => callback(data));
            }
        }

        public void LoadScores(ILeaderboard board, Action<bool> callback)
        {
            LeaderboardTimeSpan span = board.timeScope == TimeScope.Today ? LeaderboardTimeSpan.Daily
                : board.timeScope == TimeScope.Week ? LeaderboardTimeSpan.Weekly : LeaderboardTimeSpan.AllTime;
            LeaderboardCollection collection = board.userScope == UserScope.FriendsOnly
                ? LeaderboardCollection.Social : LeaderboardCollection.Public;
            PlayGamesLeaderboard pgl = board as PlayGamesLeaderboard;
            string[] filter = pgl != null ? pgl.userIds : null;
            int from = board.range.from > 0 ? board.range.from : 1;
            int count = board.range.count > 0 ? board.range.count : 25;
            LeaderboardScoreData data = MakePage(board.id, LeaderboardStart.TopScores, from, count, collection, span, filter);
            bool ok = pgl != null ? pgl.SetFromData(data) : data.Valid;
            if (callback != null)
            {
                PlayGamesHelperObject.RunOnGameThread(() => callback(ok));
            }
        }

        public ILeaderboard CreateLeaderboard()
        {
            return new PlayGamesLeaderboard(mDefaultLbUi);
        }

        public void SetDefaultLeaderboardForUI(string lbid)
        {
            mDefaultLbUi = lbid;
        }

        /// <summary>
        /// One page of a board. from is the 1-based first rank of a TopScores page; a
        /// PlayerCentered page puts the player's row in the middle. Social holds only the player.
        /// A user filter keeps only those players' rows, with their ranks on the whole board.
        /// </summary>
        private LeaderboardScoreData MakePage(string leaderboardId, LeaderboardStart start, int from, int rowCount,
            LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, string[] filter)
        {
            if (!mAuthenticated)
            {
                Log("LoadScores can only be called after authentication.");
                return new LeaderboardScoreData(leaderboardId, ResponseStatus.NotAuthorized);
            }
            if (string.IsNullOrEmpty(leaderboardId))
            {
                return new LeaderboardScoreData(leaderboardId, ResponseStatus.InternalError);
            }
            List<PlayGamesStore.ScoreRow> ranked = PlayGamesStore.Ranked(leaderboardId, timeSpan);
            if (collection == LeaderboardCollection.Social)
            {
                ranked = ranked.FindAll(r => r.PlayerId == LocalPlayerId);
            }
            List<PlayGamesScore> all = new List<PlayGamesScore>();
            PlayGamesScore mine = null;
            for (int i = 0; i < ranked.Count; i++)
            {
                PlayGamesStore.ScoreRow r = ranked[i];
                PlayGamesScore s = new PlayGamesScore((ulong)(i + 1), r.PlayerId, (ulong)r.Value);
                all.Add(s);
                if (r.PlayerId == LocalPlayerId)
                {
                    mine = s;
                }
            }
            if (filter != null && filter.Length > 0)
            {
                all = all.FindAll(s => Array.IndexOf(filter, s.userID) >= 0);
            }
            int first;
            if (start == LeaderboardStart.PlayerCentered && mine != null && all.Contains(mine))
            {
                first = Math.Max(0, all.IndexOf(mine) - rowCount / 2);
            }
            else
            {
                first = Math.Max(0, from - 1);
            }
            List<IScore> page = new List<IScore>();
            for (int i = first; i < all.Count && page.Count < Math.Max(0, rowCount); i++)
            {
                page.Add(all[i]);
            }
            LeaderboardScoreData data = new LeaderboardScoreData(leaderboardId, ResponseStatus.Success);
            data.Title = leaderboardId;
            data.Scores = page.ToArray();
            // No score yet: a row with rank 0 and value 0, as the service answers.
            data.PlayerScore = mine ?? new PlayGamesScore(0, LocalPlayerId, 0);
            return data;
        }

        private static void Log(string msg)
        {
            if (DebugLogEnabled)
            {
                Debug.Log("[GPGS] " + msg);
            }
        }
    }
}
