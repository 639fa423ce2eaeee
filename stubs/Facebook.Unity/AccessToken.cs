// Replaces the Facebook SDK's AccessToken; plain stand-in for the service (the server is not rebuilt).
namespace Facebook.Unity
{
    using System;

    /// <summary>The session token of the logged-in user; CurrentAccessToken is null while logged out.</summary>
    public class AccessToken
    {
        internal AccessToken(string tokenString, string userId, DateTime expirationTime)
        {
            TokenString = tokenString;
            UserId = userId;
            ExpirationTime = expirationTime;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }

        public DateTime ExpirationTime { get; private set; }

        public string UserId { get; private set; }
    }
}
