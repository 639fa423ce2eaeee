// Part of the Unity engine stand-in: Social and UnityEngine.SocialPlatforms (the API; Social forwards to Social.Active, which the Google Play stand-in sets; until then a local platform where nobody is signed in).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static ISocialPlatform s_Active;

        public static ISocialPlatform Active
        {
            get { if (s_Active == null) s_Active = new Local(); return s_Active; }
            set { s_Active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { Active.LoadUsers(userIDs, callback); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public enum UserScope { Global, FriendsOnly }
    public enum TimeScope { Today, Week, AllTime }

    public struct Range
    {
        public int from;
        public int count;
        public Range(int fromValue, int valueCount) { from = fromValue; count = valueCount; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void Authenticate(ILocalUser user, Action<bool> callback);
    }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    public interface IScore
    {
        long value { get; }
        string formattedValue { get; }
        string userID { get; }
        int rank { get; }
    }

    public interface ILeaderboard
    {
        void SetUserFilter(string[] userIDs);
        void LoadScores(Action<bool> callback);
        string id { get; set; }
        UserScope userScope { get; }
        Range range { get; }
        TimeScope timeScope { get; set; }
        IScore localUserScore { get; }
    }

    // The default platform before the Google Play stand-in is activated: nobody signs in, nothing is stored.
    public class Local : ISocialPlatform
    {
        private readonly Impl.LocalUser m_User = new Impl.LocalUser();

        public ILocalUser localUser { get { return m_User; } }
        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { if (callback != null) callback(new IUserProfile[0]); }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (callback != null) callback(false); }
        public void ReportScore(long score, string board, Action<bool> callback) { if (callback != null) callback(false); }
        public void ShowAchievementsUI() { }
        /// <summary>
        /// Always calls back with false and leaves localUser signed out, unlike Unity's Local
        /// platform, which signs the local user in and calls back with true.
        /// </summary>
        public void Authenticate(ILocalUser user, Action<bool> callback) { if (callback != null) callback(false); }
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    public class UserProfile : IUserProfile
    {
        protected string m_UserName = "";
        protected string m_ID = "";

        public string userName { get { return m_UserName; } }
        public string id { get { return m_ID; } }
    }

    public class LocalUser : UserProfile, ILocalUser
    {
        private bool m_Authenticated;

        public void Authenticate(Action<bool> callback) { Social.Active.Authenticate(this, callback); }
        public bool authenticated { get { return m_Authenticated; } }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
    }
}
