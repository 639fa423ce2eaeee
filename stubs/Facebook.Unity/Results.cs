// Replaces the Facebook SDK's internal result classes; plain stand-in for the service (the server is not rebuilt).
namespace Facebook.Unity
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// A result as the stand-in answers it: ResultDictionary holds its values; RawResult is "{}" on
    /// success and empty with an Error; Error is null on success; Cancelled is true only for a
    /// cancelled dialog.
    /// </summary>
    internal class ResultBase : IResult
    {
        internal ResultBase(IDictionary<string, object> values, string error, bool cancelled)
        {
            ResultDictionary = values ?? new Dictionary<string, object>();
            Error = error;
            Cancelled = cancelled;
            RawResult = error != null ? string.Empty : "{}";
        }

        public string Error { get; private set; }

        public IDictionary<string, object> ResultDictionary { get; private set; }

        public string RawResult { get; protected set; }

        public bool Cancelled { get; private set; }
    }

    internal class LoginResult : ResultBase, ILoginResult
    {
        internal LoginResult(IDictionary<string, object> values, string error, bool cancelled, AccessToken token)
            : base(values, error, cancelled)
        {
            AccessToken = token;
        }

        public AccessToken AccessToken { get; private set; }
    }

    internal class GraphResult : ResultBase, IGraphResult
    {
        internal GraphResult(IDictionary<string, object> values, string error, Texture2D texture)
            : base(values, error, false)
        {
            Texture = texture;
            // ResultList always starts empty here, while the SDK's GraphResult fills it when the
            // response text is a JSON array.
            ResultList = new List<object>();
        }

        public IList<object> ResultList { get; private set; }

        public Texture2D Texture { get; private set; }
    }

    internal class AppLinkResult : ResultBase, IAppLinkResult
    {
        internal AppLinkResult(IDictionary<string, object> values, string url)
            : base(values, null, false)
        {
            Url = url;
            Extras = new Dictionary<string, object>();
        }

        public string Url { get; private set; }

        /// <summary>
        /// TargetUrl and Ref always give null, and Extras always starts empty, whatever the
        /// dictionary holds; the SDK's AppLinkResult reads these from its result dictionary.
        /// </summary>
        public string TargetUrl { get { return null; } }

        public string Ref { get { return null; } }

        public IDictionary<string, object> Extras { get; private set; }
    }

    internal class AppRequestResult : ResultBase, IAppRequestResult
    {
        internal AppRequestResult(IDictionary<string, object> values, string requestId, IEnumerable<string> to)
            : base(values, null, false)
        {
            RequestID = requestId;
            To = to;
        }

        public string RequestID { get; private set; }

        public IEnumerable<string> To { get; private set; }
    }

    internal class ShareResult : ResultBase, IShareResult
    {
        internal ShareResult(IDictionary<string, object> values, string postId)
            : base(values, null, false)
        {
            PostId = postId;
        }

        public string PostId { get; private set; }
    }

    internal class AppInviteResult : ResultBase, IAppInviteResult
    {
        internal AppInviteResult(IDictionary<string, object> values)
            : base(values, null, false)
        {
        }
    }
}
