using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Requirements.IO;
using Requirements.Repository.Base;

namespace Requirements.Repository.FileSystem
{
	/// <summary>
	/// An organization of a FileSystemRepository. Each organization has its own folder, OrgPath =
	/// &lt;repository&gt;/&lt;name&gt;, beside those of the others whatever its place in the
	/// hierarchy (Organizations.xml holds the hierarchy):
	///   &lt;OrgPath&gt;/&lt;document id&gt;.xml           each document, as XmlReqReaderWriter writes it;
	///   &lt;OrgPath&gt;/Content/ContentItems.xml   its content items and lines of business:
	///     &lt;contentItems&gt;&lt;item name&gt;contents&lt;/item&gt;* &lt;lob id name&gt;contents&lt;/lob&gt;*&lt;/contentItems&gt;.
	/// A document is read from its file at each call, so each caller gets its own copy, and written
	/// at once; the content items are read when first used and the file is written at each change.
	/// Names and ids are saved in Organizations.xml by FileSystemRepository.Save.
	/// </summary>
	public class FileSystemOrganization : OrganizationBase
	{
		private string mName;
		private Organization mParentOrg;
		private readonly ObservableCollection<Organization> mChildOrgs = new ObservableCollection<Organization>();
		private List<ContentItem> mContentItems;
		private List<LineOfBusiness> mLinesOfBusiness;

		/// <summary>Creates the organization's folder if it is not there yet.</summary>
		public FileSystemOrganization(FileSystemRepository repo, string name)
		{
			Repository = repo;
			mName = name;
			OrgId = Guid.NewGuid().ToString();
			Directory.CreateDirectory(OrgPath);
		}

		public string OrgPath
		{
			get { return Path.Combine(((FileSystemRepository)Repository).RepositoryPath, mName); }
		}

		private string DocumentPath(string id)
		{
			return Path.Combine(OrgPath, id + ".xml");
		}

		private string ContentPath
		{
			get { return Path.Combine(OrgPath, "Content", "ContentItems.xml"); }
		}

		/// <summary>Renaming moves the organization's folder.</summary>
		public override string Name
		{
			get { return mName; }
			set
			{
				if (value == mName)
					return;
				Directory.Move(OrgPath, Path.Combine(((FileSystemRepository)Repository).RepositoryPath, value));
				mName = value;
				OnPropertyChanged("Name");
			}
		}

		/// <summary>Setting it also moves the organization from the old parent's ChildOrgs to the new one's.</summary>
		public override Organization ParentOrg
		{
			get { return mParentOrg; }
			set
			{
				if (mParentOrg != null)
					mParentOrg.ChildOrgs.Remove(this);
				mParentOrg = value;
				if (value != null)
					value.ChildOrgs.Add(this);
			}
		}

		public override IList<Organization> ChildOrgs
		{
			get { return mChildOrgs; }
		}

		public override string OrgId { get; set; }
		public override bool SkipUpdate { get; set; }

		/// <summary>Writes &lt;org name id&gt; with the children inside.</summary>
		public void Write(XmlWriter writer)
		{
			writer.WriteStartElement("org");
			writer.WriteAttributeString("name", mName);
			writer.WriteAttributeString("id", OrgId);
			foreach (FileSystemOrganization child in mChildOrgs)
				child.Write(writer);
			writer.WriteEndElement();
		}

		#region Documents

		/// <summary>The names of the document files in OrgPath, in order.</summary>
		public override ReadOnlyCollection<string> DocumentIds
		{
			get
			{
				if (!Directory.Exists(OrgPath))
					return new List<string>().AsReadOnly();
				return Directory.GetFiles(OrgPath, "*.xml").Select(Path.GetFileNameWithoutExtension)
					.OrderBy(id => id, StringComparer.Ordinal).ToList().AsReadOnly();
			}
		}

		public override RequirementsDocument GetRequirementsByDocumentId(string id)
		{
			if (!DocumentIds.Contains(id))
				throw new NameDoesNotExistException(id, mName);
			using (var file = File.OpenRead(DocumentPath(id)))
				return new XmlReqReaderWriter(file).Read();
		}

		public override RequirementsDocument ResolveDocument(string id)
		{
			if (DocumentIds.Contains(id))
				return GetRequirementsByDocumentId(id);
			return mParentOrg == null ? null : mParentOrg.ResolveDocument(id);
		}

		public override Uri GetDocumentUri(string id)
		{
			return new Uri(DocumentPath(id));
		}

		/// <summary>Names are unique whatever their case (NameAlreadyInUseException).</summary>
		public override void AddDocument(RequirementsDocument doc)
		{
			if (DocumentIds.Contains(doc.Id, StringComparer.OrdinalIgnoreCase))
				throw new NameAlreadyInUseException { Name = doc.Id, Org = this };
			WriteDocument(doc);
		}

		public override void UpdateDocument(RequirementsDocument doc)
		{
			if (!DocumentIds.Contains(doc.Id))
				throw new NameDoesNotExistException(doc.Id, mName);
			WriteDocument(doc);
		}

		public override void RemoveDocument(string id)
		{
			if (!DocumentIds.Contains(id))
				throw new NameDoesNotExistException(id, mName);
			File.Delete(DocumentPath(id));
		}

		private void WriteDocument(RequirementsDocument doc)
		{
			using (var file = File.Create(DocumentPath(doc.Id)))
				new XmlReqReaderWriter(file).Write(doc);
		}

		#endregion

		#region Content items and lines of business

		public override ReadOnlyCollection<ContentItem> ContentItems
		{
			get
			{
				LoadContent();
				return mContentItems.AsReadOnly();
			}
		}

		public override IList<LineOfBusiness> LinesOfBusiness
		{
			get
			{
				LoadContent();
				return mLinesOfBusiness.AsReadOnly();
			}
		}

		private IEnumerable<ContentItem> AllContent
		{
			get
			{
				LoadContent();
				return mContentItems.Concat<ContentItem>(mLinesOfBusiness);
			}
		}

		private void LoadContent()
		{
			if (mContentItems != null)
				return;
			var items = new List<ContentItem>();
			var lobs = new List<LineOfBusiness>();
			if (File.Exists(ContentPath))
			{
				var xml = new XmlDocument { PreserveWhitespace = true };
				xml.Load(ContentPath);
				foreach (XmlElement element in xml.DocumentElement.SelectNodes("item|lob"))
				{
					ContentItem item = element.Name == "lob" ? new LineOfBusiness { Id = element.GetAttribute("id") } : new ContentItem();
					item.Name = element.GetAttribute("name");
					item.Contents = element.InnerText;
					item.Organization = mName;
					if (item is LineOfBusiness)
						lobs.Add((LineOfBusiness)item);
					else
						items.Add(item);
				}
			}
			mContentItems = items;
			mLinesOfBusiness = lobs;
		}

		private void SaveContent()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(ContentPath));
			using (XmlWriter writer = XmlWriter.Create(ContentPath, new XmlWriterSettings { Indent = true, IndentChars = "\t" }))
			{
				writer.WriteStartElement("contentItems");
				foreach (ContentItem item in AllContent)
				{
					var lob = item as LineOfBusiness;
					writer.WriteStartElement(lob != null ? "lob" : "item");
					if (lob != null)
						writer.WriteAttributeString("id", lob.Id);
					writer.WriteAttributeString("name", item.Name);
					writer.WriteString(item.Contents);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>The list the item is kept in: the lines of business, or the other content items.</summary>
		private System.Collections.IList ListOf(ContentItem item)
		{
			LoadContent();
			return item is LineOfBusiness ? (System.Collections.IList)mLinesOfBusiness : mContentItems;
		}

		private bool NameInUse(string name)
		{
			return AllContent.Any(item => string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		public override ContentItem GetContentItemByName(string name)
		{
			return AllContent.FirstOrDefault(item => item.Name == name);
		}

		public override ContentItem ResolveContentItem(string name)
		{
			ContentItem item = GetContentItemByName(name);
			if (item == null && mParentOrg != null)
				return mParentOrg.ResolveContentItem(name);
			return item;
		}

		/// <summary>A new item that no organization holds yet (see AddContentItem).</summary>
		public override ContentItem NewContentItem(string name, string contents)
		{
			return new ContentItem { Name = name, Contents = contents, Organization = mName };
		}

		/// <summary>Text is read as UTF-8; other contents are kept as Base64.</summary>
		public override ContentItem NewContentItem(string name, ItemType type, byte[] contents)
		{
			string text = type == ItemType.Text ? Encoding.UTF8.GetString(contents) : Convert.ToBase64String(contents);
			return new ContentItem { Name = name, Contents = text, Organization = mName };
		}

		/// <summary>Adds the item (a line of business among the lines of business); its name must be free whatever its case.</summary>
		public override void AddContentItem(ContentItem item)
		{
			if (NameInUse(item.Name))
				throw new NameAlreadyInUseException { Name = item.Name, Org = this };
			item.Organization = mName;
			ListOf(item).Add(item);
			SaveContent();
		}

		/// <summary>The organization's item of that name takes the contents of the one given.</summary>
		public override void UpdateContentItem(ContentItem item)
		{
			ContentItem stored = GetContentItemByName(item.Name);
			if (stored == null)
				throw new NameDoesNotExistException(item.Name, mName);
			stored.Contents = item.Contents;
			SaveContent();
		}

		public override void RemoveContentItem(string name)
		{
			ContentItem stored = GetContentItemByName(name);
			if (stored == null)
				throw new NameDoesNotExistException(name, mName);
			ListOf(stored).Remove(stored);
			SaveContent();
		}

		/// <summary>Free when neither this organization nor a parent has a line of business of that id, and no item here has it as name.</summary>
		public override bool ValidateNewLineOfBusiness(string id)
		{
			return !string.IsNullOrEmpty(id) && !NameInUse(id) && GetInScopeLinesOfBusiness().All(lob => lob.Id != id);
		}

		public override LineOfBusiness NewLineOfBusiness(string id)
		{
			if (!ValidateNewLineOfBusiness(id))
				throw new NameAlreadyInUseException { Name = id, Org = this };
			var lob = new LineOfBusiness { Id = id, Name = id };
			AddContentItem(lob);
			return lob;
		}

		/// <summary>Copies the nearest parent's line of business of that id into this organization, where it hides the parent's.</summary>
		public override LineOfBusiness OverrideLineOfBusiness(string id)
		{
			LineOfBusiness inherited = mParentOrg == null ? null
				: ((OrganizationBase)mParentOrg).GetInScopeLinesOfBusiness().FirstOrDefault(l => l.Id == id);
			if (inherited == null)
				throw new NameDoesNotExistException(id, mParentOrg == null ? null : mParentOrg.Name);
			var lob = new LineOfBusiness { Id = id, Name = inherited.Name, Contents = inherited.Contents };
			AddContentItem(lob);
			return lob;
		}

		public override void RemoveLineOfBusiness(LineOfBusiness lob)
		{
			LineOfBusiness stored = LinesOfBusiness.FirstOrDefault(l => l.Id == lob.Id);
			if (stored == null)
				throw new NameDoesNotExistException(lob.Id, mName);
			mLinesOfBusiness.Remove(stored);
			SaveContent();
		}

		#endregion
	}
}
