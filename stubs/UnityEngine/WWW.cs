// Stand-in for the Unity engine (not Unity's code): WWW and WWWForm, real HTTP requests. A reply is handed
// over at the end of a frame; each frame waits up to its own length in real time for the requests in flight,
// so a reply on loopback arrives on the next frame and runs repeat exactly.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        static readonly List<WWW> pending = new List<WWW>();
        readonly Task<string> task;
        bool done;

        public WWW(string url) : this(new HttpRequestMessage(HttpMethod.Get, url)) { }

        public WWW(string url, WWWForm form)
            : this(new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form.fields) }) { }

        WWW(HttpRequestMessage request)
        {
            task = Send(request);
            pending.Add(this);
        }

        static async Task<string> Send(HttpRequestMessage request)
        {
            HttpResponseMessage response = await client.SendAsync(request);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }

        public bool isDone { get { return done; } }
        public string text { get { return done && task.Status == TaskStatus.RanToCompletion ? task.Result : string.Empty; } }
        public string error { get { return done && task.IsFaulted ? task.Exception.GetBaseException().Message : null; } }

        internal static void Deliver(float seconds)
        {
            if (pending.Count == 0) return;
            List<Task> tasks = pending.ConvertAll(w => (Task)w.task);
            Task.WhenAny(Task.WhenAll(tasks), Task.Delay(TimeSpan.FromSeconds(seconds))).Wait();
            foreach (WWW www in pending.ToArray())
            {
                if (!www.task.IsCompleted) continue;
                www.done = true;
                pending.Remove(www);
            }
        }
    }
}
