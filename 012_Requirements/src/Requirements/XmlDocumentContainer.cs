/*
 * Wraps an XmlDocument and keeps a Dirty flag that turns true on any node change, insertion or
 * removal in the current document and on every assignment of Document. PropertyChanged for Dirty
 * is raised only when the flag flips, and turning it off again is left to callers.
 */
using System.ComponentModel;
using System.Xml;

namespace Requirements
{
	/// <summary>
	/// Holds an XmlDocument and turns Dirty on at any change of it, also after the document is
	/// replaced.
	/// </summary>
	public class XmlDocumentContainer : INotifyPropertyChanged
	{
		private XmlDocument mDocument;
		private bool mDirty;

		public event PropertyChangedEventHandler PropertyChanged;

		public XmlDocument Document
		{
			get { return mDocument; }
			set
			{
				// The old document is unhooked first, so its later edits no longer mark this
				// container dirty.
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
				// Runs for any assignment, even of the same document or of null.
				Dirty = true;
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

		private void DocumentChanged(object sender, XmlNodeChangedEventArgs e)
		{
			Dirty = true;
		}
	}
}
