// Stand-in for BestHTTP: HTTPManager (default proxy, the shared HttpClients) and the hidden object whose Update
// delivers the finished requests' and the WebSockets' callbacks on the frame loop's thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using BestHTTP.Authentication;
using UnityEngine;

namespace BestHTTP
{
    public static class HTTPManager
    {
        public static HTTPProxy Proxy;
        internal static TimeSpan ConnectTimeout = TimeSpan.FromSeconds(20);
        static readonly Dictionary<string, HttpClient> clients = new Dictionary<string, HttpClient>();
        static readonly ConcurrentQueue<Action> pending = new ConcurrentQueue<Action>();
        static HTTPUpdateDelegator delegator;

        internal static HttpClient Client(HTTPProxy proxy)
        {
            string key = proxy == null ? "" : proxy.Address.ToString();
            lock (clients)
            {
                HttpClient c;
                if (!clients.TryGetValue(key, out c))
                {
                    // In this stub the handler neither stores nor sends cookies, unlike BestHTTP,
                    // which keeps cookies by default.
                    SocketsHttpHandler h = new SocketsHttpHandler { ConnectTimeout = ConnectTimeout, UseCookies = false };
                    if (proxy != null) h.Proxy = proxy.ToWebProxy();
                    else h.UseProxy = false;
                    clients[key] = c = new HttpClient(h) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
                }
                return c;
            }
        }

        // called on the frame loop's thread (Send, Open): makes sure the delivering object lives
        internal static void Start()
        {
            if (delegator != null) return;
            Action stale;
            while (pending.TryDequeue(out stale)) { }
            GameObject go = new GameObject("HTTP Update Delegator");
            go.hideFlags = HideFlags.HideInHierarchy;
            UnityEngine.Object.DontDestroyOnLoad(go);
            delegator = go.AddComponent<HTTPUpdateDelegator>();
        }

        internal static void Post(Action a) { pending.Enqueue(a); }

        internal static void OnUpdate()
        {
            Action a;
            while (pending.TryDequeue(out a))
            {
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    public class HTTPUpdateDelegator : MonoBehaviour
    {
        void Update() { HTTPManager.OnUpdate(); }
    }

    public class HTTPProxy
    {
        public Uri Address { get; set; }
        public Credentials Credentials { get; set; }

        /// <summary>
        /// This stub ignores isTransparent, while BestHTTP keeps it as IsTransparent and changes
        /// how requests pass through the proxy.
        /// </summary>
        public HTTPProxy(Uri address, Credentials credentials, bool isTransparent)
        {
            Address = address;
            Credentials = credentials;
        }

        internal IWebProxy ToWebProxy()
        {
            WebProxy p = new WebProxy(Address);
            if (Credentials != null) p.Credentials = new NetworkCredential(Credentials.UserName, Credentials.Password);
            return p;
        }
    }
}

namespace BestHTTP.Authentication
{
    public class Credentials
    {
        public string UserName { get; private set; }
        public string Password { get; private set; }
        public Credentials(string userName, string password) { UserName = userName; Password = password; }
    }
}
