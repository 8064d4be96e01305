namespace Requirements.Repository.Merge
{
	class MergeNoteHelper
	{
		public Note Note { get; private set;}
		public MergeNoteHelper(Note n) { Note = n; }

		/// <summary>
		/// The hash is based only on Author and LastUpdatedDate, so two notes that differ only in
		/// ID hash the same.
		/// </summary>
		public override int GetHashCode()
		{
			return MergeNoteHelper.GetHashCode(this.Note);			
		}
		
		// Ignore the note ID and only compare the author and the date created.   Shouldn't create equivalent notes.
		public static int GetHashCode(Note n)
		{
			int a = (n.Author != null) ? n.Author.GetHashCode() : 0;
			// The hash uses the date's string form, which depends on the current culture.
			int b = n.LastUpdatedDate.ToString().GetHashCode();
			
			return (a ^ b);
		}
	}
}
