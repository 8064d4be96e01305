namespace Requirements.Repository.Merge.Reporting
{
    /// <summary>
    /// How an item of the incoming repository stands against the existing one: only in the
    /// incoming (New), only in the existing (Deleted), in both and different (Updated) or the same.
    /// </summary>
    public enum ReportItemState
    {
        New,
        Deleted,
        Updated,
        Same
    }
}
