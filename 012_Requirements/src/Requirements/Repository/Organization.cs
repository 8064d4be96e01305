using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Requirements.Repository
{
	/// <summary>
	/// A node of the precedence hierarchy of a repository: it holds its own requirements documents,
	/// content items and lines of business, and inherits those of its parent organizations.
	/// </summary>
	public interface Organization
	{
		string Name { get; set; }
		ReadOnlyCollection<ContentItem> ContentItems { get; }
		IList<Organization> ChildOrgs { get; }
		ReadOnlyCollection<string> DocumentIds { get; }
		IList<LineOfBusiness> LinesOfBusiness { get; }
		string OrgId { get; set; }
		bool SkipUpdate { get; set; }
		Organization ParentOrg { get; set; }
		Repository Repository { get; }

		bool IsSameOrg(Organization org);
		void AddDocument(RequirementsDocument doc);
		void UpdateDocument(RequirementsDocument doc);
		void RemoveDocument(string id);

		/// <summary>The organization's own document; NameDoesNotExistException when it has none.</summary>
		RequirementsDocument GetRequirementsByDocumentId(string id);

		/// <summary>The document of the nearest organization, this one or a parent, that has it; null if none.</summary>
		RequirementsDocument ResolveDocument(string id);

		Uri GetDocumentUri(string id);

		/// <summary>The organization's own content item or line of business of that name; null if none.</summary>
		ContentItem GetContentItemByName(string name);

		void AddContentItem(ContentItem item);
		void UpdateContentItem(ContentItem item);
		void RemoveContentItem(string name);
		ContentItem NewContentItem(string name, string contents);
		ContentItem NewContentItem(string name, ItemType type, byte[] contents);
		ContentItem ResolveContentItem(string name);
		LineOfBusiness NewLineOfBusiness(string id);
		LineOfBusiness OverrideLineOfBusiness(string id);
		void RemoveLineOfBusiness(LineOfBusiness lob);
		bool ValidateNewLineOfBusiness(string id);
	}
}
