using Requirements.Repository;

namespace Requirements.Precedence
{
	/// <summary>
	/// A document in its organization, linked to the same document of the nearest parent
	/// organization that has it (Parent), and so on up the hierarchy.
	/// </summary>
	public class InheritedDocument
	{
		public InheritedDocument(RequirementsDocument requirementsDoc, string organizationName)
		{
			RequirementsDoc = requirementsDoc;
			OrganizationName = organizationName;
		}

		public RequirementsDocument RequirementsDoc { get; private set; }
		public string OrganizationName { get; private set; }
		public InheritedDocument Parent { get; set; }

		/// <summary>
		/// The document in the given organization, with the copies of the parent organizations that
		/// have a document of the same id as its parents, nearest first.
		/// </summary>
		public static InheritedDocument Create(RequirementsDocument doc, Organization organization)
		{
			return new InheritedDocument(doc, organization.Name) { Parent = CreateParents(doc.Id, organization) };
		}

		/// <summary>The copies of the document in the organization's parents, nearest first; null when none has it.</summary>
		internal static InheritedDocument CreateParents(string id, Organization organization)
		{
			for (Organization org = organization.ParentOrg; org != null; org = org.ParentOrg)
			{
				if (org.DocumentIds.Contains(id))
					return new InheritedDocument(org.GetRequirementsByDocumentId(id), org.Name) { Parent = CreateParents(id, org) };
			}
			return null;
		}

		/// <summary>The rule of this document, else (with searchParents) of the nearest parent that has it.</summary>
		public DataGridRule GetRule(string name, bool searchParents)
		{
			DataGridRule rule = RequirementsDoc.GetRule(name);
			if (rule == null && searchParents && Parent != null)
				return Parent.GetRule(name, true);
			return rule;
		}
	}
}
