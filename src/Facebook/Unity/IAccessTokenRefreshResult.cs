/*
 * Extends IResult with a single read-only AccessToken property for refresh results.
 */
namespace Facebook.Unity {

    public interface IAccessTokenRefreshResult : IResult
    {
        AccessToken AccessToken
        {
            get;
        }
    }
}
