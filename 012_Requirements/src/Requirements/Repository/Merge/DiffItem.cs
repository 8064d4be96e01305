namespace Requirements.Repository.Merge
{
	/// <summary>
	/// The part of a document a difference is in. Instances, Prolog, Body and Epilog are also the
	/// names of the outline elements they stand for.
	/// </summary>
	public enum DiffType
	{
		Notes, DocProps, Transaction, ProfileInstance, DataGridRule, XTemplate, StaticIterator, StaticInstanceDisplayName,
		WKMetadata, Instances, Prolog, Body, Epilog, Section, SelectionRule, SuggestionRule, PackageRow, Packages, ContentItem
	}

	/// <summary>
	/// One difference between two documents: its area, the id of the item within the area (a rule
	/// name, row index, section ID, property name...), and whether the item was added, deleted or
	/// is an override on the other side.
	/// </summary>
	public class DiffItem
	{
		public DiffItem(DiffType area)
			: this(area, null)
		{
		}

		public DiffItem(DiffType area, string id)
		{
			Area = area;
			Id = id;
		}

		public DiffType Area { get; private set; }
		public string Id { get; private set; }
		public string Name { get; set; }
		public bool Override { get; set; }
		public bool Added { get; set; }
		public bool Deleted { get; set; }
	}
}
