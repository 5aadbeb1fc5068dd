// Stand-in for the Unity engine: WWW doing real HTTP (System.Net.Http); results show on the frame loop's thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        readonly Task<KeyValuePair<byte[], string>> task;
        readonly string urlText;
        bool done;
        byte[] data;
        string err;
        Texture2D tex;
        AssetBundle bundle;

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form.Body(), form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            urlText = url;
            task = Fetch(url, postData, headers, postData != null && headers == null ? "application/x-www-form-urlencoded" : null);
        }

        static async Task<KeyValuePair<byte[], string>> Fetch(string url, byte[] post, Dictionary<string, string> headers, string type)
        {
            try
            {
                Uri u = new Uri(url, UriKind.RelativeOrAbsolute);
                if (!u.IsAbsoluteUri || u.IsFile)
                    return new KeyValuePair<byte[], string>(await File.ReadAllBytesAsync(u.IsAbsoluteUri ? u.LocalPath : url), null);
                HttpRequestMessage req = new HttpRequestMessage(post == null ? HttpMethod.Get : HttpMethod.Post, u);
                if (post != null)
                {
                    req.Content = new ByteArrayContent(post);
                    if (type != null) req.Content.Headers.TryAddWithoutValidation("Content-Type", type);
                }
                if (headers != null)
                    foreach (KeyValuePair<string, string> h in headers)
                        if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
                            req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using (HttpResponseMessage res = await client.SendAsync(req))
                {
                    byte[] b = await res.Content.ReadAsByteArrayAsync();
                    return new KeyValuePair<byte[], string>(b, res.IsSuccessStatusCode ? null : (int)res.StatusCode + " " + res.ReasonPhrase);
                }
            }
            catch (Exception e)
            {
                return new KeyValuePair<byte[], string>(null, e.InnerException != null ? e.InnerException.Message : e.Message);
            }
        }

        // the finished request becomes visible when read on the frame loop's thread
        public bool isDone
        {
            get
            {
                if (!done && task.IsCompleted)
                {
                    data = task.Result.Key ?? new byte[0];
                    err = task.Result.Value;
                    done = true;
                }
                return done;
            }
        }
        public float progress { get { return isDone ? 1 : 0; } }
        public float uploadProgress { get { return isDone ? 1 : 0; } }
        public string error { get { return isDone ? err : null; } }
        public byte[] bytes { get { return isDone ? data : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public int bytesDownloaded { get { return bytes.Length; } }
        public string url { get { return urlText; } }
        public Texture2D texture
        {
            get
            {
                if (tex == null)
                {
                    tex = new Texture2D();
                    if (isDone && data.Length > 0) tex.LoadImage(data);
                    tex.name = Path.GetFileNameWithoutExtension(new Uri(url, UriKind.RelativeOrAbsolute).IsAbsoluteUri ? new Uri(url).AbsolutePath : url);
                }
                return tex;
            }
        }
        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && isDone && err == null)
                {
                    string path = new Uri(url, UriKind.RelativeOrAbsolute).IsAbsoluteUri ? new Uri(url).AbsolutePath : url;
                    bundle = new AssetBundle { body = data, name = Path.GetFileNameWithoutExtension(path) };
                }
                return bundle;
            }
        }
        public void Dispose() { }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
    }

    public class WWWForm
    {
        readonly StringBuilder sb = new StringBuilder();
        public Dictionary<string, string> headers = new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
        public void AddField(string field, string value)
        {
            if (sb.Length > 0) sb.Append('&');
            sb.Append(Uri.EscapeDataString(field)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
        }
        public void AddField(string field, int value) { AddField(field, value.ToString()); }
        internal byte[] Body() { return Encoding.UTF8.GetBytes(sb.ToString()); }
        public byte[] data { get { return Body(); } }
    }
}
