/*
 * Tests the merge that folds an incoming file-system repository into an existing one.
 * RepositoryMerge compares the two and yields a MergeReport of per-organization items, with
 * CompareModels whose conflicting differences wait for a user action. Each test works on fresh
 * copies of both repositories under a unique temp folder, which Dispose deletes, so writes from
 * one test never reach another. The tests follow the path a user takes: an impact analysis that
 * writes nothing, then a merge whose decisions are saved as XML and edited. The decisions are then
 * imported into a new merge and only then written to disk with SaveDecisionsToRepository.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Requirements;
using Requirements.Repository;
using Requirements.Repository.FileSystem;
using Requirements.Repository.Merge;
using Requirements.Repository.Merge.Reporting;
using Xunit;

namespace Tests
{
    // 012_Requirements, merge: tests/data/repository/incoming (organization ORG: a note, the rule
    // DTA.BorrowerName and section ID00001 of ORG.LoanLetter changed, ORG.Welcome new, ORG.W9 gone,
    // the content item Disclaimer changed, Header new) merged into a copy of tests/data/repository/existing,
    // where ORG.West overrides ORG.LoanLetter's section ID00001.
    public class RequirementsMergeTests : IDisposable
    {
        /// <summary>
        /// xUnit builds one instance per test, so each test gets its own folder and tests running
        /// in parallel share no files.
        /// </summary>
        private readonly string root_ = Path.Combine(Path.GetTempPath(), "merge-" + Guid.NewGuid().ToString("N"));
        private readonly string incoming_;
        private readonly string existing_;

        public RequirementsMergeTests()
        {
            incoming_ = Path.Combine(root_, "incoming");
            existing_ = Path.Combine(root_, "existing");
            // The source paths are relative, so they resolve against the working directory. Copy
            // is the helper from RequirementsRepositoryTests.
            RequirementsRepositoryTests.Copy(Path.Combine("data", "repository", "incoming"), incoming_);
            RequirementsRepositoryTests.Copy(Path.Combine("data", "repository", "existing"), existing_);
        }

        public void Dispose()
        {
            // The recursive delete removes both copies and any merge file written under the root.
            Directory.Delete(root_, true);
        }

        RepositoryMerge NewMerge()
        {
            return new RepositoryMerge(new FileSystemRepository(incoming_), new FileSystemRepository(existing_));
        }

        static string[] Diffs(IEnumerable<DiffItem> diffs)
        {
            // Renders each difference as "Area Id Action". Notes has an empty Id, which gives the
            // double space in "Notes  Automatic".
            return diffs.Select(d => d.Area + " " + d.Id + " " + d.Action).ToArray();
        }

        static string Intro(RequirementsDocument doc)
        {
            // Reads the text of section ID00001 from a dynamic document's outline. The cast fails
            // for any other kind of document.
            return ((DynamicRequirementsDocument)doc).Outline.Document.SelectSingleNode("//Section[@ID='ID00001']").InnerText;
        }

        [Fact]
        public void ThreeWayMergeKeepsTheOverriddenSideOnlyWhereTheUserChoosesIt()
        {
            var existing = new FileSystemRepository(existing_);
            RequirementsDocument parent = existing.GetOrganization("ORG").GetRequirementsByDocumentId("ORG.LoanLetter");
            RequirementsDocument west = existing.GetOrganization("ORG.West").GetRequirementsByDocumentId("ORG.LoanLetter");
            RequirementsDocument incoming = new FileSystemRepository(incoming_).GetOrganization("ORG").GetRequirementsByDocumentId("ORG.LoanLetter");

            // A three-way model: parent is the common base, incoming the new version, and West the
            // stored override. Notes and the rule come out Automatic, while section ID00001, which
            // West overrides, gets None and needs a user choice.
            CompareModel model = RepositoryMerge.BuildCompareModel(parent, incoming, west, false);
            Assert.Equal(new[] { "Notes  Automatic", "DataGridRule DTA.BorrowerName Automatic", "Section ID00001 None" }, Diffs(model.Differences));
            DiffItem section = model.Differences[2];
            Assert.Equal("Section Element - Intro", model.GetDiffDescription(section));
            Assert.Equal("DataItem Rule - DTA.BorrowerName", model.GetDiffDescription(model.Differences[1]));
            // Keeping both sides is allowed for an outline section but not for a document property
            // such as State.
            Assert.True(model.IsUseBothAllowed(section));
            Assert.False(model.IsUseBothAllowed(new DiffItem(DiffType.DocProps, "State")));

            // While an action is still None, ProcessUserInput throws. Setting an action marks the
            // model Dirty, and processing clears the flag.
            Assert.Contains("no action", Assert.Throws<Exception>(() => model.ProcessUserInput()).Message);
            section.Action = DiffAction.UseExisting;
            Assert.True(model.Dirty);
            model.ProcessUserInput();
            Assert.False(model.Dirty);
            // Processing writes into Existing, which is the same West object. The automatic
            // changes arrive (PTR FullName and a second note), while UseExisting keeps West's
            // intro.
            Assert.Same(west, model.Existing);
            Assert.Equal("FullName", west.GetRule("DTA.BorrowerName").PTR);
            Assert.Equal(2, west.Notes.Count);
            Assert.Contains("in the West", Intro(west));

            // Processing the same model again with UseIncoming replaces West's intro with the
            // incoming text.
            section.Action = DiffAction.UseIncoming;
            model.ProcessUserInput();
            Assert.Contains("choosing us", Intro(west));

            // Keeping both rules keeps the stored one and adds the incoming one under a new name.
            west = existing.GetOrganization("ORG.West").GetRequirementsByDocumentId("ORG.LoanLetter");
            model = RepositoryMerge.BuildCompareModel(parent, incoming, west, false);
            model.Differences[1].Action = DiffAction.UseBoth;
            model.Differences[2].Action = DiffAction.UseExisting;
            model.ProcessUserInput();
            Assert.Equal("Name", west.GetRule("DTA.BorrowerName").PTR);
            // The test does not fix the added rule's name; it only checks that the name differs
            // and that the rule holds the incoming PTR.
            Assert.Contains(west.Rules, r => r.Name != "DTA.BorrowerName" && r.PTR == "FullName");
        }

        [Fact]
        public void ImpactAnalysisReportsEachItemAndChangesNothing()
        {
            // DetermineImpact only builds the report. The last assertion reads ORG's letter from
            // disk and still finds the old PTR Name.
            MergeReport report = NewMerge().DetermineImpact();
            ReportOrg org = Assert.Single(report.Organizations);
            // Requirements come first, then content items; unchanged content items still appear,
            // with state Same.
            Assert.Equal(new[] { "Requirement ORG.LoanLetter Updated", "Requirement ORG.Welcome New", "Requirement ORG.W9 Deleted",
                "ContentItem Disclaimer Updated", "ContentItem Footer Same", "ContentItem Header New", "ContentItem MTG Same", "ContentItem AUTO Same" },
                org.Items.Select(i => i.ItemType + " " + i.Name + " " + i.State));
            ReportItem letter = org.Items[0];
            // affectedDocs names the documents that use an item: ORG.Notice for the letter, and
            // Footer for Disclaimer.
            Assert.Equal("ORG.Notice", Assert.Single(letter.affectedDocs).itemName);
            Assert.Equal("Footer", Assert.Single(org.Items[3].affectedDocs).itemName);
            // The letter's one ripple effect is West's override. In the impact view its
            // non-conflicting differences show UseIncoming, while the overridden section stays
            // None. That section is the single conflict counted, and it keeps AllDecisionsComplete
            // false.
            ReportItem west = Assert.Single(letter.RippleEffects);
            Assert.Equal("ORG.West", west.Organization.Name);
            Assert.Equal(new[] { "Notes  UseIncoming", "DataGridRule DTA.BorrowerName UseIncoming", "Section ID00001 None" }, Diffs(west.Differences));
            Assert.Equal(1, report.NumberOfConflictMergePoints);
            Assert.False(report.AllDecisionsComplete);
            Assert.Equal("Name", new FileSystemRepository(existing_).GetOrganization("ORG").GetRequirementsByDocumentId("ORG.LoanLetter").GetRule("DTA.BorrowerName").PTR);
        }

        [Fact]
        public void NarrowedImpactKeepsTheDocumentsAnalysedAndSkipsRemovedOrganizations()
        {
            RepositoryMerge merge = NewMerge();
            // Items are limited to DocsToAnalyze, and removing West leaves no ripple effect to
            // compute. Without content items the affected-document list stays empty, and only the
            // two requirements appear.
            merge.NarrowImpactResults = true;
            merge.DocsToAnalyze = new List<string> { "ORG.LoanLetter", "ORG.W9" };
            merge.RemovedOrgs = new List<string> { "ORG.West" };
            merge.IncludeContentItems = false;
            ReportOrg org = Assert.Single(merge.DetermineImpact().Organizations);
            Assert.Equal(new[] { "ORG.LoanLetter Updated", "ORG.W9 Deleted" }, org.Items.Select(i => i.Name + " " + i.State));
            Assert.Empty(org.Items[0].RippleEffects);
            Assert.Empty(org.Items[0].affectedDocs);
        }

        [Fact]
        public void BackgroundMergeReportsProgressByItemName()
        {
            // Progress and completion events can come from other threads, hence the lock around
            // the list.
            BackgroundWorker worker = NewMerge().CreateBackgroundWorker(true);
            var progress = new List<string>();
            MergeReport report = null;
            var done = new ManualResetEvent(false);
            worker.ProgressChanged += (s, e) => { lock (progress) progress.Add(e.ProgressPercentage + " " + e.UserState); };
            worker.RunWorkerCompleted += (s, e) => { report = (MergeReport)e.Result; done.Set(); };
            worker.RunWorkerAsync();
            // 60 seconds is the limit for the merge itself. Progress events may still arrive after
            // completion, so the test spins up to five more seconds until all five are in.
            Assert.True(done.WaitOne(60000));
            SpinWait.SpinUntil(() => { lock (progress) return progress.Count == 5; }, 5000);
            // 7 incoming items; odd percentages are not reported.
            Assert.Equal(new[] { "0 ORG.LoanLetter", "14 ORG.Welcome", "28 ORG.W9", "42 Disclaimer", "100 AUTO" }, progress.OrderBy(p => int.Parse(p.Split(' ')[0])));
            // The report still lists all eight items, although only five progress reports were
            // made.
            Assert.Equal(8, report.Organizations[0].Items.Count);
        }

        [Fact]
        public void SavedDecisionsAreTakenBackAndWrittenToTheExistingRepository()
        {
            string file = Path.Combine(root_, "merge.xml");
            // Unlike DetermineImpact, Merge applies the automatic changes in memory, so the
            // letter's Existing document already holds PTR FullName. SaveMergeFile then writes the
            // report with its decisions to XML.
            MergeReport report = NewMerge().Merge();
            Assert.Equal("FullName", ((RequirementsDocument)report.Organizations[0].Items[0].CompareModel.Existing).GetRule("DTA.BorrowerName").PTR);
            report.SaveMergeFile(file);

            // The user decides the conflict in the file; the merge is run again and takes the decisions.
            var saved = new XmlDocument();
            saved.Load(file);
            ((XmlElement)saved.SelectSingleNode("//Difference[@Action='None']")).SetAttribute("Action", "UseExisting");
            // The one undecided difference, West's section, is set to UseExisting directly in the
            // file.
            saved.Save(file);
            // The file records the incoming repository's full path and the content-items flag, so
            // a later merge can be rebuilt from the file alone.
            string incomingPath = MergeReport.GetIncomingPathFromXml(file);
            Assert.Equal(new DirectoryInfo(incoming_).FullName, incomingPath);
            Assert.True(MergeReport.GetIncludeContentItemsPropertyFromXml(file));

            // LoadReport reads the organizations back. The deleted W9 keeps its state, and the
            // edited action appears on the letter's West ripple effect.
            ReportOrg loaded = Assert.Single(MergeReport.LoadReport(saved));
            Assert.Equal(ReportItemState.Deleted, loaded.Items[2].State);
            Assert.Equal(new[] { "Notes  Automatic", "DataGridRule DTA.BorrowerName Automatic", "Section ID00001 UseExisting" }, Diffs(loaded.Items[0].RippleEffects[0].Differences));

            // A new merge is built from the path read out of the file. Its report stays undecided
            // until the saved decisions are imported, and only then does SaveDecisionsToRepository
            // write to disk.
            var merge = new RepositoryMerge(new FileSystemRepository(incomingPath), new FileSystemRepository(existing_));
            report = merge.Merge();
            Assert.False(report.AllDecisionsComplete);
            report.ImportDecisionsFromXml(saved);
            Assert.True(report.AllDecisionsComplete);
            report.SaveDecisionsToRepository();

            // A new repository object reads what was written to disk. W9 is gone and Welcome is
            // added. ORG's letter takes both incoming changes, and West keeps its intro but takes
            // the rule and the note. The content items have changed, and the schema is still
            // present.
            var existing = new FileSystemRepository(existing_);
            Organization org = existing.GetOrganization("ORG");
            Assert.Equal(new[] { "ORG.LoanLetter", "ORG.Welcome" }, org.DocumentIds);
            RequirementsDocument letter = org.GetRequirementsByDocumentId("ORG.LoanLetter");
            Assert.Equal("FullName", letter.GetRule("DTA.BorrowerName").PTR);
            Assert.Contains("choosing us", Intro(letter));
            RequirementsDocument west = existing.GetOrganization("ORG.West").GetRequirementsByDocumentId("ORG.LoanLetter");
            Assert.Equal("FullName", west.GetRule("DTA.BorrowerName").PTR);
            Assert.Equal(2, west.Notes.Count);
            Assert.Contains("in the West", Intro(west));
            Assert.Equal("Rates change daily.", org.GetContentItemByName("Disclaimer").Contents);
            Assert.Equal("Loan center", org.GetContentItemByName("Header").Contents);
            Assert.Equal("Loan.xsd", Path.GetFileName(Assert.Single(existing.GetSchemaUris()).LocalPath));
        }

        [Fact]
        public void DecisionsFromAnotherMergeAreRefused()
        {
            MergeReport report = NewMerge().Merge();
            // The XML carries the hash the merge was made with. After W9 is removed from the
            // existing side, a new merge refuses the XML as modified.
            XmlDocument xml = report.ToXml();
            new FileSystemRepository(existing_).GetOrganization("ORG").RemoveDocument("ORG.W9");
            MergeReport other = NewMerge().Merge();
            Assert.Contains("modified", Assert.Throws<Exception>(() => other.ImportDecisionsFromXml(xml)).Message);
            // Without the hash attribute, even the report that produced the XML refuses it on
            // integrity grounds.
            xml.DocumentElement.RemoveAttribute("originalHash");
            Assert.Contains("integrity", Assert.Throws<Exception>(() => report.ImportDecisionsFromXml(xml)).Message);
        }

        [Fact]
        public void HtmlReportHasARowPerItemAndDifference()
        {
            XmlDocument html = NewMerge().DetermineImpact().ToHtml();
            // Each table row becomes the trimmed text of its cells joined with "|", so empty cells
            // show up as runs of "|" in the expected strings.
            var rows = html.SelectNodes("//table/tr").Cast<XmlElement>().Select(tr => string.Join("|", tr.SelectNodes("td").Cast<XmlNode>().Select(td => td.InnerText.Trim()))).ToList();
            Assert.Equal(1 + 8 + 3 + 3 + 1, rows.Count);
            // The letter's item row ends with ORG.Notice (ORG.West). A difference row names West's
            // section with its title and the None action.
            Assert.Contains("ORG|ORG.LoanLetter|Requirement|Updated|||ORG.Notice (ORG.West)", rows);
            Assert.Contains("ORG.West|ORG.LoanLetter|||Section ID00001 (Intro)|None|", rows);
            Assert.Contains("ORG|ORG.W9|Requirement|Deleted|||", rows);
        }
    }
}
