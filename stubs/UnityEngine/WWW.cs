// Part of the Unity engine stand-in: WWW (working replacement: a real HTTP GET with HttpClient, through HTTP_PROXY when it is set; it completes within the frame that makes it, so game time does not depend on the wall clock).
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        // HTTP_PROXY is read at each request, so a run can switch it (HttpClient's default proxy reads it once).
        private static HttpClient Client()
        {
            string proxy = Environment.GetEnvironmentVariable("HTTP_PROXY") ?? Environment.GetEnvironmentVariable("http_proxy");
            HttpClientHandler handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
            if (handler.UseProxy) handler.Proxy = new WebProxy(proxy);
            return new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(5) };
        }

        private readonly object m_Lock = new object();
        private bool m_Done;
        private string m_Error;

        public WWW(string url)
        {
            Task.Run(() => Fetch(url)).Wait();
        }

        private async Task Fetch(string address)
        {
            string error = null;
            try
            {
                using (HttpClient client = Client())
                using (HttpResponseMessage response = await client.GetAsync(address).ConfigureAwait(false))
                {
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e is TaskCanceledException ? "Request timeout" : e.GetBaseException().Message;
            }
            lock (m_Lock) { m_Error = error; m_Done = true; }
        }

        public bool isDone { get { lock (m_Lock) return m_Done; } }
        public override bool keepWaiting { get { return !isDone; } }

        // Null on success (and while the request runs), else the failure.
        public string error { get { lock (m_Lock) return m_Error; } }
    }
}
