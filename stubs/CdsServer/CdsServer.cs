// Stand-in for the CDS server: a plain HTTP listener on 127.0.0.1 that
// answers GET /CdsRedirect with the redirect list, GET .../streaming with a job's audio, and the
// SOAP 1.1 (document/literal, urn:cds) operations of the services registered with it. What a
// client stores is kept in memory (CdsStore), so that the matching read returns it. The port comes
// from the setting CdsServer.Port (appSettings) or the constructor; 0 picks a free port.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace CdsServer
{
    public class CdsServer : IDisposable
    {
        public static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        private readonly HttpListener listener_ = new HttpListener();
        private readonly Dictionary<string, CdsService> services_ = new Dictionary<string, CdsService>();
        private Thread thread_;

        /// <summary>The in-memory data the services share.</summary>
        public CdsStore Store { get; } = new CdsStore();

        /// <summary>The text GET /CdsRedirect answers: "#comment", "proxy=url" and "oid=url" lines.</summary>
        public string RedirectList { get; set; } = "# CDS redirect list\n";

        /// <summary>What getSystemVersion and getServiceVersion answer.</summary>
        public string Version { get; set; } = "1.0";

        public int Port { get; private set; }

        /// <summary>http://127.0.0.1:port/</summary>
        public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }

        /// <summary>The URL of a service: BaseUrl + "cds/services/" + name.</summary>
        public string ServiceUrl(string name) { return BaseUrl + "cds/services/" + name; }

        public CdsServer() : this(int.Parse(ConfigurationManager.AppSettings["CdsServer.Port"] ?? "0")) { }

        /// <summary>A server with the services of 001's and 002's clients registered.</summary>
        public CdsServer(int port)
        {
            Port = port == 0 ? FreePort() : port;
            Register(new SystemInfoService());
            Register(new ServiceCatalogService());
            Register(new CodingService());
            Register(new DocumentModelRepositoryService());
            Register(new CatalogService());
            Register(new JobControlService());
            Register(new DocumentRepositoryService());
            Register(new AuthorSetService());
            Register(new AuthorControlService());
            Register(new ItemSetService("CustomerSet", "Customer").WithExternalIds("getCustomerForExternalId", true));
            Register(new ItemSetService("DepartmentSet", "Department").WithExternalIds("getDepartmentForExternalId", true));
            Register(new ItemSetService("FacilitySet", "Facility").WithExternalIds("getFacilityForExternalId", true));
            Register(new ItemSetService("TranscriberSet", "Transcriber").WithExternalIds("getTranscriberByExternalId", false));
            Register(new ItemSetService("RelatedEntitySet", "Object").WithBundles(true));
            Register(new ItemSetService("NormalTextRepository", "NormalText").WithBundles(false));
            Register(new UserManagerService());
            Register(new VocabularyService());
            Register(new WrittenFormModelService());
            Register(new AnalysisEngineService());
        }

        private static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public IEnumerable<string> ServiceNames { get { return services_.Keys; } }

        private void Register(CdsService service)
        {
            service.Server = this;
            services_[service.Name] = service;
        }

        public CdsServer Start()
        {
            listener_.Prefixes.Add(BaseUrl);
            listener_.Start();
            thread_ = new Thread(() => {
                while (listener_.IsListening) {
                    HttpListenerContext context;
                    try { context = listener_.GetContext(); } catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Handle(context));
                }
            });
            thread_.IsBackground = true;
            thread_.Start();
            return this;
        }

        public void Dispose()
        {
            if (listener_.IsListening) {
                listener_.Stop();
            }
            listener_.Close();
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            int status = 200;
            string contentType = "text/xml; charset=utf-8";
            string body;
            try {
                if (request.HttpMethod == "GET" && request.Url.AbsolutePath.EndsWith("/CdsRedirect")) {
                    contentType = "text/plain; charset=utf-8";
                    body = RedirectList;
                } else if (request.HttpMethod == "GET" && request.Url.AbsolutePath.EndsWith("/streaming")) {
                    // The streaming servlet: the audio of the job, from the start byte on.
                    byte[] audio;
                    if (!Store.Audio.TryGetValue(request.QueryString["jobId"] ?? "", out audio)) {
                        status = 404;
                        audio = new byte[0];
                    }
                    int start = Math.Min(int.Parse(request.QueryString["startByte"] ?? "0"), audio.Length);
                    context.Response.StatusCode = status;
                    context.Response.ContentType = "audio/wav";
                    context.Response.ContentLength64 = audio.Length - start;
                    context.Response.OutputStream.Write(audio, start, audio.Length - start);
                    context.Response.Close();
                    return;
                } else {
                    // Behind a proxy the real endpoint comes in the cdsRedirect header.
                    string target = request.Headers["cdsRedirect"] ?? request.Url.ToString();
                    string name = new Uri(target).AbsolutePath.TrimEnd('/').Split('/').Last();
                    string text;
                    using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8)) {
                        text = reader.ReadToEnd();
                    }
                    XElement call = XDocument.Parse(text).Root.Element(Soap + "Body").Elements().First();
                    CdsService service;
                    if (!services_.TryGetValue(name, out service)) {
                        throw new SoapFault("soapenv:Client", "No service " + name);
                    }
                    body = Envelope(service.Invoke(call, context).ToString(SaveOptions.DisableFormatting));
                }
            } catch (Exception e) {
                SoapFault fault = e as SoapFault ?? new SoapFault("soapenv:Server", e.Message);
                status = 500;
                body = Envelope(new XElement(Soap + "Fault",
                    new XElement("faultcode", fault.Code), new XElement("faultstring", fault.Message), new XElement("detail")).ToString());
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static string Envelope(string content)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soapenv:Envelope xmlns:soapenv=\"" + Soap.NamespaceName
                + "\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><soapenv:Body>" + content + "</soapenv:Body></soapenv:Envelope>";
        }
    }

    /// <summary>A SOAP fault the server answers with (faultcode, faultstring).</summary>
    public class SoapFault : Exception
    {
        public string Code { get; private set; }
        public SoapFault(string code, string message) : base(message) { Code = code; }
    }
}
