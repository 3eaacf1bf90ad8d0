// Stand-in for the Veltalix voucher service (SOAP 1.1, action "urn:operazioneOnline", namespace
// http://ws.transazionicard.accor.it) that ZTExtWebServiceClient.Veltalix.WSTransazioniCardGarriRex
// calls at the URL of the setting VELTALIX.Url. It listens on 127.0.0.1 only and answers each
// operazioneOnline from what it is sent: the request's fields come back in the reply, with
// codRisposta "00" and a new authorisation code when terminal, card and RRN are given, else "30"
// (format error). Each call is recorded in veltalix.log in the folder of the setting ZT_STUB_DIR
// (default /tmp/ztapps-stubs). Another action gets a SOAP fault.
//
//   mono VeltalixVoucherServer.exe [port]     (default 8090; then VELTALIX.Url=http://127.0.0.1:8090/)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

public class VeltalixVoucherServer : IDisposable
{
    static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
    static readonly XNamespace Ws = "http://ws.transazionicard.accor.it";
    static readonly XNamespace Beans = "http://beans.transazionicard.accor.it/xsd";

    readonly HttpListener _listener = new HttpListener();
    readonly string _record;
    int _authorisations;

    public int Port { get; private set; }
    public string Url { get { return "http://127.0.0.1:" + Port + "/services/WSTransazioniCardGarriRex"; } }

    /// <summary>Starts listening on 127.0.0.1:port; port 0 takes a free one.</summary>
    public VeltalixVoucherServer(int port)
    {
        if (port == 0)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        Port = port;
        string dir = Environment.GetEnvironmentVariable("ZT_STUB_DIR");
        dir = string.IsNullOrEmpty(dir) ? "/tmp/ztapps-stubs" : dir;
        Directory.CreateDirectory(dir);
        _record = Path.Combine(dir, "veltalix.log");
        _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        _listener.Start();
        new Thread(Serve) { IsBackground = true, Name = "VeltalixVoucherServer" }.Start();
    }

    void Serve()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try { context = _listener.GetContext(); }
            catch (Exception) { return; }
            try { Answer(context); }
            catch (Exception ex) { Reply(context, 500, Fault("soapenv:Server", ex.Message)); }
        }
    }

    void Answer(HttpListenerContext context)
    {
        string action = (context.Request.Headers["SOAPAction"] ?? string.Empty).Trim('"');
        XElement call = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().FirstOrDefault();
        if (action != "urn:operazioneOnline" || call == null || call.Name != Ws + "operazioneOnline")
        {
            Record("unknown action " + action);
            Reply(context, 500, Fault("soapenv:Client", "Unknown operation " + action));
            return;
        }
        Func<string, string> field = name =>
        {
            XElement e = call.Element(Ws + name);
            return e == null || (string)e.Attribute(Xsi + "nil") == "true" ? null : e.Value;
        };

        bool complete = !string.IsNullOrEmpty(field("idTerminale")) && !string.IsNullOrEmpty(field("numCarta")) && !string.IsNullOrEmpty(field("rRN"));
        string code = complete ? "00" : "30";
        string authorisation = complete ? (Interlocked.Increment(ref _authorisations) % 1000000).ToString("000000") : null;
        var reply = new[]
        {
            Tuple.Create("codAutorizzazione", authorisation),
            Tuple.Create("codCircuito", field("codCircuito")),
            Tuple.Create("codCompagnia", field("codCompagnia")),
            Tuple.Create("codConvenzione", field("codConvenzione")),
            Tuple.Create("codRisposta", code),
            Tuple.Create("dataOraOperazione", field("dataOraOperazione")),
            Tuple.Create("datiDettaglio_r", field("datiDettaglio")),
            Tuple.Create("descRisposta", complete ? "Operazione eseguita" : "Errore di formato: idTerminale, numCarta e rRN richiesti"),
            Tuple.Create("funzioneMsg", field("funzioneMessaggio")),
            Tuple.Create("idTerminale", field("idTerminale")),
            Tuple.Create("macKeyIndex_r", field("macKeyIndex")),
            Tuple.Create("mac_r", field("mac")),
            Tuple.Create("numCarta", field("numCarta")),
            Tuple.Create("rrn", field("rRN")),
            Tuple.Create("tipoDatiDettaglio_r", field("tipoDatiDettaglio")),
            Tuple.Create("tipoOperazione", field("tipoOperazione")),
        };
        Record(string.Format("operazioneOnline idTerminale={0} tipoOperazione={1} numCarta={2} rRN={3} datiDettaglio={4} -> {5} {6}",
            field("idTerminale"), field("tipoOperazione"), field("numCarta"), field("rRN"), field("datiDettaglio"), code, authorisation));

        var result = new XElement(Ws + "return", new XAttribute(XNamespace.Xmlns + "ax", Beans),
            reply.Select(r => r.Item2 == null ? new XElement(Beans + r.Item1, new XAttribute(Xsi + "nil", "true")) : new XElement(Beans + r.Item1, r.Item2)));
        Reply(context, 200, new XElement(Ws + "operazioneOnlineResponse", new XAttribute(XNamespace.Xmlns + "ns", Ws), result));
    }

    static XElement Fault(string code, string message)
    {
        return new XElement(Soap + "Fault", new XElement("faultcode", code), new XElement("faultstring", message));
    }

    static void Reply(HttpListenerContext context, int status, XElement body)
    {
        var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", Soap), new XAttribute(XNamespace.Xmlns + "xsi", Xsi), new XElement(Soap + "Body", body));
        byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + envelope.ToString(SaveOptions.DisableFormatting));
        context.Response.StatusCode = status;
        context.Response.ContentType = "text/xml; charset=utf-8";
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    void Record(string line)
    {
        lock (_record)
            File.AppendAllText(_record, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + line + Environment.NewLine);
    }

    public void Dispose()
    {
        _listener.Close();
    }

    static void Main(string[] args)
    {
        var server = new VeltalixVoucherServer(args.Length > 0 ? int.Parse(args[0]) : 8090);
        Console.WriteLine("Veltalix voucher service stand-in at " + server.Url);
        Thread.Sleep(Timeout.Infinite);
    }
}
