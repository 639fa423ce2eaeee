// Replaces the Google Play Games plugin's PlayGamesScore; plain stand-in for the service (the server is not rebuilt).
namespace GooglePlayGames
{
    using System;
    using UnityEngine.SocialPlatforms;

    /// <summary>One row of a board: the player, the value, the rank (1 = best; 0 = no score).</summary>
    public class PlayGamesScore : IScore
    {
        private string mLbId;
        private long mValue;
        private ulong mRank;
        private string mPlayerId;
        private string mMetadata;
        private DateTime mDate;

        internal PlayGamesScore(DateTime date, string leaderboardId, ulong rank, string playerId, ulong value, string metadata)
        {
            mDate = date;
            mLbId = leaderboardId;
            mRank = rank;
            mPlayerId = playerId;
            mValue = (long)value;
            mMetadata = metadata;
        }

        public long value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        public string formattedValue
        {
            get { return mValue.ToString(); }
        }

        public string userID
        {
            get { return mPlayerId; }
        }

        public int rank
        {
            get { return (int)mRank; }
        }
    }
}
