namespace Requirements.Repository.Merge.Reporting
{
    /// <summary>What a report item is about: a requirements document or a content item (a line of business too).</summary>
    public enum ReportItemType
    {
        Requirement,
        ContentItem
    }
}
