/*
 * Tests precedence analysis, which compares each part of an organization's document with the
 * copies its parent organizations hold. Each part gets a status such as New, Overridden,
 * InheritedUpToDate, InheritedOutOfDate or OverriddenAndOutOfSync. The file also tests downloading
 * the organization structure from the requirements web service. Each test gets its own temp
 * repository built from the existing and precedence data, and the constructor assigns it to the
 * static PrecedenceDownload.Repository. Tests typically change ORG's letter, fetch West's copy
 * again and analyse it, or run the sync operations and analyse again. Dispose puts back the saved
 * configuration system and deletes the copy.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using Requirements;
using Requirements.Precedence;
using Requirements.Repository;
using Requirements.Repository.FileSystem;
using Xunit;

namespace Tests
{
    // 012_Requirements, precedence: documents of ORG.West analysed against the copies of its parent ORG,
    // in a temporary copy of tests/data/repository/existing with tests/data/repository/precedence laid
    // over it (a West copy of the form ORG.W9); and the organization structure the requirements web
    // service stand-in serves.
    public class RequirementsPrecedenceTests : IDisposable
    {
        // A SOAP call under Mono switches the configuration system to System.Web's (see SyteLioServiceTests).
        private static readonly FieldInfo configSystem_ = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
        /// <summary>
        /// A static initializer runs before any test's SOAP call, so this holds the client-side
        /// configuration system.
        /// </summary>
        private static readonly object clientConfigSystem_ = configSystem_.GetValue(null);

        /// <summary>
        /// Unique per test instance, so each test edits only its own copy.
        /// </summary>
        private readonly string root_ = Path.Combine(Path.GetTempPath(), "precedence-" + Guid.NewGuid().ToString("N"));
        private readonly FileSystemRepository repo_;
        private readonly Organization west_;

        public RequirementsPrecedenceTests()
        {
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "repository");
            RequirementsRepositoryTests.Copy(Path.Combine(data, "existing"), root_);
            RequirementsRepositoryTests.Copy(Path.Combine(data, "precedence"), root_);
            repo_ = new FileSystemRepository(root_);
            west_ = repo_.GetOrganization("ORG.West");
            // This setting is static, so each constructor points it at its own test's repository;
            // xUnit runs the tests of one class one after another.
            PrecedenceDownload.Repository = repo_;
        }

        public void Dispose()
        {
            // Restored before the folder is deleted, so a failed delete cannot leave the replaced
            // configuration system in place.
            configSystem_.SetValue(null, clientConfigSystem_);
            Directory.Delete(root_, true);
        }

        private DynamicRequirementsDocument Letter()
        {
            // Tests call this again after ORG's letter is saved, to work with a newly fetched
            // copy.
            return (DynamicRequirementsDocument)west_.GetRequirementsByDocumentId("ORG.LoanLetter");
        }

        private static XmlNode Section(DynamicRequirementsDocument doc, string id)
        {
            // Returns null when no section has the id.
            return doc.Outline.Document.SelectSingleNode("//Section[@ID='" + id + "']");
        }

        /// <summary>ORG's letter with its rule COND.IsPurchase, its closing section and its package suggestion changed, saved.</summary>
        private void ChangeTheParentsLetter()
        {
            Organization org = repo_.GetOrganization("ORG");
            var parent = (DynamicRequirementsDocument)org.GetRequirementsByDocumentId("ORG.LoanLetter");
            parent.GetRule("COND.IsPurchase").PTR = "descendant::Purpose = 'Refinance'";
            Section(parent, "ID00002").SelectSingleNode("Para").InnerText = "Best regards";
            parent.Packages.Rows[0].SuggestionRule.PTR = "descendant::Amount > 200000";
            // Saving the three edits makes West's later analysis compare against them.
            org.UpdateDocument(parent);
        }

        [Fact]
        public void DownloadBuildsTheChainOfTheParentsCopies()
        {
            // Adds a third level, ORG.West.Bay under West, holding a copy of West's W9 relabelled
            // with Bay's name.
            Organization bay = repo_.NewOrganization("ORG.West.Bay", west_);
            RequirementsDocument form = west_.GetRequirementsByDocumentId("ORG.W9");
            form.Organization = bay.Name;
            bay.AddDocument(form);

            // The chain starts at the nearest ancestor that holds the document, which is West,
            // then ORG, and ends where ORG has no parent. ORG.Notice, which Bay lacks, still
            // resolves to West as the first link.
            InheritedDocument chain = new PrecedenceDownload().downloadInheritedDocument("ORG.W9", "ORG.West.Bay");
            Assert.Equal("ORG.West Form W-9, West", chain.OrganizationName + " " + chain.RequirementsDoc.DisplayName);
            Assert.Equal("ORG Form W-9", chain.Parent.OrganizationName + " " + chain.Parent.RequirementsDoc.DisplayName);
            Assert.Null(chain.Parent.Parent);
            Assert.Equal("ORG.West", new PrecedenceDownload().downloadInheritedDocument("ORG.Notice", "ORG.West.Bay").OrganizationName);

            // For ORG no chain exists and null comes back. GetPrecedenceStatus on West's
            // ORG.Notice throws when it cannot build the list. An unknown organization throws
            // NameDoesNotExistException.
            Assert.Null(new PrecedenceDownload().downloadInheritedDocument("ORG.W9", "ORG"));
            Assert.Equal("Couldn't build inherited document list.", Assert.Throws<Exception>(() => west_.GetRequirementsByDocumentId("ORG.Notice").GetPrecedenceStatus()).Message);
            Assert.Equal("The name 'ORG.East' does not exist", Assert.Throws<NameDoesNotExistException>(() => new PrecedenceDownload().downloadInheritedDocument("ORG.W9", "ORG.East")).Message);

            // A package row is compared with the parents that have as many rows.
            DynamicRequirementsDocument letter = Letter();
            // The letter is copied into Bay, and West's copy loses all its package rows. West is
            // therefore skipped and Bay's row is compared with ORG's, where it matches and reads
            // InheritedUpToDate.
            letter.Organization = bay.Name;
            bay.AddDocument(letter);
            DynamicRequirementsDocument westLetter = Letter();
            westLetter.Packages.Rows.Clear();
            west_.UpdateDocument(westLetter);
            AnalysisCompleteArgs analysis = bay.GetRequirementsByDocumentId("ORG.LoanLetter").GetPrecedenceStatus();
            Assert.Equal(PrecedenceObjectStatus.InheritedUpToDate, analysis.StatusList.OfType<ObjectStatusPackageRow>().Single().Status);
        }

        [Fact]
        public void FormRulesAndTemplateShowEveryStatus()
        {
            var form = (StaticRequirementsDocument)west_.GetRequirementsByDocumentId("ORG.W9");
            AnalysisCompleteArgs raised = null;
            // The event fires from the synchronous GetPrecedenceStatus too, carrying the same args
            // object the call returns.
            form.PrecedenceStatusAnalysisComplete += (sender, e) => raised = e;
            AnalysisCompleteArgs analysis = form.GetPrecedenceStatus();
            Assert.Same(analysis, raised);

            // Name is Overridden, and Age matches ORG's copy. State exists only in this form, so
            // it is New and has no inherited rule.
            Assert.Equal(PrecedenceObjectStatus.Overridden, analysis.FindStatus(form.GetRule("Name"), PrecedenceObjectType.DataGridRule).Status);
            Assert.Equal(PrecedenceObjectStatus.InheritedUpToDate, analysis.FindStatus(form.GetRule("Age"), PrecedenceObjectType.DataGridRule).Status);
            ObjectStatusDataGridRule added = analysis.FindStatus(form.GetRule("State"), PrecedenceObjectType.DataGridRule);
            Assert.Equal(PrecedenceObjectStatus.New, added.Status);
            Assert.Null(added.InheritedRule);
            // The iterator and display name rules are found by type alone, with null as the rule.
            // The iterator is out of date, and its InheritedRule carries ORG's PTR.
            ObjectStatusDataGridRule iterator = analysis.FindStatus(null, PrecedenceObjectType.InstanceIteratorRule);
            Assert.Equal(PrecedenceObjectStatus.InheritedOutOfDate, iterator.Status);
            Assert.Equal("descendant::Borrower", iterator.InheritedRule.PTR);
            Assert.Equal(PrecedenceObjectStatus.InheritedUpToDate, analysis.FindStatus(null, PrecedenceObjectType.InstanceDisplayNameRule).Status);

            // The form keeps the hash of the fields it overrode; ORG has added a field since.
            ObjectStatusXTemplate template = analysis.FindXTemplateStatus();
            // The status also names the organization and document the template was compared with.
            Assert.Equal(PrecedenceObjectStatus.OverriddenAndOutOfSync, template.Status);
            Assert.Equal("ORG Form W-9", template.OrganizationName + " " + template.InheritedDocument.DisplayName);
        }

        [Fact]
        public void LetterSectionsAndRulesFollowTheParentsChanges()
        {
            DynamicRequirementsDocument letter = Letter();
            AnalysisCompleteArgs analysis = letter.GetPrecedenceStatus();
            // Before any change, West's intro is Overridden while the closing section and the rule
            // match ORG's.
            Assert.Equal(PrecedenceObjectStatus.Overridden, analysis.FindStatus(Section(letter, "ID00001")).Status);
            Assert.Equal(PrecedenceObjectStatus.InheritedUpToDate, analysis.FindStatus(Section(letter, "ID00002")).Status);
            Assert.Equal(PrecedenceObjectStatus.InheritedUpToDate, analysis.FindStatus(letter.GetRule("COND.IsPurchase"), PrecedenceObjectType.DataGridRule).Status);

            ChangeTheParentsLetter();
            letter = Letter();
            // Section ID00003 is added only in memory, to the newly fetched letter, after ORG's
            // change is saved. The analysis reports it as New.
            XmlElement added = letter.Outline.Document.CreateElement("Section");
            added.SetAttribute("ID", "ID00003");
            letter.Outline.Document.SelectSingleNode("//Body").AppendChild(added);
            analysis = letter.GetPrecedenceStatus();
            // The overridden intro stays Overridden despite ORG's edits. The closing section
            // becomes out of date, and its InheritedNode holds ORG's new text.
            Assert.Equal(PrecedenceObjectStatus.Overridden, analysis.FindStatus(Section(letter, "ID00001")).Status);
            ObjectStatusNode closing = analysis.FindStatus(Section(letter, "ID00002"));
            Assert.Equal(PrecedenceObjectStatus.InheritedOutOfDate, closing.Status);
            Assert.Equal("Best regards", closing.InheritedNode.SelectSingleNode("Para").InnerText);
            Assert.Equal(PrecedenceObjectStatus.New, analysis.FindStatus(added).Status);
            // The rule is out of date, and OrganizationName names ORG as the holder of the copy it
            // was compared with.
            ObjectStatusDataGridRule rule = analysis.FindStatus(letter.GetRule("COND.IsPurchase"), PrecedenceObjectType.DataGridRule);
            Assert.Equal(PrecedenceObjectStatus.InheritedOutOfDate, rule.Status);
            Assert.Equal("ORG", rule.OrganizationName);
        }

        [Fact]
        public void GetPrecedenceStatusAsyncRaisesTheAnalysisOrTheError()
        {
            DynamicRequirementsDocument letter = Letter();
            // Counts events; it is reset before the second run so only that run's events are
            // counted.
            int raised = 0;
            using (var done = new AutoResetEvent(false))
            {
                letter.PrecedenceStatusAnalysisComplete += (sender, e) => { raised++; done.Set(); };
                // The result lands in PrecedenceAnalysisResponseCache and InheritedDocuments, and
                // the event wakes the waiting test.
                letter.GetPrecedenceStatusAsync(null);
                Assert.True(done.WaitOne(10000));
                Assert.Null(letter.PrecedenceAnalysisResponseCache.Exception);
                Assert.Equal(PrecedenceObjectStatus.Overridden, letter.PrecedenceAnalysisResponseCache.FindStatus(Section(letter, "ID00001")).Status);
                Assert.Equal("ORG", letter.InheritedDocuments.OrganizationName);

                letter = Letter();
                // With an organization that does not exist, the asynchronous run stores
                // NameDoesNotExistException in the cache instead of throwing.
                letter.Organization = "ORG.East";
                raised = 0;
                letter.PrecedenceStatusAnalysisComplete += (sender, e) => { raised++; done.Set(); };
                letter.GetPrecedenceStatusAsync(null);
                Assert.True(done.WaitOne(10000));
                // The extra half second lets a second event be counted if one were raised; raised
                // must stay at 1.
                Thread.Sleep(500);
            }
            Assert.Equal(1, raised);
            Assert.IsType<NameDoesNotExistException>(letter.PrecedenceAnalysisResponseCache.Exception);
        }

        [Fact]
        public void UpdateInheritedComponentsTakesTheParentsChanges()
        {
            ChangeTheParentsLetter();
            DynamicRequirementsDocument letter = Letter();
            // Takes ORG's three saved changes into West's letter in memory, while the overridden
            // intro keeps its West text. A new analysis then finds the updated parts up to date.
            letter.UpdateInheritedComponents(west_);

            Assert.Equal("descendant::Purpose = 'Refinance'", letter.GetRule("COND.IsPurchase").PTR);
            Assert.Equal("Best regards", Section(letter, "ID00002").SelectSingleNode("Para").InnerText);
            Assert.Equal("Thank you for your purchase in the West.", Section(letter, "ID00001").SelectSingleNode(".//Para").InnerText);
            Assert.Equal("descendant::Amount > 200000", letter.Packages.Rows[0].SuggestionRule.PTR);
            AnalysisCompleteArgs analysis = letter.GetPrecedenceStatus();
            Assert.Equal(PrecedenceObjectStatus.InheritedUpToDate, analysis.FindStatus(Section(letter, "ID00002")).Status);
            Assert.Equal(PrecedenceObjectStatus.InheritedUpToDate, analysis.FindStatus(letter.GetRule("COND.IsPurchase"), PrecedenceObjectType.DataGridRule).Status);
        }

        [Fact]
        public void OutlineOverrideSetsTheSectionsStatus()
        {
            DynamicRequirementsDocument letter = Letter();
            // Removing West's override leaves its text in place, so the intro is now an inherited
            // section that differs from ORG's: InheritedOutOfDate.
            letter.Outline.RemoveOverride(Section(letter, "ID00001"), true);
            AnalysisCompleteArgs analysis = letter.GetPrecedenceStatus();
            ObjectStatusNode intro = analysis.FindStatus(Section(letter, "ID00001"));
            Assert.Equal(PrecedenceObjectStatus.InheritedOutOfDate, intro.Status);

            // RevertToInherited puts ORG's text into the section. The node it returns is the one
            // found at the same place, and it now analyses as up to date.
            XmlNode reverted = Outline.RevertToInherited(intro, analysis, true);
            Assert.Same(reverted, Section(letter, "ID00001"));
            Assert.Equal("Thank you for your purchase.", reverted.SelectSingleNode(".//Para").InnerText);
            Assert.Equal(PrecedenceObjectStatus.InheritedUpToDate, letter.GetPrecedenceStatus().FindStatus(reverted).Status);

            // AddOverride on a paragraph inside the section returns true and makes the whole
            // section Overridden again.
            Assert.True(letter.Outline.AddOverride(reverted.SelectSingleNode(".//Para"), false, true));
            Assert.Equal(PrecedenceObjectStatus.Overridden, letter.GetPrecedenceStatus().FindStatus(reverted).Status);
        }

        /// <summary>Starts a download of the structure and waits for PrecedenceStructureDownloaded.</summary>
        private static PrecedenceStructure.PrecedenceStructureDownloadedArgs Download(PrecedenceStructure structure, string url, out string cached)
        {
            RequirementsAuthoringWebServiceClient.Properties.Settings.Default.RequirementsAuthoringWebServiceClient_requirementsWebService_RequirementsWebService = url;
            PrecedenceStructure.PrecedenceStructureDownloadedArgs result = null;
            using (var done = new ManualResetEvent(false))
            {
                // The handler is subscribed before getStructureAsync and removed afterwards, so
                // each call sees only its own completion. getStructureAsync returns the cached
                // text at once.
                EventHandler<PrecedenceStructure.PrecedenceStructureDownloadedArgs> handler = (sender, e) => { result = e; done.Set(); };
                structure.PrecedenceStructureDownloaded += handler;
                cached = structure.getStructureAsync(true, null);
                // Waits at most 10 seconds, so a lost reply fails the test instead of hanging it.
                Assert.True(done.WaitOne(10000));
                structure.PrecedenceStructureDownloaded -= handler;
            }
            return result;
        }

        [Fact]
        public void StructureIsCachedAndComparedWithTheDownload()
        {
            // served is a copy the test edits between downloads; cache is the folder the structure
            // is saved in.
            string served = Path.Combine(root_, "served.xml"), cache = Path.Combine(root_, "cache");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "014", "organizations.xml"), served);
            var structure = new PrecedenceStructure(cache);
            string cached;
            using (var server = new RequirementsWebServiceServer.RequirementsWebServiceServer(served).Start())
            {
                var e = Download(structure, server.Url, out cached);
                // On the first download nothing is cached yet, so the XML counts as different and
                // is written as organizations.xml in the cache folder.
                Assert.Null(cached);
                Assert.True(e.differentFromFile);
                Assert.Contains("<document id=\"doc-200\"", e.xml);
                Assert.Equal(e.xml, File.ReadAllText(Path.Combine(cache, "organizations.xml")));

                // Documents do not count; organizations do.
                File.WriteAllText(served, File.ReadAllText(served).Replace("doc-200", "doc-300"));
                // Changing only a document id leaves differentFromFile false, and the returned
                // cache still holds the old id. Adding an organization element makes it true.
                e = Download(structure, server.Url, out cached);
                Assert.Contains("doc-200", cached);
                Assert.False(e.differentFromFile);
                File.WriteAllText(served, File.ReadAllText(served).Replace("<lob id=\"TERM\"", "<organization name=\"Harbor Life East\"/><lob id=\"TERM\""));
                Assert.True(Download(structure, server.Url, out cached).differentFromFile);
            }

            // A server that is never started: its port is free, so nothing answers there.
            using (var down = new RequirementsWebServiceServer.RequirementsWebServiceServer(null))
            {
                // With no server answering, the error comes back in e.exception, and the text
                // cached by the last download, with the added organization, is still returned.
                var e = Download(structure, down.Url, out cached);
                Assert.IsType<System.Net.WebException>(e.exception);
                Assert.Contains("Harbor Life East", cached);
            }
        }
    }
}
