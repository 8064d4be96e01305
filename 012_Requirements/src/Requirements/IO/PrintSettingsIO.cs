/*
 * Maps one outline's print settings onto attributes of a single XML element: each getter reads
 * through getAttribute with the fallback given, and each setter writes through setAttribute.
 */
using System.Xml;

namespace Requirements.IO
{
	/// <summary>
	/// The printSettings element under Outline; sizes and margins are attributes in hundredths of
	/// an inch (0 when missing).
	/// </summary>
	public class PrintSettingsIO : ReaderWriter
	{
		/// <summary>
		/// The xpath is taken relative to parentNode; WritePrintSettings adds the record before it
		/// sets any value.
		/// </summary>
		public PrintSettingsIO(XmlNode parentNode, string xpath = "printSettings")
			: base(parentNode, xpath)
		{
		}

		public int marginBottom { get { return getAttribute("marginBottom", 0); } set { setAttribute("marginBottom", value); } }
		public int marginLeft { get { return getAttribute("marginLeft", 0); } set { setAttribute("marginLeft", value); } }
		public int marginRight { get { return getAttribute("marginRight", 0); } set { setAttribute("marginRight", value); } }
		public int marginTop { get { return getAttribute("marginTop", 0); } set { setAttribute("marginTop", value); } }
		public int paperHeight { get { return getAttribute("paperHeight", 0); } set { setAttribute("paperHeight", value); } }
		public int paperWidth { get { return getAttribute("paperWidth", 0); } set { setAttribute("paperWidth", value); } }
		/// <summary>
		/// Missing values fall back to false for landscape and to an empty string, not null, for
		/// the paper name and type.
		/// </summary>
		public bool landscape { get { return getAttribute("landscape", false); } set { setAttribute("landscape", value); } }
		public string paperName { get { return getAttribute("paperName", ""); } set { setAttribute("paperName", value); } }
		public string paperType { get { return getAttribute("paperType", ""); } set { setAttribute("paperType", value); } }
	}
}
