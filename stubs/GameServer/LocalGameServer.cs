// Stand-in for the game's HTTP server, listening on 127.0.0.1 only. A request is a form post (event, uid, args as a
// JSON array); the answer is the list of calls the client's Server runs, [{"rpc": name, "data": text}], made from
// what was sent and the accounts kept here in memory. The login checks the signing-key modulus the client sends;
// purchases are charged at the prices of the game's weapon table.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using MiniJSON;

namespace GameServer
{
    public class LocalGameServer : IDisposable
    {
        /// <summary>The modulus of the game's release signing key: a login sent with another key is refused.</summary>
        public const string SigningKeyModulus = "87fe8187c9a4e7cade91dc18a30dde172fb3383241c683c4cb2a425e37b5654dfc93419d2eac7453b8ac5caeb91a30fd228665a64e7708871a73417ae3d132ed0954e33e6ee67968ab10caad9b5bda88b4d58183f2bf0ba20fd34ba7764b2b7f53b535065c9fc65b84c7d435e388ff9d83f4c34879d5ce870d5cad5d7f9aec47";

        public class Account
        {
            /// <summary>The profile as the client's UserProfile names it, every value as text.</summary>
            public readonly Dictionary<string, string> Profile = new Dictionary<string, string>();
            public string Channel = "";
            public string Token;
            public int MonthlyDays;
            public int MonthlyReceivedDay = -1;
        }

        readonly HttpListener listener = new HttpListener();
        readonly object gate = new object();
        readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        readonly Dictionary<string, string> socialBindings = new Dictionary<string, string>();
        /// <summary>The game's weapon table's wares ("WaresList": [{"Time", "Cost": {"CostType", "CostValue"}}]) by type/code.</summary>
        readonly Dictionary<string, List<object>> wares = new Dictionary<string, List<object>>();
        int nextId = 10001;

        public int Port { get; private set; }
        /// <summary>Diamonds a monthly card gives each day.</summary>
        public int MonthlyDailyDiamond = 100;
        /// <summary>Diamonds for the first shared plane (the game's gameEtcCfg SharePlaneReward).</summary>
        public int SharePlaneReward;
        /// <summary>Sent after each login when set.</summary>
        public string Announcement = "";

        /// <summary>Starts listening on 127.0.0.1 at the port (0 takes a free one).</summary>
        public LocalGameServer(int port, string resourcesPath)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            Dictionary<string, object> etc = Json.Deserialize(File.ReadAllText(Path.Combine(resourcesPath, "Config", "gameEtcCfg.json"))) as Dictionary<string, object>;
            SharePlaneReward = Convert.ToInt32(etc["SharePlaneReward"]);
            Dictionary<string, object> weapons = Json.Deserialize(File.ReadAllText(Path.Combine(resourcesPath, "Config", "WeaponAttr.json"))) as Dictionary<string, object>;
            foreach (object weapon in (List<object>)weapons["Weapons"])
            {
                Dictionary<string, object> w = (Dictionary<string, object>)weapon;
                if (w.ContainsKey("WaresList")) wares[(string)w["WType"] + "/" + (string)w["Code"]] = (List<object>)w["WaresList"];
            }
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Task.Run(Serve);
        }

        public string Url { get { return "http://127.0.0.1:" + Port + "/index"; } }

        /// <summary>The account of that user id, made as a new player's on first use.</summary>
        public Account GetAccount(string uid)
        {
            lock (gate)
            {
                Account a;
                if (!accounts.TryGetValue(uid, out a))
                {
                    a = new Account();
                    int id = nextId++;
                    a.Profile["id"] = id.ToString(CultureInfo.InvariantCulture);
                    a.Profile["UserAlias"] = "Pilot" + id;
                    a.Profile["UserAvatar"] = "1";
                    a.Profile["Exp"] = "0";
                    a.Profile["Gold"] = "1000";
                    a.Profile["Diamond"] = "0";
                    a.Profile["SharedPlane"] = "0";
                    a.Profile["TutorialStage"] = "[]";
                    a.Profile["Reputation"] = "{\"time\":0,\"value\":100}";
                    accounts[uid] = a;
                }
                return a;
            }
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync().ConfigureAwait(false); }
                catch (Exception) { return; }
                try
                {
                    string body;
                    using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
                    Dictionary<string, string> form = new Dictionary<string, string>();
                    foreach (string pair in body.Split('&'))
                    {
                        int eq = pair.IndexOf('=');
                        if (eq > 0) form[Uri.UnescapeDataString(pair.Substring(0, eq))] = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                    }
                    string ev, uid, args;
                    form.TryGetValue("event", out ev);
                    form.TryGetValue("uid", out uid);
                    form.TryGetValue("args", out args);
                    List<object> calls;
                    lock (gate) calls = string.IsNullOrEmpty(uid) ? null : Answer(ev, GetAccount(uid), uid, Json.Deserialize(args ?? "[]") as List<object> ?? new List<object>());
                    ctx.Response.StatusCode = calls == null ? 400 : 200;
                    byte[] bytes = Encoding.UTF8.GetBytes(Json.Serialize(calls ?? new List<object>()));
                    ctx.Response.ContentType = "application/json";
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                catch (Exception e)
                {
                    ctx.Response.StatusCode = 500;
                    Console.Error.WriteLine("[GameServer] " + e);
                }
                ctx.Response.Close();
            }
        }

        static Dictionary<string, object> Call(string rpc, string data)
        {
            return new Dictionary<string, object> { { "rpc", rpc }, { "data", data } };
        }

        static string Arg(List<object> args, int i) { return i < args.Count && args[i] != null ? Convert.ToString(args[i], CultureInfo.InvariantCulture) : ""; }

        static int Int(Account a, string key) { string v; return a.Profile.TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : 0; }

        /// <summary>Sets the profile values and answers them as a profile update.</summary>
        static Dictionary<string, object> Update(Account a, params string[] keysAndValues)
        {
            Dictionary<string, string> changed = new Dictionary<string, string>();
            for (int i = 0; i + 1 < keysAndValues.Length; i += 2)
            {
                a.Profile[keysAndValues[i]] = keysAndValues[i + 1];
                changed[keysAndValues[i]] = keysAndValues[i + 1];
            }
            return Call("UpdateUserProfile", Json.Serialize(changed));
        }

        static string SocialField(string channel)
        {
            if (channel == "AppStore") return "GameCenterId";
            if (channel == "Amazon") return "AmazonId";
            return "GooglePlayId";
        }

        List<object> Answer(string ev, Account a, string uid, List<object> args)
        {
            List<object> calls = new List<object>();
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            switch (ev)
            {
                case "LoginWithChannel":
                    if (Arg(args, 2) != SigningKeyModulus)
                    {
                        calls.Add(Call("ShowError", "LoginRefused"));
                        break;
                    }
                    a.Channel = Arg(args, 0);
                    calls.Add(Call("ResetServerTime", now.ToString(CultureInfo.InvariantCulture)));
                    calls.Add(Call("UpdateUserProfile", Json.Serialize(a.Profile)));
                    if (!string.IsNullOrEmpty(Announcement)) calls.Add(Call("Announcement", Announcement));
                    break;
                case "ChangeAliasAuto":
                    calls.Add(Update(a, "UserAlias", Arg(args, 0)));
                    break;
                case "UpdateTime":
                    calls.Add(Call("ResetServerTime", now.ToString(CultureInfo.InvariantCulture)));
                    break;
                case "GetToken":
                    if (a.Token == null) a.Token = RongCloud.RongCloudService.GetToken(a.Profile["id"]);
                    calls.Add(Call("UpdateToken", Json.Serialize(new Dictionary<string, object> { { "code", "200" }, { "token", a.Token } })));
                    break;
                case "CheckAccount":
                    string socialId = Arg(args, 0), bound;
                    if (socialBindings.TryGetValue(socialId, out bound) && bound != uid)
                    {
                        calls.Add(Call("ChangeAccount", bound));
                        break;
                    }
                    socialBindings[socialId] = uid;
                    calls.Add(Update(a, SocialField(a.Channel), socialId));
                    break;
                case "SharedPlaneSuccess":
                    if (Int(a, "SharedPlane") == 0)
                        calls.Add(Update(a, "SharedPlane", "1", "Diamond", (Int(a, "Diamond") + SharePlaneReward).ToString(CultureInfo.InvariantCulture)));
                    break;
                case "ReceiveMonthlyReward":
                    int today = (int)(now / 86400);
                    if (a.MonthlyDays <= 0 || a.MonthlyReceivedDay == today)
                    {
                        calls.Add(Call("ShowError", "MonthlyRewardUnavailable"));
                        break;
                    }
                    a.MonthlyDays--;
                    a.MonthlyReceivedDay = today;
                    calls.Add(Update(a, "Diamond", (Int(a, "Diamond") + MonthlyDailyDiamond).ToString(CultureInfo.InvariantCulture),
                        "Monthly", Json.Serialize(new Dictionary<string, object> { { "days", a.MonthlyDays }, { "received", true } })));
                    break;
                case "PurchaseCannon":
                case "PurchaseMissile":
                    List<object> list;
                    int index;
                    if (!wares.TryGetValue(ev.Substring("Purchase".Length) + "/" + Arg(args, 0), out list)
                        || !int.TryParse(Arg(args, 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out index) || index < 0 || index >= list.Count)
                    {
                        calls.Add(Call("ShowError", "PurchaseFailed"));
                        break;
                    }
                    Dictionary<string, object> cost = (Dictionary<string, object>)((Dictionary<string, object>)list[index])["Cost"];
                    string money = (string)cost["CostType"] == "diamond" ? "Diamond" : "Gold";
                    int left = Int(a, money) - Convert.ToInt32(cost["CostValue"]);
                    calls.Add(left < 0 ? Call("ShowError", "NotEnoughMoney") : Update(a, money, left.ToString(CultureInfo.InvariantCulture)));
                    break;
                case "PostReputation":
                    Dictionary<string, object> rep = (Dictionary<string, object>)Json.Deserialize(a.Profile["Reputation"]);
                    int value = Math.Max(0, Math.Min(100, Convert.ToInt32(rep["value"]) + int.Parse(Arg(args, 0), CultureInfo.InvariantCulture)));
                    calls.Add(Update(a, "Reputation", Json.Serialize(new Dictionary<string, object> { { "time", now }, { "value", value } })));
                    break;
                default:
                    return null;
            }
            return calls;
        }

        public void Dispose()
        {
            if (listener.IsListening) listener.Stop();
            listener.Close();
        }
    }
}
