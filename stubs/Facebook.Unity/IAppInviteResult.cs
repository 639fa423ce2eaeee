// Replaces the Facebook SDK's IAppInviteResult; plain stand-in for the service (the server is not rebuilt).
namespace Facebook.Unity
{
    /// <summary>The result of an app invite.</summary>
    public interface IAppInviteResult : IResult
    {
    }
}
