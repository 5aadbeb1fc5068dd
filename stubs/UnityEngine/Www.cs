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

        public WWW(string url)
        {
            urlText = url;
            task = Fetch(url);
        }

        static async Task<KeyValuePair<byte[], string>> Fetch(string url)
        {
            try
            {
                Uri u = new Uri(url, UriKind.RelativeOrAbsolute);
                if (!u.IsAbsoluteUri || u.IsFile)
                    return new KeyValuePair<byte[], string>(await File.ReadAllBytesAsync(u.IsAbsoluteUri ? u.LocalPath : url), null);
                using (HttpResponseMessage res = await client.GetAsync(u))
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
        /// <summary>
        /// Progress jumps from 0 straight to 1 when the request finishes; Unity's WWW reports
        /// fractional download and upload progress in between.
        /// </summary>
        public float progress { get { return isDone ? 1 : 0; } }
        public float uploadProgress { get { return isDone ? 1 : 0; } }
        public string error { get { return isDone ? err : null; } }
        // the server's status line when it answered; none after a network error or a time-out
        public Dictionary<string, string> responseHeaders { get { return isDone && task.Result.Key != null ? new Dictionary<string, string> { { "STATUS", "HTTP/1.1 " + (err ?? "200 OK") } } : new Dictionary<string, string>(); } }
        public byte[] bytes { get { return isDone ? data : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public int bytesDownloaded { get { return bytes.Length; } }
        public string url { get { return urlText; } }
        string FileName { get { return Path.GetFileNameWithoutExtension(new Uri(url, UriKind.RelativeOrAbsolute).IsAbsoluteUri ? new Uri(url).AbsolutePath : url); } }
        public Texture2D texture
        {
            get
            {
                if (tex == null)
                {
                    tex = new Texture2D();
                    if (isDone && data.Length > 0) tex.LoadImage(data);
                    tex.name = FileName;
                }
                return tex;
            }
        }
        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && isDone && err == null)
                    bundle = new AssetBundle { body = data, name = FileName };
                return bundle;
            }
        }
        /// <summary>
        /// Dispose does nothing here, so the request keeps running; Unity's WWW aborts a pending
        /// transfer on Dispose.
        /// </summary>
        public void Dispose() { }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
    }
}
