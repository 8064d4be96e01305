using System.Xml;

namespace Requirements
{
	/// <summary>The XTemplate (form layout) of a static document as read from its XTMP element.</summary>
	public class Xtemplate
	{
		public XmlDocument XtemplateXml { get; set; }
	}
}
