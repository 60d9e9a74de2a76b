// Stand-in for the SocketIOComponent of the SocketIO asset for Unity, handing on to the SocketIOClient NuGet package: only the members that the project's scripts call.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using SocketIOClient;
using SocketIOClient.Common;
using UnityEngine;

namespace SocketIO
{
    public class SocketIOEvent
    {
        public string name;
        public JSONObject data;

        public SocketIOEvent(string name, JSONObject data)
        {
            this.name = name;
            this.data = data;
        }
    }

    public class SocketIOComponent : MonoBehaviour
    {
        public string url;

        SocketIOClient.SocketIO client;
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        readonly Dictionary<string, List<Action<SocketIOEvent>>> handlers = new Dictionary<string, List<Action<SocketIOEvent>>>();
        readonly ConcurrentQueue<SocketIOEvent> events = new ConcurrentQueue<SocketIOEvent>();
        readonly List<KeyValuePair<string, JsonElement>> pending = new List<KeyValuePair<string, JsonElement>>();
        Task sending = Task.CompletedTask;
        bool open;

        public void On(string ev, Action<SocketIOEvent> callback)
        {
            List<Action<SocketIOEvent>> list;
            if (!handlers.TryGetValue(ev, out list))
            {
                handlers[ev] = list = new List<Action<SocketIOEvent>>();
            }
            list.Add(callback);
        }

        public void Emit(string ev, JSONObject data)
        {
            JsonElement arg = JsonSerializer.Deserialize<JsonElement>(data == null ? "null" : data.ToString());
            lock (pending)
            {
                pending.Add(new KeyValuePair<string, JsonElement>(ev, arg));
                if (open)
                {
                    Flush();
                }
            }
        }

        public void Connect()
        {
            if (client != null)
            {
                return;
            }
            client = new SocketIOClient.SocketIO(new Uri(url), new SocketIOOptions { Transport = TransportProtocol.WebSocket, Reconnection = false });
            client.OnAny(OnEvent);
            client.OnConnected += (sender, e) =>
            {
                events.Enqueue(new SocketIOEvent("open", new JSONObject()));
                lock (pending)
                {
                    open = true;
                    Flush();
                }
            };
            client.OnDisconnected += (sender, reason) =>
            {
                lock (pending)
                {
                    open = false;
                }
                events.Enqueue(new SocketIOEvent("close", new JSONObject()));
                if (reason != DisconnectReason.IOServerDisconnect)
                {
                    Task.Run(Reconnect);
                }
            };
            client.OnError += (sender, error) => Debug.Log("SocketIO error: " + error);
            Task.Run(Reconnect);
        }

        async Task Reconnect()
        {
            bool logged = false;
            while (!cancel.IsCancellationRequested)
            {
                try
                {
                    await client.ConnectAsync(cancel.Token);
                    return;
                }
                catch (Exception e)
                {
                    if (!logged && !cancel.IsCancellationRequested)
                    {
                        Debug.Log("SocketIO: " + e.Message + ", retrying every second");
                    }
                    logged = true;
                }
                await Task.Delay(1000);
            }
        }

        Task OnEvent(string name, IEventContext context)
        {
            try
            {
                JsonElement args = JsonSerializer.Deserialize<JsonElement>(context.RawText);
                JSONObject data = args.GetArrayLength() > 1 ? new JSONObject(args[1].GetRawText()) : new JSONObject();
                events.Enqueue(new SocketIOEvent(name, data));
            }
            catch (Exception e)
            {
                Debug.Log("SocketIO: cannot read event " + name + ": " + e.Message);
            }
            return Task.CompletedTask;
        }

        void Flush()
        {
            foreach (KeyValuePair<string, JsonElement> item in pending)
            {
                sending = Send(sending, item.Key, item.Value);
            }
            pending.Clear();
        }

        async Task Send(Task previous, string ev, JsonElement arg)
        {
            await previous;
            try
            {
                await client.EmitAsync(ev, new object[] { arg });
            }
            catch (Exception e)
            {
                Debug.Log("SocketIO: cannot emit " + ev + ": " + e.Message);
            }
        }

        void Update()
        {
            SocketIOEvent e;
            while (!cancel.IsCancellationRequested && events.TryDequeue(out e))
            {
                List<Action<SocketIOEvent>> list;
                if (handlers.TryGetValue(e.name, out list))
                {
                    foreach (Action<SocketIOEvent> handler in list.ToArray())
                    {
                        handler(e);
                    }
                }
            }
        }

        void OnDestroy()
        {
            cancel.Cancel();
            if (client == null)
            {
                return;
            }
            Task.Run(async () =>
            {
                try
                {
                    await client.DisconnectAsync();
                }
                catch (Exception)
                {
                }
                client.Dispose();
            }).Wait(1000);
        }
    }
}
