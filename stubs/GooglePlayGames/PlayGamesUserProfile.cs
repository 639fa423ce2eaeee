// Replaces the Google Play Games plugin's PlayGamesUserProfile; plain stand-in for the service (the server is not rebuilt).
namespace GooglePlayGames
{
    using UnityEngine;
    using UnityEngine.SocialPlatforms;

    /// <summary>A player's public profile. The stand-in has no avatars.</summary>
    public class PlayGamesUserProfile : IUserProfile
    {
        private string mDisplayName;
        private string mPlayerId;
        private string mAvatarUrl;

        internal PlayGamesUserProfile(string displayName, string playerId, string avatarUrl)
        {
            mDisplayName = displayName;
            mPlayerId = playerId;
            mAvatarUrl = avatarUrl;
        }

        public virtual string userName
        {
            get { return mDisplayName; }
        }

        public virtual string id
        {
            get { return mPlayerId; }
        }

        public override bool Equals(object obj)
        {
            PlayGamesUserProfile other = obj as PlayGamesUserProfile;
            return other != null && other.id == id;
        }

        public override int GetHashCode()
        {
            return id != null ? id.GetHashCode() : 0;
        }

        public override string ToString()
        {
            return string.Format("[Player: '{0}' (id {1})]", userName, id);
        }
    }
}
