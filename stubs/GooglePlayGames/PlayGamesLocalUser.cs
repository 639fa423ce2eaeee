// Replaces the Google Play Games plugin's PlayGamesLocalUser; plain stand-in for the service (the server is not rebuilt).
namespace GooglePlayGames
{
    using System;
    using UnityEngine;
    using UnityEngine.SocialPlatforms;

    /// <summary>
    /// The signed-in player, read through the platform: userName is "" and id "0" while signed
    /// out, as in the plugin.
    /// </summary>
    public class PlayGamesLocalUser : PlayGamesUserProfile, ILocalUser
    {
        internal PlayGamesPlatform mPlatform;

        internal PlayGamesLocalUser(PlayGamesPlatform plaf)
            : base("localUser", string.Empty, string.Empty)
        {
            mPlatform = plaf;
        }

        public void Authenticate(Action<bool> callback)
        {
            mPlatform.Authenticate(callback);
        }

        public bool authenticated
        {
            get { return mPlatform.IsAuthenticated(); }
        }

        public override string userName
        {
            get { return mPlatform.GetUserDisplayName(); }
        }

        public override string id
        {
            get { return mPlatform.GetUserId(); }
        }
    }
}
