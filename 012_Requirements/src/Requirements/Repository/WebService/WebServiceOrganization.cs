using System;
using System.Xml;
using System.Collections.ObjectModel;

namespace Requirements.Repository.WebService
{
	/// <summary>
	/// A WebService organization controls all the documents and subordinates in a web service structure
	/// </summary>
	public class WebServiceOrganization : Requirements.Repository.Base.OrganizationBase
	{
		#region Fields

		private Organization mParentOrg;
		private ObservableCollection<Organization> mChildOrgs = new ObservableCollection<Organization>();
		private ObservableCollection<LineOfBusiness> mLinesOfBusiness = new ObservableCollection<LineOfBusiness>();
		private ObservableCollection<string> mDocumentIds = new ObservableCollection<string>();
		private String mName;

		#endregion

		#region Constructors

		/// <summary>
		/// This sets up an Organization as a hierarchical structure
		/// </summary>
		internal WebServiceOrganization(XmlElement org, Organization parent, WebServiceRepository repo)
		{
			this.mParentOrg = parent;
			this.Repository = repo;

			// Obtain the data
			this.mName = org.GetAttribute("name");
			// A missing name attribute comes back as an empty string, so whitespace-only or absent
			// names both throw here.
			if (this.mName.Trim() == "") throw new Exception("Organization doesn't have a name.");

			// Construct the structure
			LoadStructure(org);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Children, lines of business and document ids are read only from direct child elements,
		/// so nested elements are picked up by the child organizations themselves.
		/// </summary>
		private void LoadStructure(XmlElement org)
		{
			// Check for sub-organization elements
			XmlNodeList subs = org.SelectNodes("organization");
			foreach (XmlElement e in subs)
			{
				// Construction recurses here, so the whole subtree is built before this
				// constructor returns, and a nameless descendant aborts the entire load.
				this.mChildOrgs.Add(new WebServiceOrganization(e, this, (WebServiceRepository)this.Repository));
			}

			// Check for line of business elements
			XmlNodeList lobs = org.SelectNodes("lob");
			foreach (XmlElement e in lobs)
			{
				this.mLinesOfBusiness.Add(new WebServiceLineOfBusiness(e));
			}

			// Check for documents
			XmlNodeList docs = org.SelectNodes("document");
			foreach (XmlElement e in docs)
			{
				string id = e.GetAttribute("id");
				// Documents with an empty or whitespace id are skipped silently; duplicate ids are
				// kept, so the list may repeat an id.
				if (id.Trim() != "") this.mDocumentIds.Add(id);
			}
		}

		#endregion

		#region Properties

		public override string Name
		{
			get
			{
				return this.mName;
			}

			set
			{
				// The hierarchy comes from the web service and is read-only, so renaming is
				// rejected.
				throw new System.NotSupportedException(); // Can not rename this organization
			}
		}

		public override System.Collections.Generic.IList<Organization> ChildOrgs
		{
			get
			{
				// A new read-only wrapper is returned on each call; callers cannot add or remove
				// children, but they see the same underlying list.
				return new ReadOnlyObservableCollection<Organization>(this.mChildOrgs);
			}
		}

		public override ReadOnlyCollection<String> DocumentIds
		{
			get
			{
				return new ReadOnlyObservableCollection<string>(this.mDocumentIds);
			}
		}

		public override System.Collections.Generic.IList<LineOfBusiness> LinesOfBusiness
		{
			get 
			{
				return new ReadOnlyObservableCollection<LineOfBusiness>(mLinesOfBusiness);
			}
		}

		public override Organization ParentOrg
		{
			get
			{
				// Null for a top-level organization, since the parent is whatever the constructor
				// was given.
				return this.mParentOrg;
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}

		/// <summary>
		/// Content items, ids and update flags are not part of the web service data; reading them
		/// throws rather than returning empty values.
		/// </summary>
		public override ReadOnlyCollection<ContentItem> ContentItems
		{
			get
			{
				throw new System.NotSupportedException();
			}
		}

		public override string OrgId
		{
			get
			{
				throw new System.NotSupportedException();
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}

		public override bool SkipUpdate
		{
			get
			{
				throw new System.NotSupportedException();
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Add a new document to the organization
		/// </summary>
		/// <param name="doc">the new document</param>
		public override void AddDocument(RequirementsDocument doc)
		{
			// Every mutating or lookup operation below throws NotSupportedException, so callers
			// must not treat this organization like an editable repository.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Update a document to the organization
		/// </summary>
		public override void UpdateDocument(RequirementsDocument doc)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Update a content item to the organization
		/// </summary>
		public override void UpdateContentItem(ContentItem item)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Get a document by its uuid
		/// </summary>
		/// <param name="id">the uuid of the document</param>
		/// <returns>the document</returns>
		public override RequirementsDocument GetRequirementsByDocumentId(string id)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Get a content item by its name
		/// </summary>
		/// <param name="name">the name of the content item</param>
		/// <returns>the content item</returns>
		public override ContentItem GetContentItemByName(string name)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Determine the logical URI of the document, even if not on the local machine
		/// </summary>
		/// <param name="id">Document ID</param>
		/// <returns>URI</returns>
		public override Uri GetDocumentUri(string id)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Add a new content item to the organization
		/// </summary>
		/// <param name="item">the new content item</param>
		public override void AddContentItem(ContentItem item)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Create a new, unattached content item with the given name and contents
		/// </summary>
		public override ContentItem NewContentItem(string name, string contents)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Create a new, unregistered content item with the given name and contents
		/// </summary>
		public override ContentItem NewContentItem(string name, ItemType type, byte[] contents)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Add a new line of business to the organization
		/// </summary>
		/// <param name="id">the abbreviated name for the new line of business</param>
		/// <returns>the new line of business</returns>
		public override LineOfBusiness NewLineOfBusiness(string id)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Override a line of business in this organization
		/// </summary>
		/// <param name="id">the id of the line of business</param>
		/// <returns>the overriden line of business</returns>
		public override LineOfBusiness OverrideLineOfBusiness(string id)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Delete a content item
		/// </summary>
		/// <param name="name">the name of the content item</param>
		public override void RemoveContentItem(string name)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Delete a requirements document
		/// </summary>
		public override void RemoveDocument(string id)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Remove a line of business
		/// </summary>
		/// <param name="lob">the line of business to remove</param>
		public override void RemoveLineOfBusiness(LineOfBusiness lob)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Resolve a content item by searching the hierarchy
		/// </summary>
		/// <param name="name">the name of the item to find</param>
		/// <returns>the content item</returns>
		public override ContentItem ResolveContentItem(string name)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// This resolves a document by its id, even if it is not in this organization
		/// </summary>
		/// <param name="id">an id</param>
		/// <returns>the RequirementsDocument or null, if no document with that id is defined</returns>
		public override RequirementsDocument ResolveDocument(string id)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Indicate if a line of business with the given ID is available for adding.
		/// </summary>
		public override bool ValidateNewLineOfBusiness(string id)
		{
			throw new System.NotSupportedException();
		}
		#endregion

	}
}
