/*
 * Exercises the file-system and web-service requirements repositories through xUnit facts. Each
 * test instance copies the sample repository tree into a fresh temporary folder in its
 * constructor, so a test may add, rename and delete organizations, documents, content items and
 * lines of business without touching the shared sample data. Dispose deletes that folder
 * afterwards. Most tests change things through one repository object, then open a second one over
 * the same path to check that the changes reached disk. The web-service test instead builds its
 * repository from an organizations XML string read from the data folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Requirements;
using Requirements.Repository;
using Requirements.Repository.Base;
using Requirements.Repository.FileSystem;
using Requirements.Repository.WebService;
using Xunit;

namespace Tests
{
    // 012_Requirements, repositories: the file-system repository of tests/data/repository/existing
    // (organizations ORG and its child ORG.West), copied to a temporary folder for each test, and the
    // web-service repository of the organizations the requirements web service lists.
    public class RequirementsRepositoryTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own root. The N format gives a hex name without hyphens, so
        /// runs do not share a folder. Everything a test writes lives under this root, including
        /// the 'other' repository and the bad schema file.
        /// </summary>
        private readonly string root_ = Path.Combine(Path.GetTempPath(), "repository-" + Guid.NewGuid().ToString("N"));
        private readonly string path_;

        public RequirementsRepositoryTests()
        {
            // The repository sits in an 'existing' subfolder, so siblings such as 'other' and
            // 'bad.xsd' can sit beside it under the same root and be removed along with it.
            path_ = Path.Combine(root_, "existing");
            // The source path is relative, so it resolves against the working directory, where the
            // data folder is expected.
            Copy(Path.Combine("data", "repository", "existing"), path_);
        }

        public void Dispose()
        {
            // The recursive delete removes the copied repository and anything the test created
            // under the root. xUnit disposes the class instance after each fact.
            Directory.Delete(root_, true);
        }

        /// <summary>
        /// Copies a folder deeply: first the files of the current folder, then each subfolder by a
        /// call on itself. Target folders are created on the way down, and File.Copy without
        /// overwrite would throw on an existing target file.
        /// </summary>
        internal static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string folder in Directory.GetDirectories(from))
                Copy(folder, Path.Combine(to, Path.GetFileName(folder)));
        }

        [Fact]
        public void OpenedRepositoryHoldsTheHierarchyAndEachOrganizationsDocuments()
        {
            // The factory picks the implementation by its type string, and 'FileSystem' opens the
            // folder at path_.
            Requirements.Repository.Repository repo = RespositoryFactory.GetRepository("FileSystem", path_);
            // AllOrganizations lists every organization, parent before child here, while
            // RootOrganizations holds only those without a parent.
            Assert.Equal(new[] { "ORG", "ORG.West" }, repo.AllOrganizations.Select(o => o.Name));
            Assert.Equal(new[] { "ORG" }, repo.RootOrganizations.Select(o => o.Name));
            Organization west = repo.GetOrganization("ORG.West");
            // Same rather than Equal: the child's ParentOrg must be the very instance the
            // repository hands out for ORG.
            Assert.Same(repo.GetOrganization("ORG"), west.ParentOrg);
            Assert.Equal("org-2", west.OrgId);
            // An unknown name gives null, not an exception.
            Assert.Null(repo.GetOrganization("ORG.East"));
            Assert.Equal(new[] { "ORG.LoanLetter", "ORG.W9" }, repo.GetOrganization("ORG").DocumentIds);
            Assert.Equal(new[] { "ORG.LoanLetter", "ORG.Notice" }, west.DocumentIds);
            // In-scope ids merge the organization's own documents with inherited ones: West's two
            // plus W9 from ORG, with the shared LoanLetter counted once. The ids are sorted so the
            // check does not depend on enumeration order.
            Assert.Equal(new[] { "ORG.LoanLetter", "ORG.Notice", "ORG.W9" }, ((OrganizationBase)west).GetInScopeDocumentIds().OrderBy(id => id));

            // IsSameOrg matches an organization reopened from the same folder, but not a
            // same-named one created in a repository at another path.
            Assert.True(west.IsSameOrg(new FileSystemRepository(path_).GetOrganization("ORG.West")));
            var other = new FileSystemRepository(Path.Combine(root_, "other"));
            Assert.False(west.IsSameOrg(other.NewOrganization("ORG.West", null)));
            // Any other type string throws a plain Exception whose message carries this text.
            Assert.Contains("Invalid Repository type", Assert.Throws<Exception>(() => RespositoryFactory.GetRepository("Database", path_)).Message);
        }

        [Fact]
        public void OrganizationReadsItsOwnDocumentsAndResolvesOthersUpTheHierarchy()
        {
            Organization west = new FileSystemRepository(path_).GetOrganization("ORG.West");
            RequirementsDocument letter = west.GetRequirementsByDocumentId("ORG.LoanLetter");
            // West holds its own LoanLetter, which ORG also lists, and that copy carries the
            // Override flag.
            Assert.True(letter.Override);
            // Each call reads the document afresh, so two calls give two distinct objects.
            Assert.NotSame(letter, west.GetRequirementsByDocumentId("ORG.LoanLetter"));
            // GetRequirementsByDocumentId looks only in the organization itself. W9 belongs to the
            // parent, so the call throws with this exact message.
            Assert.Equal("The name 'ORG.W9' does not exist in 'ORG.West'", Assert.Throws<NameDoesNotExistException>(() => west.GetRequirementsByDocumentId("ORG.W9")).Message);

            // ResolveDocument walks up the hierarchy. LoanLetter is found in West first, so the
            // result names West, not ORG.
            Assert.Equal("ORG.West", west.ResolveDocument("ORG.LoanLetter").Organization);
            // W9 is found in ORG and comes back as a static document.
            Assert.IsType<StaticRequirementsDocument>(west.ResolveDocument("ORG.W9"));
            // A name absent from the whole chain yields null, unlike GetRequirementsByDocumentId,
            // which throws.
            Assert.Null(west.ResolveDocument("ORG.None"));
        }

        [Fact]
        public void DocumentsAreAddedUpdatedAndRemovedInTheOrganizationsFolder()
        {
            var repo = new FileSystemRepository(path_);
            Organization west = repo.GetOrganization("ORG.West");
            RequirementsDocument form = repo.GetOrganization("ORG").GetRequirementsByDocumentId("ORG.W9");
            // Adding the parent's document to the child writes a copy named after the id, with an
            // .xml extension, into the child's folder under the repository root.
            west.AddDocument(form);
            Assert.True(File.Exists(west.GetDocumentUri("ORG.W9").LocalPath));
            Assert.Equal(Path.Combine(path_, "ORG.West", "ORG.W9.xml"), west.GetDocumentUri("ORG.W9").LocalPath);
            // Adding the same id a second time throws.
            Assert.Throws<NameAlreadyInUseException>(() => west.AddDocument(form));

            form.DisplayName = "Form W-9, West";
            // Only West's copy is rewritten. The parent's copy, read below, keeps its old display
            // name.
            west.UpdateDocument(form);
            Assert.Equal("Form W-9, West", west.GetRequirementsByDocumentId("ORG.W9").DisplayName);
            Assert.Equal("Form W-9", west.ParentOrg.GetRequirementsByDocumentId("ORG.W9").DisplayName);

            west.RemoveDocument("ORG.W9");
            Assert.Equal(new[] { "ORG.LoanLetter", "ORG.Notice" }, west.DocumentIds);
            // After removal, both a second removal and an update of the removed id throw
            // NameDoesNotExistException.
            Assert.Throws<NameDoesNotExistException>(() => west.RemoveDocument("ORG.W9"));
            Assert.Throws<NameDoesNotExistException>(() => west.UpdateDocument(form));
        }

        [Fact]
        public void ContentItemsAreResolvedUpTheHierarchyAndKeptInTheContentFile()
        {
            Organization west = new FileSystemRepository(path_).GetOrganization("ORG.West");
            // ContentItems holds only West's own items. Disclaimer is not among them, so the
            // direct lookup gives null.
            Assert.Equal(new[] { "Logo" }, west.ContentItems.Select(i => i.Name));
            Assert.Null(west.GetContentItemByName("Disclaimer"));
            // ResolveContentItem searches upward and reports ORG as the owner.
            ContentItem disclaimer = west.ResolveContentItem("Disclaimer");
            Assert.Equal("ORG", disclaimer.Organization);
            Assert.Equal("Rates are subject to change.", disclaimer.Contents);
            // A binary item keeps its bytes as Base64 text, so the bytes {1, 2} become "AQI=".
            Assert.Equal(Convert.ToBase64String(new byte[] { 1, 2 }), west.NewContentItem("Seal", ItemType.Binary, new byte[] { 1, 2 }).Contents);

            ContentItem note = west.NewContentItem("Note", ItemType.Text, Encoding.UTF8.GetBytes("Open daily."));
            // NewContentItem only builds the item, which is not in the organization until
            // AddContentItem.
            Assert.Null(west.GetContentItemByName("Note"));
            west.AddContentItem(note);
            // Names clash regardless of case, so 'note' collides with the stored 'Note'.
            Assert.Throws<NameAlreadyInUseException>(() => west.AddContentItem(west.NewContentItem("note", "x")));
            // The update is passed as a cached copy of the item carrying the new contents.
            west.UpdateContentItem(new ContentItemCached(note) { Contents = "Closed on holidays." });
            west.RemoveContentItem("Logo");
            Assert.Throws<NameDoesNotExistException>(() => west.RemoveContentItem("Logo"));
            // Removing Logo a second time, or updating Disclaimer, which West does not own,
            // throws.
            Assert.Throws<NameDoesNotExistException>(() => west.UpdateContentItem(disclaimer));

            // A fresh repository shows the changes were written to disk: only Note remains, with
            // its updated text.
            Organization again = new FileSystemRepository(path_).GetOrganization("ORG.West");
            Assert.Equal(new[] { "Note" }, again.ContentItems.Select(i => i.Name));
            Assert.Equal("Closed on holidays.", again.GetContentItemByName("Note").Contents);
            // MTG is absent from ContentItems, yet the lookup by name finds it with the contents
            // of West's MTG line of business, so lookups by name also reach lines of business.
            Assert.Equal("Mortgage, western states", again.GetContentItemByName("MTG").Contents);
        }

        [Fact]
        public void ContentItemsReferToOtherItemsAndDifferByTheirContents()
        {
            Organization org = new FileSystemRepository(path_).GetOrganization("ORG");
            ContentItem footer = org.GetContentItemByName("Footer");
            // Without getExtRefs set, GetChildItems reports no references.
            Assert.Empty(footer.GetChildItems());
            footer.getExtRefs = true;
            // With getExtRefs set, Footer's reference to Disclaimer is listed.
            Assert.Equal(new[] { "Disclaimer" }, footer.GetChildItems());
            // Text with a bare '<' yields no children, and no exception.
            Assert.Empty(org.NewContentItem("Plain", "a < b").GetChildItems());

            var copy = new ContentItemCached(footer);
            // CompareTo lists the items that differ, and an untouched cached copy differs in
            // nothing.
            Assert.Empty(footer.CompareTo(copy));
            copy.Contents = "Page footer";
            // Changing the contents makes exactly one difference, identified by the item's name.
            Assert.Equal("Footer", footer.CompareTo(copy).Single().Id);
        }

        [Fact]
        public void LinesOfBusinessAreInheritedOverriddenAndValidated()
        {
            var west = (OrganizationBase)new FileSystemRepository(path_).GetOrganization("ORG.West");
            // In-scope lines merge own and inherited ones: West's own MTG replaces ORG's, and AUTO
            // comes from ORG. Each entry is built as id, then contents.
            Assert.Equal(new[] { "MTG Mortgage, western states", "AUTO Auto loans" }, west.GetInScopeLinesOfBusiness().Select(l => l.Id + " " + l.Contents));
            Assert.False(west.ValidateNewLineOfBusiness("AUTO"));
            // A new id is refused when it already exists in scope, or when it clashes with a
            // content item name, here 'logo' against 'Logo' regardless of case.
            Assert.False(west.ValidateNewLineOfBusiness("logo"));
            Assert.Throws<NameAlreadyInUseException>(() => west.NewLineOfBusiness("AUTO"));
            Assert.Equal("HOME", west.NewLineOfBusiness("HOME").Id);

            // Overriding copies the parent's line into West with the same contents. After that,
            // the in-scope AUTO belongs to West.
            Assert.Equal("Auto loans", west.OverrideLineOfBusiness("AUTO").Contents);
            Assert.Equal("ORG.West", west.GetInScopeLinesOfBusiness().Single(l => l.Id == "AUTO").Organization);
            // BOAT exists nowhere in scope, so it cannot be overridden.
            Assert.Throws<NameDoesNotExistException>(() => west.OverrideLineOfBusiness("BOAT"));

            west.RemoveLineOfBusiness(west.LinesOfBusiness.Single(l => l.Id == "MTG"));
            // Removing West's own MTG uncovers the parent's, whose contents are plain 'Mortgage'.
            Assert.Equal("Mortgage", west.GetInScopeLinesOfBusiness().Single(l => l.Id == "MTG").Contents);
            // Only the organization's own lines can be removed, so passing the parent's first line
            // throws.
            Assert.Throws<NameDoesNotExistException>(() => west.RemoveLineOfBusiness(west.ParentOrg.LinesOfBusiness[0]));

            Organization again = new FileSystemRepository(path_).GetOrganization("ORG.West");
            // Reopened from disk, West's own lines are the new HOME and the AUTO override. MTG is
            // gone.
            Assert.Equal(new[] { "HOME", "AUTO" }, again.LinesOfBusiness.Select(l => l.Id));
        }

        [Fact]
        public void NewOrganizationsAndProfilesAreSavedAndReopened()
        {
            var repo = new FileSystemRepository(path_);
            Organization south = repo.NewOrganization("ORG.South", repo.GetOrganization("ORG"));
            Organization branch = repo.NewOrganization("ORG.South.Branch", south);
            // Creating an organization under a parent registers it in that parent's ChildOrgs.
            Assert.Same(branch, south.ChildOrgs.Single());
            // Organization names must be unique across the repository.
            Assert.Throws<Exception>(() => repo.NewOrganization("ORG.West", null));
            branch.AddDocument(repo.GetOrganization("ORG").GetRequirementsByDocumentId("ORG.W9"));
            // The profile configuration is edited in memory, and Save persists it together with
            // the new organizations.
            repo.ProfileConfig.ProfileGroups[0].Profiles.Add(new AllowedProfile { Name = "Mail" });
            repo.Save();

            var again = new FileSystemRepository(path_);
            Assert.Equal(new[] { "ORG", "ORG.West", "ORG.South", "ORG.South.Branch" }, again.AllOrganizations.Select(o => o.Name));
            // Existing ids survive the reload, and so do the ids the new organizations got when
            // they were created.
            Assert.Equal(new[] { "org-1", "org-2", south.OrgId, branch.OrgId }, again.AllOrganizations.Select(o => o.OrgId));
            Assert.Equal(new[] { "ORG.W9" }, again.GetOrganization("ORG.South.Branch").DocumentIds);
            ProfileGroup channels = again.ProfileConfig.ProfileGroups.Single();
            Assert.Equal(new[] { "Retail", "Web", "Mail" }, channels.Profiles.Select(p => p.Name));
            // The sample data has one group with Retail and Web plus a child group Partners
            // holding Broker. Mail was appended to the top group.
            Assert.Equal("Partners Broker", channels.ChildGroups[0].Name + " " + channels.ChildGroups[0].Profiles.Single().Name);

            // Removing ORG.South deletes its folder and its child's folder at once, before any
            // Save.
            again.RemoveOrganization(again.GetOrganization("ORG.South"));
            Assert.False(Directory.Exists(Path.Combine(path_, "ORG.South")));
            Assert.False(Directory.Exists(Path.Combine(path_, "ORG.South.Branch")));
            // An organization object taken from another repository instance is refused, even
            // though its name exists here.
            Assert.Throws<Exception>(() => again.RemoveOrganization(repo.GetOrganization("ORG.West")));
            again.Save();
            // A fresh open sees the removal only because Save ran.
            Assert.Equal(new[] { "ORG", "ORG.West" }, new FileSystemRepository(path_).AllOrganizations.Select(o => o.Name));
        }

        [Fact]
        public void RenamedOrganizationTakesItsFolderAlong()
        {
            var repo = new FileSystemRepository(path_);
            // Setting Name only renames in memory. Save moves the organization's folder, so its
            // documents follow and the old folder disappears.
            repo.GetOrganization("ORG.West").Name = "ORG.Pacific";
            repo.Save();
            Organization pacific = new FileSystemRepository(path_).GetOrganization("ORG.Pacific");
            Assert.Equal(new[] { "ORG.LoanLetter", "ORG.Notice" }, pacific.DocumentIds);
            Assert.False(Directory.Exists(Path.Combine(path_, "ORG.West")));
        }

        [Fact]
        public void SchemasAreCopiedIntoTheSchemasFolder()
        {
            var repo = new FileSystemRepository(path_);
            // The sample repository has no schemas yet.
            Assert.Empty(repo.GetSchemaUris());
            repo.UpdateSchemas(Path.Combine("data", "requirements", "loan.xsd"));
            // The schema is copied into a Schemas subfolder of the repository and keeps its file
            // name.
            Assert.Equal(Path.Combine(path_, "Schemas", "loan.xsd"), repo.GetSchemaUris().Single().LocalPath);

            string bad = Path.Combine(root_, "bad.xsd");
            File.WriteAllText(bad, "<xs:schema");
            // Malformed XML makes UpdateSchemas throw the XmlException raised while parsing it.
            Assert.Throws<XmlException>(() => repo.UpdateSchemas(bad));
        }

        [Fact]
        public void OrganizationWithoutANameIsRefused()
        {
            // Overwrites the organizations file with an org that has an id but no name. The
            // constructor loads the file at once and refuses it.
            File.WriteAllText(Path.Combine(path_, FileSystemRepository.ORG_FILE_NAME), "<organizations><org id=\"x\"/></organizations>");
            Assert.Equal("An org was encountered with no name", Assert.Throws<Exception>(() => new FileSystemRepository(path_)).Message);
        }

        [Fact]
        public void UpdateDocumentReferencesTakesTheSectionFromTheNearestOrganization()
        {
            Organization west = new FileSystemRepository(path_).GetOrganization("ORG.West");
            // ORG.Notice is a dynamic document, so the cast reaches UpdateDocumentReferences and
            // Outline.
            var notice = (DynamicRequirementsDocument)west.GetRequirementsByDocumentId("ORG.Notice");
            // The referenced section is filled from the nearest organization holding it, starting
            // with the one passed. West has its own version of the text.
            notice.UpdateDocumentReferences(west);
            XmlNode section = notice.Outline.Document.SelectSingleNode("//ContentReference/Section");
            Assert.Equal("Thank you for your purchase in the West.", section.SelectSingleNode(".//Para").InnerText);
            // The update leaves the notice with these three rules, in this order.
            Assert.Equal(new[] { "COND.ID00001", "ITR.ID00001", "DTA.ID00001" }, notice.Rules.Select(r => r.Name));

            // Passing the parent takes ORG's version instead, replacing the section West had
            // filled in.
            notice.UpdateDocumentReferences(west.ParentOrg);
            Assert.Equal("Thank you for your purchase.", notice.Outline.Document.SelectSingleNode("//ContentReference/Section//Para").InnerText);

            ((XmlElement)notice.Outline.Document.SelectSingleNode("//ContentReference")).SetAttribute("sourceDocumentID", "ORG.W9");
            // Once the reference points at W9, which resolves to a static document, the update
            // throws with a message naming that document.
            Assert.Contains("Found static document ORG.W9", Assert.Throws<Exception>(() => notice.UpdateDocumentReferences(west)).Message);
        }

        [Fact]
        public void WebServiceRepositoryHoldsTheOrganizationsTheServiceLists()
        {
            // The organizations XML as PrecedenceStructure downloads it (see RequirementsPrecedenceTests).
            var repo = new WebServiceRepository(File.ReadAllText(Path.Combine("data", "014", "organizations.xml")));
            // The nested organization follows its parent in AllOrganizations.
            Assert.Equal(new[] { "Northwind Mutual", "Northwind Mutual West", "Harbor Life" }, repo.AllOrganizations.Select(o => o.Name));
            var west = (OrganizationBase)repo.GetOrganization("Northwind Mutual West");
            Assert.Equal("Northwind Mutual", west.ParentOrg.Name);
            // In-scope documents merge the child's ids with the parent's.
            Assert.Equal(new[] { "doc-100", "doc-200" }, west.GetInScopeDocumentIds().OrderBy(id => id));
            // These lines of business are compared by id and Name, where the file-system test uses
            // Contents.
            Assert.Equal(new[] { "HOME Homeowners", "AUTO Personal Auto" }, west.GetInScopeLinesOfBusiness().Select(l => l.Id + " " + l.Name));
            // This repository does not support creating organizations.
            Assert.Throws<NotSupportedException>(() => repo.NewOrganization("Other", west));

            // An organization element without a name is refused with this message, here a nested
            // one.
            Assert.Equal("Organization doesn't have a name.", Assert.Throws<Exception>(() => new WebServiceRepository("<organizations><organization><organization/></organization></organizations>")).Message);
        }
    }
}
