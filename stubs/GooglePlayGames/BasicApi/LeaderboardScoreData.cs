// Replaces the Google Play Games plugin's LeaderboardScoreData; plain stand-in for the service (the server is not rebuilt).
namespace GooglePlayGames.BasicApi
{
    using UnityEngine.SocialPlatforms;

    /// <summary>
    /// One page of a board: its rows ranked from 1 (best) and the local player's row. An invalid
    /// answer (signed out) has no rows and a null PlayerScore.
    /// </summary>
    public class LeaderboardScoreData
    {
        private readonly string mId;
        private ResponseStatus mStatus;
        private string mTitle;
        private IScore mPlayerScore;
        private IScore[] mScores = new IScore[0];

        internal LeaderboardScoreData(string leaderboardId, ResponseStatus status)
        {
            mId = leaderboardId;
            mStatus = status;
        }

        public bool Valid
        {
            get { return mStatus == ResponseStatus.Success || mStatus == ResponseStatus.SuccessWithStale; }
        }

        public string Title
        {
            get { return mTitle; }
            internal set { mTitle = value; }
        }

        public string Id
        {
            get { return mId; }
        }

        public IScore PlayerScore
        {
            get { return mPlayerScore; }
            internal set { mPlayerScore = value; }
        }

        public IScore[] Scores
        {
            get { return mScores; }
            internal set { mScores = value ?? new IScore[0]; }
        }
    }
}
