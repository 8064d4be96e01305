/*
 * Tests the SyteLio login dialog, the ServerAccess session and its service caches against a
 * CdsServer started on a free port for each test instance. ServerAccessConfigDialog is one object
 * for the whole process, and ServerAccess.urlStyle and Cache.OutdateMin are static, so tests share
 * them. For that reason the constructor removes the console's remembered settings from the
 * registry, and Dispose stops the server and puts the saved configuration system back. LogIn fills
 * the dialog, logs in without showing it and returns the session every cache comes from.
 * ClosingBoxes closes the modal messages a call shows, so failure paths can run unattended.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using EvnoRex.Controls;
using Microsoft.Win32;
using SyteLio;
using SyteLio.ErrorReporting;
using SyteLio.ServerAccess;
using Xunit;
using Access = SyteLio.ServerAccess.ServerAccess;

namespace Tests
{
    /// <summary>002's login dialog, session object and service caches against the CDS stand-in (stubs/CdsServer).</summary>
    public class SyteLioServerAccessTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets the server pick a free port; each test instance gets its own server and
        /// store.
        /// </summary>
        private readonly CdsServer.CdsServer server_ = new CdsServer.CdsServer(0).Start();

        // As in SyteLioServiceTests: a SOAP call under Mono replaces the configuration system; put the first one back.
        private static readonly FieldInfo configSystem_ = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
        /// <summary>
        /// Read once, when the class is first used, before any SOAP call has replaced it; Dispose
        /// restores it after every test.
        /// </summary>
        private static readonly object clientConfigSystem_ = configSystem_.GetValue(null);

        /// <summary>
        /// Root 1.2.3 with no extension, used as the service under which each test saves and lists
        /// its items.
        /// </summary>
        private static readonly ObjectId Service = ObjectIdTools.construct("1.2.3", null);

        public SyteLioServerAccessTests()
        {
            // Clears the login, domain and server index remembered by an earlier run; false means
            // no error when the key is absent.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\WelreVan\EvnoRex_Console", false);
        }

        public void Dispose()
        {
            server_.Dispose();
            // Must run after each test, because any SOAP call may have swapped the configuration
            // system.
            configSystem_.SetValue(null, clientConfigSystem_);
        }

        /// <summary>Fills the dialog as a host does: lists for the fourth (configured) server entry, which is then selected.</summary>
        private ServerAccessConfigDialog Fill(string server)
        {
            // The same dialog object is returned on every call, so values set here replace those
            // set by earlier tests.
            ServerAccessConfigDialog dialog = ServerAccessConfigDialog.getSingleton();
            dialog.Login = "alice";
            dialog.Password = "secret";
            dialog.Domain = "clinic";
            dialog.Server = server;
            dialog.CustomerDisplayName = "Local";
            // The dialog is one for the process: a new selection puts this entry's values in its boxes.
            dialog.SelectedServerIndex = 0;
            // Selecting entry 3 after 0 forces a change of selection, which loads this entry's
            // values into the boxes.
            dialog.SelectedServerIndex = 3;
            return dialog;
        }

        /// <summary>
        /// doOk logs in without showing the dialog and returns true on success; the session is then
        /// taken from the same dialog object.
        /// </summary>
        private Access LogIn()
        {
            Assert.True(Fill(server_.BaseUrl).doOk());
            return ServerAccessConfigDialog.getSingleton().getServerAccess();
        }

        /// <summary>The address of a stand-in that is never started: nothing answers on its free port.</summary>
        internal static string ClosedPortUrl()
        {
            // Disposed without ever being started, so its free port has no listener; the
            // RevisionHistoryCreator tests reuse this to get a free port for their own listener.
            using (CdsServer.CdsServer closed = new CdsServer.CdsServer(0)) {
                return closed.BaseUrl;
            }
        }

        /// <summary>Runs the action while a timer closes each (modal) TopMostOkMessageBox it shows; gives their messages.</summary>
        private static List<string> ClosingBoxes(Action action)
        {
            List<string> seen = new List<string>();
            // A Forms timer ticks on the message loop that a modal box runs, so it fires while the
            // action is blocked inside that box.
            using (Timer timer = new Timer { Interval = 50 }) {
                timer.Tick += (sender, e) => {
                    // Copied with ToList because closing a box changes OpenForms during the loop.
                    foreach (TopMostOkMessageBox box in Application.OpenForms.OfType<TopMostOkMessageBox>().ToList()) {
                        seen.Add(box.Message);
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return seen;
        }

        private static Control Find(Control parent, string name)
        {
            // Single fails the test when the name matches no control or more than one.
            return parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void DialogLogsInWithOkAndCancels()
        {
            ServerAccessConfigDialog dialog = Fill(server_.BaseUrl);
            // The version the server reports is read back from the session after OK.
            server_.Version = "2.1.7.40";
            // Runs the dialog twice, first answered by OK and then by Cancel; each timer stops
            // itself before clicking, so it clicks only once.
            foreach (string button in new[] { "okBtn", "cancelBtn" }) {
                using (Timer timer = new Timer { Interval = 100 }) {
                    timer.Tick += (sender, e) => { timer.Stop(); ((Button)Find(dialog, button)).PerformClick(); };
                    timer.Start();
                    // ShowDialog returns the result of the button the timer clicked.
                    Assert.Equal(button == "okBtn" ? DialogResult.OK : DialogResult.Cancel, dialog.ShowDialog());
                }
            }
            // The message from the OK login is still there after Cancel.
            Assert.StartsWith("Login was successful", dialog.getMessage());
            // A successful login sets the static URL style to NEW.
            Assert.Equal(Access.URLStyle.NEW, Access.urlStyle);
            Access access = dialog.getServerAccess();
            Assert.Equal("alice", access.getUserId());
            Assert.Equal("clinic", access.getDomain());
            Assert.Equal("2.1.7.40", access.getServiceVersion());
            // The entry filled with display name Local reports the customer 2.25.
            Assert.Equal("2.25", dialog.Customer);
        }

        [Fact]
        public void HeadlessLogInRemembersTheUserAndReportsAWrongServer()
        {
            ServerAccessConfigDialog dialog = Fill(server_.BaseUrl);
            // setLogin and setPassword replace the values Fill put in before doOk uses them.
            dialog.setLogin("bob");
            dialog.setPassword("pw");
            Assert.True(dialog.doOk());
            Assert.StartsWith("Login was successful", dialog.getMessage());
            Assert.Equal("bob", dialog.getServerAccess().getUserId());

            // The login, domain and server index are remembered for the next time the host fills the dialog.
            dialog.Login = "carol";
            // Changing the boxes after a login does not change what was remembered: getLogin and
            // getDomain still give the values of the successful login.
            dialog.Domain = "other";
            dialog.CustomerDisplayName = "Local";
            Assert.Equal("bob", dialog.getLogin());
            Assert.Equal("clinic", dialog.getDomain());
            Assert.Equal(3, dialog.SelectedServerIndex);

            // The same dialog on a port nothing listens on: doOk fails and the message names the
            // connection failure.
            Fill(ClosedPortUrl());
            Assert.False(dialog.doOk());
            Assert.StartsWith("Connection problem (ConnectFailure)", dialog.getMessage());
        }

        [Fact]
        public void SessionBuildsEachServiceOnceUntilThePasswordChanges()
        {
            server_.Version = "3.0.12.5";
            Access access = LogIn();
            JobControlCache jobs = access.getJobControl();
            // Repeated calls give the same cached service object.
            Assert.Same(jobs, access.getJobControl());
            Assert.Same(access.getCatalog(), access.getCatalog());
            // Service URLs carry the domain as the ID query parameter.
            Assert.Equal(server_.ServiceUrl("MediaRepository") + "?ID=clinic", access.getMediaRepository().Url);
            Assert.Equal("3.0.12.5", jobs.getServiceVersion());
            Assert.True(access.isInternalVersionAtLeast(12));
            Assert.False(access.isInternalVersionAtLeast(13));

            CatalogServiceCache catalog = access.getCatalog();
            // A new password drops the cached services, so the next calls build new ones that use
            // it.
            access.newPassword("new");
            Assert.NotSame(jobs, access.getJobControl());
            Assert.NotSame(catalog, access.getCatalog());
            Assert.Equal("new", access.getUserPwd());

            MemoryStream stream = new MemoryStream();
            // A BinaryFormatter round trip keeps the URL prefix and the service version.
            new BinaryFormatter().Serialize(stream, access);
            stream.Position = 0;
            Access copy = (Access)new BinaryFormatter().Deserialize(stream);
            Assert.Equal(access.getServerUrlPrefix(), copy.getServerUrlPrefix());
            Assert.Equal("3.0.12.5", copy.getServiceVersion());

            jobs = access.getJobControl();
            // logOff clears the user and drops the cached job control.
            access.logOff();
            Assert.Equal("", access.getUserId());
            Assert.NotSame(jobs, access.getJobControl());
        }

        [Fact]
        public void JobsListAndStreamAudio()
        {
            Access access = LogIn();
            JobControlCache control = access.getJobControl();
            ObjectId author = ObjectIdTools.construct("1.2.3", "author-1");
            // Two jobs for two authors; the second one also gets a source document.
            control.saveJob(new Job { author = author });
            control.saveJobEnriched(new Job { author = ObjectIdTools.construct("1.2.3", "author-2") }, new CdsDocument { content = "<source/>" });
            // Empty states and null authors put no filter on the listing, so both jobs are listed.
            Job[] all = access.getJobsDesc(new TimeInterval(), new int[0], null);
            Assert.Equal(2, all.Length);
            Assert.Single(access.getJobsDesc(new TimeInterval(), new int[0], new[] { author }));
            // An interval ending 1999-12-31 matches nothing and gives null rather than an empty
            // array.
            Assert.Null(access.getJobsDesc(new TimeInterval { interval = "[;19991231]" }, new int[0], null));
            // Caps a listing at one job; set back to 200 so the later listings are not cut off.
            access.setMaxDocument(1);
            Assert.Single(access.getJobsDesc(new TimeInterval(), new int[0], null));
            access.setMaxDocument(200);

            ObjectId second = all[1].objectId;
            control.startJob(second);
            // Once started, the second job is the only one in WORKING state.
            JobStatus working = Assert.Single(access.getJobs(new TimeInterval(), new[] { CdsServer.JobControlService.WORKING }, null));
            Assert.Equal(ObjectIdTools.toString(second), ObjectIdTools.toString(working.objectId));
            Assert.Equal(CdsServer.JobControlService.WORKING, working.state);
            Assert.Equal("<source/>", access.getDocumentRepository().getDocument(all[1].sourceDocument).content);

            // Five bytes of audio; a stream opened at offset 2 must give the last three, 3, 4 and
            // 5.
            server_.Store.Audio[ObjectIdTools.toString(second)] = new byte[] { 1, 2, 3, 4, 5 };
            using (Stream audio = access.getAudioStream(second, 2)) {
                MemoryStream read = new MemoryStream();
                audio.CopyTo(read);
                Assert.Equal(new byte[] { 3, 4, 5 }, read.ToArray());
            }
            // The streaming URL always starts at byte 0 and ends with the domain.
            Assert.Equal(server_.BaseUrl + "cds/streaming?jobId=" + ObjectIdTools.toString(second) + "&startByte=0&ID=clinic", access.getAudioURL(second));
            Assert.Equal(server_.BaseUrl + "cds/live?ID=clinic", access.getLiveMediaTools().Url);
            BundleDescriptor bundle = access.RelatedEntitySetService().buildBundle(Service);
            // In the bundle URL the object id's colons are escaped as %3a.
            Assert.Equal(server_.BaseUrl + "clinic/bundle?serviceId=1.2.3&objectId=" + ObjectIdTools.toString(bundle.objectId).Replace(":", "%3a"), access.getBundleURL(bundle));
        }

        [Fact]
        public void JobControlRunsAJobThroughItsStates()
        {
            JobControlCache control = LogIn().getJobControl();
            // A newly saved job starts in NEW.
            control.saveJobEnriched(new Job(), new CdsDocument { content = "<dictated/>" });
            Job job = control.getJobsMultipleStates(new TimeInterval(), new[] { CdsServer.JobControlService.NEW }, null, 10)[0];
            JobStatus status = control.getStatus(job.objectId);
            Assert.Equal(ObjectIdTools.toString(job.objectId), ObjectIdTools.toString(status.objectId));
            Assert.Equal(CdsServer.JobControlService.NEW, status.state);
            control.saveEditedDocument(job.objectId, new CdsDocument { content = "<edited/>" });
            // The editing document lists the dictated document first and then the edited one.
            Assert.Equal(new[] { "<dictated/>", "<edited/>" }, control.getEditingDocument(job.objectId, job.author).documents.Select(d => d.content));
            control.finalizeJob(job.objectId);
            Assert.Equal(CdsServer.JobControlService.COMPLETED, Assert.Single(control.listJobsMultipleStates(new TimeInterval(), new[] { CdsServer.JobControlService.COMPLETED }, null, 10)).state);
            control.cancelJob(job.objectId);
            // Cancelling removes the job from COMPLETED; an empty listing gives null.
            Assert.Null(control.listJobsMultipleStates(new TimeInterval(), new[] { CdsServer.JobControlService.COMPLETED }, null, 10));
            // getJob still finds the cancelled job.
            Assert.Equal(ObjectIdTools.toString(job.objectId), ObjectIdTools.toString(control.getJob(job.objectId).objectId));
        }

        [Fact]
        public void ListingsAreCachedUntilOutdated()
        {
            Access access = LogIn();
            CustomerSetCache customers = access.getCustomerSetService();
            // The first listing is cached with one customer.
            ObjectId first = customers.saveCustomer(Service, new Customer());
            Assert.Single(customers.listContent(Service));
            // Saved past the cache: the second listing within the cache time still gives the first answer.
            new WSCustomerSetImplService(server_.ServiceUrl("CustomerSet")).saveCustomer(Service, new Customer());
            // The customer saved directly on the server is not listed yet; the cached listing is
            // still returned.
            Assert.Single(customers.listContent(Service));
            double outdate = Cache.OutdateMin;
            try {
                // A negative age limit makes every cached listing outdated, so the next listing
                // goes to the server and finds both customers; finally restores the shared static
                // value for later tests.
                Cache.OutdateMin = -1;
                Assert.Equal(2, customers.listContent(Service).Length);
            } finally {
                Cache.OutdateMin = outdate;
            }

            // updateExternalId returns the id of the item it updated.
            Assert.Equal(ObjectIdTools.toString(first), ObjectIdTools.toString(customers.updateExternalId(Service, ObjectIdTools.toString(first), "C-1")));
            Assert.NotNull(customers.getCustomerForExternalId(Service, "C-1"));
            customers.deleteCustomer(first);
            Assert.Null(customers.getCustomer(first));

            DepartmentSetServiceCache departments = access.getDepartmentService();
            ObjectId department = departments.saveDepartment(Service, new Department());
            // Departments are listed once one is saved.
            Assert.Single(departments.listContent(Service));
            departments.updateExternalId(Service, ObjectIdTools.toString(department), "D-1");
            Assert.NotNull(departments.getDepartmentForExternalId(Service, "D-1"));
            departments.deleteDepartment(department);
            Assert.Null(departments.listContent(Service)); // the delete outdated the listing; no item: no array
            departments.deleteDepartment(departments.saveDepartment(Service, new Department())); // past the listing with no array
            Assert.Null(departments.listContent(Service));

            FacilitySetServiceCache facilities = access.getFacilityService();
            ObjectId facility = facilities.saveFacility(Service, new Facility { address = new PostalAddress() });
            // One facility is listed after it is saved.
            Assert.Single(facilities.listContent(Service));
            facilities.updateExternalId(Service, ObjectIdTools.toString(facility), "F-1");
            // The facility found by external id still carries its address.
            Assert.NotNull(facilities.getFacilityForExternalId(Service, "F-1").address);
            facilities.deleteFacility(facility);
            Assert.Null(facilities.getFacility(facility));
            Assert.Null(facilities.listContent(Service)); // the delete outdated the listing

            TranscriberSetCache transcribers = access.getTranscriberSet();
            ObjectId transcriber = transcribers.saveTranscriber(Service, new TranscriberProfile());
            // A transcriber profile is cached after the first get, so a second get returns the
            // same object.
            Assert.Same(transcribers.getTranscriber(transcriber), transcribers.getTranscriber(transcriber));
            // The transcriber's own id string is given as the external id here.
            Assert.NotNull(transcribers.getTranscriberByExternalId(Service, ObjectIdTools.toString(transcriber)));
            Assert.Single(transcribers.listContent(Service));
            transcribers.deleteTranscriber(transcriber);
            Assert.Null(transcribers.listContent(Service));
            Assert.Null(transcribers.getTranscriber(transcriber)); // the delete dropped the cached profile
        }

        [Fact]
        public void AuthorsKeepProfilesAndStatus()
        {
            AuthorServiceCache authors = LogIn().getAuthorService();
            Assert.Null(authors.listContent(ObjectIdTools.construct("1.2.4", null))); // a service with no author: no array
            AuthorProfile profile = new AuthorProfile();
            ObjectId id = authors.saveAuthorProfile(Service, profile);
            // The saved profile object itself is kept in the cache and returned.
            Assert.Same(profile, authors.getAuthorProfile(id));
            // A newly saved author has status 0.
            Assert.Equal(0, authors.listAuthorContent(Service, true).Single().authorStatus);
            authors.setAuthorStatus(Service, id, 4);
            Assert.Equal(4, authors.listAuthorContent(Service, false)[0].authorStatus); // set in the cached listing too
            // The status is also returned by a listing made with true.
            Assert.Equal(4, authors.listAuthorContent(Service, true)[0].authorStatus);
            Assert.Single(authors.listContent(Service));
            authors.updateExternalId(Service, ObjectIdTools.toString(id), "A-1");
            Assert.NotNull(authors.getAuthorProfileForExternalId(Service, "A-1"));
            authors.deleteAuthorProfile(id);
            // After the delete, clearHash empties the cache, so the get must go to the server and
            // finds nothing.
            authors.clearHash();
            Assert.Null(authors.getAuthorProfile(id));
        }

        [Fact]
        public void AuthorStatusIsSetAndListedAfterAContentListing()
        {
            AuthorServiceCache authors = LogIn().getAuthorService();
            // Here the content listing comes before the status change, so the change must reach a
            // listing that already exists.
            ObjectId id = authors.saveAuthorProfile(Service, new AuthorProfile());
            Assert.Single(authors.listContent(Service));
            authors.setAuthorStatus(Service, id, 4);
            Assert.Equal(4, authors.listAuthorContent(Service, false).Single().authorStatus);
        }

        [Fact]
        public void NormalsAndRelatedEntitiesKeepItemsAndBundles()
        {
            Access access = LogIn();
            NormalTextRepositoryServiceCache normals = access.getNormalTextRepository();
            ObjectId normal = normals.saveNormalText(Service, new NormalText { name = "chest", content = "Clear." });
            // A normal text reads back with the content it was saved with.
            Assert.Equal("Clear.", normals.getNormalText(normal).content);
            // The listing describes a normal text by its name.
            Assert.Equal("chest", normals.listContent(Service).Single().description);
            Assert.Equal("1.2.3", normals.buildBundle(Service).serviceId.root);
            normals.deleteNormalText(normal);
            Assert.Null(normals.listContent(Service));
            // Creates a NormalText service at 2.25.7 on the server; the cache must find it by root
            // and extension.
            server_.Store.CreateServiceAt("NormalText", "2.25.7");
            Assert.True(normals.hasNormalTextRepository(ObjectIdTools.construct("2.25.7", "NormalText")));

            RelatedEntitySetCache entities = access.RelatedEntitySetService();
            ObjectId entity = entities.saveObject(Service, new RelatedEntity());
            Assert.NotNull(entities.getObject(entity));
            Assert.Single(entities.listContent(Service));
            BundleDescriptor bundle = entities.buildBundle(Service);
            // The bundle just built is the only one listed for the service.
            Assert.Equal(ObjectIdTools.toString(bundle.objectId), ObjectIdTools.toString(entities.listBundles(Service).Single().objectId));
            entities.deleteObject(entity);
            Assert.Null(entities.listContent(Service));
        }

        [Fact]
        public void UsersKeepAccountsGroupsAndPasswords()
        {
            UserManagerServiceCache users = LogIn().getUserManagerImplService();
            ObjectId account = users.saveUserAccount(Service, new UserAccount { login = "dana" });
            // Accounts are listed with the login as their description.
            Assert.Equal("dana", users.listAccounts(Service).Single().description);
            // An account looked up by login is cached, so both lookups return the same object.
            Assert.Same(users.getUserAccountFor(Service, "dana"), users.getUserAccountFor(Service, "dana"));
            Assert.Equal("dana", users.getUserAccount(account, true).login);
            Assert.Equal("dana", users.getUserAccount(account, false).login);
            users.saveUserAccount(Service, new UserAccount { objectId = account, login = "erin" });
            Assert.Equal("erin", users.getUserAccount(account, false).login); // the save outdated the cached account
            users.resetPassword(account, "one");
            // A wrong old password leaves the password as it is and returns false.
            Assert.False(users.changePassword(account, "wrong", "two"));
            Assert.True(users.changePassword(account, "one", "two"));

            ObjectId group = users.saveUserGroup(Service, new UserGroup { name = "typists" });
            // Groups are listed with their name as the description.
            Assert.Equal("typists", users.listGroups(Service).Single().description);
            users.deleteUserGroup(group);
            Assert.Null(users.listGroups(Service));
            users.deleteUserAccount(account);
            Assert.Null(users.listAccounts(Service));
        }

        [Fact]
        public void CatalogsVocabularyModelsAndEngines()
        {
            Access access = LogIn();
            CatalogServiceCache catalog = access.getCatalog();
            ObjectId top = ObjectIdTools.construct("2.25", null);
            // With no service yet, the catalog cache gives null while the service catalog gives an
            // empty array.
            Assert.Null(catalog.listServicesBelow("Vocabulary", top)); // none yet
            Assert.Empty(access.getServiceCatalog().listServicesBelow("Department", ObjectIdTools.construct("2.25", null))); // none yet
            server_.Store.CreateServiceAt("Department", "2.25");
            server_.Store.CreateServiceAt("Vocabulary", "2.25.1");
            Assert.Single(catalog.listServicesBelow("Vocabulary", top));
            // The dialog object reports the department service created at 2.25 through the session
            // it logged in with.
            Assert.Equal("Department", ServerAccessConfigDialog.getSingleton().GetDepartmentSetIDs().Single().extension);
            Assert.Single(catalog.listAllServicesBelow("Vocabulary", ObjectIdTools.construct("2.25", null)));
            Assert.Single(catalog.listServicesAt("Department", ObjectIdTools.construct("2.25", null)));
            // Asked at 2.25 with an extension, no Department service is found.
            Assert.Null(catalog.listServicesAt("Department", ObjectIdTools.construct("2.25", "8~Transcriptionist")));
            Assert.Single(catalog.listDataPartitionsAt(ObjectIdTools.construct("2.25", null)));

            VocabularyCache vocabulary = access.getVocabularyCache();
            ObjectId below = ObjectIdTools.construct("1.2.3.4", null);
            vocabulary.saveVocabularyEntries(Service, "ICD", new[] { new VocabularyEntry { code = "A1", displayName = "first" } });
            vocabulary.saveVocabularyEntries(below, "ICD", new[] { new VocabularyEntry { code = "B2", displayName = "second" } });
            Assert.Equal(2, vocabulary.getCodedValues(below, "ICD").Length);
            Assert.Equal("B2", vocabulary.getCodedValuesLocal(below, "ICD").Single().code);
            Assert.Equal("first", vocabulary.getVocabularyEntry(below, new SimpleCode { code = "A1", codeSystem = "ICD" }).displayName);
            Assert.Single(access.getVocabularyService().getContent(Service, "ICD"));

            WrittenFormModelServiceCache writtenForms = access.getWrittenFormServiceCache();
            writtenForms.installWrittenFormModel(Service, "top");
            writtenForms.installWrittenFormModel(below, "local");
            Assert.Equal("local", writtenForms.retrieveWrittenFormModel(below));
            // The hierarchical model joins the models from the top down with line breaks: "top",
            // then "local".
            Assert.Equal("top\nlocal", writtenForms.retrieveHierarchicalWrittenFormModel(below));
            // apply joins the given lines with line breaks.
            Assert.Equal("one\ntwo", writtenForms.apply(below, new[] { "one", "two" }, null));
            Assert.Equal("chest\nclear", access.getAnalysisEngineService().process(Service, "Chest clear. Chest"));

            DocumentModelRepositoryServiceCache models = access.getDocumentModelRepository();
            DocumentModel model = new DocumentModel { description = "consult", worktype = CodedValueTools.Construct("11488-4", "Consult", "LN") };
            ObjectId modelId = models.persistModel(Service, model, "dr who", "first");
            // The saved model is found by its worktype.
            Assert.Equal("consult", models.getMatchingModel(Service, model.worktype, null).description);
            Assert.Single(models.listWorktypes(Service));
            // Models at the protected root are never deleted.
            List<string> boxes = ClosingBoxes(() => models.deleteModel(ObjectIdTools.construct("2.16.840.1.113883.3.21", "x")));
            Assert.StartsWith("Cannot delete document models", boxes.Single());
            // A model outside the protected root is deleted, so the match then gives null.
            models.deleteModel(modelId);
            Assert.Null(models.getMatchingModel(Service, model.worktype, null));
        }

        [Fact]
        public void FailuresAreReportedAndGiveNull()
        {
            Access access = LogIn();
            List<Exception> reported = new List<Exception>();
            // Collects every exception the shared logging singleton reports from here on.
            Logging.getSingleton().NewLogEntry += (sender, e) => { if (e.Exception != null) reported.Add(e.Exception); };

            // A fault the server answers with is reported, and the call gives null without a warning.
            List<string> boxes = ClosingBoxes(() => Assert.Null(access.getJobControl().getJob(ObjectIdTools.construct("9.9", "none"))));
            // A fault returned by the server shows no message box; it is only logged.
            Assert.Empty(boxes);
            Assert.Contains("No job item 9.9:none", reported.Last().Message);

            // A server that cannot be reached: the user is warned, and each call gives null.
            Access unreachable = new Access("alice", "secret", ClosedPortUrl(), "clinic");
            // The unreachable server shows exactly one warning, and the call gives null.
            boxes = ClosingBoxes(() => Assert.Null(unreachable.getFacilityService().getFacility(Service)));
            Assert.StartsWith("Could not reach the server.", boxes.Single());
            // The failed connection is also logged as a WebException.
            Assert.Contains(reported, e => e is WebException);
        }

        [Fact]
        public void LayoutSettingsGoToTheAccountOrTheLocalFile()
        {
            LogIn();
            // Saving for the current user must not create an account the server does not know.
            UserManagerServiceCache.saveUserAccountForCurrentUser(new UserAccount { login = "alice" });
            Assert.Null(UserManagerServiceCache.getUserAccountForCurrentUser()); // saved only for a user the server knows
            // Creates the account on the server, after which the current user's account can be
            // found.
            ServerAccessConfigDialog.getSingleton().getServerAccess().getUserManagerImplService().saveUserAccount(ObjectIdTools.construct("2.25", null), new UserAccount { login = "alice" });

            UserAccount account = UserManagerServiceCache.getUserAccountForCurrentUser();
            // No setting has been saved yet, so loading gives null.
            Assert.Null(UserManagerServiceCache.loadUserSetting(account, "ui", "1", "grid"));
            UserManagerServiceCache.saveUserSetting(account, "ui", "1", "grid", "wide");
            UserManagerServiceCache.saveUserSetting(account, "ui", "1", "grid", "narrow");
            // Two saves under the same key leave two preferences on the account.
            Assert.Equal(2, account.preferences.Length);
            UserManagerServiceCache.saveUserAccountForCurrentUser(account);
            UserAccount saved = ServerAccessConfigDialog.getSingleton().getServerAccess().getUserManagerImplService().getUserAccount(account.objectId, true);
            // Loading after the account is saved gives the later value, "narrow".
            Assert.Equal("narrow", UserManagerServiceCache.loadUserSetting(saved, "ui", "1", "grid"));
            Assert.Null(UserManagerServiceCache.loadUserSetting(saved, "ui", "2", "grid")); // another version

            // Without an account: the local layout file (an empty one is no setting).
            UserManagerServiceCache.saveUserSetting(null, "ui", "1", "grid", "");
            // An empty local setting reads back as an empty string, not as null.
            Assert.Equal("", UserManagerServiceCache.loadUserSetting(null, "ui", "1", "grid"));
            UserManagerServiceCache.saveUserSetting(null, "ui", "1", "grid", "local layout");
            Assert.Equal("local layout", UserManagerServiceCache.loadUserSetting(null, "ui", "1", "grid"));
        }

        [Fact]
        public void ConnectingNoticeStaysOnTop()
        {
            // The connecting notice opens on top of other windows with the title "Please Wait" and
            // an icon.
            using (ConnectionError notice = new ConnectionError()) {
                notice.Show();
                Assert.True(notice.Visible && notice.TopMost);
                Assert.Equal("Please Wait", notice.Text);
                Assert.NotNull(notice.Icon);
                notice.Close();
            }
        }
    }
}
