// Stand-in for the HR portal that commands the terminals: the SOAP 1.1 services that ZTApps calls
// at <HRPortal.MasterUrl>/servlet/<service>, one for each proxy of ZTWebServiceClient (008), whose
// attributes give the service names, their arguments and the reply namespace. Each reply is
// "<return>true|message\nrow\nrow</return>" (false|reason for a refusal), as the client parses it.
// It answers from files a tester writes into its folder:
//   commands.txt      commands to queue, one a line; taken (and deleted) on the next keep-alive,
//                     numbered and kept in queue.txt (last number in lastrow.txt) until acknowledged
//   maintenance       when present the keep-alive says MAINT; clockoffset.txt: seconds added to
//                     this machine's clock in the keep-alive's date and time
//   portalinfo.txt    KEY|value lines (IDSTATION, colordevice, urllogopublic, namecompany, QTCHRBADGE, QTACHRSYST)
//   applications.txt  federated applications: CODE|path|description|release|update
//   <table>.txt       usws_fwbgettable rows (allsubjects, allbadges, whitelistedbadges, alarms, reasons,
//                     holidays); <table>.<info>.txt when asked with that info (holidays.<year>.txt);
//                     a year with no file of its own is refused
//   notifications.txt pending notifications: IDSUBCOMP|IDSUBJECT|text|number
//   <service>.txt     rows of any other service; usws_fwbcheckbadge answers from allbadges.txt and
//                     allsubjects.txt, usws_fwbterminals and usws_fwbregisterterminal take what is sent
//   www/<path>        files served by GET (the portal logo)
// Every call is recorded with its arguments in calls.log (line breaks written as \n).
// Run: mono HRPortalServer.exe <port> <folder>   (port 0 picks a free one)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml;

public class HRPortalServer
{
    const string SOAP_NS = "http://schemas.xmlsoap.org/soap/envelope/";

    readonly string _folder;
    readonly Dictionary<string, SoapDocumentMethodAttribute> _services = new Dictionary<string, SoapDocumentMethodAttribute>();
    readonly object _lock = new object();
    HttpListener _listener;

    public HRPortalServer(string folder)
    {
        _folder = folder;
        Directory.CreateDirectory(folder);
        // Service name -> namespaces, from each proxy's <service>_Run method
        foreach (Type t in typeof(ERMTotem.usws_fwbkeepaliveWSService).Assembly.GetTypes())
        {
            if (!t.Name.EndsWith("WSService"))
                continue;
            string service = t.Name.Substring(0, t.Name.Length - "WSService".Length);
            MethodInfo run = t.GetMethod(service + "_Run");
            SoapDocumentMethodAttribute soap = run == null ? null : (SoapDocumentMethodAttribute)Attribute.GetCustomAttribute(run, typeof(SoapDocumentMethodAttribute));
            if (soap != null)
                _services[service] = soap;
        }
    }

    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: mono HRPortalServer.exe <port> <folder>");
            return 2;
        }
        int port = new HRPortalServer(args[1]).Start(int.Parse(args[0]));
        Console.WriteLine("HR portal stand-in on http://127.0.0.1:" + port + "/, folder " + args[1]);
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }

    /// <summary>Listens on 127.0.0.1 (port 0: a free port) and returns the port.</summary>
    public int Start(int port)
    {
        if (port == 0)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
        }
        _listener = new HttpListener();
        _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        _listener.Start();
        new Thread(Serve) { IsBackground = true, Name = "HRPortalServer" }.Start();
        return port;
    }

    public void Stop()
    {
        _listener.Close();
    }

    void Serve()
    {
        while (true)
        {
            HttpListenerContext ctx;
            try { ctx = _listener.GetContext(); }
            catch (Exception) { return; }
            try
            {
                lock (_lock)
                    Handle(ctx);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                Reply(ctx, 500, Fault("soap:Server", ex.Message));
            }
        }
    }

    void Handle(HttpListenerContext ctx)
    {
        string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath);
        int servlet = path.LastIndexOf("/servlet/");
        if (ctx.Request.HttpMethod == "GET")
        {
            Record("GET", new[] { new KeyValuePair<string, string>("path", path) });
            string file = Path.Combine(_folder, "www", path.TrimStart('/'));
            if (!File.Exists(file))
                Reply(ctx, 404, Fault("soap:Client", "no file at " + path));
            else
                Reply(ctx, 200, File.ReadAllBytes(file), "application/octet-stream");
            return;
        }

        string service = servlet < 0 ? string.Empty : path.Substring(servlet + "/servlet/".Length).Trim('/');
        SoapDocumentMethodAttribute soap;
        if (ctx.Request.HttpMethod != "POST" || !_services.TryGetValue(service, out soap))
        {
            Reply(ctx, 404, Fault("soap:Client", "no service at " + path));
            return;
        }

        XmlDocument request = new XmlDocument();
        request.Load(ctx.Request.InputStream);
        XmlNode body = request.GetElementsByTagName("Body", SOAP_NS).Item(0);
        // Wrapped document/literal: the arguments are inside a <service>_Run element of the request namespace
        XmlElement call = body == null ? null : body.ChildNodes.OfType<XmlElement>().FirstOrDefault();
        if (call == null || call.LocalName != service + "_Run" || call.NamespaceURI != soap.RequestNamespace)
        {
            Reply(ctx, 500, Fault("soap:Client", "expected " + service + "_Run"));
            return;
        }
        List<KeyValuePair<string, string>> args = call.ChildNodes.OfType<XmlElement>()
            .Select(e => new KeyValuePair<string, string>(e.LocalName, e.InnerText)).ToList();
        Record(service, args);

        string answer = Answer(service, args.ToDictionary(a => a.Key, a => a.Value));
        StringBuilder xml = new StringBuilder();
        using (XmlWriter w = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
        {
            w.WriteStartElement("soap", "Envelope", SOAP_NS);
            w.WriteStartElement("soap", "Body", SOAP_NS);
            w.WriteStartElement(service + "_RunResponse", soap.ResponseNamespace);
            w.WriteElementString("return", soap.ResponseNamespace, answer);
            w.WriteEndDocument();
        }
        Reply(ctx, 200, xml.ToString());
    }

    string Answer(string service, Dictionary<string, string> p)
    {
        switch (service)
        {
            case "usws_fwbkeepalive":
                return KeepAlive(p["pAckMessages"]);
            case "usws_fwbgetportalinfo":
                return Rows("portal info", Read("portalinfo.txt"));
            case "usws_fwbgetfederatedapplicationinfo":
                return Rows("applications", Read("applications.txt"));
            case "usws_fwbgettable":
                return Rows(p["pTableName"] + " " + p["pInfo"], Table(p["pTableName"], p["pInfo"]));
            case "usws_fwbpendingnotifylist":
                return Rows("notifications", Read("notifications.txt") ?? new string[0]);
            case "usws_fwbregisterterminal":
                return "true|terminal " + p["pANMACTER"] + " registered";
            case "usws_fwbcheckbadge":
                return CheckBadge(p["pIDTICKET"]);
            case "usws_fwbterminals":
                return "true|" + Lines(p["file"]).Length + " rows received";
            default:
                return Rows(service, Read(service + ".txt"));
        }
    }

    /// <summary>
    /// Drops the acknowledged rows, queues the new commands and answers with this portal's date,
    /// time and UTC offset (and MAINT) followed by every command still queued.
    /// </summary>
    string KeepAlive(string acks)
    {
        string[] acked = acks.Split('|');
        List<string> queue = (Read("queue.txt") ?? new string[0]).Where(r => !acked.Contains(r.Split('|')[0])).ToList();
        string[] commands = Read("commands.txt");
        if (commands != null)
        {
            int last = int.Parse((Read("lastrow.txt") ?? new[] { "0" })[0]);
            foreach (string command in commands)
                queue.Add(++last + "|" + command.Trim());
            File.WriteAllText(Path.Combine(_folder, "lastrow.txt"), last.ToString());
            File.Delete(Path.Combine(_folder, "commands.txt"));
        }
        File.WriteAllLines(Path.Combine(_folder, "queue.txt"), queue.ToArray());

        DateTime now = DateTime.Now.AddSeconds(int.Parse((Read("clockoffset.txt") ?? new[] { "0" })[0]));
        TimeSpan offset = TimeZoneInfo.Local.GetUtcOffset(now);
        string head = "true|" + now.ToString("dd/MM/yyyy|HH:mm:ss", CultureInfo.InvariantCulture)
            + "|" + (offset < TimeSpan.Zero ? "-" : "+") + offset.ToString("hhmm")
            + (File.Exists(Path.Combine(_folder, "maintenance")) ? "|MAINT" : string.Empty);
        return string.Join("\n", new[] { head }.Concat(queue).ToArray());
    }

    string[] Table(string table, string info)
    {
        if (info == string.Empty)
            return Read(table + ".txt");
        string[] rows = Read(table + "." + info + ".txt");
        if (rows != null || info.Length == 4 && info.All(char.IsDigit))
            return rows;
        return Read(table + ".txt");
    }

    /// <summary>
    /// A badge of allbadges.txt gives its subject (allsubjects.txt), the applications as modules
    /// and its five usage flags; any other badge is refused.
    /// </summary>
    string CheckBadge(string ticket)
    {
        string[] badge = (Read("allbadges.txt") ?? new string[0]).Select(r => r.Split('|')).FirstOrDefault(f => f.Length >= 9 && f[3] == ticket);
        if (badge == null)
            return "false|badge " + ticket + " is not known";
        string[] subject = (Read("allsubjects.txt") ?? new string[0]).Select(r => r.Split('|')).FirstOrDefault(f => f.Length >= 4 && f[0] == badge[0] && f[1] == badge[1]);
        string profile = string.Join("|", (subject ?? new[] { badge[0], badge[1], string.Empty, string.Empty }).Take(4).ToArray()) + "||||";
        string modules = string.Join("|", (Read("applications.txt") ?? new string[0]).Select(r => r.Split('|')[0]).ToArray());
        return "true|subject\n" + profile + "\n" + modules + "\n" + string.Join("|", badge.Skip(4).Take(5).ToArray());
    }

    static string Rows(string what, string[] rows)
    {
        if (rows == null)
            return "false|no " + what.Trim() + " here";
        return string.Join("\n", new[] { "true|" + what.Trim() }.Concat(rows).ToArray());
    }

    /// <summary>The file's lines without blank ones, or null when there is no such file.</summary>
    string[] Read(string name)
    {
        string file = Path.Combine(_folder, name);
        return File.Exists(file) ? Lines(File.ReadAllText(file)) : null;
    }

    static string[] Lines(string text)
    {
        return text.Replace("\r", string.Empty).Split('\n').Where(l => l.Trim() != string.Empty).ToArray();
    }

    void Record(string service, IEnumerable<KeyValuePair<string, string>> args)
    {
        string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + service + string.Concat(args.Select(a =>
            " " + a.Key + "=" + (a.Key == "m_Password" ? "*" : a.Value.Replace("\r", "\\r").Replace("\n", "\\n"))).ToArray());
        File.AppendAllText(Path.Combine(_folder, "calls.log"), line + Environment.NewLine);
    }

    static string Fault(string code, string text)
    {
        return "<soap:Envelope xmlns:soap=\"" + SOAP_NS + "\"><soap:Body><soap:Fault><faultcode>" + code
            + "</faultcode><faultstring>" + System.Security.SecurityElement.Escape(text) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>";
    }

    static void Reply(HttpListenerContext ctx, int status, string xml)
    {
        Reply(ctx, status, Encoding.UTF8.GetBytes(xml), "text/xml; charset=utf-8");
    }

    static void Reply(HttpListenerContext ctx, int status, byte[] data, string type)
    {
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = type;
        ctx.Response.ContentLength64 = data.Length;
        ctx.Response.OutputStream.Write(data, 0, data.Length);
        ctx.Response.Close();
    }
}
