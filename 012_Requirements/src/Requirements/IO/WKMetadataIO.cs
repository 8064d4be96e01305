using System.Xml;

namespace Requirements.IO
{
	/// <summary>
	/// The WKM metadata of a document: one wkm:Metadata element (namespace
	/// RequirementsDocument.wkmURI) that is the given node itself or one of its children, holding
	/// one child element per value (wkm:smeName, ...; a flag is "true", or not there when false).
	/// A value that is not there reads as null (false for a flag); setting null removes it. The
	/// first value set on a node without metadata creates the wkm:Metadata child.
	/// </summary>
	public class WKMetadataIO : ReaderWriter
	{
		public WKMetadataIO(XmlNode parentNode)
			: base(parentNode, "self::wkm:Metadata | wkm:Metadata")
		{
			read();
		}

		public string smeName { get { return Get("smeName"); } set { Set("smeName", value); } }
		public string smeTitlePosition { get { return Get("smeTitlePosition"); } set { Set("smeTitlePosition", value); } }
		public string smePhoneNumber { get { return Get("smePhoneNumber"); } set { Set("smePhoneNumber", value); } }
		public string smeLocation { get { return Get("smeLocation"); } set { Set("smeLocation", value); } }
		public string documentTitle { get { return Get("documentTitle"); } set { Set("documentTitle", value); } }
		public string documentSubTitle { get { return Get("documentSubTitle"); } set { Set("documentSubTitle", value); } }
		public string titleInstructions { get { return Get("titleInstructions"); } set { Set("titleInstructions", value); } }
		public string documentCategory { get { return Get("documentCategory"); } set { Set("documentCategory", value); } }
		public string documentSubCategory { get { return Get("documentSubCategory"); } set { Set("documentSubCategory", value); } }
		public string documentDescription { get { return Get("documentDescription"); } set { Set("documentDescription", value); } }
		public string legislativeNeed { get { return Get("legislativeNeed"); } set { Set("legislativeNeed", value); } }
		public string lawType { get { return Get("lawType"); } set { Set("lawType", value); } }
		public string lineOfBusiness { get { return Get("lineOfBusiness"); } set { Set("lineOfBusiness", value); } }
		public string lobOtherDesc { get { return Get("lobOtherDesc"); } set { Set("lobOtherDesc", value); } }
		public string ownerType { get { return Get("ownerType"); } set { Set("ownerType", value); } }
		public string taglineTitle { get { return Get("taglineTitle"); } set { Set("taglineTitle", value); } }
		public string reqFileName { get { return Get("reqFileName"); } set { Set("reqFileName", value); } }
		public string stateSpecific { get { return Get("stateSpecific"); } set { Set("stateSpecific", value); } }
		public bool? isRecordable { get { string v = Get("isRecordable"); return v == null ? (bool?)null : v == "true"; } set { Set("isRecordable", value == null ? null : value.Value ? "true" : "false"); } }
		public string recordableCommonFileName { get { return Get("recordableCommonFileName"); } set { Set("recordableCommonFileName", value); } }
		public string recordableCommonFileInstructions { get { return Get("recordableCommonFileInstructions"); } set { Set("recordableCommonFileInstructions", value); } }
		public bool hasDateAndParties { get { return Get("hasDateAndParties") == "true"; } set { Set("hasDateAndParties", value ? "true" : null); } }
		public bool usesDateAndPartiesCommonFile { get { return Get("usesDateAndPartiesCommonFile") == "true"; } set { Set("usesDateAndPartiesCommonFile", value ? "true" : null); } }
		public string dateAndPartiesCommonFileName { get { return Get("dateAndPartiesCommonFileName"); } set { Set("dateAndPartiesCommonFileName", value); } }
		public string dateAndPartiesCommonFileInstructions { get { return Get("dateAndPartiesCommonFileInstructions"); } set { Set("dateAndPartiesCommonFileInstructions", value); } }
		public string packages { get { return Get("packages"); } set { Set("packages", value); } }
		public bool hasSignatures { get { return Get("hasSignatures") == "true"; } set { Set("hasSignatures", value ? "true" : null); } }
		public bool usesSignaturesCommonFile { get { return Get("usesSignaturesCommonFile") == "true"; } set { Set("usesSignaturesCommonFile", value ? "true" : null); } }
		public string signaturesCommonFileName { get { return Get("signaturesCommonFileName"); } set { Set("signaturesCommonFileName", value); } }
		public string signaturesCommonFileInstructions { get { return Get("signaturesCommonFileInstructions"); } set { Set("signaturesCommonFileInstructions", value); } }
		public bool hasAcknowledgments { get { return Get("hasAcknowledgments") == "true"; } set { Set("hasAcknowledgments", value ? "true" : null); } }
		public bool usesAcknowledgmentsCommonFile { get { return Get("usesAcknowledgmentsCommonFile") == "true"; } set { Set("usesAcknowledgmentsCommonFile", value ? "true" : null); } }
		public string acknowledgmentsCommonFileName { get { return Get("acknowledgmentsCommonFileName"); } set { Set("acknowledgmentsCommonFileName", value); } }
		public string acknowledgmentsCommonFileInstructions { get { return Get("acknowledgmentsCommonFileInstructions"); } set { Set("acknowledgmentsCommonFileInstructions", value); } }
		public string agencyNameDate { get { return Get("agencyNameDate"); } set { Set("agencyNameDate", value); } }
		public string amendedDate { get { return Get("amendedDate"); } set { Set("amendedDate", value); } }
		public string columnCount { get { return Get("columnCount"); } set { Set("columnCount", value); } }
		public string revisionDate { get { return Get("revisionDate"); } set { Set("revisionDate", value); } }
		public string copyright { get { return Get("copyright"); } set { Set("copyright", value); } }
		public string publisher { get { return Get("publisher"); } set { Set("publisher", value); } }
		public bool isSuggested { get { return Get("isSuggested") == "true"; } set { Set("isSuggested", value ? "true" : null); } }
		public bool isSelected { get { return Get("isSelected") == "true"; } set { Set("isSelected", value ? "true" : null); } }
		public string suggestedBL { get { return Get("suggestedBL"); } set { Set("suggestedBL", value); } }
		public string selectionBL { get { return Get("selectionBL"); } set { Set("selectionBL", value); } }
		public bool isMultipleInstance { get { return Get("isMultipleInstance") == "true"; } set { Set("isMultipleInstance", value ? "true" : null); } }
		public string multipleInstanceIdentifier { get { return Get("multipleInstanceIdentifier"); } set { Set("multipleInstanceIdentifier", value); } }
		public string instanceIteratorBL { get { return Get("instanceIteratorBL"); } set { Set("instanceIteratorBL", value); } }
		public string specialInstanceInstructions { get { return Get("specialInstanceInstructions"); } set { Set("specialInstanceInstructions", value); } }
		public string oneColumnInstructions { get { return Get("oneColumnInstructions"); } set { Set("oneColumnInstructions", value); } }
		public string twoColumnInstructions { get { return Get("twoColumnInstructions"); } set { Set("twoColumnInstructions", value); } }
		public string mixedColumnInstructions { get { return Get("mixedColumnInstructions"); } set { Set("mixedColumnInstructions", value); } }
		public string addtionalNotes { get { return Get("addtionalNotes"); } set { Set("addtionalNotes", value); } }
		public string xTemplateRationale { get { return Get("xTemplateRationale"); } set { Set("xTemplateRationale", value); } }

		private string Get(string name)
		{
			XmlNode metadata = currentNode;
			XmlElement value = metadata == null ? null : metadata[name, RequirementsDocument.wkmURI];
			return value == null ? null : value.InnerText;
		}

		private void Set(string name, string value)
		{
			if (currentNode == null)
				addRecord("Metadata", "wkm", RequirementsDocument.wkmURI);
			XmlNode metadata = currentNode;
			XmlElement element = metadata[name, RequirementsDocument.wkmURI];
			if (value == null)
			{
				if (element != null)
					metadata.RemoveChild(element);
				return;
			}
			if (element == null)
				element = (XmlElement)metadata.AppendChild(metadata.OwnerDocument.CreateElement("wkm", name, RequirementsDocument.wkmURI));
			element.InnerText = value;
		}
	}
}
