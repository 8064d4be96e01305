// Stand-in for the CDS server (see CdsServer.cs): the SystemInfo service.
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace CdsServer
{
    public class SystemInfoService : CdsService
    {
        public override string Name { get { return "SystemInfo"; } }

        public SystemInfoService()
        {
            Operations["getSystemVersion"] = request => Server.Version;
            Operations["whoami"] = request => UserName();
            Operations["getCurrentEndPoint"] = request => Endpoint(Context.Request.Url.GetLeftPart(UriPartial.Path), 0);
            Operations["listAllEndPoints"] = request => Server.ServiceNames.Select((name, i) => Endpoint(Server.ServiceUrl(name), i));
            Operations["throwBack"] = request => { throw new SoapFault("soapenv:Server", Text(request, "className") + ": " + Text(request, "message")); };
            Operations["sleep"] = request => { Thread.Sleep(Int(request, "durationMs")); return Void; };
        }

        /// <summary>The user of the request's basic credentials, or "anonymous".</summary>
        private static string UserName()
        {
            string authorization = Context.Request.Headers["Authorization"];
            if (authorization == null || !authorization.StartsWith("Basic ")) {
                return "anonymous";
            }
            string pair = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6)));
            return pair.Split(':')[0];
        }

        private XElement Endpoint(string uri, int identifier)
        {
            return Element("endpoint", Element("URI", uri), Element("availability", 1), Element("identifier", identifier), Element("systemVersion", Server.Version));
        }
    }
}
