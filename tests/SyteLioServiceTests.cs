/*
 * Runs the generated SOAP client proxies and EndPointManager against an in-process CdsServer, and
 * checks the answers it gives for system info, charts, document models, the service catalog and
 * the redirect list. xUnit creates a new instance for each test, so each test gets a fresh server.
 * A test sets the server's Version, RedirectList or Store before it calls a client. The async
 * variants go through Await, which blocks until the Completed handler passes on its result.
 * Dispose stops the server and then puts back the configuration system captured when the class was
 * initialized.
 */
using System;
using System.Configuration;
using System.Reflection;
using System.Threading;
using System.Web.Services.Protocols;
using SyteLio;
using SyteLio.tools;
using Xunit;

namespace Tests
{
    /// <summary>001's SOAP clients against the CDS stand-in server (stubs/CdsServer).</summary>
    public class SyteLioServiceTests : IDisposable
    {
        /// <summary>
        /// Tests never hard-code an address: every URL comes from ServiceUrl or BaseUrl of this
        /// server, and Dispose stops it.
        /// </summary>
        private readonly CdsServer.CdsServer server_ = new CdsServer.CdsServer(0).Start();

        // Under Mono a SOAP call switches the configuration system to System.Web's, which does not read
        // the test assembly's config file (the one other parts' tests read): put the first one back.
        private static readonly FieldInfo configSystem_ = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
        /// <summary>
        /// Static initialization runs before this class's first instance, so this value is read
        /// before any of its tests makes a SOAP call.
        /// </summary>
        private static readonly object clientConfigSystem_ = configSystem_.GetValue(null);

        public void Dispose()
        {
            server_.Dispose();
            // This runs after every test, so later tests that read ConfigurationManager see the
            // assembly's config file again.
            configSystem_.SetValue(null, clientConfigSystem_);
        }

        /// <summary>
        /// The display name is the code plus " name", in one fixed code system; for example,
        /// Code("cardiology") gives code "cardiology" with name "cardiology name".
        /// </summary>
        private static CodedValue Code(string code) { return CodedValueTools.Construct(code, code + " name", "2.16.840.1.113883.6.1"); }

        /// <summary>Starts an XxxAsync call whose Completed handler hands over the result, and waits for it.</summary>
        private static T Await<T>(Action<Action<T>> start)
        {
            // The caller's start delegate receives a setter, hooks it to the proxy's Completed
            // event and then starts the XxxAsync call.
            T result = default(T);
            using (ManualResetEvent done = new ManualResetEvent(false)) {
                // The value is stored before the event is set, so it is already in result when
                // WaitOne returns.
                start(value => { result = value; done.Set(); });
                // A call that never completes fails the test after 10 seconds instead of hanging
                // it.
                Assert.True(done.WaitOne(10000));
            }
            return result;
        }

        [Fact]
        public void SystemInfoAnswersSyncAndAsync()
        {
            server_.Version = "7.1";
            WSSystemInfoImplService client = new WSSystemInfoImplService(server_.ServiceUrl("SystemInfo"));
            Assert.Equal("7.1", client.getSystemVersion());
            // The client sets no credentials, and the server reports the caller as "anonymous".
            Assert.Equal("anonymous", client.whoami());
            // The endpoint list carries the server's own URLs, so it must contain the one
            // ServiceUrl builds for CodingService.
            Assert.Contains(client.listAllEndPoints(), e => e.URI == server_.ServiceUrl("CodingService"));
            // throwBack makes the server answer with a SOAP fault, which the proxy raises as
            // SoapException carrying the given text.
            SoapException fault = Assert.Throws<SoapException>(() => client.throwBack("TestException", "thrown back"));
            Assert.Contains("thrown back", fault.Message);

            Assert.Equal("7.1", Await<string>(set => { client.getSystemVersionCompleted += (sender, e) => set(e.Result); client.getSystemVersionAsync(); }));
        }

        [Fact]
        public void CodingServiceRunsAChart()
        {
            WSCodingServiceImplService client = new WSCodingServiceImplService(server_.ServiceUrl("CodingService"));
            ObjectId service = ObjectIdTools.construct("1.2.3", "CodingService");
            PatientInfo patient = new PatientInfo();
            patient.patientName = new EntityName();
            patient.birthTime = TimeTools.createTime("19700101");
            ObjectId chart = client.openChart(service, "chart-7", "resource", patient);
            Assert.Equal("19700101", client.getPatientInfo(chart).birthTime.time);
            // Looking up the external id "chart-7" must return the chart that openChart created
            // under it.
            Assert.Equal(chart.extension, client.getWelreVanId("chart-7").extension);

            CdsDocument first = new CdsDocument { content = "<a/>" }, second = new CdsDocument { content = "<b/>" };
            ObjectId firstId = client.addDocument(chart, first);
            client.addDocument(chart, second);
            Assert.Equal(2, client.getDocumentIds(chart).Length);
            Assert.Equal("<a/>", client.getDocuments(chart, new[] { firstId })[0].content);
            client.retractDocument(chart, firstId);
            // Two documents were added and the first was retracted, so one is left.
            Assert.Single(client.getAllDocuments(chart));

            // Until processChart has run there is no result, and the server faults.
            Assert.Throws<SoapException>(() => client.getChartResult(chart));
            Assert.Equal(2, client.processChart(chart).state);
            // The result is the remaining document, the second one.
            Assert.Equal("<b/>", client.getChartResult(chart).content);
            client.closeChart(chart);
            // After closeChart the chart is in state 3 (confirmed at the end of the test), so a
            // filter on state 3 finds exactly it.
            Assert.Single(client.listCharts(new TimeInterval(), new[] { 3 }, 0, 10, 0));
            Assert.Null(client.listCharts(new TimeInterval(), new[] { 1 }, 0, 10, 0)); // no item: no array
            // An interval whose upper bound is 19991231 excludes the chart, which again gives null
            // rather than an empty array.
            Assert.Null(client.listCharts(new TimeInterval { interval = "[;19991231]" }, new[] { 3 }, 0, 10, 0));

            Assert.Equal(3, Await<ChartStatus>(set => { client.getChartStatusCompleted += (sender, e) => set(e.Result); client.getChartStatusAsync(chart); }).state);
        }

        [Fact]
        public void DocumentModelRepositoryKeepsModels()
        {
            WSDocumentModelRepositoryImplService client = new WSDocumentModelRepositoryImplService(server_.ServiceUrl("DocumentModelRepository"));
            ObjectId service = ObjectIdTools.construct("1.2.3", "DocumentModelRepository");
            DocumentModelTools tools = DocumentModelTools.construct(Code("11488-4"), "consult");
            tools.addAbbreviationRuleSingle("CBC", DocumentModelTools.ABBREVIATION_ACTION_EXPAND, new CodedValue[0]);
            DocumentModel parent = tools.getDocumentModel();
            ObjectId parentId = client.saveModel(service, parent);
            DocumentModel child = DocumentModelTools.construct(Code("11488-4"), "consult, cardiology").getDocumentModel();
            child.authorSpeciality = Code("cardiology");
            // This call stores an author and a change comment, which the change log returns later
            // as "author: comment".
            ObjectId childId = client.persistModel(service, child, "dr who", "first cut");

            Assert.Equal("consult", client.getModel(parentId).description);
            // Only the child carries the cardiology specialty, so selecting by worktype and
            // specialty picks it.
            Assert.Equal(childId.extension, client.selectModel(service, Code("11488-4"), Code("cardiology")).extension);
            Assert.Equal("consult, cardiology", client.getMatchingCompleteModel(service, Code("11488-4"), Code("cardiology")).description);
            // The parent of the complete cardiology model is the one saved without a specialty.
            Assert.Equal("consult", client.getMatchingCompleteModelParent(service, Code("11488-4"), Code("cardiology")).description);
            Assert.Contains("dr who: first cut", client.getChangeLogHistory(service, Code("11488-4"), Code("cardiology")));
            Assert.Contains("CBC", client.fetchAbbreviationMap(service));
            // Both models share the worktype 11488-4, so it is listed once.
            Assert.Single(client.listWorktypes(service));
            // The child is the only model with a specialty, so that specialty comes first.
            Assert.Equal("cardiology", Await<CodedValue[]>(set => { client.listSpecialtiesCompleted += (sender, e) => set(e.Result); client.listSpecialtiesAsync(service); })[0].code);
            Assert.Equal(2, client.listContent(service).Length);
            // As with charts, an interval ending 19991231 matches nothing and gives null.
            Assert.Null(client.getContent(service, new TimeInterval { interval = ";19991231" }));

            client.deleteModel(childId);
            Assert.Null(client.getModel(childId));
            // Once the child is deleted, the matching lookup finds no model for this worktype and
            // cardiology.
            Assert.Null(client.getMatchingModel(service, Code("11488-4"), Code("cardiology")));
        }

        [Fact]
        public void ServiceCatalogFindsServicesAndPartitions()
        {
            // Services are set up on the server, not by the clients.
            server_.Store.CreateServiceAt("CodingService", "1.2.3.4");
            server_.Store.CreateServiceAt("DocumentModelRepository", "1.2.3");
            WSServiceCatalogImplService catalog = new WSServiceCatalogImplService(server_.ServiceUrl("ServiceCatalog"));
            // The id returned here names the partition that the saveModel call then writes into.
            ObjectId modelService = catalog.getServiceFor("DocumentModelRepository", ObjectIdTools.construct("1.2.3", null));
            new WSDocumentModelRepositoryImplService(server_.ServiceUrl("DocumentModelRepository"))
                .saveModel(modelService, DocumentModelTools.construct(Code("11488-4"), "consult").getDocumentModel());

            Assert.Equal("2.25", catalog.getCompanyObjectId().root);
            // Below 1.2 there is a single CodingService, the one at 1.2.3.4.
            Assert.Single(Await<ObjectId[]>(set => { catalog.listServicesBelowCompleted += (sender, e) => set(e.Result); catalog.listServicesBelowAsync("CodingService", ObjectIdTools.construct("1.2", null)); }));
            // A lookup at 1.2.3.4.5 finds the service registered at its ancestor 1.2.3.4.
            Assert.Equal("CodingService", catalog.getServiceFor("CodingService", ObjectIdTools.construct("1.2.3.4.5", null)).extension);
            Assert.Null(catalog.getServiceFor("CodingService", ObjectIdTools.construct("1.2.3", null)));
            Assert.Null(catalog.listServicesAt("CodingService", ObjectIdTools.construct("1.2.3", null)));
            // Asking for both types below 1.2 gives one service of each.
            Assert.Equal(2, catalog.listMultipleServicesBelow(new[] { "CodingService", "DocumentModelRepository" }, ObjectIdTools.construct("1.2", null)).Length);
            // The partition at 1.2.3 holds the model saved at the start of this test.
            Assert.Equal("consult", catalog.getDataPartitionContentAt(ObjectIdTools.construct("1.2.3", null))[0].description);
        }

        [Fact]
        public void EndPointManagerFollowsTheRedirectList()
        {
            string configured = server_.ServiceUrl("SystemInfo");
            // With no redirect list set, resolve keeps the configured endpoint.
            Assert.Equal(configured, EndPointManager.resolve(null, configured).DestinationEndPoint);

            using (CdsServer.CdsServer other = new CdsServer.CdsServer(0).Start()) {
                other.Version = "redirected";
                // The list holds a '#' comment line, one entry per id, and a '*' entry that sends
                // the request to the other server's base URL while keeping the service path,
                // SystemInfo.
                server_.RedirectList = "# list\n1.2.3=http://unused.invalid\n*=" + other.BaseUrl + "\n";
                EndPointManagerResult result = EndPointManager.resolve(null, configured);
                Assert.Equal(other.ServiceUrl("SystemInfo"), result.DestinationEndPoint);
                // A proxy built with the configured URL still reaches the other server, because
                // the client resolves the redirect list itself.
                Assert.Equal("redirected", new WSSystemInfoImplService(configured).getSystemVersion());

                // Through a proxy the real endpoint goes along in the cdsRedirect header.
                server_.RedirectList = "proxy=" + other.BaseUrl + "\n";
                result = EndPointManager.resolve(null, configured);
                // A "proxy" entry moves the other server into ProxyServer and leaves the
                // configured URL as the destination.
                Assert.Equal(other.ServiceUrl("SystemInfo"), result.ProxyServer);
                Assert.Equal(configured, result.DestinationEndPoint);

                // A list with no '*' line leaves the configured endpoint.
                server_.RedirectList = "1.2.3=" + other.BaseUrl + "\n";
                Assert.Equal(configured, EndPointManager.resolve(null, configured).DestinationEndPoint);
            }
        }
    }
}
