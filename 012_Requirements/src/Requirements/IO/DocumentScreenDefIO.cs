using System.Xml;

namespace Requirements.IO
{
	/// <summary>A screen definition file: root Pages with Page children, read whole as the outline.</summary>
	public class DocumentScreenDefIO : DocumentIO
	{
		public override DocumentType documentType { get { return DocumentType.ScreenDefinition; } }

		internal DocumentScreenDefIO(XmlDocument doc) : base(doc)
		{
		}

		public XmlNode pagesNode
		{
			get { return mDocumentNode; }
		}
	}
}
