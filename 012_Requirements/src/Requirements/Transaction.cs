using System.ComponentModel;
using System.Xml;
using RequirementsAuthoringUIHelper;

namespace Requirements
{
	/// <summary>
	/// A named sample transaction (an XML document of the document's transaction schema). Any edit
	/// of the XML marks it dirty.
	/// </summary>
	public class Transaction : IDirtyPropertyProvider
	{
		private string mName;
		private XmlDocument mDocument;
		private bool mDirty;

		public event PropertyChangedEventHandler PropertyChanged;

		public string Name
		{
			get { return mName; }
			set
			{
				if (mName != value)
				{
					mName = value;
					OnPropertyChanged("Name");
				}
			}
		}

		public XmlDocument Document
		{
			get { return mDocument; }
			set
			{
				if (mDocument != null)
				{
					mDocument.NodeChanged -= DocumentChanged;
					mDocument.NodeInserted -= DocumentChanged;
					mDocument.NodeRemoved -= DocumentChanged;
				}
				mDocument = value;
				if (mDocument != null)
				{
					mDocument.NodeChanged += DocumentChanged;
					mDocument.NodeInserted += DocumentChanged;
					mDocument.NodeRemoved += DocumentChanged;
				}
				OnPropertyChanged("Document");
			}
		}

		public bool Dirty
		{
			get { return mDirty; }
			set
			{
				if (mDirty != value)
				{
					mDirty = value;
					if (PropertyChanged != null)
						PropertyChanged(this, new PropertyChangedEventArgs("Dirty"));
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

		private void DocumentChanged(object sender, XmlNodeChangedEventArgs e)
		{
			Dirty = true;
		}

		private void OnPropertyChanged(string propertyName)
		{
			Dirty = true;
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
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
