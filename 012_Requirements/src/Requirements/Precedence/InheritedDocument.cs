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
			var head = new InheritedDocument(doc, organization.Name);
			InheritedDocument last = head;
			for (Organization org = organization.ParentOrg; org != null; org = org.ParentOrg)
			{
				if (org.DocumentIds.Contains(doc.Id))
				{
					last.Parent = new InheritedDocument(org.GetRequirementsByDocumentId(doc.Id), org.Name);
					last = last.Parent;
				}
			}
			return head;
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
