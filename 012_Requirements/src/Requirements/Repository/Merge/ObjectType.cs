namespace Requirements.Repository.Merge
{
	/// <summary>What a CompareModel compares.</summary>
	public enum ObjectType
	{
		RequirementsDocument, ContentItem
	}
}
