// Stand-in for BestHTTP's WebSocket: handed on to System.Net.WebSockets.ClientWebSocket; OnOpen/OnMessage/OnClosed/OnError
// run in the frame loop, in the order things happened; the ping settings become the client's keep-alive.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP.WebSocket
{
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);
    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);
    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, UInt16 code, string message);
    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, Exception ex);

    public class WebSocket
    {
        ClientWebSocket ws;
        Task sending = Task.CompletedTask;
        public HTTPRequest InternalRequest { get; private set; }
        public OnWebSocketOpenDelegate OnOpen;
        public OnWebSocketMessageDelegate OnMessage;
        public OnWebSocketClosedDelegate OnClosed;
        public OnWebSocketErrorDelegate OnError;
        public bool StartPingThread;
        public int PingFrequency = 1000;

        public bool IsOpen { get { return ws != null && ws.State == WebSocketState.Open; } }

        public WebSocket(Uri uri) { InternalRequest = new HTTPRequest(uri, HTTPMethods.Get, null); }

        public void Open()
        {
            if (ws != null) return;
            HTTPManager.Start();
            ws = new ClientWebSocket();
            ws.Options.CollectHttpResponseDetails = true;
            if (InternalRequest.Proxy != null) ws.Options.Proxy = InternalRequest.Proxy.ToWebProxy();
            ws.Options.KeepAliveInterval = StartPingThread ? TimeSpan.FromMilliseconds(PingFrequency) : TimeSpan.Zero;
            InternalRequest.State = HTTPRequestStates.Processing;
            Run(ws);
        }

        async void Run(ClientWebSocket ws)
        {
            try
            {
                await ws.ConnectAsync(InternalRequest.Uri, CancellationToken.None);
                HTTPManager.Post(() => { if (OnOpen != null) OnOpen(this); });
                byte[] buf = new byte[8192];
                MemoryStream msg = new MemoryStream();
                while (true)
                {
                    WebSocketReceiveResult r = await ws.ReceiveAsync(new ArraySegment<byte>(buf), CancellationToken.None);
                    if (r.MessageType == WebSocketMessageType.Close)
                    {
                        ushort code = (ushort)(r.CloseStatus ?? (WebSocketCloseStatus)1005);
                        string reason = r.CloseStatusDescription ?? "";
                        if (ws.State == WebSocketState.CloseReceived)
                            await ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                        HTTPManager.Post(() => { InternalRequest.State = HTTPRequestStates.Finished; if (OnClosed != null) OnClosed(this, code, reason); });
                        return;
                    }
                    msg.Write(buf, 0, r.Count);
                    if (!r.EndOfMessage) continue;
                    string text = Encoding.UTF8.GetString(msg.GetBuffer(), 0, (int)msg.Length);
                    msg.SetLength(0);
                    // This stub reads binary messages and then drops them, while BestHTTP hands
                    // them to OnBinary.
                    if (r.MessageType == WebSocketMessageType.Text)
                        HTTPManager.Post(() => { if (OnMessage != null) OnMessage(this, text); });
                }
            }
            catch (Exception e)
            {
                int status = (int)ws.HttpStatusCode;
                HTTPManager.Post(() =>
                {
                    InternalRequest.State = HTTPRequestStates.Error;
                    if (status != 0) InternalRequest.Response = new HTTPResponse { StatusCode = status, Message = ((System.Net.HttpStatusCode)status).ToString() };
                    if (OnError != null) OnError(this, e);
                });
            }
            finally
            {
                ws.Dispose();
            }
        }

        public void Send(string message)
        {
            if (!IsOpen) return;
            ClientWebSocket s = ws;
            byte[] data = Encoding.UTF8.GetBytes(message);
            sending = sending.ContinueWith(t => s.SendAsync(new ArraySegment<byte>(data), WebSocketMessageType.Text, true, CancellationToken.None)).Unwrap();
        }

        public void Close()
        {
            if (ws == null) return;
            if (!IsOpen) { ws.Abort(); return; }
            ClientWebSocket s = ws;
            sending = sending.ContinueWith(t => s.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "Bye!", CancellationToken.None)).Unwrap();
        }
    }
}
