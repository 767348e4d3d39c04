// A plain stand-in for the Unity engine's WWW and WWWForm: a real HTTP POST of the form fields, in the background.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Posts the form fields as URL-encoded content on a background task, and WWW_BASE_URL, when
    /// set, swaps the scheme, host and port. Dispose does nothing here, whereas Unity's aborts a
    /// request still running.
    /// </summary>
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    public class WWW : IDisposable
    {
        // When set (e.g. http://127.0.0.1:5080), replaces the scheme, host and port of every request URL.
        const string BaseUrlVariable = "WWW_BASE_URL";

        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        static int inFlight;

        // how many requests are under way; the host lets them finish as a running player would
        public static int InFlight { get { return inFlight; } }

        volatile bool done;
        volatile string errorText;
        volatile string bodyText = "";

        public bool isDone { get { return done; } }
        public string error { get { return errorText; } }
        public string text { get { return bodyText; } }

        public WWW(string url, WWWForm form)
        {
            string requestUrl = Redirect(url);
            List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>(form.fields);
            System.Threading.Interlocked.Increment(ref inFlight);
            Task.Run(() => Send(requestUrl, fields));
        }

        static string Redirect(string url)
        {
            string baseUrl = Environment.GetEnvironmentVariable(BaseUrlVariable);
            if (string.IsNullOrEmpty(baseUrl)) return url;
            Uri target, host;
            if (!Uri.TryCreate(url, UriKind.Absolute, out target) || !Uri.TryCreate(baseUrl, UriKind.Absolute, out host)) return url;
            return host.GetLeftPart(UriPartial.Authority) + target.PathAndQuery;
        }

        async Task Send(string requestUrl, List<KeyValuePair<string, string>> fields)
        {
            try
            {
                using (HttpResponseMessage response = await client.PostAsync(requestUrl, new FormUrlEncodedContent(fields)))
                {
                    bodyText = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                        errorText = (int)response.StatusCode + " " + (response.ReasonPhrase ?? response.StatusCode.ToString());
                }
            }
            catch (Exception e)
            {
                errorText = e.Message;
            }
            finally
            {
                done = true;
                System.Threading.Interlocked.Decrement(ref inFlight);
            }
        }

        public void Dispose()
        {
        }
    }
}
