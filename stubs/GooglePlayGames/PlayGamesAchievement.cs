// Replaces the Google Play Games plugin's PlayGamesAchievement; plain stand-in for the service (the server is not rebuilt).
namespace GooglePlayGames
{
    using System;
    using UnityEngine.SocialPlatforms;

    /// <summary>
    /// An achievement as kept by the stand-in: unlocked, the steps added by IncrementAchievement,
    /// and the last percent reported.
    /// </summary>
    public class PlayGamesAchievement : IAchievement
    {
        private string mId = string.Empty;
        private double mPercentComplete;
        private bool mCompleted;
        private int mCurrentSteps;
        private DateTime mLastModifiedTime = DateTime.MinValue;

        public PlayGamesAchievement()
        {
        }

        internal PlayGamesAchievement(string id, bool completed, int steps, double percent, DateTime lastModified)
        {
            mId = id;
            mCompleted = completed;
            mCurrentSteps = steps;
            mPercentComplete = completed ? 100.0 : percent;
            mLastModifiedTime = lastModified;
        }

        public void ReportProgress(Action<bool> callback)
        {
            PlayGamesPlatform.Instance.ReportProgress(mId, mPercentComplete, callback);
        }

        public string id
        {
            get { return mId; }
            set { mId = value; }
        }

        public double percentCompleted
        {
            get { return mPercentComplete; }
            set { mPercentComplete = value; }
        }

        public bool completed
        {
            get { return mCompleted; }
        }

        public bool hidden
        {
            get { return false; }
        }

        public DateTime lastReportedDate
        {
            get { return mLastModifiedTime; }
        }

        public int currentSteps
        {
            get { return mCurrentSteps; }
        }
    }
}
