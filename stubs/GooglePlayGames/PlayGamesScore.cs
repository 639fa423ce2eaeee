// Replaces the Google Play Games plugin's PlayGamesScore; plain stand-in for the service (the server is not rebuilt).
namespace GooglePlayGames
{
    using UnityEngine.SocialPlatforms;

    /// <summary>One row of a board: the player, the value, the rank (1 = best; 0 = no score).</summary>
    public class PlayGamesScore : IScore
    {
        private long mValue;
        private ulong mRank;
        private string mPlayerId;

        internal PlayGamesScore(ulong rank, string playerId, ulong value)
        {
            mRank = rank;
            mPlayerId = playerId;
            mValue = (long)value;
        }

        public long value
        {
            get { return mValue; }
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
