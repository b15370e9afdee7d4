// Stand-in for the pomelo client and SimpleJson, a small working replacement written from
// clientTest's calls: one JSON object a line over TCP, read and written with Newtonsoft.Json.
// A request is {"id":N,"route":R,"body":{...}}, its reply {"id":N,"body":{...}}, a push
// {"route":R,"body":{...}}.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SimpleJson;

namespace SimpleJson
{
    public class JsonObject : Dictionary<string, object>
    {
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}

namespace pomeloUnityClient
{
    public class PomeloClient
    {
        readonly string host;
        readonly int port;
        TcpClient client;
        StreamWriter writer;
        int lastId;
        readonly ConcurrentDictionary<int, Action<JsonObject>> replies = new ConcurrentDictionary<int, Action<JsonObject>>();
        readonly ConcurrentDictionary<string, Action<JsonObject>> pushes = new ConcurrentDictionary<string, Action<JsonObject>>();

        /// <summary>
        /// url is "host:port".
        /// </summary>
        public PomeloClient(string url)
        {
            string[] parts = url.Split(':');
            host = parts[0];
            port = int.Parse(parts[1]);
        }

        public void init()
        {
            client = new TcpClient(host, port);
            writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
            StreamReader reader = new StreamReader(client.GetStream());
            new Thread(() => Read(reader)) { IsBackground = true }.Start();
        }

        public void request(string route, JsonObject msg, Action<JsonObject> cb)
        {
            int id = Interlocked.Increment(ref lastId);
            replies[id] = cb;
            lock (writer)
            {
                writer.WriteLine(JsonConvert.SerializeObject(new { id, route, body = msg }));
            }
        }

        public void On(string route, Action<JsonObject> cb)
        {
            pushes[route] = cb;
        }

        public void disconnect()
        {
            client.Close();
        }

        /// <summary>
        /// Replies and pushes reach their callbacks here, on the reading thread, until the
        /// connection closes.
        /// </summary>
        void Read(StreamReader reader)
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    JObject msg = JObject.Parse(line);
                    Action<JsonObject> cb;
                    bool found = msg["id"] != null
                        ? replies.TryRemove((int)msg["id"], out cb)
                        : pushes.TryGetValue((string)msg["route"], out cb);
                    if (found)
                    {
                        cb(msg["body"].ToObject<JsonObject>());
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }
}
