/*
 * Runs the generated SOAP clients against local test servers that each test starts itself. The
 * session client begins and ends document-viewer sessions, and the web service wrapper fetches the
 * organizations XML asynchronously through its completed event. Each test starts a server with
 * Start and stops it by disposing it, and the server's Url is handed to the client; for the
 * wrapper this is done by writing it into the client settings. A SOAP call replaces the
 * configuration system held in a private static field of ConfigurationManager. The class therefore
 * saves that field once, and Dispose writes it back after each test.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using CalreNex.Osprey.DocViewerInterface.Contracts.Data;
using RequirementsAuthoringWebServiceClient;
using RequirementsAuthoringWebServiceClient.docViewerWebReference;
using RequirementsAuthoringWebServiceClient.requirementsWebService;
using Xunit;

namespace Tests
{
    /// <summary>014's clients against the stand-ins stubs/DocViewerServer and stubs/RequirementsWebServiceServer.</summary>
    public class RequirementsAuthoringWebServiceClientTests : IDisposable
    {
        // A SOAP call under Mono switches the configuration system to System.Web's (see SyteLioServiceTests).
        private static readonly FieldInfo configSystem_ = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
        /// <summary>
        /// A static initializer runs before the first test, so this captures the client-side
        /// configuration system before any SOAP call replaces it.
        /// </summary>
        private static readonly object clientConfigSystem_ = configSystem_.GetValue(null);

        /// <summary>
        /// xUnit calls Dispose after every test, so the next test reads configuration through the
        /// saved system again.
        /// </summary>
        public void Dispose() { configSystem_.SetValue(null, clientConfigSystem_); }

        [Fact]
        public void DocViewerSessionsBeginAndEnd()
        {
            using (DocViewerServer.DocViewerServer server = new DocViewerServer.DocViewerServer().Start())
            {
                // The endpoint name picks the binding from configuration, and server.Url replaces
                // its address.
                SessionSvcClient client = new SessionSvcClient("BasicHttpBinding_ISessionSvc", server.Url);
                // BeginSession hands back the redirect URL it was given. Each session gets its own
                // id, which the test checks by comparing it with the id from BeginSessionWithREQ.
                BeginSessionResult begun = client.BeginSession("txn-1",
                    new[] { new Document { Id = "d1", InstanceDisplayName = "Application", Complete = true }, new Document { Id = "d2", InstanceDisplayName = "Disclosure" } },
                    new[] { new Package { Id = "p1", Name = "New business" } }, "http://127.0.0.1/done");
                BeginSessionResult withReq = client.BeginSessionWithREQ("<requirements/>", "txn-2", "", "", false, null);
                Assert.Equal("http://127.0.0.1/done", begun.RedirectUrl);
                Assert.NotEqual(begun.SessionId, withReq.SessionId);

                // EndSession returns the transaction and documents of that session. Complete set
                // on the way in comes back as IsCompleted, and d2, which left it unset, reads
                // False.
                EndSessionResult ended = client.EndSession(begun.SessionId);
                Assert.Null(ended.Error);
                Assert.Equal("txn-1", ended.Txn);
                Assert.Equal(new[] { "d1 Application True", "d2 Disclosure False" }, ended.Documents.ConvertAll(d => d.Id + " " + d.InstanceDisplayName + " " + d.IsCompleted));
                Assert.Equal("txn-2", client.EndSession(withReq.SessionId).Txn);
                // Ending the same session again reports the UnknownSession ErrorId instead of
                // throwing, so ending a session removes it.
                Assert.Equal("UnknownSession", client.EndSession(begun.SessionId).ErrorId);
                client.Close();
            }
        }

        /// <summary>Asks for the organizations as 012's PrecedenceStructure does, and waits for the completion.</summary>
        private static getAllOrganizationsCompletedEventArgs AllOrganizations(string url)
        {
            // The URL is written to the settings before the call so the request reaches this
            // test's server.
            RequirementsAuthoringWebServiceClient.Properties.Settings.Default.RequirementsAuthoringWebServiceClient_requirementsWebService_RequirementsWebService = url;
            getAllOrganizationsCompletedEventArgs result = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                StringResponseContainer<getAllOrganizationsCompletedEventHandler> container = new StringResponseContainer<getAllOrganizationsCompletedEventHandler>();
                // The handler removes itself using the container passed back as UserState, so
                // later calls do not reach a handler left from an earlier one. It then records the
                // args and wakes the waiting thread.
                container.responseDelegate = (sender, e) =>
                {
                    WebServiceWrapper.getInstance().getAllOrganizationsCompleted -= ((StringResponseContainer<getAllOrganizationsCompletedEventHandler>)e.UserState).responseDelegate;
                    result = e;
                    done.Set();
                };
                // Subscribing before the Async call means a fast completion cannot be missed.
                WebServiceWrapper.getInstance().getAllOrganizationsCompleted += container.responseDelegate;
                WebServiceWrapper.getInstance().getAllOrganizationsAsync(false, container);
                // Waits at most 10 seconds, so a lost reply fails the test instead of hanging it.
                Assert.True(done.WaitOne(10000));
            }
            return result;
        }

        [Fact]
        public void AllOrganizationsBringTheXml()
        {
            using (RequirementsWebServiceServer.RequirementsWebServiceServer server = new RequirementsWebServiceServer.RequirementsWebServiceServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "014", "organizations.xml")).Start())
            {
                getAllOrganizationsCompletedEventArgs e = AllOrganizations(server.Url);
                Assert.Null(e.Error);
                Assert.Null(e.Result.error);
                XmlDocument organizations = new XmlDocument();
                // The response is an XML string. The assertions expect three organization elements
                // and a lob with id HOME under the named one.
                organizations.LoadXml(e.Result.response);
                Assert.Equal(3, organizations.SelectNodes("//organization").Count);
                Assert.Equal("HOME", ((XmlElement)organizations.SelectSingleNode("//organization[@name='Northwind Mutual West']/lob")).GetAttribute("id"));
            }
        }

        [Fact]
        public void AllOrganizationsBringTheErrorWhenTheServerIsDown()
        {
            // A server that is never started: its port is free, so nothing answers there.
            using (RequirementsWebServiceServer.RequirementsWebServiceServer server = new RequirementsWebServiceServer.RequirementsWebServiceServer(null))
            {
                getAllOrganizationsCompletedEventArgs e = AllOrganizations(server.Url);
                // A refused connection shows up as a WebException in the completed event's Error,
                // not as an exception from the call.
                Assert.IsType<System.Net.WebException>(e.Error);
            }
        }
    }
}
