// Stand-in for Unity's web requests (WWW, WWWForm). A request whose URL starts with a prefix
// that the host mapped goes to that in-process handler (the game-server stand-in); any other
// URL fails as offline, with `error` set. Requests complete at once.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        public void AddField(string name, string value) { fields[name] = value ?? ""; }
        public void AddField(string name, int value) { fields[name] = value.ToString(); }
        public void AddBinaryData(string name, byte[] data, string fileName = null, string mimeType = null) { fields[name] = Convert.ToBase64String(data); }
        public Dictionary<string, string> headers { get; } = new Dictionary<string, string>();
        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)))); } }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        /// <summary>URL prefix to handler: (url, posted fields or null) => response body, or null for a failure.</summary>
        public static readonly Dictionary<string, Func<string, Dictionary<string, string>, string>> handlers =
            new Dictionary<string, Func<string, Dictionary<string, string>, string>>();

        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            var h = handlers.Where(p => url != null && url.StartsWith(p.Key)).Select(p => p.Value).FirstOrDefault();
            string body = null;
            if (h != null)
            {
                try { body = h(url, form?.fields); }
                catch (Exception e) { Debug.LogException(e); }
            }
            if (body == null) error = h == null ? "Cannot resolve destination host" : "500 Internal Server Error";
            else bytes = Encoding.UTF8.GetBytes(body);
        }
        /// <summary>
        /// The headers argument is ignored.
        /// </summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, Parse(postData)) { }
        static WWWForm Parse(byte[] data)
        {
            var f = new WWWForm();
            if (data != null)
                foreach (string pair in Encoding.UTF8.GetString(data).Split('&').Where(p => p.Length > 0))
                {
                    string[] kv = pair.Split(new[] { '=' }, 2);
                    f.fields[Uri.UnescapeDataString(kv[0])] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : "";
                }
            return f;
        }
        public string url { get; }
        public string error { get; }
        public byte[] bytes { get; } = new byte[0];
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        /// <summary>
        /// Always true, since the constructor has already run the handler, unlike Unity, which
        /// fills in a WWW request over time.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public ThreadPriority threadPriority { get; set; }
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();
        /// <summary>
        /// Always a new blank 8×8 texture named after the URL, whatever bytes holds, unlike Unity,
        /// which decodes the downloaded image.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(8, 8) { name = url }; } }
        public override bool keepWaiting { get { return false; } }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public void Dispose() { }
    }
}

namespace UnityEngine.Networking { }
