using System.Collections.ObjectModel;

namespace Requirements.Repository
{
	/// <summary>
	/// A node of the precedence hierarchy of a repository: it holds its own requirements documents
	/// and inherits those of its parent organizations.
	/// </summary>
	public interface Organization
	{
		string Name { get; set; }
		Organization ParentOrg { get; set; }
		ReadOnlyCollection<string> DocumentIds { get; }

		/// <summary>The organization's own document; NameDoesNotExistException when it has none.</summary>
		RequirementsDocument GetRequirementsByDocumentId(string id);

		/// <summary>The document of the nearest organization, this one or a parent, that has it; null if none.</summary>
		RequirementsDocument ResolveDocument(string id);
	}
}
