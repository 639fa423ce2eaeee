// Replaces the Google Play Games plugin's PlayGamesUserProfile; plain stand-in for the service (the server is not rebuilt).
namespace GooglePlayGames
{
    using UnityEngine;
    using UnityEngine.SocialPlatforms;

    /// <summary>A player's public profile. The stand-in has no avatars (avatarUrl is ignored).</summary>
    public class PlayGamesUserProfile : IUserProfile
    {
        private string mDisplayName;
        private string mPlayerId;

        internal PlayGamesUserProfile(string displayName, string playerId, string avatarUrl)
        {
            mDisplayName = displayName;
            mPlayerId = playerId;
        }

        public virtual string userName
        {
            get { return mDisplayName; }
        }

        public virtual string id
        {
            get { return mPlayerId; }
        }
    }
}
