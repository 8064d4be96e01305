// Stand-in for the requirements web service: an HTTP listener on 127.0.0.1 answering
// the SOAP 1.1 (document/literal, http://tempuri.org/) operation that 014's client calls, getAllOrganizations:
// the organizations XML file it was given (read at each call; without its document elements unless
// includeDocuments), as a StringResponse whose error tells why the file could not be read. The port comes
// from the setting RequirementsWebServiceServer.Port (appSettings); none or 0 picks a free port.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace RequirementsWebServiceServer
{
    /// <summary>
    /// Serves SOAP requests from a local HttpListener. With no port configured, the constructor has
    /// a loopback TcpListener take a free port and release it before the listener binds there.
    /// Start runs the accept loop on a background thread and hands each request to the thread pool;
    /// Dispose stops the listener, so GetContext throws and the loop ends. Any failure while
    /// handling a request is answered as a SOAP Fault with status 500.
    /// </summary>
    public class RequirementsWebServiceServer : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Service = "http://tempuri.org/";

        private readonly HttpListener listener_ = new HttpListener();
        private readonly string organizationsFile_;

        /// <summary>The address of the service.</summary>
        public string Url { get; private set; }

        public RequirementsWebServiceServer(string organizationsFile)
        {
            organizationsFile_ = organizationsFile;
            int port = int.Parse(ConfigurationManager.AppSettings["RequirementsWebServiceServer.Port"] ?? "0");
            if (port == 0) {
                TcpListener l = new TcpListener(IPAddress.Loopback, 0);
                l.Start();
                port = ((IPEndPoint)l.LocalEndpoint).Port;
                l.Stop();
            }
            Url = "http://127.0.0.1:" + port + "/RequirementsWebService.asmx";
            listener_.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public RequirementsWebServiceServer Start()
        {
            listener_.Start();
            Thread thread = new Thread(() => {
                while (listener_.IsListening) {
                    HttpListenerContext context;
                    try { context = listener_.GetContext(); } catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Handle(context));
                }
            });
            thread.IsBackground = true;
            thread.Start();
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
            int status = 200;
            XElement content;
            try {
                XElement call = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
                if (call.Name != Service + "getAllOrganizations") {
                    throw new InvalidOperationException("No operation " + call.Name.LocalName);
                }
                content = new XElement(Service + "getAllOrganizationsResponse",
                    new XElement(Service + "getAllOrganizationsResult", Organizations((bool)call.Element(Service + "includeDocuments"))));
            } catch (Exception e) {
                status = 500;
                content = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", e.Message));
            }
            byte[] bytes = Encoding.UTF8.GetBytes(new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XElement(Soap + "Body", content))).ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>The members of the StringResponse: the organizations, or the error.</summary>
        private object Organizations(bool includeDocuments)
        {
            XDocument organizations;
            try {
                organizations = XDocument.Load(organizationsFile_);
            } catch (Exception e) {
                return new XElement(Service + "error", e.Message);
            }
            if (!includeDocuments) {
                organizations.Descendants("document").Remove();
            }
            return new XElement(Service + "response", organizations.ToString());
        }
    }
}
