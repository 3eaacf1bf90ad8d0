// Stand-in for the GalnoVo server that the terminal's GalnoVo client (006: GalnoVoKeepAlive,
// GalnoVoBatch, GalnoVoOnline, KeepAliveParser) polls over HTTP GET. It listens on 127.0.0.1 at
// any path:
// - a request whose query carries hash= is a clocking (the batch and online messages, with the
//   parameters mac, trsn and hash): it answers "ack=1" when hash is the md5 (lower-case hex) of
//   mac + trsn + the shared key, else "ack=0", and appends the clocking to clockings.log;
// - any other request is a keep-alive: it answers "key=value" lines taken from the files a tester
//   writes into its folder, each handed out once (then deleted): date (yyyyMMdd), time (HHmmss),
//   keepaliveperiod (seconds), then one data file (USERS.TXT, CARDS.TXT, ALARMS.TXT, REASONS.TXT,
//   CALENDAR.TXT: "file=NAME,BYTES" and its rows) or else cmd (one "cmd=" line per line of the
//   file), so the next request carries the terminal's &file= or &cmd= answer.
// Every request is appended to requests.log with what was handed out.
// Run: mono GalnoVoServer.exe <port, 0 for a free one> <folder> [shared key]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

public class GalnoVoServer
{
    // The terminal's default GalnoVo.SharedKey
    public const string DefaultSharedKey = "SHARED_KEY_PLACEHOLDER";
    static readonly string[] DataFiles = { "USERS.TXT", "CARDS.TXT", "ALARMS.TXT", "REASONS.TXT", "CALENDAR.TXT" };

    readonly string _folder;
    readonly string _sharedKey;
    readonly object _lock = new object();
    HttpListener _listener;

    public int Port { get; private set; }

    public GalnoVoServer(string folder, string sharedKey)
    {
        _folder = folder;
        _sharedKey = sharedKey;
        Directory.CreateDirectory(folder);
    }

    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: GalnoVoServer.exe <port> <folder> [shared key]");
            return 2;
        }
        var server = new GalnoVoServer(args[1], args.Length > 2 ? args[2] : DefaultSharedKey);
        server.Start(int.Parse(args[0]));
        Console.WriteLine("GalnoVo stand-in on http://127.0.0.1:" + server.Port + "/, folder " + Path.GetFullPath(args[1]));
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }

    /// <summary>Listens on the port (0: a free one) until Stop; may be started again.</summary>
    public void Start(int port)
    {
        if (port == 0)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        Port = port;
        _listener = new HttpListener();
        _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        _listener.Start();
        var listener = _listener;
        new Thread(() => Serve(listener)) { IsBackground = true, Name = "GalnoVoServer" }.Start();
    }

    public void Stop()
    {
        _listener.Close();
    }

    void Serve(HttpListener listener)
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            byte[] body;
            lock (_lock)
            {
                var query = context.Request.QueryString;
                string handed;
                string reply = query["hash"] != null ? Clocking(context.Request.Url.AbsolutePath, query["mac"], query["trsn"], query["hash"], out handed) : KeepAlive(out handed);
                Append("requests.log", context.Request.RawUrl + " -> " + handed);
                body = Encoding.ASCII.GetBytes(reply);
            }
            context.Response.ContentType = "text/plain";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    string Clocking(string path, string mac, string trsn, string hash, out string handed)
    {
        byte[] md5 = MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(mac + trsn + _sharedKey));
        bool ok = string.Concat(md5.Select(b => b.ToString("x2")).ToArray()) == hash.ToLowerInvariant();
        Append("clockings.log", path + " mac=" + mac + " trsn=" + trsn + (ok ? " hash ok" : " hash WRONG"));
        handed = ok ? "ack=1" : "ack=0";
        return handed + "\n";
    }

    string KeepAlive(out string handed)
    {
        var reply = new StringBuilder();
        var items = new List<string>();
        foreach (string key in new[] { "date", "time", "keepaliveperiod" })
        {
            string value = Take(key);
            if (value != null)
            {
                reply.Append(key + "=" + value.Trim() + "\n");
                items.Add(key + "=" + value.Trim());
            }
        }
        string name = DataFiles.FirstOrDefault(f => File.Exists(Path.Combine(_folder, f)));
        if (name != null)
        {
            string rows = Take(name).Replace("\r\n", "\n");
            if (rows.Length > 0 && !rows.EndsWith("\n"))
                rows += "\n";
            reply.Append("file=" + name + "," + Encoding.ASCII.GetByteCount(rows) + "\n" + rows);
            items.Add("file=" + name + " (" + rows.Count(c => c == '\n') + " rows)");
        }
        else
        {
            string commands = Take("cmd");
            if (commands != null)
                foreach (string line in commands.Replace("\r", string.Empty).Split('\n').Where(l => l.Trim().Length > 0))
                {
                    reply.Append("cmd=" + line + "\n");
                    items.Add("cmd=" + line);
                }
        }
        handed = items.Count == 0 ? "nothing" : string.Join(", ", items.ToArray());
        return reply.ToString();
    }

    // The file's text, once: the file is deleted after reading.
    string Take(string name)
    {
        string path = Path.Combine(_folder, name);
        if (!File.Exists(path))
            return null;
        string text = File.ReadAllText(path);
        File.Delete(path);
        return text;
    }

    void Append(string log, string line)
    {
        File.AppendAllText(Path.Combine(_folder, log), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + line + Environment.NewLine);
    }
}
