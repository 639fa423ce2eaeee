// Replaces the Facebook SDK's internal result classes; plain stand-in for the service (the server is not rebuilt).
namespace Facebook.Unity
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// A result as the stand-in answers it: RawResult is a small JSON text and ResultDictionary the
    /// same values; Error is null on success; Cancelled is true only for a cancelled dialog.
    /// </summary>
    internal class ResultBase : IResult
    {
        internal ResultBase(IDictionary<string, object> values, string error, bool cancelled)
        {
            ResultDictionary = values ?? new Dictionary<string, object>();
            Error = error;
            Cancelled = cancelled;
            RawResult = error != null ? "{\"error\":" + Quote(error) + "}" : ToJson(ResultDictionary);
        }

        public string Error { get; private set; }

        public IDictionary<string, object> ResultDictionary { get; private set; }

        public string RawResult { get; protected set; }

        public bool Cancelled { get; private set; }

        public override string ToString()
        {
            return GetType().Name + ": " + RawResult;
        }

        internal static string ToJson(IDictionary<string, object> values)
        {
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, object> kv in values)
            {
                object v = kv.Value;
                string text;
                if (v == null)
                {
                    text = "null";
                }
                else if (v is bool)
                {
                    text = (bool)v ? "true" : "false";
                }
                else if (v is int || v is long)
                {
                    text = v.ToString();
                }
                else if (v is IEnumerable<string>)
                {
                    List<string> items = new List<string>();
                    foreach (string s in (IEnumerable<string>)v)
                    {
                        items.Add(Quote(s));
                    }
                    text = "[" + string.Join(",", items.ToArray()) + "]";
                }
                else
                {
                    text = Quote(v.ToString());
                }
                parts.Add(Quote(kv.Key) + ":" + text);
            }
            return "{" + string.Join(",", parts.ToArray()) + "}";
        }

        private static string Quote(string s)
        {
            return "\"" + (s ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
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
