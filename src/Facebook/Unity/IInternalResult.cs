/*
 * Adds a read-only CallbackId string to IResult; being internal, only this assembly sees it.
 */
namespace Facebook.Unity {

    internal interface IInternalResult : IResult
    {
        string CallbackId
        {
            get;
        }
    }
}
