// Stand-in for the game's chat server, not the server itself: on 127.0.0.1 it answers the gate
// with its own address, lets a user enter a room and pushes that entry to the room's members.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ChatServer
{
    readonly TcpListener listener;
    readonly Dictionary<string, Dictionary<StreamWriter, string>> rooms = new Dictionary<string, Dictionary<StreamWriter, string>>();
    public readonly int Port;

    /// <summary>
    /// Port 0 takes a free port.
    /// </summary>
    public ChatServer(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        new Thread(Accept) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Stop();
    }

    void Accept()
    {
        try
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }
        catch (SocketException)
        {
        }
    }

    void Serve(TcpClient client)
    {
        StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
        StreamReader reader = new StreamReader(client.GetStream());
        string room = null;
        try
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                JObject req = JObject.Parse(line);
                JToken body = req["body"];
                string route = (string)req["route"];
                object reply = new { code = 500 };
                List<StreamWriter> members = new List<StreamWriter>();
                if (route == "gate.gateHandler.queryEntry")
                {
                    reply = new { code = 200, host = "127.0.0.1", port = Port };
                }
                else if (route == "connector.entryHandler.enter")
                {
                    room = (string)body["rid"];
                    lock (rooms)
                    {
                        if (!rooms.ContainsKey(room)) rooms[room] = new Dictionary<StreamWriter, string>();
                        rooms[room][writer] = (string)body["username"];
                        members = rooms[room].Keys.ToList();
                        reply = new { code = 200, users = rooms[room].Values.ToList() };
                    }
                }
                Send(writer, new { id = (int)req["id"], body = reply });
                object push = new { from = "system", msg = body["username"] + " entered " + room };
                foreach (StreamWriter member in members)
                {
                    Send(member, new { route = "OnChat", body = push });
                    Send(member, new { route = "OnChat_" + room, body = push });
                }
            }
        }
        catch (IOException)
        {
        }
        finally
        {
            lock (rooms)
            {
                if (room != null) rooms[room].Remove(writer);
            }
            client.Close();
        }
    }

    static void Send(StreamWriter writer, object msg)
    {
        try
        {
            lock (writer)
            {
                writer.WriteLine(JsonConvert.SerializeObject(msg));
            }
        }
        catch (Exception)
        {
            // That member has gone; it leaves its room when its own connection ends.
        }
    }
}
