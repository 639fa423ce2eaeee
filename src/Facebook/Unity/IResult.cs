/*
 * Base contract that the other result interfaces extend: an Error string, the parsed
 * ResultDictionary, the RawResult string and a Cancelled flag, all read-only.
 */
namespace Facebook.Unity
{
    using System.Collections.Generic;

    public interface IResult
    {
        string Error
        {
            get;
        }

        IDictionary<string, object> ResultDictionary
        {
            get;
        }

        string RawResult
        {
            get;
        }

        bool Cancelled
        {
            get;
        }
    }
}
