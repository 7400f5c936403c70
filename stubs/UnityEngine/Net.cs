// Stand-in for the engine's WWW and WWWForm, written for this project. A WWW makes its real HTTP
// request at once (5 s timeout), so it is done before a coroutine yields on it and game time
// stays deterministic.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        public sealed class File { public string name, fileName, mimeType; public byte[] data; }

        /// <summary>What was added, in order, for the host and the SDK stand-ins to read.</summary>
        public readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public readonly List<File> files = new List<File>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) =>
            files.Add(new File { name = fieldName, data = contents ?? new byte[0], fileName = fileName ?? fieldName + ".dat", mimeType = mimeType ?? "application/octet-stream" });

        // url-encoded, or multipart when binary data was added.
        internal HttpContent content()
        {
            if (files.Count == 0) return new FormUrlEncodedContent(fields);
            var m = new MultipartFormDataContent();
            foreach (var f in fields) m.Add(new StringContent(f.Value), f.Key);
            foreach (var f in files)
            {
                var b = new ByteArrayContent(f.data);
                b.Headers.TryAddWithoutValidation("Content-Type", f.mimeType);
                m.Add(b, f.name, f.fileName);
            }
            return m;
        }
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public string url { get; }
        /// <summary>The body; "" when no answer came.</summary>
        public string text { get; } = "";
        public byte[] bytes { get; } = new byte[0];
        /// <summary>Null on success, else the failure or the HTTP status ("404 Not Found").</summary>
        public string error { get; }
        public bool isDone => true;

        public WWW(string url) : this(url, null) { }
        /// <summary>A POST of the form (a GET without one).</summary>
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            try
            {
                using var req = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url) { Content = form?.content() };
                using var resp = client.Send(req);
                bytes = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                text = System.Text.Encoding.UTF8.GetString(bytes);
                if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; text = ""; bytes = new byte[0]; }
        }

        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
        public void Dispose() { }
    }
}
