using System;
using System.Threading;
using CalreNex.Osprey.DocViewerInterface.Contracts.Data;
using RequirementsAuthoringWebServiceClient;
using RequirementsAuthoringWebServiceClient.docViewerWebReference;

namespace Examples
{
    // 014_RequirementsAuthoringWebServiceC: the DocViewer session client and the requirements web service client.
    public static class RequirementsAuthoringWebServiceClientExamples
    {
        // DocViewerSession [url]: begins a session with two documents and a package and one with REQ data,
        // ends both, then ends the first again (unknown by then). The server is the URL given, else the stand-in
        // started here (port: setting DocViewerServer.Port); the binding is the endpoint in App.config.
        public static void DocViewerSession(string[] args)
        {
            DocViewerServer.DocViewerServer server = args.Length > 0 ? null : new DocViewerServer.DocViewerServer().Start();
            SessionSvcClient client = new SessionSvcClient("BasicHttpBinding_ISessionSvc", args.Length > 0 ? args[0] : server.Url);
            try
            {
                BeginSessionResult begun = client.BeginSession("txn-1",
                    new[] { new Document { Id = "doc-1", InstanceDisplayName = "Application", Complete = true }, new Document { Id = "doc-2", InstanceDisplayName = "Disclosure" } },
                    new[] { new Package { Id = "pkg-1", Name = "New business" } }, "http://127.0.0.1/done");
                BeginSessionResult withReq = client.BeginSessionWithREQ("<requirements/>", "txn-2", "", "", false, null);
                foreach (string id in new[] { begun.SessionId, withReq.SessionId, begun.SessionId })
                {
                    EndSessionResult ended = client.EndSession(id);
                    Console.WriteLine("session " + id + ": " + (ended.Error != null ? "error " + ended.ErrorId + ": " + ended.Error : "txn " + ended.Txn + ", " + ended.Status));
                    foreach (DocumentResult doc in ended.Documents ?? new System.Collections.Generic.List<DocumentResult>())
                        Console.WriteLine("  " + doc.Id + " " + doc.InstanceDisplayName + (doc.IsCompleted ? " completed" : " not completed"));
                }
            }
            finally
            {
                client.Close();
                if (server != null) server.Dispose();
            }
        }

        // AllOrganizations [organizations.xml]: asks WebServiceWrapper for the organizations and prints the XML or
        // the error. With a file, the requirements web service stand-in serves it (port: setting
        // RequirementsWebServiceServer.Port); without, the call goes to the URL the client's setting holds.
        public static void AllOrganizations(string[] args)
        {
            RequirementsWebServiceServer.RequirementsWebServiceServer server = args.Length > 0 ? new RequirementsWebServiceServer.RequirementsWebServiceServer(args[0]).Start() : null;
            if (server != null)
                RequirementsAuthoringWebServiceClient.Properties.Settings.Default.RequirementsAuthoringWebServiceClient_requirementsWebService_RequirementsWebService = server.Url;
            try
            {
                using (ManualResetEvent done = new ManualResetEvent(false))
                {
                    WebServiceWrapper ws = WebServiceWrapper.getInstance();
                    ws.getAllOrganizationsCompleted += (sender, e) =>
                    {
                        Console.WriteLine(e.Error != null ? "error: " + e.Error.Message : e.Result.error != null ? "service error: " + e.Result.error : e.Result.response);
                        done.Set();
                    };
                    ws.getAllOrganizationsAsync(true, null);
                    done.WaitOne();
                }
            }
            finally
            {
                if (server != null) server.Dispose();
            }
        }
    }
}
