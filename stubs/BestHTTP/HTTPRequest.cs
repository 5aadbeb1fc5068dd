// Stand-in for BestHTTP: HTTPRequest/HTTPResponse, the request handed on to System.Net.Http (form fields sent url-encoded);
// the callback runs in the frame loop with State Finished (any answer), Error (Response null), ConnectionTimedOut or TimedOut.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP
{
    public enum HTTPMethods { Get, Head, Post, Put, Delete, Patch }

    public enum HTTPRequestStates { Initial, Queued, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public Uri Uri { get; private set; }
        public HTTPMethods MethodType { get; private set; }
        public OnRequestFinishedDelegate Callback;
        public HTTPRequestStates State { get; internal set; }
        public HTTPResponse Response { get; internal set; }
        public TimeSpan Timeout = TimeSpan.FromSeconds(60);
        /// <summary>
        /// DisableCache has no effect in this stub, which has no cache; in BestHTTP it keeps the
        /// request out of the response cache.
        /// </summary>
        public bool DisableCache;
        public HTTPProxy Proxy = HTTPManager.Proxy;

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            Callback = callback;
        }

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

        public HTTPRequest Send()
        {
            State = HTTPRequestStates.Queued;
            HTTPManager.Start();
            Run();
            return this;
        }

        async void Run()
        {
            HTTPRequestStates state;
            HTTPResponse response = null;
            using (CancellationTokenSource cts = new CancellationTokenSource(Timeout))
            {
                try
                {
                    HttpRequestMessage msg = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), Uri);
                    if (fields.Count > 0) msg.Content = new FormUrlEncodedContent(fields);
                    State = HTTPRequestStates.Processing;
                    using (HttpResponseMessage res = await HTTPManager.Client(Proxy).SendAsync(msg, cts.Token))
                    {
                        response = await HTTPResponse.Read(res, cts.Token);
                        state = HTTPRequestStates.Finished;
                    }
                }
                catch (Exception e)
                {
                    state = cts.IsCancellationRequested ? HTTPRequestStates.TimedOut
                        : IsConnectTimeout(e) ? HTTPRequestStates.ConnectionTimedOut : HTTPRequestStates.Error;
                }
            }
            HTTPManager.Post(() =>
            {
                State = state;
                Response = response;
                if (Callback != null) Callback(this, response);
            });
        }

        static bool IsConnectTimeout(Exception e)
        {
            for (; e != null; e = e.InnerException)
                if (e is TimeoutException) return true;
            return false;
        }
    }

    public class HTTPResponse
    {
        public int StatusCode { get; internal set; }
        public string Message { get; internal set; }
        public byte[] Data { get; internal set; }
        public string DataAsText { get { return Data == null ? "" : Encoding.UTF8.GetString(Data); } }

        internal static async Task<HTTPResponse> Read(HttpResponseMessage res, CancellationToken token)
        {
            return new HTTPResponse { StatusCode = (int)res.StatusCode, Message = res.ReasonPhrase, Data = await res.Content.ReadAsByteArrayAsync(token) };
        }
    }
}
