// Replaces the Facebook SDK's AccessToken; plain stand-in for the service (the server is not rebuilt).
namespace Facebook.Unity
{
    /// <summary>The session token of a login; the game reads nothing from it.</summary>
    public class AccessToken
    {
        internal AccessToken()
        {
        }
    }
}
