// Stand-in for the Facebook SDK (old static FB API): a plain sign-in whose user comes from the setting FB_USER=id:name[:token]
// (default 100001:Player) and friends from FB_FRIENDS=id:name[:app],... (app = plays the game; default none). API answers
// /me, /me/friends, /me/invitable_friends and /{id}/picture from them; Canvas.Pay never pays (the order is cancelled).
// Every callback comes in the frame loop.
using System;
using System.Collections.Generic;
using Facebook;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
    public enum HttpMethod { GET, POST, DELETE }
}

public delegate void FacebookDelegate(FBResult result);
public delegate void InitDelegate();

public class FBResult
{
    public string Error { get; private set; }
    public string Text { get; private set; }
    public Texture2D Texture { get; private set; }
    internal FBResult(string error, string text, Texture2D texture) { Error = error; Text = text; Texture = texture; }
    public override string ToString() { return Error ?? Text; }
}

public static class FB
{
    static string[] user;
    static int lastId;

    public static bool IsInitialized { get; private set; }
    public static bool IsLoggedIn { get; private set; }
    public static string UserId { get { return IsLoggedIn ? user[0] : ""; } }
    public static string AccessToken { get { return IsLoggedIn ? user[2] : ""; } }

    static string[] Parse(string s)
    {
        string[] p = s.Split(':');
        return new string[] { p[0], p.Length > 1 ? p[1] : p[0], p.Length > 2 ? p[2] : "" };
    }

    static void Answer(FacebookDelegate cb, string error, object json, Texture2D tex = null)
    {
        string text = json == null ? "" : JsonSerializer.Serialize(json);
        if (cb != null) vp_Timer.In(0, () => cb(new FBResult(error, text, tex)));
    }

    public static void Init(InitDelegate onInitComplete)
    {
        string s = Environment.GetEnvironmentVariable("FB_USER");
        user = Parse(string.IsNullOrEmpty(s) ? "100001:Player" : s);
        if (user[2] == "") user[2] = "token" + user[0];
        vp_Timer.In(0, () => { IsInitialized = true; if (onInitComplete != null) onInitComplete(); });
    }

    public static void LogInWithReadPermissions(string scope, FacebookDelegate callback)
    {
        if (!IsInitialized) { Answer(callback, "FB.Init has not been called", null); return; }
        IsLoggedIn = true;
        Answer(callback, null, new { user_id = user[0], access_token = user[2], granted_scopes = scope });
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback)
    {
        if (!IsLoggedIn) { Answer(callback, "An active access token must be used to query information about the current user.", null); return; }
        // Unlike the Graph API, the method is never read and anything after '?' is dropped, so
        // POST and DELETE get GET's answers and fields or limits change nothing.
        string path = query.Split('?')[0].Trim('/');
        if (path == "me") { Answer(callback, null, new { id = user[0], name = user[1] }); return; }
        if (path == "me/friends" || path == "me/invitable_friends")
        {
            bool app = path == "me/friends";
            List<object> data = new List<object>();
            string s = Environment.GetEnvironmentVariable("FB_FRIENDS");
            foreach (string f in (s ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] p = Parse(f.Trim());
                if ((p[2] == "app") != app) continue;
                if (app) data.Add(new { id = p[0], name = p[1] });
                else data.Add(new { id = p[0], name = p[1], picture = new { data = new { url = "" } } });
            }
            Answer(callback, null, new { data = data });
            return;
        }
        if (path.EndsWith("/picture"))
        {
            Texture2D tex = new Texture2D(50, 50);
            tex.name = path;
            Answer(callback, null, null, tex);
            return;
        }
        Answer(callback, "Unknown path components: /" + path, null);
    }

    public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients,
        string data, string title, FacebookDelegate callback)
    {
        if (!IsLoggedIn) { Answer(callback, "not logged in", null); return; }
        // Unlike the SDK, no dialog opens: the request succeeds at once with a new number and the
        // given recipients, or an empty list.
        Answer(callback, null, new { request = (++lastId).ToString(), to = to ?? new string[0] });
    }

    public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
        FacebookDelegate callback)
    {
        if (!IsLoggedIn) { Answer(callback, "not logged in", null); return; }
        // Unlike the SDK, no feed dialog opens and nothing is posted.
        Answer(callback, null, new { id = user[0] + "_" + (++lastId) });
    }

    public static class Canvas
    {
        public static void Pay(string product, string action, int quantity, FacebookDelegate callback)
        {
            Answer(callback, "User canceled the order.", new { error_code = 1383010, error_message = "User canceled the order." });
        }
    }
}
