// Replaces the Facebook SDK's AccessToken; plain stand-in for the service (the server is not rebuilt).
namespace Facebook.Unity
{
    using System;
    using System.Collections.Generic;

    /// <summary>The session token of the logged-in user; CurrentAccessToken is null while logged out.</summary>
    public class AccessToken
    {
        internal AccessToken(string tokenString, string userId, DateTime expirationTime, IEnumerable<string> permissions, DateTime? lastRefresh)
        {
            TokenString = tokenString;
            UserId = userId;
            ExpirationTime = expirationTime;
            Permissions = permissions;
            LastRefresh = lastRefresh;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }

        public DateTime ExpirationTime { get; private set; }

        public IEnumerable<string> Permissions { get; private set; }

        public string UserId { get; private set; }

        public DateTime? LastRefresh { get; private set; }

        public override string ToString()
        {
            return "AccessToken: user " + UserId + ", expires " + ExpirationTime.ToString("u");
        }
    }
}
