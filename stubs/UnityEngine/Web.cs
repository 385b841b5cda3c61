// Stand-in for the Unity engine: WWW makes a real HTTP request; a coroutine that yields it goes on
// once the request has ended.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
        public void AddField(string name, int value) { AddField(name, value.ToString()); }
    }

    public sealed class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> request;
        string failure;

        /// <summary>A GET of the url.</summary>
        public WWW(string url) : this(url, null) { }

        /// <summary>A POST of the form's fields.</summary>
        public WWW(string url, WWWForm form)
        {
            request = Send(url, form);
        }

        async Task<string> Send(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage reply = form == null ? await client.GetAsync(url)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                string body = await reply.Content.ReadAsStringAsync();
                if (!reply.IsSuccessStatusCode) failure = (int)reply.StatusCode + " " + reply.ReasonPhrase;
                return body;
            }
            catch (Exception e)
            {
                failure = e.Message;
                return "";
            }
        }

        internal void Wait() { request.Wait(); }

        /// <summary>Null on success, else what failed.</summary>
        public string error { get { Wait(); return failure; } }

        public string text { get { Wait(); return request.Result; } }
    }
}
