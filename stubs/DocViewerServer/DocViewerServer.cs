// Stand-in for the DocViewer session service: SessionSvc, a plain implementation of
// 020's Contracts.Operation.ISessionSvc, hosted by WCF (BasicHttpBinding) at http://127.0.0.1:port/SessionSvc.
// The port comes from the setting DocViewerServer.Port (appSettings); none or 0 picks a free port.
using System;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using CalreNex.Osprey.DocViewerInterface.Contracts.Operation;

namespace DocViewerServer
{
    public class DocViewerServer : IDisposable
    {
        private readonly ServiceHost host_;

        /// <summary>The address of the session service.</summary>
        public string Url { get; private set; }

        public DocViewerServer()
        {
            int port = int.Parse(ConfigurationManager.AppSettings["DocViewerServer.Port"] ?? "0");
            if (port == 0) {
                TcpListener l = new TcpListener(IPAddress.Loopback, 0);
                l.Start();
                port = ((IPEndPoint)l.LocalEndpoint).Port;
                l.Stop();
            }
            Url = "http://127.0.0.1:" + port + "/SessionSvc";
            host_ = new ServiceHost(new SessionSvc());
            host_.AddServiceEndpoint(typeof(ISessionSvc), new BasicHttpBinding(), Url);
        }

        public DocViewerServer Start()
        {
            host_.Open();
            return this;
        }

        public void Dispose()
        {
            host_.Close();
        }
    }
}
