namespace Requirements.Repository
{
	/// <summary>A line of business (e.g. AUTO): a content item with an Id, inherited by child organizations.</summary>
	public class LineOfBusiness : ContentItem
	{
		public string Id { get; set; }
	}
}
