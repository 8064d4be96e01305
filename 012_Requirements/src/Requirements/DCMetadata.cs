using System.Collections.Generic;
using System.Xml;

namespace Requirements
{
	/// <summary>
	/// The Dublin Core elements (dc:*, namespace RequirementsDocument.dublinCoreURI) that are
	/// children of a document's root element.
	/// </summary>
	public class DCMetadata
	{
		private readonly XmlElement mRoot;

		public DCMetadata(XmlDocument doc)
		{
			mRoot = doc.DocumentElement;
		}

		/// <summary>Replaces this document's Dublin Core elements by copies of src's.</summary>
		public void save(DCMetadata src)
		{
			if (src == this)
				return;
			foreach (XmlElement element in Elements())
				mRoot.RemoveChild(element);
			foreach (XmlElement element in src.Elements())
				mRoot.AppendChild(mRoot.OwnerDocument.ImportNode(element, true));
		}

		private List<XmlElement> Elements()
		{
			var elements = new List<XmlElement>();
			foreach (XmlNode node in mRoot.ChildNodes)
				if (node is XmlElement && node.NamespaceURI == RequirementsDocument.dublinCoreURI)
					elements.Add((XmlElement)node);
			return elements;
		}
	}
}
