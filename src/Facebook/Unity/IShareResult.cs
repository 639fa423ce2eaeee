/*
 * Extends IResult with a single read-only PostId string for share results.
 */
namespace Facebook.Unity
{
    public interface IShareResult : IResult
    {
        string PostId
        {
            get;
        }
    }
}
