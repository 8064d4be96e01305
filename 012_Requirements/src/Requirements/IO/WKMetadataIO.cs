/*
 * Each property's getter and setter pass their own name to Get or Set through CallerMemberName.
 * Those find the wkm child element of that name under currentNode, the metadata element chosen by
 * the constructor's XPath. Strings are stored as element text exactly as given; the flag
 * properties keep only true, while isRecordable keeps all three states. Set adds the metadata
 * element through addRecord only when there is none yet, and Get never changes the XML.
 */
using System.Runtime.CompilerServices;
using System.Xml;

namespace Requirements.IO
{
	/// <summary>
	/// The WKM metadata of a document: one wkm:Metadata element (namespace
	/// RequirementsDocument.wkmURI) that is the given node itself or one of its children, holding
	/// one child element per value, named as its property (wkm:smeName, ...; a flag is "true", or not
	/// there when false).
	/// A value that is not there reads as null (false for a flag); setting null removes it. The
	/// first value set on a node without metadata creates the wkm:Metadata child.
	/// </summary>
	public class WKMetadataIO : ReaderWriter
	{
		/// <summary>
		/// The XPath matches the node itself when it is wkm:Metadata, otherwise a wkm:Metadata
		/// child, so callers may pass either the metadata element or its parent.
		/// </summary>
		public WKMetadataIO(XmlNode parentNode)
			: base(parentNode, "self::wkm:Metadata | wkm:Metadata")
		{
			// Get and Set work on currentNode, so the record is read here, before any property is
			// used; Get treats a null currentNode as a record with no values.
			read();
		}

		/// <summary>
		/// The property name is the element's local name, so renaming a property changes which
		/// element it reads and writes.
		/// </summary>
		public string smeName { get { return Get(); } set { Set(value); } }
		public string smeTitlePosition { get { return Get(); } set { Set(value); } }
		public string smePhoneNumber { get { return Get(); } set { Set(value); } }
		public string smeLocation { get { return Get(); } set { Set(value); } }
		public string documentTitle { get { return Get(); } set { Set(value); } }
		public string documentSubTitle { get { return Get(); } set { Set(value); } }
		public string titleInstructions { get { return Get(); } set { Set(value); } }
		public string documentCategory { get { return Get(); } set { Set(value); } }
		public string documentSubCategory { get { return Get(); } set { Set(value); } }
		public string documentDescription { get { return Get(); } set { Set(value); } }
		public string legislativeNeed { get { return Get(); } set { Set(value); } }
		public string lawType { get { return Get(); } set { Set(value); } }
		public string lineOfBusiness { get { return Get(); } set { Set(value); } }
		public string lobOtherDesc { get { return Get(); } set { Set(value); } }
		public string ownerType { get { return Get(); } set { Set(value); } }
		public string taglineTitle { get { return Get(); } set { Set(value); } }
		public string reqFileName { get { return Get(); } set { Set(value); } }
		public string stateSpecific { get { return Get(); } set { Set(value); } }
		/// <summary>
		/// Three states: null when the element is missing, and true only for the exact text "true",
		/// so "True" reads false. Setting false writes "false" instead of removing the element.
		/// </summary>
		public bool? isRecordable { get { string v = Get(); return v == null ? (bool?)null : v == "true"; } set { Set(value == null ? null : value.Value ? "true" : "false"); } }
		public string recordableCommonFileName { get { return Get(); } set { Set(value); } }
		public string recordableCommonFileInstructions { get { return Get(); } set { Set(value); } }
		/// <summary>
		/// Setting false removes the element, so false and missing read alike, and a round trip
		/// never yields the text "false".
		/// </summary>
		public bool hasDateAndParties { get { return Get() == "true"; } set { Set(value ? "true" : null); } }
		public bool usesDateAndPartiesCommonFile { get { return Get() == "true"; } set { Set(value ? "true" : null); } }
		public string dateAndPartiesCommonFileName { get { return Get(); } set { Set(value); } }
		public string dateAndPartiesCommonFileInstructions { get { return Get(); } set { Set(value); } }
		public string packages { get { return Get(); } set { Set(value); } }
		public bool hasSignatures { get { return Get() == "true"; } set { Set(value ? "true" : null); } }
		public bool usesSignaturesCommonFile { get { return Get() == "true"; } set { Set(value ? "true" : null); } }
		public string signaturesCommonFileName { get { return Get(); } set { Set(value); } }
		public string signaturesCommonFileInstructions { get { return Get(); } set { Set(value); } }
		public bool hasAcknowledgments { get { return Get() == "true"; } set { Set(value ? "true" : null); } }
		public bool usesAcknowledgmentsCommonFile { get { return Get() == "true"; } set { Set(value ? "true" : null); } }
		public string acknowledgmentsCommonFileName { get { return Get(); } set { Set(value); } }
		public string acknowledgmentsCommonFileInstructions { get { return Get(); } set { Set(value); } }
		public string agencyNameDate { get { return Get(); } set { Set(value); } }
		public string amendedDate { get { return Get(); } set { Set(value); } }
		public string columnCount { get { return Get(); } set { Set(value); } }
		public string revisionDate { get { return Get(); } set { Set(value); } }
		public string copyright { get { return Get(); } set { Set(value); } }
		public string publisher { get { return Get(); } set { Set(value); } }
		public bool isSuggested { get { return Get() == "true"; } set { Set(value ? "true" : null); } }
		public bool isSelected { get { return Get() == "true"; } set { Set(value ? "true" : null); } }
		public string suggestedBL { get { return Get(); } set { Set(value); } }
		public string selectionBL { get { return Get(); } set { Set(value); } }
		public bool isMultipleInstance { get { return Get() == "true"; } set { Set(value ? "true" : null); } }
		public string multipleInstanceIdentifier { get { return Get(); } set { Set(value); } }
		public string instanceIteratorBL { get { return Get(); } set { Set(value); } }
		public string specialInstanceInstructions { get { return Get(); } set { Set(value); } }
		public string oneColumnInstructions { get { return Get(); } set { Set(value); } }
		public string twoColumnInstructions { get { return Get(); } set { Set(value); } }
		public string mixedColumnInstructions { get { return Get(); } set { Set(value); } }
		public string addtionalNotes { get { return Get(); } set { Set(value); } }
		public string xTemplateRationale { get { return Get(); } set { Set(value); } }

		/// <summary>
		/// The indexer returns the first child element with this local name in the wkm namespace,
		/// or null; InnerText joins all the text inside it.
		/// </summary>
		private string Get([CallerMemberName] string name = null)
		{
			XmlNode metadata = currentNode;
			XmlElement value = metadata == null ? null : metadata[name, RequirementsDocument.wkmURI];
			return value == null ? null : value.InnerText;
		}

		private void Set(string value, [CallerMemberName] string name = null)
		{
			// The next line reads currentNode again, so the value goes into the element that
			// addRecord adds.
			if (currentNode == null)
				addRecord("Metadata", "wkm", RequirementsDocument.wkmURI);
			XmlNode metadata = currentNode;
			XmlElement element = metadata[name, RequirementsDocument.wkmURI];
			// Null removes the element rather than storing empty text; if the element is already
			// missing, nothing changes.
			if (value == null)
			{
				if (element != null)
					metadata.RemoveChild(element);
				return;
			}
			// A new element is appended last, so elements appear in the order their values were
			// first set; an existing one keeps its place.
			if (element == null)
				element = (XmlElement)metadata.AppendChild(metadata.OwnerDocument.CreateElement("wkm", name, RequirementsDocument.wkmURI));
			// Assigning InnerText replaces all of the element's children with one text node and
			// escapes markup characters.
			element.InnerText = value;
		}
	}
}
