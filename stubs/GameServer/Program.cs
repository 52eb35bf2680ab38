// Stand-in for the game's web server and game server, on 127.0.0.1 (../../shared/DESIGN.md,
// "The game server stand-in"). HTTP: the server list, fixing.txt, the tables of src/Config,
// welcome.xml, faq.xml, login.php, uploads, feedback and the order service (orders are never paid:
// only a test's own SetOrderPaid call pays one). TCP: frames [id u16 BE][length u16 BE incl. the
// 4-byte header][body], decoded and encoded with the game's own CliProto and HeadProto, answered
// by the rules of rules.txt (its head describes the format).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;

public class GameServer
{
    const int BUF = 81920;
    const int LatencyMs = 100;

    public static int HttpPort, TcpPort;
    static string configDir, storeDir, dir = AppContext.BaseDirectory;
    static List<Rule> rules = new List<Rule>();
    static Dictionary<string, Dictionary<string, string>> accounts = new Dictionary<string, Dictionary<string, string>>();
    static Dictionary<string, bool> orders = new Dictionary<string, bool>();
    static int feedbacks;
    // Each report gets a reply: {mid, title, time, told}; mGetFeedback lists them all, isHaveNewReply
    // counts those not told yet.
    static List<string[]> reports = new List<string[]>();
    // Own codec instances: the client's PacketBuilder ones may run in the same process.
    static CliProto cli = new CliProto();
    static HeadProto head = new HeadProto();
    static readonly object gate = new object();
    static readonly Regex pairRx = new Regex("([^\\s=]+)=(\"[^\"]*\"|\\S*)");
    static readonly Regex varRx = new Regex("\\$([\\w.\\[\\]]+)");

    class Rule { public int id; public List<KeyValuePair<string, string>> conds; public List<Act> acts = new List<Act>(); }
    class Act { public string kind; public int id; public List<KeyValuePair<string, string>> values; }
    class Conn { public NetworkStream stream; public Dictionary<string, string> vars = new Dictionary<string, string>(); public bool close; }

    public static void Main(string[] args)
    {
        Start(args);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>
    /// Reads the settings (--http, --tcp, --config, --rules, --store or GAMESERVER_HTTP, ...) and
    /// starts both listeners on background threads.
    /// </summary>
    public static void Start(string[] args)
    {
        HttpPort = int.Parse(Setting(args, "http", "8080"));
        TcpPort = int.Parse(Setting(args, "tcp", "9000"));
        configDir = Setting(args, "config", Path.Combine(dir, "Config"));
        storeDir = Setting(args, "store", Path.Combine(dir, "store"));
        string rulesFile = Setting(args, "rules", Path.Combine(dir, "rules.txt"));
        LoadRules(rulesFile);
        // Each job area's rules stand in a file of their own under rules/ beside rules.txt.
        string more = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(rulesFile)), "rules");
        if (Directory.Exists(more))
        {
            string[] files = Directory.GetFiles(more, "*.txt");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string f in files) LoadRules(f);
        }

        HttpListener http = new HttpListener();
        http.Prefixes.Add("http://127.0.0.1:" + HttpPort + "/");
        http.Start();
        TcpListener tcp = new TcpListener(IPAddress.Loopback, TcpPort);
        tcp.Start();
        Background(delegate { while (true) { HttpListenerContext c = http.GetContext(); ThreadPool.QueueUserWorkItem(delegate { Guard(delegate { ServeHttp(c); }); }); } });
        Background(delegate { while (true) { TcpClient c = tcp.AcceptTcpClient(); Background(delegate { ServeTcp(c); }); } });
        Console.WriteLine("Game server stand-in: http://127.0.0.1:" + HttpPort + "/ tcp 127.0.0.1:" + TcpPort);
    }

    /// <summary>
    /// The only way an order becomes paid: a test's own call.
    /// </summary>
    public static void SetOrderPaid(string order)
    {
        lock (gate) { orders[order] = true; }
    }

    static string Setting(string[] args, string name, string fallback)
    {
        int i = Array.IndexOf(args, "--" + name);
        if (i >= 0 && i + 1 < args.Length)
        {
            return args[i + 1];
        }
        return Environment.GetEnvironmentVariable("GAMESERVER_" + name.ToUpperInvariant()) ?? fallback;
    }

    // A fault in one request is logged; the server and the connection go on.
    static void Guard(ThreadStart run)
    {
        try
        {
            run();
        }
        catch (Exception e)
        {
            Console.WriteLine("Stand-in error: " + e);
        }
    }

    static void Background(ThreadStart run)
    {
        Thread t = new Thread(run);
        t.IsBackground = true;
        t.Start();
    }

    // ---------------------------------------------------------------- HTTP

    static void ServeHttp(HttpListenerContext ctx)
    {
        HttpListenerRequest rq = ctx.Request;
        string name = Path.GetFileName(rq.Url.AbsolutePath);
        MemoryStream ms = new MemoryStream();
        rq.InputStream.CopyTo(ms);
        byte[] body = ms.ToArray();
        string reply = null;
        byte[] bytes = null;
        string u = "http://127.0.0.1:" + HttpPort + "/";
        lock (gate)
        {
            switch (name)
            {
                case "server.xml":
                    reply = "<servers><district name=\"Local\" clientConfigUrl=\"" + u + "\" webAuthenUrl=\"" + u + "\" uploadImageUrl=\"" + u
                        + "\" createOrderUrl=\"" + u + "order?\" payOrderUrl=\"" + u + "pay?\" feedbackUrl=\"" + u + "feedback\" serverType=\"0\" recommended=\"1\">"
                        + "<server serverIp=\"127.0.0.1\" serverPort=\"" + TcpPort + "\" serverID=\"s1-01-1\"/></district></servers>";
                    break;
                case "fixing.txt":
                    reply = "0";
                    break;
                case "login.php":
                    reply = string.IsNullOrEmpty(rq.QueryString["id"]) || string.IsNullOrEmpty(rq.QueryString["password"])
                        ? "{\"ErrorCode\":0}" : "{\"ErrorCode\":1,\"SessionId\":\"" + rq.QueryString["id"] + "\"}";
                    break;
                case "upload.php":
                    string file = rq.QueryString["id"] + ".png";
                    Store("uploads", file, FilePart(body, rq.ContentType));
                    reply = "{\"ErrCode\":0,\"FileName\":\"" + file + "\"}";
                    break;
                case "order":
                    string order = (orders.Count + 1).ToString();
                    orders[order] = false;
                    reply = "{\"RET\":0,\"ORDER\":\"" + order + "\",\"PAMOUNT\":\"0\",\"PNUM\":\"1\",\"PAYCONFID\":\"" + rq.QueryString["id"] + "\",\"MSG\":\"\"}";
                    break;
                case "pay":
                    string billno = rq.QueryString["billno"] ?? "";
                    reply = orders.ContainsKey(billno) ? "{\"ErrCode\":1,\"Status\":" + (orders[billno] ? 1 : 0) + "}" : "{\"ErrCode\":0}";
                    break;
                case "feedback":
                    string api = System.Web.HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body))["api"] ?? "";
                    Store("feedback", (++feedbacks) + ".txt", Encoding.UTF8.GetBytes(api));
                    JsonElement root = api.StartsWith("{") ? JsonDocument.Parse(api).RootElement : new JsonElement();
                    bool isCall = root.ValueKind == JsonValueKind.Object;
                    string method = isCall ? root.GetProperty("method").GetString() : "";
                    string mid = isCall ? root.GetProperty("mid").GetString() : "";
                    if (method == "Feedback.sendFeedback")
                    {
                        reports.Add(new string[] { mid, root.GetProperty("param").GetProperty("title").GetString(), root.GetProperty("time").GetString(), "0" });
                    }
                    List<string> rows = new List<string>();
                    foreach (string[] r in reports.FindAll(r => r[0] == mid && (method == "Feedback.mGetFeedback" || r[3] == "0")))
                    {
                        rows.Add("{\"msgtitle\":" + JsonSerializer.Serialize(r[1]) + ",\"msgtime\":" + r[2] + ",\"rptitle\":\"Thank you, we are looking into it.\"}");
                        r[3] = method == "Feedback.isHaveNewReply" ? "1" : r[3];
                    }
                    reply = method == "Feedback.sendFeedback" ? "{\"ret\":{\"fid\":" + feedbacks + "}}"
                        : method == "Feedback.sendFeedBackPicture" ? "{\"ret\":{\"isSave\":1}}"
                        : method == "Feedback.mGetFeedback" ? "{\"ret\":[" + string.Join(",", rows) + "]}"
                        : method == "Feedback.isHaveNewReply" ? "{\"ret\":" + rows.Count + "}" : "{}";
                    break;
                default:
                    foreach (string f in new string[] { Path.Combine(configDir, name), Path.Combine(dir, name), Path.Combine(storeDir, "uploads", name) })
                    {
                        if (bytes == null && name.Length > 0 && File.Exists(f))
                        {
                            bytes = File.ReadAllBytes(f);
                        }
                    }
                    break;
            }
        }
        if (reply != null)
        {
            bytes = Encoding.UTF8.GetBytes(reply);
        }
        Console.WriteLine("HTTP " + rq.HttpMethod + " " + rq.Url.PathAndQuery + (bytes == null ? " -> 404" : ""));
        ctx.Response.StatusCode = bytes == null ? 404 : 200;
        bytes = bytes ?? new byte[0];
        ctx.Response.ContentLength64 = bytes.Length;
        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        ctx.Response.Close();
    }

    static void Store(string folder, string file, byte[] data)
    {
        Directory.CreateDirectory(Path.Combine(storeDir, folder));
        File.WriteAllBytes(Path.Combine(storeDir, folder, Path.GetFileName(file)), data);
    }

    // The first part of a multipart body (the uploaded file), else the body itself.
    static byte[] FilePart(byte[] body, string contentType)
    {
        int b = contentType == null ? -1 : contentType.IndexOf("boundary=");
        if (b < 0)
        {
            return body;
        }
        string s = Encoding.Latin1.GetString(body);
        string boundary = "--" + contentType.Substring(b + 9).Trim('"');
        int start = s.IndexOf("\r\n\r\n", s.IndexOf(boundary)) + 4;
        return Encoding.Latin1.GetBytes(s.Substring(start, s.IndexOf("\r\n" + boundary, start) - start));
    }

    // ---------------------------------------------------------------- TCP

    static void ServeTcp(TcpClient client)
    {
        Conn c = new Conn();
        c.stream = client.GetStream();
        byte[] header = new byte[4];
        try
        {
            while (!c.close)
            {
                // A request that was not already waiting is answered a network's delay later, as a
                // remote server would: the game reads no reply in the frame of the tap that asked.
                bool waited = !c.stream.DataAvailable;
                if (!Read(c.stream, header, 4))
                {
                    break;
                }
                if (waited)
                {
                    Thread.Sleep(LatencyMs);
                }
                int id = header[0] << 8 | header[1];
                int len = (header[2] << 8 | header[3]) - 4;
                byte[] body = new byte[BUF];
                if (len < 0 || !Read(c.stream, body, len))
                {
                    break;
                }
                lock (gate)
                {
                    object req = null;
                    cli.Decode(id, ref req, body);
                    Console.WriteLine("TCP >> " + id);
                    Guard(delegate { Handle(c, id, req); });
                }
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("TCP connection ends: " + e.Message);
        }
        client.Close();
    }

    static bool Read(NetworkStream s, byte[] buf, int len)
    {
        for (int got = 0, n; got < len; got += n)
        {
            if ((n = s.Read(buf, got, len - got)) <= 0)
            {
                return false;
            }
        }
        return true;
    }

    static void Send(Conn c, int id, object msg)
    {
        byte[] buf = new byte[BUF];
        int len = cli.Encode(id, msg, buf);
        if (len < 0 || len > 65531)
        {
            Console.WriteLine("TCP encode failed: " + id);
            return;
        }
        byte[] frame = new byte[len + 4];
        frame[0] = (byte)(id >> 8);
        frame[1] = (byte)id;
        frame[2] = (byte)((len + 4) >> 8);
        frame[3] = (byte)(len + 4);
        Array.Copy(buf, 0, frame, 4, len);
        c.stream.Write(frame, 0, frame.Length);
        Console.WriteLine("TCP << " + id);
    }

    // ---------------------------------------------------------------- rules

    static void LoadRules(string path)
    {
        Rule rule = null;
        Act act = null;
        foreach (string raw in File.ReadAllLines(path))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line[0] == '#')
            {
                continue;
            }
            string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
            foreach (Match m in pairRx.Matches(line))
            {
                pairs.Add(new KeyValuePair<string, string>(m.Groups[1].Value, m.Groups[2].Value.Trim('"')));
            }
            if (words[0] == "on")
            {
                rule = new Rule { id = int.Parse(words[1]), conds = pairs };
                rules.Add(rule);
            }
            else if (words[0].Contains("="))
            {
                act.values.AddRange(pairs);
            }
            else
            {
                act = new Act { kind = words[0], id = words[0] == "reply" || words[0] == "ntf" ? int.Parse(words[1]) : 0, values = pairs };
                rule.acts.Add(act);
            }
        }
    }

    // The first rule for this id whose conditions hold answers the request.
    static void Handle(Conn c, int id, object req)
    {
        Dictionary<string, string> json = JsonFields(req);
        foreach (Rule r in rules)
        {
            if (r.id != id || !r.conds.TrueForAll(kv => Matches(Lookup(c, req, json, kv.Key), kv.Value)))
            {
                continue;
            }
            foreach (Act a in r.acts)
            {
                if (a.kind == "set")
                {
                    foreach (KeyValuePair<string, string> kv in a.values)
                    {
                        string v = Subst(c, req, json, kv.Value);
                        if (kv.Key == "account")
                        {
                            if (!accounts.ContainsKey(v))
                            {
                                accounts[v] = new Dictionary<string, string>();
                            }
                            c.vars = accounts[v];
                        }
                        c.vars[kv.Key] = v;
                    }
                }
                else if (a.kind == "reply")
                {
                    Send(c, a.id, Build(cli.Decode, a, c, req, json));
                }
                else if (a.kind == "ntf")
                {
                    byte[] buf = new byte[BUF];
                    int len = head.Encode(a.id, Build(head.Decode, a, c, req, json), buf);
                    NTF_PACKET p = new NTF_PACKET();
                    p.dwNtfId = (uint)IPAddress.HostToNetworkOrder(a.id);
                    p.dwSendTime = (uint)IPAddress.HostToNetworkOrder((int)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
                    p.wCount = (ushort)len;
                    Array.Copy(buf, p.byData, len);
                    GC_NTF_PACKET g = new GC_NTF_PACKET();
                    g.stntf = p;
                    Send(c, 1010, g);
                }
                else if (a.kind == "close")
                {
                    c.close = true;
                }
            }
            return;
        }
        Console.WriteLine("TCP no rule for " + id);
    }

    delegate int Decoder(int id, ref object o, byte[] buf);

    // A message of the id's type (the decoder makes it from zeros), every record in it present,
    // same-named fields copied from the request, then the rule's values.
    static object Build(Decoder decode, Act a, Conn c, object req, Dictionary<string, string> json)
    {
        object o = null;
        decode(a.id, ref o, new byte[BUF]);
        Fill(o, 0);
        if (req != null)
        {
            foreach (FieldInfo f in o.GetType().GetFields())
            {
                FieldInfo rf = req.GetType().GetField(f.Name);
                if (rf != null && rf.FieldType == f.FieldType)
                {
                    f.SetValue(o, rf.GetValue(req));
                }
            }
        }
        foreach (KeyValuePair<string, string> kv in a.values)
        {
            Set(o, kv.Key, Subst(c, req, json, kv.Value));
        }
        return o;
    }

    static bool Ours(Type t)
    {
        return t != null && t.IsClass && !t.IsArray && t.Assembly == typeof(CliProto).Assembly;
    }

    static void Fill(object o, int depth)
    {
        if (o == null || depth > 8)
        {
            return;
        }
        foreach (FieldInfo f in o.GetType().GetFields())
        {
            object v = f.GetValue(o);
            MarshalAsAttribute size = f.GetCustomAttribute<MarshalAsAttribute>();
            if (v == null && f.FieldType.IsArray && size != null)
            {
                f.SetValue(o, v = Array.CreateInstance(f.FieldType.GetElementType(), size.SizeConst));
            }
            else if (v == null && Ours(f.FieldType))
            {
                f.SetValue(o, v = Activator.CreateInstance(f.FieldType));
            }
            Array arr = v as Array;
            if (arr != null && Ours(f.FieldType.GetElementType()))
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    if (arr.GetValue(i) == null)
                    {
                        arr.SetValue(Activator.CreateInstance(f.FieldType.GetElementType()), i);
                    }
                    Fill(arr.GetValue(i), depth + 1);
                }
            }
            else if (Ours(f.FieldType))
            {
                Fill(v, depth + 1);
            }
        }
    }

    // "name" or "name[3]" → the field name, and the index or -1.
    static string Part(string part, out int index)
    {
        int b = part.IndexOf('[');
        index = b < 0 ? -1 : int.Parse(part.Substring(b + 1, part.Length - b - 2));
        return b < 0 ? part : part.Substring(0, b);
    }

    // The value at a dotted path (a.b[2].c), or null when the path names no field.
    static object Get(object o, string path)
    {
        foreach (string part in path.Split('.'))
        {
            int index;
            string name = Part(part, out index);
            FieldInfo f = o == null ? null : o.GetType().GetField(name);
            if (f == null)
            {
                return null;
            }
            o = f.GetValue(o);
            Array arr = o as Array;
            if (index >= 0)
            {
                o = arr != null && index < arr.Length ? arr.GetValue(index) : null;
            }
        }
        return o;
    }

    static void Set(object o, string path, string value)
    {
        int dot = path.LastIndexOf('.');
        object owner = dot < 0 ? o : Get(o, path.Substring(0, dot));
        int index;
        string name = Part(path.Substring(dot + 1), out index);
        FieldInfo f = owner == null ? null : owner.GetType().GetField(name);
        if (f == null)
        {
            Console.WriteLine("TCP rule names no field: " + path + " in " + o.GetType().Name);
            return;
        }
        if (index < 0)
        {
            f.SetValue(owner, Convert(value, f.FieldType, f.GetValue(owner)));
            return;
        }
        Array arr = (Array)f.GetValue(owner);
        arr.SetValue(Convert(value, arr.GetType().GetElementType(), arr.GetValue(index)), index);
    }

    static object Convert(string value, Type t, object old)
    {
        if (t == typeof(byte[]))
        {
            byte[] text = Encoding.UTF8.GetBytes(value);
            byte[] bytes = new byte[Math.Max(old == null ? 0 : ((byte[])old).Length, text.Length + 1)];
            Array.Copy(text, bytes, text.Length);
            return bytes;
        }
        if (value.Length == 0)
        {
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        }
        return t.IsEnum ? Enum.Parse(t, value) : System.Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
    }

    static string Text(object v)
    {
        byte[] bytes = v as byte[];
        return bytes != null ? Utility.BytesToString(bytes) : v == null ? null : System.Convert.ToString(v, CultureInfo.InvariantCulture);
    }

    // A request field (dotted path), a key of a JSON info field of the request, or a state value.
    static string Lookup(Conn c, object req, Dictionary<string, string> json, string name)
    {
        string v = Text(Get(req, name));
        if (v == null && !json.TryGetValue(name, out v))
        {
            c.vars.TryGetValue(name, out v);
        }
        bool paid;
        // "paid": 1 when the order named by the request (szOrderSeq) was paid by SetOrderPaid.
        return v == null && name == "paid" ? (orders.TryGetValue(Text(Get(req, "szOrderSeq")) ?? "", out paid) && paid ? "1" : "0") : v;
    }

    static bool Matches(string actual, string pattern)
    {
        if (pattern.EndsWith("*"))
        {
            return actual != null && actual.StartsWith(pattern.Substring(0, pattern.Length - 1));
        }
        return (actual ?? "") == pattern;
    }

    static string Subst(Conn c, object req, Dictionary<string, string> json, string value)
    {
        return varRx.Replace(value, m => Lookup(c, req, json, m.Groups[1].Value) ?? "");
    }

    // The keys of the JSON text held in a byte[] field (the login and relogin info).
    static Dictionary<string, string> JsonFields(object req)
    {
        Dictionary<string, string> json = new Dictionary<string, string>();
        foreach (FieldInfo f in req == null ? new FieldInfo[0] : req.GetType().GetFields())
        {
            string s = f.FieldType == typeof(byte[]) ? Text(f.GetValue(req)) : null;
            if (s == null || !s.StartsWith("{"))
            {
                continue;
            }
            try
            {
                foreach (JsonProperty p in JsonDocument.Parse(s).RootElement.EnumerateObject())
                {
                    json[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
                }
            }
            catch (JsonException)
            {
            }
        }
        return json;
    }
}
