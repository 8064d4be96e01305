using System.Xml;

namespace Requirements.Precedence
{
	/// <summary>The kind of document part a precedence status is about.</summary>
	public enum PrecedenceObjectType
	{
		Node,
		DataGridRule,
		InstanceIteratorRule,
		InstanceDisplayNameRule,
		XTemplate,
		Packages,
		PackageRow,
		PackageRule
	}

	/// <summary>
	/// How a part stands against the inherited document: New (no inherited counterpart),
	/// Overridden, OverriddenAndOutOfSync (overridden, but the inherited one changed since),
	/// InheritedUpToDate or InheritedOutOfDate (inherited, and the inherited one differs now).
	/// </summary>
	public enum PrecedenceObjectStatus
	{
		New,
		Overridden,
		OverriddenAndOutOfSync,
		InheritedUpToDate,
		InheritedOutOfDate
	}

	/// <summary>
	/// The precedence status of one part of a document, with the organization and document it was
	/// compared against (InheritedDocument is null when there is none). The subclasses keep of the
	/// part what the lookups and updates of inherited components read.
	/// </summary>
	public class ObjectStatus
	{
		protected ObjectStatus(PrecedenceObjectType type, string organizationName, RequirementsDocument inheritedDocument, PrecedenceObjectStatus status)
		{
			Type = type;
			OrganizationName = organizationName;
			InheritedDocument = inheritedDocument;
			Status = status;
		}

		public PrecedenceObjectType Type { get; private set; }
		public PrecedenceObjectStatus Status { get; private set; }
		public string OrganizationName { get; private set; }
		public RequirementsDocument InheritedDocument { get; private set; }
	}

	public class ObjectStatusDataGridRule : ObjectStatus
	{
		public ObjectStatusDataGridRule(DataGridRule currentRule, DataGridRule inheritedRule, string organizationName,
			RequirementsDocument inheritedDocument, PrecedenceObjectStatus status, PrecedenceObjectType type)
			: base(type, organizationName, inheritedDocument, status)
		{
			CurrentRule = currentRule;
			InheritedRule = inheritedRule;
		}

		public DataGridRule CurrentRule { get; private set; }
		public DataGridRule InheritedRule { get; private set; }
	}

	/// <summary>A virtual node (section) of a dynamic document's outline.</summary>
	public class ObjectStatusNode : ObjectStatus
	{
		public ObjectStatusNode(XmlNode currentNode, DynamicRequirementsDocument currentDocument, XmlNode inheritedNode,
			string organizationName, RequirementsDocument inheritedDocument, PrecedenceObjectStatus status)
			: base(PrecedenceObjectType.Node, organizationName, inheritedDocument, status)
		{
			CurrentNode = currentNode;
			InheritedNode = inheritedNode;
		}

		public XmlNode CurrentNode { get; private set; }
		public XmlNode InheritedNode { get; private set; }
	}

	public class ObjectStatusXTemplate : ObjectStatus
	{
		public ObjectStatusXTemplate(StaticRequirementsDocument currentDocument, string organizationName,
			RequirementsDocument inheritedDocument, PrecedenceObjectStatus status)
			: base(PrecedenceObjectType.XTemplate, organizationName, inheritedDocument, status)
		{
		}
	}

	/// <summary>The package rows as a whole.</summary>
	public class ObjectStatusPackages : ObjectStatus
	{
		public ObjectStatusPackages(Packages currentPackages, string organizationName, RequirementsDocument inheritedDocument,
			PrecedenceObjectStatus status)
			: base(PrecedenceObjectType.Packages, organizationName, inheritedDocument, status)
		{
		}
	}

	/// <summary>The package ids and custom data of the package row at RowIndex.</summary>
	public class ObjectStatusPackageRow : ObjectStatus
	{
		public ObjectStatusPackageRow(int rowIndex, PackageRow currentRow, PackageRow inheritedRow, string organizationName,
			RequirementsDocument inheritedDocument, PrecedenceObjectStatus status)
			: base(PrecedenceObjectType.PackageRow, organizationName, inheritedDocument, status)
		{
			RowIndex = rowIndex;
			InheritedRow = inheritedRow;
		}

		public int RowIndex { get; private set; }
		public PackageRow InheritedRow { get; private set; }
	}

	/// <summary>The selection or suggestion rule of the package row at RowIndex.</summary>
	public class ObjectStatusPackageRule : ObjectStatus
	{
		public enum PackageRuleType
		{
			Selection,
			Suggestion
		}

		public ObjectStatusPackageRule(PackageRuleType ruleType, int rowIndex, PackageRule currentRule, PackageRule inheritedRule,
			string organizationName, RequirementsDocument inheritedDocument, PrecedenceObjectStatus status)
			: base(PrecedenceObjectType.PackageRule, organizationName, inheritedDocument, status)
		{
			RuleType = ruleType;
			RowIndex = rowIndex;
			InheritedRule = inheritedRule;
		}

		public PackageRuleType RuleType { get; private set; }
		public int RowIndex { get; private set; }
		public PackageRule InheritedRule { get; private set; }
	}
}
