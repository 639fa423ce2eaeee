// Replaces the Google Play Games plugin's PlayGamesLeaderboard; plain stand-in for the service (the server is not rebuilt).
namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using UnityEngine.SocialPlatforms;
    using Range = UnityEngine.SocialPlatforms.Range;

    /// <summary>
    /// A board object for ILeaderboard.LoadScores: id, timeScope, range (from is 1-based), userScope
    /// and an optional user filter. After loading, localUserScore holds the player's row.
    /// </summary>
    public class PlayGamesLeaderboard : ILeaderboard
    {
        private string mId;
        private UserScope mUserScope;
        private Range mRange;
        private TimeScope mTimeScope;
        private string[] mFilteredUserIds;

        private IScore mLocalUserScore;

        public PlayGamesLeaderboard(string id)
        {
            mId = id;
            mTimeScope = TimeScope.AllTime;
            mUserScope = UserScope.Global;
            mRange = new Range(1, 10);
        }

        public void SetUserFilter(string[] userIDs)
        {
            mFilteredUserIds = userIDs;
        }

        public void LoadScores(Action<bool> callback)
        {
            PlayGamesPlatform.Instance.LoadScores(this, callback);
        }

        public string id
        {
            get { return mId; }
            set { mId = value; }
        }

        public UserScope userScope
        {
            get { return mUserScope; }
        }

        public Range range
        {
            get { return mRange; }
        }

        public TimeScope timeScope
        {
            get { return mTimeScope; }
            set { mTimeScope = value; }
        }

        public IScore localUserScore
        {
            get { return mLocalUserScore; }
        }

        public string[] userIds
        {
            get { return mFilteredUserIds; }
        }

        /// <summary>Fills the board from one page of data; answers whether the data was valid.</summary>
        internal bool SetFromData(LeaderboardScoreData data)
        {
            if (data.Valid)
            {
                mLocalUserScore = data.PlayerScore;
            }
            return data.Valid;
        }
    }
}
