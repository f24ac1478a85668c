// Stands in for the platform SDK's account server (HTTP, PlatformURL + "plat"), as the project's PC
// path ZKUnityLibary/ZSDKHttp posts to it: form fields c = Encrypt(json, ek) and ek; the answer is
// {"c": Encrypt(json, ek), "ek": "<ek>"}. It dispatches on the json's fnName and answers with "rs"
// (20001 for success, the SDKConstValue codes otherwise). The accounts it holds start from
// stubs/Servers/platform.json (phone number, password, uid, and "ban" seconds, -1 for ever).
// SMS codes are printed here, as the phone would show them.
// sVisAccount binds the guest whom the posted token logged in to a phone number and password; a
// club's dissolve code, once checked, gives the exit_code that ExitClub_Req carries to the game server.
// pay is a billing stand-in with no store behind it: an order stays unpaid (rs "-8", which the game
// shows as a failed order) unless a test sets PayRs (e.g. "1": paid, the goods to come from the game server).
// The share requests (sendWXText, sendWXImage, sendWXWebpage, sendBitmapAndWordsToFriends,
// sendBitmapAndWordsToQzone) are recorded in Received and printed, as the app they go to would show them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public sealed class Platform
{
    public sealed class Account
    {
        public string Phone;
        public string Md5;
        public string Uid;
        public long Ban;
    }

    private const string OK = "20001";
    private readonly HttpListener m_Listener = new HttpListener();
    private readonly string m_AccountsFile;
    private readonly string m_GameIP;
    private readonly int m_GamePort;
    private readonly Random m_Random = new Random();
    private int m_NextUid;

    public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
    public readonly Dictionary<string, string> Guests = new Dictionary<string, string>();   // guest uid -> bound phone
    public readonly Dictionary<string, string> Codes = new Dictionary<string, string>();    // phone -> SMS code
    public readonly Dictionary<string, string> Tokens = new Dictionary<string, string>();   // token -> uid
    // Every request received: its json with fnName.
    public readonly List<JsonObject> Received = new List<JsonObject>();
    // Set by a test only: the rs the billing stand-in answers an order with, instead of unpaid.
    public string PayRs;

    public Platform(string url, string accountsFile, string gameIP, int gamePort)
    {
        m_AccountsFile = accountsFile;
        m_GameIP = gameIP;
        m_GamePort = gamePort;
        Reset();
        m_Listener.Prefixes.Add(url);
        m_Listener.Start();
        StandIns.Print("platform on " + url + "plat");
        Task.Run(Listen);
    }

    public void Reset()
    {
        lock (Received)
        {
            Received.Clear();
            PayRs = null;
            Accounts.Clear();
            Guests.Clear();
            Codes.Clear();
            Tokens.Clear();
            m_NextUid = 20001;
            foreach (JsonNode a in JsonNode.Parse(File.ReadAllText(m_AccountsFile))["accounts"].AsArray())
            {
                Account account = new Account
                {
                    Phone = (string)a["mobileNum"],
                    Md5 = Md5((string)a["password"]),
                    Uid = (string)a["uid"],
                    Ban = a["ban"] != null ? (long)a["ban"] : 0,
                };
                Accounts[account.Phone] = account;
            }
        }
    }

    private async Task Listen()
    {
        while (true)
        {
            HttpListenerContext ctx = await m_Listener.GetContextAsync();
            try
            {
                string form = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                System.Collections.Specialized.NameValueCollection fields = System.Web.HttpUtility.ParseQueryString(form);
                int ek = int.Parse(fields["ek"]);
                ZSDKHttp codec = new ZSDKHttp();
                JsonObject request = JsonNode.Parse(codec.Encrypt(fields["c"], ek)).AsObject();
                StandIns.Print("platform <- " + request.ToJsonString(GameServer.JsonOptions));
                JsonObject answer;
                lock (Received)
                {
                    Received.Add(request);
                    answer = Answer(request);
                }
                StandIns.Print("platform -> " + answer.ToJsonString(GameServer.JsonOptions));
                JsonObject reply = new JsonObject { ["c"] = codec.Encrypt(answer.ToJsonString(), ek), ["ek"] = ek.ToString() };
                byte[] bytes = Encoding.UTF8.GetBytes(reply.ToJsonString());
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception e)
            {
                StandIns.Print("platform: bad request " + e.Message);
                ctx.Response.StatusCode = 400;
            }
            ctx.Response.Close();
        }
    }

    private JsonObject Answer(JsonObject q)
    {
        string phone = (string)q["mobileNum"] ?? string.Empty;
        Account account;
        Accounts.TryGetValue(phone, out account);
        switch ((string)q["fnName"])
        {
            case "loginByMobileNums":
                if (account == null)
                {
                    return Rs("-40008");
                }
                if (account.Md5 != (string)q["password"])
                {
                    return Rs("-40009");
                }
                if (account.Ban != 0)
                {
                    long until = account.Ban < 0 ? DateTimeOffset.UtcNow.AddYears(20).ToUnixTimeMilliseconds()
                        : DateTimeOffset.UtcNow.AddSeconds(account.Ban).ToUnixTimeMilliseconds();
                    JsonObject ban = Rs("-99999");
                    ban["etime"] = until.ToString();
                    return ban;
                }
                return Login(account.Uid);
            case "visitorLogin":
                string uid = (string)q["td"];
                if (string.IsNullOrEmpty(uid) || !Guests.ContainsKey(uid))
                {
                    uid = (m_NextUid++).ToString();
                    Guests[uid] = null;
                }
                return Guests[uid] != null ? Rs("-40014") : Login(uid);
            case "sendVaildNum":
                string itype = (string)q["itype"];
                if ((itype == "updatemima") == (account == null))
                {
                    JsonObject used = Rs("-40001");
                    used["itype"] = itype;
                    return used;
                }
                string code = m_Random.Next(100000, 1000000).ToString();
                Codes[phone] = code;
                StandIns.Print("platform: SMS to " + phone + ": your code is " + code);
                return Rs(OK);
            case "vaildNums":
                return Rs(CodeIs(phone, q) ? OK : "-40003");
            case "registerByMobileNums":
                if (!CodeIs(phone, q))
                {
                    return Rs("-40003");
                }
                if (account != null)
                {
                    return Rs("-40001");
                }
                account = new Account { Phone = phone, Md5 = (string)q["password"], Uid = (m_NextUid++).ToString() };
                Accounts[phone] = account;
                Codes.Remove(phone);
                return Login(account.Uid);
            case "sUpdateMima":
                if (!CodeIs(phone, q))
                {
                    return Rs("-40003");
                }
                if (account == null)
                {
                    return Rs("-40001");
                }
                account.Md5 = (string)q["password"];
                Codes.Remove(phone);
                return Rs(OK);
            case "sVisAccount":
                string guest;
                Tokens.TryGetValue((string)q["token"] ?? string.Empty, out guest);
                if (guest == null || !Guests.ContainsKey(guest) || Guests[guest] != null || !CodeIs(phone, q))
                {
                    return Rs("-40011");
                }
                if (account != null)
                {
                    return Rs("-40010");
                }
                Accounts[phone] = new Account { Phone = phone, Md5 = (string)q["password"], Uid = guest };
                Guests[guest] = phone;
                Codes.Remove(phone);
                return Rs(OK);
            case "getNewToken":
                string old = (string)q["oldtoken"] ?? string.Empty;
                if (!Tokens.ContainsKey(old))
                {
                    return Rs("-40015");
                }
                return Login(Tokens[old]);
            case "sendExitClubVaildNum":
                // 解散俱乐部：验证码发给创始人已注册的手机
                if (account == null)
                {
                    return Rs("-40001");
                }
                Codes[phone] = m_Random.Next(100000, 1000000).ToString();
                StandIns.Print("platform: SMS to " + phone + ": club " + q["clubid"] + " dissolve code " + Codes[phone]);
                return Rs(OK);
            case "exitClubVaildNums":
                if (!CodeIs(phone, q))
                {
                    return Rs("-40003");
                }
                Codes.Remove(phone);
                JsonObject exit = Rs(OK);
                exit["exit_code"] = m_Random.Next(1, 1000000);
                return exit;
            case "pay":
                StandIns.Print("platform: order for goods " + q["id"] + " of role " + q["roleid"] + (PayRs == null ? ": unpaid" : ": rs " + PayRs));
                return Rs(PayRs ?? "-8");
            case "sendWXText":
            case "sendWXImage":
            case "sendWXWebpage":
            case "sendBitmapAndWordsToFriends":
            case "sendBitmapAndWordsToQzone":
                string[] shown = { "title", "txt", "desc", "summary", "url", "targetUrl" };
                StandIns.Print("platform: shared by " + q["fnName"] + ": " + string.Join(" | ", shown.Where(k => q[k] != null).Select(k => k + "=" + q[k]))
                    + (q["bmp"] != null ? " | a picture" : string.Empty));
                return Rs(OK);
            default:
                return Rs("-1");
        }
    }

    private bool CodeIs(string phone, JsonObject q)
    {
        string code;
        return Codes.TryGetValue(phone, out code) && code == (string)q["vnum"];
    }

    private JsonObject Login(string uid)
    {
        string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
        Tokens[token] = uid;
        JsonObject answer = Rs(OK);
        answer["uid"] = uid;
        answer["token"] = token;
        answer["sid"] = "1";
        answer["ip"] = m_GameIP;
        answer["port"] = m_GamePort.ToString();
        return answer;
    }

    private static JsonObject Rs(string rs)
    {
        return new JsonObject { ["rs"] = rs };
    }

    public static string Md5(string text)
    {
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
    }
}
