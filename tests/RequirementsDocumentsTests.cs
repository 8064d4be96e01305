/*
 * Tests the requirements document model against the sample files under data/requirements. Files
 * are read through XmlReqReaderWriter, written back to memory and read again. The loaded documents
 * are then compared, cloned, edited, validated, queried for XPaths, merged with changed form
 * templates, exported and filtered. Load, Save and Read form the round-trip path. Load<T> adds the
 * cast and, when asked, the loan.xsd schema. Diffs turns CompareTo results into sorted strings, so
 * assertions don't depend on the order of the diffs. Most tests load their own fresh copies
 * because they change the documents they use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Requirements;
using Requirements.IO;
using Requirements.Parsing.Analysis;
using Requirements.Repository.Merge;
using SchemaInterface;
using Xunit;

namespace Tests
{
    // 012_Requirements, documents side: document files read and written through XmlReqReaderWriter and
    // the jobs of the document model (tests/data/requirements: a document of each kind, loan.xsd).
    public class RequirementsDocumentsTests
    {
        /// <summary>
        /// The path is relative, so it resolves against the current working directory; the test run
        /// has to start in a folder that holds data/requirements.
        /// </summary>
        static string DataFile(string name)
        {
            return Path.Combine("data", "requirements", name);
        }

        static RequirementsDocument Load(string name)
        {
            // The using closes the file as soon as Read returns, so the document must be fully
            // built from the stream by then.
            using (var file = File.OpenRead(DataFile(name)))
                return new XmlReqReaderWriter(file).Read();
        }

        static byte[] Save(RequirementsDocument doc)
        {
            // ToArray copies the whole buffer whatever the stream's position, so the bytes can be
            // compared directly in the round-trip test.
            var file = new MemoryStream();
            new XmlReqReaderWriter(file).Write(doc);
            return file.ToArray();
        }

        static RequirementsDocument Read(byte[] bytes)
        {
            // A fresh MemoryStream starts at position 0, so Read sees the bytes from the
            // beginning.
            return new XmlReqReaderWriter(new MemoryStream(bytes)).Read();
        }

        /// <summary>
        /// The cast throws InvalidCastException when the file holds another kind of document. The
        /// schema is attached only for tests that resolve rule paths or build field grids.
        /// </summary>
        static T Load<T>(string name, bool withSchema = false) where T : RequirementsDocument
        {
            var doc = (T)Load(name);
            if (withSchema)
                doc.SetSchema(new Generic(DataFile("loan.xsd"), SchemaType.Unknown));
            return doc;
        }

        static string[] Diffs(IEnumerable<DiffItem> diffs)
        {
            // A diff for area DataGridRule, id DTA.Unused and Added true becomes
            // "DataGridRule:DTA.Unused+". Sorting lets tests list expected diffs alphabetically.
            return diffs.Select(d => d.Area + ":" + d.Id + (d.Added ? "+" : "")).OrderBy(s => s).ToArray();
        }

        /// <summary>
        /// One case per document kind, each with the type and id the reader must report.
        /// </summary>
        [Theory]
        [InlineData("static.xml", "Static", "ORG.W9")]
        [InlineData("dynamic.xml", "Dynamic", "ORG.LoanLetter")]
        [InlineData("screens.xml", "ScreenDefinition", "ORG.Screens")]
        [InlineData("interfaces.xml", "Interfaces", "ORG.Interfaces")]
        public void LoadSaveLoadGivesAnEqualDocument(string file, string type, string id)
        {
            RequirementsDocument doc = Load(file);
            Assert.Equal(type, doc.Type);
            Assert.Equal(id, doc.Id);
            // A document that has just been read is not marked as changed.
            Assert.False(doc.Dirty);

            // The second save must give the same bytes as the first, so writing a document that
            // was read back is stable.
            byte[] saved = Save(doc);
            RequirementsDocument again = Read(saved);
            Assert.Equal(type, again.Type);
            Assert.Equal(id, again.Id);
            Assert.Empty(doc.CompareTo(again));
            Assert.Equal(saved, Save(again));
            // For dynamic documents, the outline's XML text is also checked to be identical after
            // the round trip.
            var dynamic = doc as DynamicRequirementsDocument;
            if (dynamic != null)
                Assert.Equal(dynamic.Outline.Document.OuterXml, ((DynamicRequirementsDocument)again).Outline.Document.OuterXml);
        }

        [Fact]
        public void LoadMapsEachPartOfTheFile()
        {
            var doc = Load<DynamicRequirementsDocument>("dynamic.xml");
            // Rules keep the order of the file, and each reports its rule type.
            Assert.Equal(new[] { "DataItem", "Condition", "Iterator", "DataItem" }, doc.Rules.Select(r => r.Type));
            DataGridRule name = doc.GetRule("DTA.BorrowerName");
            Assert.Equal(new[] { "BorrowerName", "Borrower Name", "Greeting" }, new[] { name.GDDName, name.PublicName, name.SubstitutionName });
            Assert.IsType<IteratorRule>(doc.GetRule("ITR.Borrowers"));
            Assert.Equal(new DateTime(2024, 1, 15, 10, 0, 0), doc.Notes[0].LastUpdatedDate);
            PackageRow row = doc.Packages.Rows.Single();
            // The package ids of a row come back as a list of separate values.
            Assert.Equal(new[] { "PKG1", "PKG2" }, row.PackageIds);
            Assert.Equal("descendant::Amount > 100000", row.SuggestionPTR);
            Assert.Equal(new CustomDataItem("Tray", "2"), row.CustomDataItems.Single());
            ProfileInstance profile = doc.ProfileInstances.Single();
            Assert.Equal("Retail,Web", profile.Profile.ToString());
            Assert.Equal("Dear customer", profile.SubstitutionItems.Single().Value);
            Assert.Equal(850, doc.PrintSettings.PaperWidth);
            Assert.Equal("CoBorrower", doc.SchemaRequestRows.Single().FieldName);
            Assert.Equal("Ann", doc.Transactions.Single().Document.SelectSingleNode("//Name").InnerText);
            // Only the Instances' own ContentDependencies records are dropped.
            string withRecord = File.ReadAllText(DataFile("dynamic.xml")).Replace("<Loan><Amount>", "<Loan><ContentDependencies>x</ContentDependencies><Amount>");
            Assert.NotNull(((DynamicRequirementsDocument)Read(System.Text.Encoding.UTF8.GetBytes(withRecord))).Transactions.Single().Document.SelectSingleNode("//ContentDependencies"));
            Assert.Equal("Ann Smith", doc.wkMetadata.SMEName);
            Assert.True(doc.wkMetadata.IsRecordable.Value);

            var form = Load<StaticRequirementsDocument>("static.xml");
            var age = form.GetRule("Age", "2");
            Assert.Equal("String", age.OutputFormat);
            Assert.Equal("See page 3", age.Overflow.ForwardingMessage);
            // Changing the clone's overflow leaves the original's unchanged, so Clone copies the
            // Overflow object rather than sharing it.
            var ageCopy = (StaticDataRule)age.Clone();
            ageCopy.Overflow.ForwardingMessage = "See page 4";
            Assert.Equal("See page 3", age.Overflow.ForwardingMessage);
            Assert.False(age.Equals(ageCopy, true));
            Assert.True(age.SuppressUI);
            // A note without an effective date yields null rather than a default date.
            Assert.Null(form.Notes[1].EffectiveDate);
            Assert.Equal("descendant::Borrower", form.IteratorRules.Single().PTR);
            Assert.Equal(2, form.xTemplate.SelectNodes("//Field").Count);
            // Overflow fields set through a fresh reader each go to the one overflow element.
            var grid = new DocumentStaticIO().getDataGridIO();
            // A record is added first, then both overflow fields are set and read back through the
            // same grid reader.
            grid.addRecord();
            grid.getOverflowIO.behavior = "Continue";
            grid.getOverflowIO.page = "2";
            Assert.Equal(new[] { "Continue", "2" }, new[] { grid.getOverflowIO.behavior, grid.getOverflowIO.page });
        }

        [Fact]
        public void CloneIsAnEqualSeparateCopy()
        {
            // A clone compares equal to its source. Editing one rule of the copy then shows up as
            // one diff, with no "+" because the rule exists on both sides.
            RequirementsDocument doc = Load("dynamic.xml");
            RequirementsDocument copy = doc.Clone();
            Assert.Empty(doc.CompareTo(copy));

            copy.GetRule("DTA.Unused").PTR = "descendant::Purpose";
            // The original's rule keeps its old PTR, so the clone's rules are separate objects.
            Assert.Equal("descendant::Amount", doc.GetRule("DTA.Unused").PTR);
            Assert.Equal(new[] { "DataGridRule:DTA.Unused" }, Diffs(doc.CompareTo(copy)));
        }

        [Fact]
        public void CompareToListsTheDifferences()
        {
            // Two independent loads of one file, with many kinds of change made to the second.
            var doc = Load<DynamicRequirementsDocument>("dynamic.xml");
            var other = Load<DynamicRequirementsDocument>("dynamic.xml");
            other.DisplayName = "Other";
            other.Notes.Clear();
            other.wkMetadata.DocumentTitle = "Other";
            other.Packages.Rows[0].SelectionRule.PTR = "true()";
            other.GetRule("COND.IsPurchase").PTR = "descendant::Purpose = 'Refinance'";
            other.Rules.Remove(other.GetRule("DTA.Unused"));
            other.Rules.Add(new DataRule { Name = "DTA.New" });
            other.ProfileInstances[0].OutputName = "Other";
            other.Transactions[0].Name = "Other";
            other.Outline.Document.SelectSingleNode("//Section[@ID='ID00002']/Para").InnerText = "Bye";
            // "+" marks what exists only in the receiver of CompareTo. DTA.Unused was removed from
            // other, so it carries "+". DTA.New exists only in other and has no "+". The same goes
            // for the transaction renamed from Sample to Other. Emptied notes yield a Notes diff
            // with an empty id, and the package row change is identified by its index 0.
            Assert.Equal(new[] { "DataGridRule:COND.IsPurchase", "DataGridRule:DTA.New", "DataGridRule:DTA.Unused+", "DocProps:DisplayName",
                "Notes:", "ProfileInstance:Retail", "Section:ID00002", "SelectionRule:0", "Transaction:Other", "Transaction:Sample+",
                "WKMetadata:DocumentTitle" }, Diffs(doc.CompareTo(other)));

            var form = Load<StaticRequirementsDocument>("static.xml");
            var otherForm = Load<StaticRequirementsDocument>("static.xml");
            // Two changes to one static rule give a single diff. Its id combines name, fuid and
            // page.
            otherForm.GetRule("Age", "2").OutputFormat = "Date";
            otherForm.GetRule("Age", "2").Override = true;
            otherForm.IteratorRules[0].PTR = "descendant::Loan";
            otherForm.xTemplate.SelectSingleNode("//Area").Attributes["Left"].Value = "0";
            IList<DiffItem> diffs = form.CompareTo(otherForm);
            Assert.Equal(new[] { "DataGridRule:name:Age:fuid:F2:page:2", "StaticIterator:", "XTemplate:" }, Diffs(diffs));
            // The rule diff also reports that the rule is overridden on the other side.
            Assert.True(diffs.Single(d => d.Area == DiffType.DataGridRule).Override);

            // Compared with a screen definition, whose outline has none of these nodes, they are listed.
            Assert.Contains("Instances:", Diffs(doc.CompareTo(Load("screens.xml"))));
        }

        [Fact]
        public void ContentReferenceBringsInRenamedRulesThatRemoveAgain()
        {
            var doc = Load<DynamicRequirementsDocument>("dynamic.xml");
            var source = Load<DynamicRequirementsDocument>("dynamic.xml");
            // The empty ContentReference element must be in the outline before AddContentReference
            // fills it.
            XmlElement reference = doc.Outline.Document.CreateElement("ContentReference");
            doc.Outline.Document.SelectSingleNode("//Body").AppendChild(reference);

            // The referenced section is copied under the reference element. Its rules are renamed
            // after the section id, e.g. COND.IsPurchase becomes COND.ID00001, and the new rules
            // are marked as referenced.
            XmlNode section = doc.AddContentReference(reference, source, source.Outline.Document.SelectSingleNode("//Section[@ID='ID00001']"), false);
            Assert.Same(reference, section.ParentNode);
            Assert.Equal("COND.ID00001", section.SelectSingleNode(".//Condition/@entityName").Value);
            Assert.Equal("DTA.ID00001", section.SelectSingleNode(".//Data").InnerText);
            Assert.Equal(new[] { "COND.ID00001", "ITR.ID00001", "DTA.ID00001" }, doc.Rules.Where(r => r.IsReferenced).Select(r => r.Name));
            Assert.Equal("descendant::Purpose = 'Purchase'", doc.GetRule("COND.ID00001").PTR);

            // The section is detached from the reference first. Removing its related rules then
            // deletes the three renamed copies, leaving the four rules the file started with.
            reference.RemoveChild(section);
            Assert.Equal(3, doc.RemoveContentReferenceRelatedRules(section).Count);
            Assert.Equal(4, doc.Rules.Count);
        }

        [Fact]
        public void RenameRuleAndImportContentElementKeepTheOutlineInStep()
        {
            var doc = Load<DynamicRequirementsDocument>("dynamic.xml");
            // Renaming updates the outline's entityName too, and the rule keeps its place at index
            // 1.
            doc.RenameRule("COND.IsPurchase", "COND.Purchase");
            Assert.Equal("COND.Purchase", doc.Outline.Document.SelectSingleNode("//Condition/@entityName").Value);
            Assert.Same(doc.GetRule("COND.Purchase"), doc.Rules[1]);

            // The source's ITR.Borrowers differs from the document's, and its COND.IsPurchase is not in it.
            var source = Load<DynamicRequirementsDocument>("dynamic.xml");
            source.GetRule("ITR.Borrowers").PTR = "descendant::Loan";
            // The imported section gets the next free id, ID00003. The iterator whose PTR differs
            // from the document's is brought in under a section-based name. The condition that no
            // longer exists in the document under that name is added as it is.
            XmlElement section = doc.ImportContentElement(source, (XmlElement)source.Outline.Document.SelectSingleNode("//Section[@ID='ID00001']"));
            Assert.Equal("ID00003", section.GetAttribute("ID"));
            Assert.Equal("ITR.ID00001", section.SelectSingleNode(".//Iterator/@entityName").Value);
            Assert.Equal("descendant::Loan", doc.GetRule("ITR.ID00001").PTR);
            Assert.Equal("descendant::Purpose = 'Purchase'", doc.GetRule("COND.IsPurchase").PTR);

            // A rule that the outline does not use is renamed too.
            DataGridRule unused = doc.GetRule("DTA.Unused");
            // The same rule object is returned under the new name, so renaming does not replace
            // it.
            doc.RenameRule("DTA.Unused", "DTA.Spare");
            Assert.Same(unused, doc.GetRule("DTA.Spare"));
        }

        [Fact]
        public void OutlineOverridesScopesAndIds()
        {
            var doc = Load<DynamicRequirementsDocument>("dynamic.xml");
            Outline outline = doc.Outline;
            XmlNode para = outline.Document.SelectSingleNode("//Condition/Para");
            XmlElement section = (XmlElement)outline.Document.SelectSingleNode("//Section[@ID='ID00001']");
            // Content counts as inherited only while the document itself is overridden.
            Assert.False(outline.IsInherited(para));
            doc.Override = true;
            Assert.True(outline.IsInherited(para));
            // The virtual ancestor of the paragraph is its section, which is where an override is
            // recorded.
            Assert.Same(section, outline.GetAncestorVirtualNode(para));

            var events = new List<string>();
            EventHandler<Outline.ConfirmNodeOverrideChangeArgs> refuse = (s, e) => e.Cancel = true;
            // A handler that cancels ConfirmNodeOverrideChange makes AddOverride return false and
            // leave the outline alone.
            outline.ConfirmNodeOverrideChange += refuse;
            Assert.False(outline.AddOverride(para, false, false));
            outline.ConfirmNodeOverrideChange -= refuse;
            outline.NodeOverrideChanged += (s, e) => events.Add("changed " + e.Node.Name);
            outline.RemoveOverrideStarted += (s, e) => events.Add("started");
            outline.RemoveOverrideEnded += (s, e) => events.Add("ended");
            // The override lands on the section as override="true", not on the paragraph that was
            // passed.
            Assert.True(outline.AddOverride(para, false, false));
            Assert.Equal("true", section.GetAttribute("override"));
            Assert.False(outline.IsInherited(para));
            outline.RemoveOverride(section, false);
            Assert.False(section.HasAttribute("override"));
            // Adding raises one change event. Removing raises started, a change and ended, in that
            // order.
            Assert.Equal(new[] { "changed Section", "started", "changed Section", "ended" }, events);

            XmlNode data = outline.Document.SelectSingleNode("//Iterator/Para");
            // A scope is found from a node under the iterator that saves it, but not from the
            // section above it.
            Assert.Equal("SaveScope", Outline.GetScopeDefinition(data, "EachBorrower").Node.Name);
            Assert.Null(Outline.GetScopeDefinition(section, "EachBorrower"));
            Assert.Equal("IsPurchase", Outline.GetElementDescription(outline.Document.SelectSingleNode("//Condition")));
            outline.SetElementDescription(section, "Opening");
            Assert.Equal("Opening", Outline.GetElementDescription(section));
            // With sections ID00001 and ID00002 in the outline, the next id handed out is ID00003.
            Assert.Equal("ID00003", doc.ElementIdManager.GetNextID());
        }

        [Fact]
        public void ValidationFindsBadIdsScopesAndUnusedOrUndefinedRules()
        {
            var doc = Load<DynamicRequirementsDocument>("dynamic.xml");
            // The sample file has no content errors, one rule the outline never uses, and one
            // outline reference with no rule behind it.
            Assert.Empty(doc.GetContentErrors());
            Assert.Equal(new[] { "DTA.Unused" }, doc.GetUnusedRules().Select(r => r.Name));
            Assert.Equal(new[] { "DTA.Missing" }, doc.GetUndefinedRules().Select(r => r.Key));

            // An id containing a space is invalid. A RestoreScope for EachBorrower in the second
            // section refers to a scope that isn't saved there.
            doc.Id = "ORG.Loan Letter";
            XmlElement restore = doc.Outline.Document.CreateElement("RestoreScope");
            restore.SetAttribute("entityName", "EachBorrower");
            doc.Outline.Document.SelectSingleNode("//Section[@ID='ID00002']").AppendChild(restore);
            List<Exception> errors = doc.GetContentErrors();
            Assert.IsType<InvalidDocumentIdException>(errors[0]);
            Assert.IsType<UndefinedOutlineScopeException>(errors[1]);
            // The id error comes before the outline error, and nothing else is reported.
            Assert.Equal(2, errors.Count);
        }

        [Fact]
        public void XPathsOfTheRulesInTheirIteratorScopes()
        {
            var doc = Load<DynamicRequirementsDocument>("dynamic.xml", true);
            // These paths can only be resolved because the schema was attached when loading.
            Assert.Equal(new[] { "/Loan/Borrower", "/Loan/Borrower/Name", "/Loan/Purpose" }, doc.GetXPaths().Select(x => x.xpath).OrderBy(x => x));
            Assert.Equal(new[] { "/Loan/Borrower", "/Loan/Borrower/Name", "/Loan/Purpose" }, doc.GetRuleScopedXPaths().Select(x => x.xpath).OrderBy(x => x));
            // Package paths are not sorted here, so they must come out in this order.
            Assert.Equal(new[] { "/Loan/Purpose", "/Loan/Amount" }, doc.GetPackageXPaths().Select(x => x.xpath));
            Assert.Equal("Iterator Scope: /Loan/Borrower", doc.GetIteratorScopeText(doc.GetRule("DTA.BorrowerName")));
            Assert.Empty(doc.TokenErrors);

            var form = Load<StaticRequirementsDocument>("static.xml", true);
            XPathInfo instance = form.GetInstanceXPaths().Single();
            Assert.Equal(new object[] { "/Loan/Borrower", "Instance Rule 1" }, new[] { instance.xpath, instance.tag });
            // Static rules are resolved inside the iterator's scope, e.g. the Age rule becomes
            // /Loan/Borrower/@Age.
            Assert.Equal(new[] { "/Loan/Borrower/Name:Name", "/Loan/Borrower/@Age:Age" }, form.GetIteratorScopedXPaths().Select(x => x.xpath + ":" + x.tag));
            form.GetRule("Age", "2").PTR = "Nickname";
            // An invalid PTR does not throw. GetXPaths records it in TokenErrors, which is read
            // afterwards.
            form.GetXPaths();
            Assert.Contains("'Nickname' is invalid", form.TokenErrors.Single().Message);
        }

        static XmlDocument ChangedTemplate(StaticRequirementsDocument form)
        {
            // Name is gone, Age moves to Fuid F9 and Zip is new below it on page 2.
            var template = (XmlDocument)form.xTemplate.Clone();
            XmlNode name = template.SelectSingleNode("//Field[@Fuid='F1']");
            name.ParentNode.RemoveChild(name);
            // The selection matches every element with Fuid F2, so both the field and its
            // TextTarget are renumbered.
            foreach (XmlElement f2 in template.SelectNodes("//*[@Fuid='F2']"))
                f2.SetAttribute("Fuid", "F9");
            XmlNode page2 = template.SelectNodes("//Page")[1];
            var zip = new XmlDocument();
            // LoadXml needs a single root, so the two new nodes are wrapped and then imported one
            // by one into the cloned template.
            zip.LoadXml("<p><Field FieldName=\"Zip\" DataID=\"D3\" Fuid=\"F3\"/><TextTarget Fuid=\"F3\"><Area Left=\"100\" Top=\"300\" Right=\"400\" Bottom=\"400\"/></TextTarget></p>");
            foreach (XmlNode node in zip.DocumentElement.ChildNodes)
                page2.AppendChild(template.ImportNode(node, true));
            return template;
        }

        [Fact]
        public void FormTemplateFieldsAndTheirMergeIntoTheRules()
        {
            var form = Load<StaticRequirementsDocument>("static.xml");
            List<XTemplateField> fields = StaticRequirementsDocument.GetFieldListFromXTemplate(form.xTemplate);
            // Each field is shown as public name, page, field name and fuid, in template order.
            Assert.Equal(new[] { "Name:1:F1:F1", "Age:2:f2_1:F2" }, fields.Select(f => f.publicName + ":" + f.pageNumber + ":" + f.bfoFieldName + ":" + f.fuid));
            // FieldHash is 32 lowercase hex digits.
            Assert.Matches("^[0-9a-f]{32}$", form.FieldHash);
            Assert.Equal(new[] { "2" }, form.TotalPages());
            Assert.Equal(new[] { "3" }, form.ContinuationPagesUsedForStaticDocuments());

            XmlDocument template = ChangedTemplate(form);
            // A handler that returns AbortProcess stops the merge, so the rules stay as they were.
            form.ConfirmXTemplateFieldMerge += (s, e) => e.Action = XTemplateMergeAction.AbortProcess;
            form.CompareAndMergeFieldDifferences(template, XTemplateMergeTrigger.Inheritance, null, false);
            Assert.Equal(new[] { "Name", "Age" }, form.Rules.Select(r => r.Name));

            // A fresh copy without the aborting handler lets the merge run fully.
            form = Load<StaticRequirementsDocument>("static.xml");
            ConfirmXTemplateFieldMergeArgs args = form.CompareAndMergeFieldDifferences(template, XTemplateMergeTrigger.Inheritance, null, false);
            // ListA is the old field list and ListB the new one. Name is removed and Zip is added.
            Assert.Equal(new[] { "Name" }, args.Compare.ListA.Where(args.Compare.IsRemoved).Select(f => f.publicName));
            Assert.Equal(new[] { "Zip" }, args.Compare.ListB.Where(args.Compare.IsAdded).Select(f => f.publicName));
            // Age keeps its description but takes the new fuid F9. Zip becomes a new rule with an
            // empty description.
            Assert.Equal(new[] { "Age:F9:Borrower age", "Zip:F3:" }, form.Rules.Cast<StaticDataRule>().Select(r => r.Name + ":" + r.Fuid + ":" + r.Description));

            form.AddXTemplateOverride(template, true);
            Assert.True(form.XTemplateOverride);
            // The override flag is cleared whichever value the second argument has.
            form.RemoveXTemplateOverride(null, true);
            Assert.False(form.XTemplateOverride);
            form.AddXTemplateOverride(template, true);
            form.RemoveXTemplateOverride(null, false);
            Assert.False(form.XTemplateOverride);
        }

        [Fact]
        public void ExportsFieldGridHtmlAndSearchGridRows()
        {
            var form = Load<StaticRequirementsDocument>("static.xml", true);
            XmlDocument grid = form.createFieldGrid();
            XmlNodeList rows = grid.SelectNodes("/DataGridExport/DataGridRule");
            // The grid has one row per data rule, followed by rows for the package, instance and
            // instance display rules.
            Assert.Equal(new[] { "Name", "Age", "Package Rule", "Instance Rule", "Instance Display Rule" }, rows.Cast<XmlNode>().Select(r => r["RuleName"].InnerText));
            Assert.Equal("D1", rows[0]["FieldID"].InnerText);
            Assert.StartsWith("Behavior: Continue", rows[1]["Overflow"].InnerText);
            // Multi-value cells end each entry with a CRLF.
            Assert.Equal("TAX\r\n", rows[2]["Packages"].InnerText);
            Assert.Equal("/Loan/Borrower\r\n", rows[0]["IteratorScope"].InnerText);

            var doc = Load<DynamicRequirementsDocument>("dynamic.xml", true);
            Assert.Equal("BorrowerName", doc.createFieldGrid().SelectSingleNode("//DataGridRule[RuleName='DTA.BorrowerName']/GDDName").InnerText);

            string html = RequirementsDocument.createHTMLView(doc);
            Assert.Contains("<title>Loan letter</title>", html);
            Assert.Contains("Mortgage, Other - Auto", html);
            Assert.Contains("<td>ITR.Borrowers</td>", html);

            // The dynamic document gives one search row per rule, each with six named fields.
            var searchRows = doc.GetRulesForSearchGrid();
            Assert.Equal(4, searchRows.Length);
            Assert.Equal(new[] { "DocumentID", "DocumentName", "RuleName", "Description", "Rule", "RuleHash" }, searchRows[2].Select(f => f.name));
            // RuleHash is RuleComparing.getHashString applied to the rule's PTR.
            Assert.Equal(new[] { "ITR.Borrowers", RuleComparing.getHashString("descendant::Borrower") }, new[] { searchRows[2][2].value, searchRows[2][5].value });
        }

        [Fact]
        public void ProfileSubstitutionReplacesDataBySubstitutionName()
        {
            var xml = new XmlDocument();
            xml.Load(DataFile("dynamic.xml"));
            // FilterDocument edits the XmlDocument in place, so the file is reloaded before each
            // case. For profile Retail, the Data element is replaced by its substitution text
            // after the paragraph's own leading text.
            SubstitutionItem.FilterDocument(xml, "Retail");
            Assert.Equal("Dear Dear customer", xml.SelectSingleNode("//Iterator/Para").InnerText);

            xml.Load(DataFile("dynamic.xml"));
            XmlNode para = xml.SelectSingleNode("//Iterator/Para");
            // A second Data element in the same paragraph is substituted as well.
            para.AppendChild(para.SelectSingleNode("Data").CloneNode(true));
            SubstitutionItem.FilterDocument(xml, "Retail");
            Assert.Equal("Dear Dear customerDear customer", para.InnerText);

            xml.Load(DataFile("dynamic.xml"));
            // With the third argument true, the Data element stays, holds the substituted text and
            // is marked SubstitutionResolved="true".
            SubstitutionItem.FilterDocument(xml, "Retail", true);
            var data = (XmlElement)xml.SelectSingleNode("//Data[@SubstitutionName]");
            Assert.Equal(new[] { "Dear customer", "true" }, new[] { data.InnerText, data.GetAttribute("SubstitutionResolved") });
            // A profile with no substitution items makes FilterDocument throw.
            Assert.Throws<Exception>(() => SubstitutionItem.FilterDocument(xml, "Wholesale"));
        }

        [Fact]
        public void PreferencesAreCreatedWithDefaultsAndSaved()
        {
            // Preferences are found through XDG_CONFIG_HOME. Pointing it at a new temp folder
            // makes GetPreferences start from defaults, and the finally block restores the old
            // value and deletes the folder.
            string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            string folder = Path.Combine(Path.GetTempPath(), "prefs" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            try
            {
                Preferences preferences = PreferencesManager.GetPreferences();
                Assert.Equal("#FFFF0000", preferences.MergeView.DifferencesAreaColor);
                Assert.Equal("True", preferences.Accessibility.LOB);
                preferences.MergeView.DifferencesAreaColor = "#FF00FF00";
                PreferencesManager.SavePreferences(preferences);
                // A fresh GetPreferences call reads back the saved colour, so SavePreferences
                // writes to that folder.
                Assert.Equal("#FF00FF00", PreferencesManager.GetPreferences().MergeView.DifferencesAreaColor);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void MetadataLoadSaveCompareAndArguments()
        {
            var xml = new XmlDocument();
            xml.Load(DataFile("dynamic.xml"));
            // Two readers of one XmlDocument. The first keeps the values from before save, so it
            // can be compared with what was written.
            var original = new WKMetadata(xml);
            var metadata = new WKMetadata(xml);
            metadata.DocumentTitle = "Loan letter 2";
            metadata.IsRecordable = null;
            metadata.HasAcknowledgments = true;
            // save writes into the XmlDocument, and a new WKMetadata built from it reads the
            // values back.
            metadata.save();

            var saved = new WKMetadata(xml);
            Assert.Equal("Loan letter 2", saved.DocumentTitle);
            // Setting IsRecordable to null is kept through saving rather than turned into false.
            Assert.Null(saved.IsRecordable);
            Assert.Equal(new[] { "WKMetadata:DocumentTitle", "WKMetadata:HasAcknowledgments", "WKMetadata:IsRecordable" }, Diffs(original.CompareTo(saved)));

            var arguments = new Dictionary<string, object>();
            // loadArgumentList fills the dictionary from the metadata, e.g. the lines of business
            // joined by ", " under LOBs.
            WKMetadata.loadArgumentList(arguments, saved);
            Assert.Equal("Mortgage, Other - Auto", arguments["LOBs"]);
            Assert.Equal(true, arguments["hasSignatures"]);
        }

        [Fact]
        public void EditingARuleOfAnOverridingDocumentOverridesItUnlessRefused()
        {
            var doc = Load<DynamicRequirementsDocument>("dynamic.xml");
            doc.Override = true;
            DataGridRule rule = doc.GetRule("COND.IsPurchase");
            // Editing a rule of an overridden document asks ConfirmOverrideChange first.
            // Cancelling it leaves the PTR unchanged and the rule not overridden.
            EventHandler<ConfirmRuleOverrideChangeArgs> refuse = (s, e) => e.Cancel = true;
            rule.ConfirmOverrideChange += refuse;
            rule.PTR = "true()";
            Assert.Equal("descendant::Purpose = 'Purchase'", rule.PTR);
            Assert.False(rule.Override);

            rule.ConfirmOverrideChange -= refuse;
            // Without a refusing handler, the edit applies and marks the rule as overridden.
            rule.PTR = "true()";
            Assert.Equal("true()", rule.PTR);
            Assert.True(rule.Override);
        }

        [Fact]
        public void UpdateInheritedComponentsTakesTheFormsOutOfDateIteratorFromTheParent()
        {
            // A letter's rules and sections: RequirementsPrecedenceTests.
            var parentForm = Load<StaticRequirementsDocument>("static.xml");
            var form = Load<StaticRequirementsDocument>("static.xml");
            // Both forms are overridden, and only the parent's iterator differs.
            parentForm.Override = form.Override = true;
            parentForm.IteratorRules[0].PTR = "descendant::Loan";
            // InheritedDocument links the form to its parent. UpdateInheritedComponents reports
            // true and takes over the parent's iterator PTR.
            Assert.True(form.UpdateInheritedComponents(new Requirements.Precedence.InheritedDocument(form, "Branch") { Parent = new Requirements.Precedence.InheritedDocument(parentForm, "Head") }));
            Assert.Equal("descendant::Loan", form.IteratorRules.Single().PTR);
        }

        [Fact]
        public void ReadRejectsMalformedDocuments()
        {
            // Builds a reader over UTF-8 bytes of an XML string.
            Func<string, RequirementsDocument> read = xml => new XmlReqReaderWriter(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml))).Read();
            string dynamic = File.ReadAllText(DataFile("dynamic.xml"));
            // Each case changes one detail of the valid file: an unknown rule type, a profile list
            // with the wrong separator, or a note without its date.
            Assert.Equal("Unknown rule type: Table", Assert.Throws<Exception>(() => read(dynamic.Replace("ruleType=\"Condition\"", "ruleType=\"Table\""))).Message);
            Assert.Throws<FormatException>(() => read(dynamic.Replace("profile=\"Retail,Web\"", "profile=\"Retail;Web\"")));
            Assert.Throws<FormatException>(() => read(dynamic.Replace("<date>2024-01-15T10:00:00</date>", "")));
            // An unknown document type, an unknown root element and truncated XML each fail with
            // their own exception.
            Assert.Contains("Unknown document type", Assert.Throws<Exception>(() => read("<requirements><document type=\"Form\"/></requirements>")).Message);
            Assert.Contains("Unknown document format", Assert.Throws<Exception>(() => read("<Pages/>")).Message);
            Assert.Throws<XmlException>(() => read("<requirements><document type=\"Static\">"));
        }
    }
}
