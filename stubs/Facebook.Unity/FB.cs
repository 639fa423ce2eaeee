// Replaces the Facebook SDK's FB class (init, login, Graph API, share, invite, app requests); plain stand-in for the service (the server is not rebuilt).
namespace Facebook.Unity
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;

    /// <summary>
    /// Facebook answered on this machine:
    /// - Init succeeds. A login made in an earlier run is kept in fb_session.txt in
    ///   Application.persistentDataPath until LogOut, as the SDK keeps its token.
    /// - Login answers an error when offline (a WWW request to the Graph API fails: online means
    ///   HTTP_PROXY points at a listener that answers), else succeeds as the local user: first name from the environment variable FB_FIRST_NAME
    ///   (default "Player"), id "local_fb_user". Setting NextLoginCancelled makes the next login
    ///   answer cancelled instead (a test setting; it turns itself off).
    /// - The Graph API answers "/me" (id and first_name, the field the game asks for) and
    ///   "/me/picture" (a blank texture) while logged in; other queries answer an error.
    /// - Share, feed share, invite and app requests answer success and are logged.
    /// Every callback is called synchronously, before the call returns. As in the SDK, calls other
    /// than Init, IsInitialized and IsLoggedIn throw before Init.
    /// </summary>
    public sealed class FB
    {
        internal const string UserId = "local_fb_user";
        internal const string FirstNameSetting = "FB_FIRST_NAME";
        internal const string SessionFile = "fb_session.txt";
        private const string GraphUrl = "http://graph.facebook.com/";

        /// <summary>Test setting: the next login answers cancelled (then it is reset to false).</summary>
        public static bool NextLoginCancelled;

        private static bool sInitialized;
        private static bool sLoggedIn;
        private static int sCounter;

        private FB()
        {
        }

        public static bool IsInitialized
        {
            get { return sInitialized; }
        }

        public static bool IsLoggedIn
        {
            get { return sInitialized && sLoggedIn; }
        }

        /// <summary>The host's fresh start of the app: back to "not initialized" (the session file stays).</summary>
        internal static void ResetStandIn()
        {
            sInitialized = false;
            sLoggedIn = false;
            NextLoginCancelled = false;
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            if (!sInitialized)
            {
                sInitialized = true;
                string path = SessionPath();
                if (File.Exists(path) && File.ReadAllText(path).Trim() == "logged_in")
                {
                    sLoggedIn = true;
                }
                Debug.Log("[FB] Initialized" + (sLoggedIn ? ", logged in as " + FirstName() + "." : "."));
            }
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            CheckInitialized();
            LoginResult result;
            if (NextLoginCancelled)
            {
                NextLoginCancelled = false;
                Debug.Log("[FB] Login cancelled.");
                result = new LoginResult(new Dictionary<string, object> { { "cancelled", true } }, null, true, null);
            }
            else if (new WWW(GraphUrl).error != null)
            {
                Debug.Log("[FB] Login failed: no network.");
                result = new LoginResult(null, "Network error", false, null);
            }
            else
            {
                sLoggedIn = true;
                WriteSession(true);
                Debug.Log("[FB] Logged in as " + FirstName() + " (" + UserId + ").");
                result = new LoginResult(null, null, false, new AccessToken());
            }
            if (callback != null)
            {
                callback(result);
            }
        }

        public static void LogOut()
        {
            CheckInitialized();
            if (sLoggedIn)
            {
                Debug.Log("[FB] Logged out.");
            }
            sLoggedIn = false;
            WriteSession(false);
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            CheckInitialized();
            GraphResult result = Graph(query ?? string.Empty, method);
            if (callback != null)
            {
                callback(result);
            }
        }

        /// <summary>The app was not opened from a link, so the Url is empty.</summary>
        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            CheckInitialized();
            if (callback != null)
            {
                callback(new AppLinkResult(new Dictionary<string, object> { { "url", string.Empty } }, string.Empty));
            }
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null,
            IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "",
            FacebookDelegate<IAppRequestResult> callback = null)
        {
            CheckInitialized();
            string requestId = "stand_in_request_" + (++sCounter);
            List<string> recipients = to != null ? new List<string>(to) : new List<string>();
            Debug.Log("[FB] App request \"" + message + "\"" + (string.IsNullOrEmpty(title) ? "" : " titled \"" + title + "\"")
                + (filters != null ? " filters " + string.Join(",", ToStrings(filters)) : "")
                + " sent (" + requestId + ").");
            Dictionary<string, object> values = new Dictionary<string, object> { { "request", requestId }, { "to", recipients } };
            if (callback != null)
            {
                callback(new AppRequestResult(values, requestId, recipients));
            }
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null,
            FacebookDelegate<IShareResult> callback = null)
        {
            CheckInitialized();
            string postId = PostId();
            Debug.Log("[FB] Link shared: \"" + contentTitle + "\" - \"" + contentDescription + "\" " + contentURL
                + (photoURL != null ? " picture " + photoURL : "") + " (" + postId + ").");
            if (callback != null)
            {
                callback(new ShareResult(new Dictionary<string, object> { { "postId", postId } }, postId));
            }
        }

        public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "",
            string linkDescription = "", Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
        {
            CheckInitialized();
            string postId = PostId();
            Debug.Log("[FB] Feed shared: \"" + linkName + "\" - \"" + linkDescription + "\" " + link
                + (picture != null ? " picture " + picture : "") + " (" + postId + ").");
            if (callback != null)
            {
                callback(new ShareResult(new Dictionary<string, object> { { "id", postId } }, postId));
            }
        }

        /// <summary>Members that only the mobile SDKs have.</summary>
        public sealed class Mobile
        {
            private Mobile()
            {
            }

            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
            {
                CheckInitialized();
                Debug.Log("[FB] App invite sent: " + appLinkUrl + (previewImageUrl != null ? " picture " + previewImageUrl : "") + ".");
                if (callback != null)
                {
                    callback(new AppInviteResult(new Dictionary<string, object> { { "didComplete", true } }));
                }
            }
        }

        // ---------- the stand-in's own parts ----------

        private static void CheckInitialized()
        {
            if (!sInitialized)
            {
                throw new InvalidOperationException("Facebook object is not yet loaded.  Did you call FB.Init()?");
            }
        }

        private static string FirstName()
        {
            string name = Environment.GetEnvironmentVariable(FirstNameSetting);
            return string.IsNullOrEmpty(name) ? "Player" : name;
        }

        private static string PostId()
        {
            return UserId + "_" + (++sCounter);
        }

        private static List<string> ToStrings(IEnumerable<object> items)
        {
            List<string> list = new List<string>();
            foreach (object o in items)
            {
                list.Add("" + o);
            }
            return list;
        }

        private static string SessionPath()
        {
            string dir = Application.persistentDataPath;
            return Path.Combine(string.IsNullOrEmpty(dir) ? "." : dir, SessionFile);
        }

        private static void WriteSession(bool loggedIn)
        {
            string path = SessionPath();
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.WriteAllText(path, loggedIn ? "logged_in\n" : "logged_out\n");
        }

        /// <summary>Answers "/me" and "/me/picture"; the query string (fields, sizes) is not read.</summary>
        private static GraphResult Graph(string query, HttpMethod method)
        {
            int q = query.IndexOf('?');
            string path = (q >= 0 ? query.Substring(0, q) : query).Trim('/').ToLowerInvariant();
            if (!sLoggedIn)
            {
                return new GraphResult(null, "An active access token must be used to query information about the current user.", null);
            }
            if (method != HttpMethod.GET)
            {
                return new GraphResult(null, "The stand-in answers only GET requests.", null);
            }
            if (path == "me")
            {
                return new GraphResult(new Dictionary<string, object> { { "id", UserId }, { "first_name", FirstName() } }, null, null);
            }
            if (path == "me/picture")
            {
                return new GraphResult(null, null, new Texture2D(128, 128));
            }
            return new GraphResult(null, "Unsupported get request: /" + path, null);
        }
    }
}
