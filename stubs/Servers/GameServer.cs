// Stands in for the game server (TCP). It speaks the client's framing: little-endian int32 roomid,
// int32 msg_type, int32 length (body + 4), int32 MsgCode id (MsgMapping), then the protobuf-net body.
// It decodes each request into its GameProtocol class by name, prints it, and answers from one
// script, stubs/Servers/game.json. It keeps no poker rules, accounts or rooms; of a role it keeps
// the name, gold and diamonds of its Login_Res, moved by the PropsChange messages the script sends.
//
// Script: an object whose keys are request names, each with a list of entries; the n-th arrival of
// a request takes the n-th entry, and the last entry repeats. A key may add conditions on the
// request's fields, "Login_Req if userID=10024" (the review build's "GM10024" too; several joined by " and "); a request that meets
// them takes that key's entries instead of the plain key's. A condition "after NAME" or
// "after NAME:field=value,field=value" holds once such a request has arrived ("GetClubList_Req if
// after ExitClub_Req:club_id=1002"). A condition "room=N" holds for a request sent to room N (its
// header roomid), so that each room's hand keeps its own sequence. An entry is a list of messages, sent in order:
//   {"reply": "Login_Res", "body": {...}}               to the requester, with the request's roomid
//   {"push": "SyncTime_Res", "room": 7, "body": {...}}  to every connection, with that roomid (-1)
//   {"push": "Present_Notice", "role": 10011, ...}      only to the connections logged in as that role
//                                                       (which may be "$req.role_id")
//   {"drop": true}                                      closes every connection
// and any of them may say "wait": seconds, before it goes (a message still waiting when the stand-ins
// are reset, for the next test's session, is not sent). In a body, a string value "$req.a.b"
// copies the request's field a.b ("$req.gold*10000" times a unit), "$role" the role of the
// connection's own Login_Req (its userID's number, after the review build's "GM") and "$name" the
// name in the Login_Res the script sent that role, the values the request itself cannot name (the
// creator of a room, the first login of a new guest, the giver of a gift), and "$now", "$now+N" or "$now-N" give the stand-in's
// clock in seconds (Unix time). A PropsChange "newnum" of "$gold-$req.gold*10500", "$gold+..." or "$diamond-60" is
// the kept gold or diamonds of the role it goes to, moved by that much. A message with no GameProtocol class (HearBeat_Req, CPing_Res) has an
// empty body.
//
// Club chat, besides the script: the server keeps the clubs' chat, the script's "ClubChat" rows
// ({club_id, role_id, text, time, voice_id, voice_len}: the chat before the session) and every
// message it is sent. A ChatInCLub_Req gets ChatInClub_Res (its key, the clock's time, a new
// voice_id for a voice) and goes on as the ChatInClub push, from the sender's Login_Req userID, to
// every other logged-in connection (the club's other members). GetVoiceInCLub_Req gets a kept
// voice. GetHistoryChatInClub_Req pages back through the club's chat from before the role first
// logged in, 20 rows at a time, surplus while older rows remain; a role's next request (on any
// connection) goes on where its last page stopped. Script entries for these requests follow.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;

public sealed class GameServer
{
    public sealed class Message
    {
        public string Name;
        public int RoomId;
        public object Body;
        public string Json;
    }

    public static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
    {
        NumberHandling = JsonNumberHandling.AllowReadingFromString,
        Converters = { new JsonStringEnumConverter() },
        Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    };

    private readonly TcpListener m_Listener;
    private readonly string m_ScriptFile;
    private readonly List<TcpClient> m_Clients = new List<TcpClient>();
    private readonly Dictionary<string, int> m_Counts = new Dictionary<string, int>();
    private readonly Dictionary<string, Type> m_Types = new Dictionary<string, Type>();
    private JsonObject m_Script;
    private readonly List<JsonObject> m_Chat = new List<JsonObject>();
    // The role of each logged-in connection; per role, the chat's row count at its first login;
    // per role and club, the chat rows before this index are still to page back through.
    private readonly Dictionary<TcpClient, int> m_Roles = new Dictionary<TcpClient, int>();
    // Per role, the name in the Login_Res the script last sent it.
    private readonly Dictionary<int, string> m_Names = new Dictionary<int, string>();
    // Per role and "gold" or "diamond", that Login_Res's, moved by each PropsChange that says "$gold+...", "$diamond-...".
    private readonly Dictionary<(int, string), long> m_Treasure = new Dictionary<(int, string), long>();
    private readonly Dictionary<int, int> m_Since = new Dictionary<int, int>();
    private readonly Dictionary<(int, int), int> m_Paged = new Dictionary<(int, int), int>();
    // Counts the resets: the messages a request still has to send after a wait go only within the
    // session that sent it.
    private volatile int m_Session;

    // Every request received, in order of arrival.
    public readonly List<Message> Received = new List<Message>();

    public GameServer(string ip, int port, string scriptFile)
    {
        MsgMapping.BuildMsgMapping();
        m_ScriptFile = scriptFile;
        m_Script = JsonNode.Parse(File.ReadAllText(scriptFile)).AsObject();
        KeepChat();
        m_Listener = new TcpListener(IPAddress.Parse(ip), port);
        m_Listener.Start();
        StandIns.Print("game server on " + ip + ":" + port + ", script " + scriptFile);
        Task.Run(Accept);
    }

    public void Reset()
    {
        Drop();
        lock (Received)
        {
            Received.Clear();
            m_Counts.Clear();
            m_Session++;
            m_Script = JsonNode.Parse(File.ReadAllText(m_ScriptFile)).AsObject();
            KeepChat();
        }
    }

    public List<Message> Requests(string name)
    {
        lock (Received)
        {
            return Received.Where(m => m.Name == name).ToList();
        }
    }

    // Sends a push to every connection, as a script entry does.
    public void Push(string name, int roomid, string bodyJson)
    {
        Send(null, name, roomid, bodyJson == null ? null : JsonNode.Parse(bodyJson));
    }

    public void Drop()
    {
        lock (m_Clients)
        {
            foreach (TcpClient c in m_Clients)
            {
                c.Close();
            }
            m_Clients.Clear();
        }
    }

    private async Task Accept()
    {
        while (true)
        {
            TcpClient client = await m_Listener.AcceptTcpClientAsync();
            client.NoDelay = true;
            lock (m_Clients)
            {
                m_Clients.Add(client);
            }
            StandIns.Print("game: client connected");
            _ = Task.Run(() => Serve(client));
        }
    }

    private async Task Serve(TcpClient client)
    {
        NetworkStream stream = client.GetStream();
        byte[] header = new byte[16];
        int session = m_Session;
        try
        {
            while (true)
            {
                await stream.ReadExactlyAsync(header, 0, 16);
                int roomid = BinaryPrimitives.ReadInt32LittleEndian(header.AsSpan(0));
                int length = BinaryPrimitives.ReadInt32LittleEndian(header.AsSpan(8));
                int id = BinaryPrimitives.ReadInt32LittleEndian(header.AsSpan(12));
                byte[] body = new byte[length - 4];
                await stream.ReadExactlyAsync(body, 0, body.Length);
                string name = MsgMapping.GetNameByid(id);
                if (name == null)
                {
                    StandIns.Print("game <- unknown message id " + id);
                    continue;
                }
                Type type = TypeOf(name);
                object message = type == null ? null : ProtoBuf.Serializer.NonGeneric.Deserialize(type, new MemoryStream(body));
                string json = message == null ? "{}" : JsonSerializer.Serialize(message, type, JsonOptions);
                StandIns.Print("game <- " + name + " room " + roomid + " " + Shorten(json));
                lock (Received)
                {
                    if (session != m_Session)
                    {
                        continue;   // read before a reset: the last session's, which the new one neither logs nor answers
                    }
                    Received.Add(new Message { Name = name, RoomId = roomid, Body = message, Json = json });
                }
                Chat(client, name, roomid, JsonNode.Parse(json));
                Answer(client, name, roomid, JsonNode.Parse(json), session);
            }
        }
        catch (Exception)
        {
            lock (m_Clients)
            {
                m_Clients.Remove(client);
            }
            lock (m_Chat)
            {
                m_Roles.Remove(client);
            }
            client.Close();
            StandIns.Print("game: client gone");
        }
    }

    private void Answer(TcpClient client, string name, int roomid, JsonNode request, int session)
    {
        JsonArray entry;
        int role;
        string roleName;
        lock (m_Chat)
        {
            role = m_Roles.GetValueOrDefault(client);
            roleName = m_Names.GetValueOrDefault(role);
        }
        lock (Received)
        {
            if (session != m_Session)
            {
                return;
            }
            string key = m_Script.Select(p => p.Key).FirstOrDefault(k => k.StartsWith(name + " if ") && Meets(request, roomid, k.Substring(name.Length + 4)));
            key = key ?? (m_Script.ContainsKey(name) ? name : null);
            if (key == null)
            {
                return;
            }
            JsonArray entries = m_Script[key].AsArray();
            int n;
            m_Counts.TryGetValue(key, out n);
            m_Counts[key] = n + 1;
            entry = entries[Math.Min(n, entries.Count - 1)].AsArray();
        }
        Task.Run(async () =>
        {
            foreach (JsonNode m in entry)
            {
                double wait = m["wait"] != null ? m["wait"].GetValue<double>() : 0;
                if (wait > 0)
                {
                    await Task.Delay(TimeSpan.FromSeconds(wait));
                }
                if (session != m_Session)
                {
                    return;
                }
                if (m["drop"] != null)
                {
                    StandIns.Print("game: dropping the connections");
                    Drop();
                }
                else if (m["reply"] != null)
                {
                    JsonNode body = Fill(m["body"], request, role, roleName);
                    if (m["reply"].GetValue<string>() == "Login_Res")
                    {
                        lock (m_Chat)
                        {
                            m_Names[role] = (string)body["roleinfo"]?["rolebaseinfo"]?["name"];
                            foreach (string field in new[] { "gold", "diamond" })
                            {
                                m_Treasure[(role, field)] = (long?)body["roleinfo"]?["roletreasure"]?[field] ?? 0;
                            }
                        }
                    }
                    Send(client, m["reply"].GetValue<string>(), roomid, KeepTreasure(body, request, role, role, roleName));
                }
                else if (m["role"] != null)
                {
                    List<TcpClient> to;
                    int target = Fill(m["role"], request, role, roleName).GetValue<int>();
                    lock (m_Chat)
                    {
                        to = m_Roles.Where(p => p.Value == target).Select(p => p.Key).ToList();
                    }
                    JsonNode body = KeepTreasure(Fill(m["body"], request, role, roleName), request, target, role, roleName);
                    foreach (TcpClient c in to)
                    {
                        Send(c, m["push"].GetValue<string>(), m["room"] != null ? m["room"].GetValue<int>() : -1, body);
                    }
                }
                else
                {
                    Send(null, m["push"].GetValue<string>(), m["room"] != null ? m["room"].GetValue<int>() : -1, Fill(m["body"], request, role, roleName));
                }
            }
        });
    }

    private bool Meets(JsonNode request, int roomid, string conditions)
    {
        foreach (string c in conditions.Split(" and "))
        {
            if (c.StartsWith("after "))
            {
                string[] nf = c.Substring(6).Split(':', 2);
                if (!Received.Any(m => m.Name == nf[0].Trim() && (nf.Length == 1 || Meets(JsonNode.Parse(m.Json), m.RoomId, nf[1].Replace(",", " and ")))))
                {
                    return false;
                }
                continue;
            }
            string[] kv = c.Split('=', 2);
            if (kv[0].Trim() == "room")
            {
                if (roomid.ToString() != kv[1].Trim())
                {
                    return false;
                }
                continue;
            }
            JsonNode value = Field(request, kv[0].Trim());
            if (value == null || (kv[0].Trim() == "userID" ? value.ToString().Replace("GM", string.Empty) : value.ToString()) != kv[1].Trim())
            {
                return false;
            }
        }
        return true;
    }

    private static JsonNode Field(JsonNode node, string path)
    {
        foreach (string part in path.Split('.'))
        {
            if (node is JsonArray array && int.TryParse(part, out int i))
            {
                node = i < array.Count ? array[i] : null;
            }
            else
            {
                node = node is JsonObject obj ? obj[part] : null;
            }
        }
        return node;
    }

    // A "newnum" of "$gold+...", "$gold-..." or "$diamond-..." (a PropsChange, "$gold-$req.gold*10500")
    // moves the gold or diamonds kept for the role it goes to by the rest, a number or filled in as a
    // body's value is.
    private JsonNode KeepTreasure(JsonNode body, JsonNode request, int to, int role, string roleName)
    {
        if (body?["newnum"] is JsonValue v && v.TryGetValue(out string s) && (s.StartsWith("$gold") || s.StartsWith("$diamond")))
        {
            int at = s.IndexOfAny(new[] { '+', '-' });
            string rest = s.Substring(at + 1);
            long by = rest.StartsWith("$") ? Fill(JsonValue.Create(rest), request, role, roleName).GetValue<long>() : long.Parse(rest);
            (int, string) key = (to, s.Substring(1, at - 1));
            lock (m_Chat)
            {
                body["newnum"] = m_Treasure[key] = m_Treasure.GetValueOrDefault(key) + (s[at] == '-' ? -by : by);
            }
        }
        return body;
    }

    // A copy of the body with "$req.x", "$role", "$name" and "$now" values filled in.
    private static JsonNode Fill(JsonNode body, JsonNode request, int role, string roleName)
    {
        if (body is JsonObject obj)
        {
            JsonObject copy = new JsonObject();
            foreach (KeyValuePair<string, JsonNode> p in obj)
            {
                copy[p.Key] = Fill(p.Value, request, role, roleName);
            }
            return copy;
        }
        if (body is JsonArray array)
        {
            return new JsonArray(array.Select(v => Fill(v, request, role, roleName)).ToArray());
        }
        if (body is JsonValue value && value.TryGetValue(out string s) && s.StartsWith("$"))
        {
            if (s.StartsWith("$req."))
            {
                string[] parts = s.Substring(5).Split('*');
                JsonNode field = Field(request, parts[0]);
                if (field != null && parts.Length > 1)
                {
                    return JsonValue.Create(field.GetValue<long>() * long.Parse(parts[1]));
                }
                return field != null ? field.DeepClone() : null;
            }
            if (s == "$role")
            {
                return JsonValue.Create(role);
            }
            if (s == "$name")
            {
                return JsonValue.Create(roleName);
            }
            if (s.StartsWith("$now"))
            {
                long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                return JsonValue.Create(now + (s.Length > 4 ? long.Parse(s.Substring(4)) : 0));
            }
        }
        return body == null ? null : body.DeepClone();
    }

    private void Send(TcpClient client, string name, int roomid, JsonNode body)
    {
        Type type = TypeOf(name);
        MemoryStream content = new MemoryStream();
        if (type != null)
        {
            object message = (body ?? new JsonObject()).Deserialize(type, JsonOptions);
            ProtoBuf.Serializer.NonGeneric.Serialize(content, message);
        }
        byte[] bytes = new byte[16 + content.Length];
        BinaryPrimitives.WriteInt32LittleEndian(bytes.AsSpan(0), roomid);
        BinaryPrimitives.WriteInt32LittleEndian(bytes.AsSpan(4), 0);
        BinaryPrimitives.WriteInt32LittleEndian(bytes.AsSpan(8), (int)content.Length + 4);
        BinaryPrimitives.WriteInt32LittleEndian(bytes.AsSpan(12), MsgMapping.GetIdByName(name));
        content.ToArray().CopyTo(bytes, 16);
        List<TcpClient> to;
        lock (m_Clients)
        {
            to = client != null ? new List<TcpClient> { client } : new List<TcpClient>(m_Clients);
        }
        StandIns.Print("game -> " + name + " room " + roomid + " " + Shorten(body == null ? "{}" : body.ToJsonString(JsonOptions)));
        foreach (TcpClient c in to)
        {
            try
            {
                lock (c)
                {
                    c.GetStream().Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception)
            {
                // the connection is gone; its reader removes it
            }
        }
    }

    // The clubs' chat as the script has it before the session.
    private void KeepChat()
    {
        lock (m_Chat)
        {
            m_Chat.Clear();
            m_Roles.Clear();
            m_Names.Clear();
            m_Treasure.Clear();
            m_Since.Clear();
            m_Paged.Clear();
            if (m_Script["ClubChat"] != null)
            {
                m_Chat.AddRange(m_Script["ClubChat"].AsArray().Select(row => Fill(row, null, 0, null).AsObject()));
            }
        }
    }

    private void Chat(TcpClient client, string name, int roomid, JsonNode request)
    {
        lock (m_Chat)
        {
            int club = request["club_id"] != null ? request["club_id"].GetValue<int>() : 0;
            if (name == "Login_Req")
            {
                int.TryParse(request["userID"].GetValue<string>().Replace("GM", string.Empty), out int role);
                m_Roles[client] = role;
                m_Since.TryAdd(role, m_Chat.Count);
            }
            else if (name == "ChatInCLub_Req")
            {
                bool voice = request["voice"] != null && request["voice"].GetValue<string>().Length > 0;
                JsonObject row = new JsonObject
                {
                    ["club_id"] = club,
                    ["role_id"] = m_Roles.GetValueOrDefault(client),
                    ["text"] = request["text"]?.DeepClone(),
                    ["time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                    ["voice_id"] = voice ? m_Chat.Count + 1 : 0,
                    ["voice_len"] = request["voice_len"]?.DeepClone(),
                    ["voice"] = request["voice"]?.DeepClone(),
                };
                m_Chat.Add(row);
                Send(client, "ChatInClub_Res", roomid, new JsonObject { ["code"] = 0, ["club_id"] = club, ["key"] = request["key"]?.DeepClone(), ["time"] = row["time"].DeepClone(), ["voice_id"] = row["voice_id"].DeepClone() });
                JsonObject push = row.DeepClone().AsObject();
                push.Remove("voice");
                foreach (TcpClient other in m_Roles.Keys.Where(c => c != client).ToList())
                {
                    Send(other, "ChatInClub", -1, push);
                }
            }
            else if (name == "GetVoiceInCLub_Req")
            {
                JsonObject row = m_Chat.FirstOrDefault(r => r["voice_id"] != null && r["voice_id"].GetValue<int>() == request["voice_id"].GetValue<int>() && r["voice"] != null);
                Send(client, "GetVoiceInCLub_Res", roomid, new JsonObject { ["code"] = row != null ? 0 : 1, ["voice_id"] = request["voice_id"].DeepClone(), ["voice"] = row?["voice"].DeepClone() });
            }
            else if (name == "GetHistoryChatInClub_Req")
            {
                int role = m_Roles.GetValueOrDefault(client);
                int before = m_Paged.TryGetValue((role, club), out int paged) ? paged : m_Since.GetValueOrDefault(role, m_Chat.Count);
                List<int> rows = Enumerable.Range(0, before).Where(i => m_Chat[i]["club_id"].GetValue<int>() == club).ToList();
                List<int> page = rows.Skip(Math.Max(0, rows.Count - 20)).ToList();
                m_Paged[(role, club)] = page.Count > 0 ? page[0] : 0;
                Send(client, "GetHistoryChatInClub_Res", roomid, new JsonObject
                {
                    ["club_id"] = club,
                    ["contents"] = new JsonArray(page.Select(i => m_Chat[i].DeepClone()).ToArray()),
                    ["surplus"] = rows.Count > page.Count,
                });
            }
        }
    }

    // The GameProtocol class of a message name: the same name, or the same name without its
    // underscores (Push_Client_Switch is Push_ClientSwitch).
    private Type TypeOf(string name)
    {
        lock (m_Types)
        {
            Type type;
            if (!m_Types.TryGetValue(name, out type))
            {
                Type[] all = typeof(GameProtocol.Login_Req).Assembly.GetTypes().Where(t => t.Namespace == "GameProtocol" && t.IsClass).ToArray();
                type = all.FirstOrDefault(t => t.Name == name)
                    ?? all.FirstOrDefault(t => t.Name.Replace("_", "") == name.Replace("_", ""));
                m_Types[name] = type;
            }
            return type;
        }
    }

    private static string Shorten(string json)
    {
        return json.Length > 600 ? json.Substring(0, 600) + "..." : json;
    }
}
