using RequirementsAuthoringUIHelper;

namespace Requirements
{
	/// <summary>
	/// A named sample transaction (an XML document of the document's transaction schema). Renaming
	/// it or any edit of the XML marks it dirty.
	/// </summary>
	public class Transaction : XmlDocumentContainer, IDirtyPropertyProvider
	{
		private string mName;

		public string Name
		{
			get { return mName; }
			set
			{
				if (mName != value)
				{
					mName = value;
					Dirty = true;
				}
			}
		}

		/// <summary>Same name and the same XML, layout whitespace aside.</summary>
		public override bool Equals(object obj)
		{
			Transaction other = obj as Transaction;
			return other != null && other.Name == Name && !XmlCompare.diffNodes(other.Document, Document);
		}

		public override int GetHashCode()
		{
			return (Name ?? "").GetHashCode();
		}
	}

	/// <summary>
	/// A collection of dirty-tracking items that is dirty while it or any of its items is, and
	/// cleans its items when it is set clean.
	/// </summary>
	public class DirtyPropertyProviderCollection<T> : DeepObservableCollection<T> where T : IDirtyPropertyProvider
	{
		public new bool Dirty
		{
			get
			{
				foreach (T item in this)
					if (item.Dirty)
						return true;
				return base.Dirty;
			}
			set
			{
				if (!value)
					foreach (T item in this)
						item.Dirty = false;
				base.Dirty = value;
			}
		}
	}
}
