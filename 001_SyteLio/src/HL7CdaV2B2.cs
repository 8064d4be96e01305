/*
 * Reads and writes fields of an HL7 clinical document held in an XmlDocument, working directly on
 * the DOM rather than on a copy of the values. Every property finds its location with an XPath
 * expression through getSingleNode, which runs against nav_ with the prefixes registered in
 * nsmgr_, so initDom must run before any property is touched. Setters find or create each missing
 * ancestor element in turn, then write attributes through helpers such as setObjectId and
 * setCodedValue. A null value, or -1 for VersionNumber, removes the target node or attribute.
 * AsXmlString and AsXmlDom expose the same live document that the properties edit.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections;
using System.Runtime.InteropServices;

namespace SyteLio
{
	/// <summary>
	/// An implementation of the Clinical Document Architecture that uses DOM to implement the XML.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), 
	Guid("76C58561-06ED-4cfb-837D-5319D562F332")]
	[ComVisible(true)]
	[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.InheritanceDemand, Name="FullTrust")]
	[Serializable]
	public class HL7CdaV2B2: HL7Cda 
	{
        /// <summary>
        /// The namespace prefix manager.
        /// </summary>
		XmlNamespaceManager nsmgr_;

        /// <summary>
        /// The path to the CDA document.
        /// </summary>
		private XPathNavigator nav_;

        /// <summary>
        /// The document object model of the CDA document.
        /// </summary>
		private XmlDocument dom_ = new XmlDocument();

        /// <summary>
        /// The HL7 namespace for the CDA document.
        /// </summary>
		private static readonly string HL7NS = "urn:hl7-org:v3";

        /// <summary>
        /// Creates the CDA document object.
        /// </summary>
		public HL7CdaV2B2() : base() {
			// dom_ still holds the empty document from its field initializer, so initDom adds a
			// ClinicalDocument root and stamps version 2.2 on it.
			initDom();
		}
		
		/// <summary>
		/// Creates a new instance of the HL7CdaV2B2 class.
		/// </summary>
		/// <param name="dom">The DOM document to use.</param>
		public HL7CdaV2B2(XmlDocument dom) {
			// The caller's document is kept by reference, not copied, so edits through this object
			// change it and AsXmlDom returns that same instance. The empty document from the field
			// initializer is discarded here, and a null argument fails inside initDom when it
			// reads NameTable.
			dom_ = dom;
			// initDom adds a root only when the given document has none, so an existing
			// ClinicalDocument keeps its children and attributes.
			initDom();
		}

        /// <summary>
        /// Remove the body and recipient elements in the clinical document.
        /// </summary>
		public void blankDocument() {
			XmlNode n;
			// getSingleNode throws ArgumentException if more than one node matches, so a document
			// with two bodyChoice elements under component stops here. Only bodyChoice is removed;
			// the component element stays in place.
			n = getSingleNode("/HL7:ClinicalDocument/HL7:component/HL7:bodyChoice");
			if (n != null) {
				n.ParentNode.RemoveChild(n);
			}
			n = getSingleNode("/HL7:ClinicalDocument/HL7:informationRecipient");
			if (n != null) {
				n.ParentNode.RemoveChild(n);
			}
		}

		/// <summary>
		/// Get/set the document ID
		/// </summary>
		/// <remarks>
		/// /ClinicalDocument/id
		/// </remarks>
		public ObjectId DocumentId {
			get {
				// Returns null when there is no id element; otherwise getObjectId reads root and
				// extension from its attributes.
				return getObjectId("/HL7:ClinicalDocument/HL7:id");
			}
			set {
				XmlNode n;
				n = getSingleNode("/HL7:ClinicalDocument/HL7:id");
				if (n == null) {
					XmlElement e = dom_.DocumentElement;
					// The two-argument CreateElement gives the same unprefixed element in the HL7
					// namespace as the three-argument form used in the other setters.
					n = dom_.CreateElement("id", HL7NS);
					e.AppendChild(n);
				}
				// Unlike DocumentSetId, there is no removal branch: the value goes straight to
				// setObjectId, which overwrites root and extension on an existing element.
				setObjectId((XmlElement) n, value);
			}
		}

		/// <summary>
		/// Get/set the document code
		/// </summary>
		/// <remarks>
		/// /ClinicalDocument/code 
		/// </remarks>
		public CodedValue Code {
			get {
				return getCodedValue("/HL7:ClinicalDocument/HL7:code");
			}
			set {
				XmlNode n; 
				n = getSingleNode("/HL7:ClinicalDocument/HL7:code");
				if (n == null) {
					XmlElement e = dom_.DocumentElement;
					n = dom_.CreateElement(string.Empty, "code", HL7NS);
					e.AppendChild(n);
				}
				// A null value removes the code element, including one just created above, so
				// clearing an absent code leaves the document as it was.
				if (value == null) {
					n.ParentNode.RemoveChild(n);
				} else {
					// setCodedValue removes attributes for null fields, so a reused element drops
					// an old displayName when the new value has none.
					setCodedValue((XmlElement)n, value);
				}
			}
		}	

		/// <summary>
		/// Get/set document title
		/// </summary>
		/// <remarks>
		/// /ClinicalDocument/title
		/// </remarks>
		public string Title {
			get {
				return getString("/HL7:ClinicalDocument/HL7:title");
			}
			set {
				XmlNode n; 
				n = getSingleNode("/HL7:ClinicalDocument/HL7:title");
				if (n == null) {
					XmlElement e = dom_.DocumentElement;
					n = dom_.CreateElement(string.Empty, "title", HL7NS);
					e.AppendChild(n);
				}
				// The new text replaces the old, so setting "A" and then "B" reads back as "B".
				if (value == null) {
					n.ParentNode.RemoveChild(n);
				} else {
					// Assigning InnerText replaces every child node of title with a single text
					// node.
					n.InnerText = value;
				}
			}
		}	

		/// <summary>
		/// Get/set document effective time
		/// </summary>
		/// <remarks>
		/// /ClinicalDocument/effectiveTime/@value
		/// </remarks>
		public Time EffectiveTime {
			get {
				string ts = getAttributeValue("/HL7:ClinicalDocument/HL7:effectiveTime/@value");
				// The attribute text, or null when effectiveTime or its value attribute is absent,
				// is handed to TimeTools.createTime.
				return TimeTools.createTime(ts);
			}
			set {
				XmlAttribute attr;
				attr = getAttribute("/HL7:ClinicalDocument/HL7:effectiveTime/@value");
				// With no value attribute, the effectiveTime element is found or created and an
				// empty value attribute is appended, so both branches below have attr to work on.
				if (attr == null) {
					XmlNode parent = dom_.DocumentElement;
					XmlNode n = getSingleNode(parent, "HL7:effectiveTime");
					if (n == null) {
						n = dom_.CreateElement(string.Empty, "effectiveTime", HL7NS);
						parent.AppendChild(n);
					}
					attr = dom_.CreateAttribute("value");
					n.Attributes.Append(attr);
				}
				if (null == value) {
					// Only the value attribute is removed and the effectiveTime element stays.
					// Clearing the time on a document that had none therefore leaves an empty
					// effectiveTime element behind.
					XmlNode n = getSingleNode("/HL7:ClinicalDocument/HL7:effectiveTime");
					if (n != null) {
						n.Attributes.Remove(attr);
					}
				} else {
					attr.Value = TimeTools.toString(value);
				}
			}
		}	

		/// <summary>
		/// Get/set the document set ID
		/// </summary>
		/// <remarks>
		/// /ClinicalDocument/setId 
		/// </remarks>
		public ObjectId DocumentSetId {
			get {
				return getObjectId("/HL7:ClinicalDocument/HL7:setId");
			}
			set {
				XmlNode n;
				n = getSingleNode("/HL7:ClinicalDocument/HL7:setId");
				if (n == null) {
					XmlElement e = dom_.DocumentElement;
					n = dom_.CreateElement(string.Empty, "setId", HL7NS);
					e.AppendChild(n);
				}
				// A null value removes setId, including an element created just above.
				if (value == null) {
					n.ParentNode.RemoveChild(n);
				} else {
					setObjectId((XmlElement) n, value);
				}
			}
		}

		/// <summary>
		/// Get/set document version number
		/// </summary>
		/// <remarks>
		/// /ClinicalDocument/versionNumber/@value
		/// </remarks>
		public int VersionNumber {
			get {
				string vn = getAttributeValue("/HL7:ClinicalDocument/HL7:versionNumber/@value");
				// A missing attribute reads as 0; text that is not an integer makes int.Parse
				// throw FormatException.
				int i = 0;
				if (vn != null) {
				  i = int.Parse(vn);
				}
				return i;
			}
			set {
				XmlAttribute vn;
				vn = getAttribute("/HL7:ClinicalDocument/HL7:versionNumber/@value");
				if (vn == null) {
					XmlNode parent = dom_.DocumentElement;
					XmlNode n = getSingleNode(parent, "HL7:versionNumber");
					if (n == null) {
						n = dom_.CreateElement(string.Empty, "versionNumber", HL7NS);
						parent.AppendChild(n);
					}
					vn = dom_.CreateAttribute("value");
					n.Attributes.Append(vn);
				}
				// -1 works as the clear marker: it removes the value attribute but leaves the
				// versionNumber element. Example: setting 3 writes value 3 and reads back 3;
				// setting -1 afterward removes the attribute, and the getter then returns 0.
				if (-1 == value) {
					XmlNode n = getSingleNode("/HL7:ClinicalDocument/HL7:versionNumber");
					if (n != null) {
						n.Attributes.Remove(vn);
					}
				}
				else {
					vn.Value = System.Convert.ToString(value);
				}
			}
		}	

		/// <summary>
		/// Get/set the document author.
		/// </summary>
		/// <remarks>
		/// /ClinicalDocument/author/assignedAuthor
		/// </remarks>
		public AuthorProfile Author {
			get {
				// A profile is always returned, even when no author exists; objectId is null and
				// name stays unset when the matching elements are absent.
				AuthorProfile p = new AuthorProfile();
				String xpath;
				xpath = "/HL7:ClinicalDocument/HL7:author/HL7:assignedAuthor";
				p.objectId = getObjectId(xpath + "/HL7:id");
				XmlNode n = getSingleNode(xpath + "/HL7:assignedPerson/HL7:name");
				if (n != null) {
					p.name = getEntityName(n);
				}
				return p;
			}
			set {
				XmlNode p = dom_.DocumentElement;
				XmlNode n = getSingleNode(p, "HL7:author");
				if (n == null) {
					// create author
					n = dom_.CreateElement(string.Empty, "author", HL7NS);
					p.AppendChild(n);
				}
				p = n;
				n = getSingleNode(p, "HL7:assignedAuthor");
				if (n == null) {
					// create assignedAuthor
					n = dom_.CreateElement(string.Empty, "assignedAuthor", HL7NS);
					p.AppendChild(n);
				}
				// RemoveAll clears every child and attribute of assignedAuthor, so the new value
				// replaces the old author completely instead of merging with it. A null objectId
				// or name means that part is simply absent afterward.
				n.RemoveAll();
				if (value.objectId != null) {
					XmlElement e = dom_.CreateElement(string.Empty, "id", HL7NS);
					n.AppendChild(e);
					setObjectId(e, value.objectId);
				}
				if (value.name != null) {
					// p moves down to assignedAuthor so that assignedPerson is appended beneath it
					// and name beneath assignedPerson.
					p = n;
					n = dom_.CreateElement(string.Empty, "assignedPerson", HL7NS);
					p.AppendChild(n);
					XmlElement e = dom_.CreateElement(string.Empty, "name", HL7NS);
					setEntityName(e, value.name);
					n.AppendChild(e);
				}
			}
		}

		/// <summary>
		/// Get/set the document patient.
		/// </summary>
		public Patient Patient {
			get {
				// Always returns a new Patient. Each coded field is null when its element is
				// missing, and birthTime is set only when the birthTime value attribute exists.
				Patient p = new Patient();
				XmlNode n;
				string xpath;
				xpath = "/HL7:ClinicalDocument/HL7:recordTarget/HL7:patientRole";
				// Name, codes and birth time are all read under patientPatient, the same child
				// that the setter writes.
				String prefix = xpath + "/HL7:patientPatient";
				p.id = getObjectId(xpath + "/HL7:id");
				n = getSingleNode(prefix + "/HL7:name");
				if (n != null) {
					p.name = getEntityName(n);
				}
				p.administrativeGenderCode = getCodedValue(prefix + "/HL7:administrativeGenderCode");
				p.maritalStatusCode = getCodedValue(prefix + "/HL7:maritalStatusCode");
				p.religiousAffiliationCode = getCodedValue(prefix + "/HL7:religiousAffiliationCode");
				p.raceCode = getCodedValue(prefix + "/HL7:raceCode");
				p.ethnicGroupCode = getCodedValue(prefix + "/HL7:ethnicGroupCode");
				string bt = getAttributeValue(prefix + "/HL7:birthTime/@value");
				if (bt != null) {
					p.birthTime = TimeTools.createTime(bt);
				}
				return p;
			}
			set {
				// /ClinicalDocument/recordTarget
				XmlNode p = dom_.DocumentElement;
				XmlNode n = getSingleNode(p, "HL7:recordTarget");
				if (n == null) {
					n = dom_.CreateElement(string.Empty, "recordTarget", HL7NS);
					p.AppendChild(n);
				}
				// /ClinicalDocument/recordTarget/HL7:patientRole
				p = n;
				n = getSingleNode(p, "HL7:patientRole");
				if (n == null) {
					n = dom_.CreateElement(string.Empty, "patientRole", HL7NS);
					p.AppendChild(n);
				}
				// RemoveAll wipes all children and attributes of patientRole, so the whole patient
				// is rebuilt from value with nothing left of the previous one.
				n.RemoveAll();
				// /ClinicalDocument/recordTarget/HL7:patientRole/HL7:id
				if (value.id != null) {
				  XmlElement e = dom_.CreateElement(string.Empty, "id", HL7NS);
				  n.AppendChild(e);
				  setObjectId(e, value.id);
				}
				// /ClinicalDocument/recordTarget/HL7:patientRole/patientPatient
				p = n;
				// Because patientRole was just cleared, this lookup never finds a patientPatient,
				// so a fresh one is always created, even when every field of value is null.
				n = getSingleNode(p, "HL7:patientPatient");
				if (n == null) {
					n = dom_.CreateElement(string.Empty, "patientPatient", HL7NS);
					p.AppendChild(n);
				}
				// /ClinicalDocument/recordTarget/HL7:patientRole/HL7:patientPatient/HL7:name
				if (value.name != null) {
					// The blocks from here append children in a fixed order: name,
					// administrativeGenderCode, maritalStatusCode, religiousAffiliationCode,
					// raceCode, ethnicGroupCode, birthTime. Each one is skipped when its field is
					// null.
					XmlElement e = dom_.CreateElement(string.Empty, "name", HL7NS);
					setEntityName(e, value.name);
					n.AppendChild(e);
				}
				// /ClinicalDocument/recordTarget/HL7:patientRole/HL7:patientPatient/HL7:administrativeGenderCode
				if (value.administrativeGenderCode != null) {
					XmlElement e = dom_.CreateElement(string.Empty, "administrativeGenderCode", HL7NS);
					n.AppendChild(e);
					setCodedValue(e, value.administrativeGenderCode);
				}
				// /ClinicalDocument/recordTarget/HL7:patientRole/HL7:patientPatient/maritalStatusCode
				if (value.maritalStatusCode != null) {
					XmlElement e = dom_.CreateElement(string.Empty, "maritalStatusCode", HL7NS);
					n.AppendChild(e);
					setCodedValue(e, value.maritalStatusCode);
				}
				// /ClinicalDocument/recordTarget/HL7:patientRole/HL7:patientPatient/religiousAffiliationCode
				if (value.religiousAffiliationCode != null) {
					XmlElement e = dom_.CreateElement(string.Empty, "religiousAffiliationCode", HL7NS);
					n.AppendChild(e);
					setCodedValue(e, value.religiousAffiliationCode);
				}
				// /ClinicalDocument/recordTarget/HL7:patientRole/HL7:patientPatient/raceCode
				if (value.raceCode != null) {
					XmlElement e = dom_.CreateElement(string.Empty, "raceCode", HL7NS);
					n.AppendChild(e);
					setCodedValue(e, value.raceCode);
				}
				// /ClinicalDocument/recordTarget/HL7:patientRole/HL7:patientPatient/ethnicGroupCode
				if (value.ethnicGroupCode != null) {
					XmlElement e = dom_.CreateElement(string.Empty, "ethnicGroupCode", HL7NS);
					n.AppendChild(e);
					setCodedValue(e, value.ethnicGroupCode);
				}
				// /ClinicalDocument/recordTarget/HL7:patientRole/HL7:patientPatient/birthtime
				if (value.birthTime != null) {
					XmlElement e = dom_.CreateElement(string.Empty, "birthTime", HL7NS);
					n.AppendChild(e);
					// birthTime is written through TimeTools.toString as a plain value attribute,
					// which the getter reads back via TimeTools.createTime.
					XmlAttribute attr = dom_.CreateAttribute("value");
					attr.Value = TimeTools.toString(value.birthTime);
					e.Attributes.Append(attr);
				}
			}
		}

		/// <summary>
		/// Get/set the parent document ID for a document in a case.
		/// </summary>
		public ObjectId DocumentParentId {
			get {
				return getObjectId("/HL7:ClinicalDocument/HL7:relatedDocument/HL7:parentDocument/HL7:id");
			}
			set {
				// The full path is tried first. Only when id is missing are relatedDocument and
				// parentDocument found or created level by level, reusing any that already exist.
				XmlNode n = getSingleNode("/HL7:ClinicalDocument/HL7:relatedDocument/HL7:parentDocument/HL7:id");
				if (n == null) {
					XmlNode p = dom_.DocumentElement;
					n = getSingleNode(p, "HL7:relatedDocument");
					if (n == null) {
						n = dom_.CreateElement(string.Empty, "relatedDocument", HL7NS);
						p.AppendChild(n);
					}
					p = n;
					n = getSingleNode(p, "HL7:parentDocument");
					if (n == null) {
						n = dom_.CreateElement(string.Empty, "parentDocument", HL7NS);
						p.AppendChild(n);
					}
					p = n;
					n = getSingleNode(p, "HL7:id");
					if (n == null) {
						n = dom_.CreateElement(string.Empty, "id", HL7NS);
						p.AppendChild(n);
					}
				}
				if (value == null) {
					// Clearing removes only the id element; relatedDocument and parentDocument
					// remain, even when they were created just above.
					n.ParentNode.RemoveChild(n);
				} else {
					setObjectId((XmlElement)n, value);
				}
			}
		}

		/// <summary>
		/// Get/set the parent document set ID for a document in a case.
		/// </summary>
		public ObjectId DocumentParentSetId {
			get {
				return getObjectId("/HL7:ClinicalDocument/HL7:relatedDocument/HL7:parentDocument/HL7:setId");
			}
			set {
				// This is the same walk as in DocumentParentId, so id and setId end up sharing one
				// parentDocument element.
				XmlNode n = getSingleNode("/HL7:ClinicalDocument/HL7:relatedDocument/HL7:parentDocument/HL7:setId");
				if (n == null) {
					XmlNode p = dom_.DocumentElement;
					n = getSingleNode(p, "HL7:relatedDocument");
					if (n == null) {
						n = dom_.CreateElement(string.Empty, "relatedDocument", HL7NS);
						p.AppendChild(n);
					}
					p = n;
					n = getSingleNode(p, "HL7:parentDocument");
					if (n == null) {
						n = dom_.CreateElement(string.Empty, "parentDocument", HL7NS);
						p.AppendChild(n);
					}
					p = n;
					n = getSingleNode(p, "HL7:setId");
					if (n == null) {
						n = dom_.CreateElement(string.Empty, "setId", HL7NS);
						p.AppendChild(n);
					}
				}
				if (value == null) {
					n.ParentNode.RemoveChild(n);
				} else {
					setObjectId((XmlElement)n, value);
				}
			}
		}

		/// <summary>
		/// Get/set the relationship of this document to its parent in a case.
		/// </summary>
		public string DocumentRelationship {
			get {
				// typeCode is an unprefixed attribute on relatedDocument; the getter returns null
				// when either the element or the attribute is absent.
				return getAttributeValue("/HL7:ClinicalDocument/HL7:relatedDocument/@typeCode");
			}
			set {
				XmlAttribute a;
				a = getAttribute("/HL7:ClinicalDocument/HL7:relatedDocument/@typeCode");
				// Setting null on a document without relatedDocument still creates that element
				// before removing the new typeCode attribute, leaving an empty relatedDocument.
				if (a == null) {
					XmlNode p = dom_.DocumentElement;
					XmlNode n = getSingleNode(p, "HL7:relatedDocument");
					if (n == null) {
						n = dom_.CreateElement(string.Empty, "relatedDocument", HL7NS);
						p.AppendChild(n);
					}
					a = dom_.CreateAttribute("typeCode");
					n.Attributes.Append(a);
				}
				if (value == null) {
					XmlNode n = getSingleNode("/HL7:ClinicalDocument/HL7:relatedDocument");
					if (n != null) {
						n.Attributes.Remove(a);
					}
				} else {
					a.Value = value;
				}
			}
		}

		/// <summary>
		/// Get/set the media ID of the multimedia portion of the CDA document.
		/// </summary>
		public ObjectId MediaId {
			get {
				// The mm prefix resolves through nsmgr_ to MMextension.MMNS, the namespace the
				// setter uses when it creates these elements.
				return getObjectId("/HL7:ClinicalDocument/mm:recordSource/mm:externalSourceData/mm:media");
			}
			set {
				XmlNode n = getSingleNode("/HL7:ClinicalDocument/mm:recordSource/mm:externalSourceData/mm:media");
				if (n == null) {
					XmlNode p = dom_.DocumentElement;
					n = getSingleNode(p, "mm:recordSource");
					if (n == null) {
						// Elements created here carry the mm prefix and namespace, so the same mm:
						// path finds them on the next read.
						n = dom_.CreateElement("mm", "recordSource", MMextension.MMNS);
						p.AppendChild(n);
					}
					p = n;
					n = getSingleNode(p, "mm:externalSourceData");
					if (n == null) {
						n = dom_.CreateElement("mm", "externalSourceData", MMextension.MMNS);
						p.AppendChild(n);
					}
					p = n;
					n = getSingleNode(p, "mm:media");
					if (n == null) {
						n = dom_.CreateElement("mm", "media", MMextension.MMNS);
						p.AppendChild(n);
					}
				}
				if (value == null) {
					n.ParentNode.RemoveChild(n);
				} else {
					setObjectId((XmlElement)n, value);
				}
			}
		}

		/// <summary>
		/// Get/set the CDA document model ID.
		/// </summary>
		public ObjectId DocumentModelId {
			get {
				return getObjectId("/HL7:ClinicalDocument/mm:documentModel");
			}
			set {
				XmlNode n = getSingleNode("/HL7:ClinicalDocument/mm:documentModel");
				if (n == null) {
					XmlNode p = dom_.DocumentElement;
					// documentModel is appended as the last child of the root, after any elements
					// already present.
					n = dom_.CreateElement("mm", "documentModel", MMextension.MMNS);
					p.AppendChild(n);
				}
				if (value == null) {
					n.ParentNode.RemoveChild(n);
				} else {
					setObjectId((XmlElement)n, value);
				}
			}
		}

        /// <summary>
        /// Get/set the clinical document worktype.
        /// </summary>
		public CodedValue Worktype {
			get {
				// Worktype is stored with the same code, codeSystem and displayName attributes as
				// the Code property, only in the mm namespace.
				return getCodedValue("/HL7:ClinicalDocument/mm:worktype");
			}
			set {
				XmlNode n = getSingleNode("/HL7:ClinicalDocument/mm:worktype");
				if (n == null) {
					XmlNode p = dom_.DocumentElement;
					n = dom_.CreateElement("mm", "worktype", MMextension.MMNS);
					p.AppendChild(n);
				}
				if (value == null) {
					n.ParentNode.RemoveChild(n);
				} else {
					setCodedValue((XmlElement)n, value);
				}
			}
		}

        /// <summary>
        /// Gets or sets the major version number of the clinical document schema.
        /// </summary>
		public int VersionMajor {
			get {
				string i = getAttributeValue("/HL7:ClinicalDocument/@mm:major");
				// A document without the attribute reads as major version 2, the same number
				// initDom writes into a new document.
				int v = 2;
				if (i != null) {
					v = int.Parse(i);
				}
				return v;
			}
			set {
				string v = System.Convert.ToString(value);
				XmlAttribute t = getAttribute("/HL7:ClinicalDocument/@mm:major");
				if (t == null) {
					XmlElement n = dom_.DocumentElement;
					// The qualified name mm:major puts the attribute in MMextension.MMNS, matching
					// the @mm:major path the getter uses. There is no removal branch: every int,
					// including -1, is written as text.
					XmlAttribute a = dom_.CreateAttribute("mm:major", MMextension.MMNS);
					a.Value = v;
					n.Attributes.Append(a);
				} else {
					t.Value = v;
				}
			}
		}	

        /// <summary>
        /// Gets or sets the minor version number of the clinical document schema.
        /// </summary>
		public int VersionMinor {
			get {
				string i = getAttributeValue("/HL7:ClinicalDocument/@mm:minor");
				// Defaults to 2 like VersionMajor, so a document lacking both attributes reads as
				// version 2.2.
				int v = 2;
				if (i != null) {
					v = int.Parse(i);
				}
				return v;
			}
			set {
				string v = System.Convert.ToString(value);
				XmlAttribute t = getAttribute("/HL7:ClinicalDocument/@mm:minor");
				if (t == null) {
					XmlElement n = dom_.DocumentElement;
					XmlAttribute a = dom_.CreateAttribute("mm:minor", MMextension.MMNS);
					a.Value = v;
					n.Attributes.Append(a);
				} else {
					t.Value = v;
				}
			}
		}	

		/// <summary>
		/// Get/set custom properties for a clinical document.
		/// </summary>
		public Property[] CustomProperties {
			get {
				XmlNode n = getSingleNode("/HL7:ClinicalDocument/mm:customerADT");
				// Returns null, not an empty array, when the document has no customerADT element;
				// otherwise MMextension.getProperty converts its contents.
				return n != null? MMextension.getProperty(dom_, n): null;
			}
			set {
				XmlElement e = dom_.DocumentElement;
				XmlNode n = getSingleNode("/HL7:ClinicalDocument/mm:customerADT");
				if (n != null) {
					// Any existing customerADT is removed first, so the new array replaces the old
					// properties rather than adding to them, and null simply clears them.
					e.RemoveChild(n);
				}
				if (value != null) {
					n = dom_.CreateElement("mm", "customerADT", MMextension.MMNS);
					e.AppendChild(n);
					MMextension.setProperty(dom_, n, value);
				}
			}
		}
	
		#region Export 

		/// <summary>
		/// Return the clinical document as an XML string.
		/// </summary>
		/// <returns>Clinical document as an XML string</returns>
		public string AsXmlString() {
			// OuterXml serializes the whole document, including any XML declaration node it
			// contains, as one string.
			return dom_.OuterXml;
		}

		/// <summary>
		/// Return the clinical document as a DOM object.
		/// </summary>
		/// <returns>an XML DOM instance</returns>
		public XmlDocument AsXmlDom() {
			// The live DOM is returned, so changes made to it show up through every property of
			// this object.
			return dom_;
		}

		#endregion
		#region Assorted XPath shortcuts

		private ObjectId getObjectId(string path) {
			// The cast assumes the path selects an element; a path selecting an attribute would
			// throw InvalidCastException.
			XmlElement e = (XmlElement) getSingleNode(path);
			if (e == null) {
				return null;
			}
			// Root and extension are read by their unqualified names, and a missing one becomes
			// null before ObjectIdTools.construct combines them.
			XmlAttribute r = e.Attributes["root"];
			XmlAttribute x = e.Attributes["extension"];
			return ObjectIdTools.construct((r == null) ? null : r.Value, (x == null) ? null : x.Value);
		}

		private void setObjectId(XmlElement elt, ObjectId oid) {
			XmlAttribute a;
			// Append replaces any attribute of the same name already on elt, so calling this on an
			// existing element overwrites root and extension rather than duplicating them. Both
			// attributes are written on every call.
			a = dom_.CreateAttribute("root");
			a.Value = oid.root;
			elt.Attributes.Append(a);
			a = dom_.CreateAttribute("extension");
			a.Value = oid.extension;
			elt.Attributes.Append(a);
		}

		private CodedValue getCodedValue(string path) {
			XmlElement e = (XmlElement) getSingleNode(path);
			if (e == null) {
				return null;
			}
			// Each attribute maps to a CodedValue field, or to null when absent. An element with
			// no attributes therefore still yields a non-null CodedValue whose fields are all
			// null.
			XmlAttribute code = e.Attributes["code"];
			XmlAttribute codeSystem = e.Attributes["codeSystem"];
			XmlAttribute codeSystemName = e.Attributes["codeSystemName"];
			XmlAttribute displayName = e.Attributes["displayName"];
			CodedValue c = new CodedValue();
			c.code = (code == null? null: code.Value);
			c.codeSystem = (codeSystem == null? null: codeSystem.Value);
			c.displayName = (displayName == null? null: displayName.Value);
			return c;
		}

		/// <summary>
		/// Only non-null fields become attributes. A null field removes the attribute, so a reused
		/// element keeps no older value.
		/// </summary>
		private void setCodedValue(XmlElement elt, CodedValue cv) {
			string c = cv.code;
			if (c != null) {
				// Append swaps out an existing code attribute, so a reused element ends with one
				// code attribute holding the new text.
				XmlAttribute code = dom_.CreateAttribute("code");
				code.Value = cv.code;
				elt.Attributes.Append(code);
			} else {
				elt.RemoveAttribute("code");
			}
			string cs = cv.codeSystem;
			if (cs != null) {
				XmlAttribute codeSystem = dom_.CreateAttribute("codeSystem");
				codeSystem.Value = cs;
				elt.Attributes.Append(codeSystem);
			} else {
				elt.RemoveAttribute("codeSystem");
			}
			string dn = cv.displayName;
			if (dn != null) {
				XmlAttribute displayName = dom_.CreateAttribute("displayName");
				displayName.Value = dn;
				elt.Attributes.Append(displayName);
			} else {
				elt.RemoveAttribute("displayName");
			}
		}

		private string getString(string path) {
			// InnerText joins the text of all descendants, so markup inside the element is
			// flattened into plain text; an empty element gives an empty string, not null.
			XmlElement e = (XmlElement) getSingleNode(path);
			if (e == null) {
				return null;
			}
			return e.InnerText;
		}
		
		private string getAttributeValue(string path) {
			// Returns null when nothing matches; a path that matches an element instead of an
			// attribute makes getAttribute throw.
			XmlAttribute a = getAttribute(path);
			if (a == null) {
				return null;
			} else {
				return a.Value;
			}
		}
		
		private XmlAttribute getAttribute(string path) {
			XmlNode n = getSingleNode(path);
			if (n == null) {
				return null;
			}
			// Only attribute nodes pass; a path that selects an element throws ArgumentException
			// with the path in its message.
			if (n.NodeType == XmlNodeType.Attribute) {
				return (XmlAttribute) n;
			} else {
				throw new ArgumentException(string.Format("Path '{0}' does not point to an attribute", path));
			}
		}
		private XmlNode getSingleNode(XmlNode node, string path) {
			// Given a node, relative paths such as HL7:author are evaluated from that node. A null
			// node falls back to nav_, which sits at the document root.
			if (node == null) {
				return getSingleNode(path);
			}
            return getSingleNode(node.CreateNavigator(), path);
		}

		private XmlNode getSingleNode(string path) {
            return getSingleNode(nav_, path);
		}

		// Evaluates the path and returns the single matching node, or null if none matches.
        private XmlNode getSingleNode(XPathNavigator nav, string path) {
            // SetContext supplies nsmgr_ so the HL7, mm, voc and xsi prefixes resolve; without it,
            // any prefixed path fails with an XPathException.
            XPathExpression expr = nav.Compile(path);
            expr.SetContext(nsmgr_);
            XPathNodeIterator nodeIterator = nav.Select(expr);
            // Count walks the whole result, so a path matching three nodes is counted in full and
            // then rejected below.
            int nn = nodeIterator.Count;
            if (nn == 0) {
                return null;
            } else if (nn == 1) {
                nodeIterator.MoveNext();
                XPathNavigator n2 = nodeIterator.Current;
                // The navigator comes from an XmlDocument or XmlNode, so the current position
                // implements IHasXmlNode, and GetNode returns the underlying DOM node that callers
                // edit.
                return ((IHasXmlNode)n2).GetNode();
            } else {
                throw new ArgumentException(string.Format("Expression '{0}' lead to more than one node", path));
            }
        }

		/// <summary>
		/// Initialize the CDA DOM and necessary structures.
		/// </summary>
		private void initDom () {
			// The prefix table must be filled before any lookup, since every getSingleNode call
			// passes it to SetContext.
			nsmgr_ = new XmlNamespaceManager(dom_.NameTable);
			// XPath 1.0 ignores a default mapping for unprefixed names, which is why every path in
			// this class spells out the HL7 prefix.
			nsmgr_.AddNamespace(string.Empty, HL7NS);
			nsmgr_.AddNamespace("HL7", HL7NS);
			nsmgr_.AddNamespace("voc", "urn:hl7-org:v3/voc");
			nsmgr_.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			nsmgr_.AddNamespace("mm", MMextension.MMNS);
			// nav_ is created before the root check because the VersionMajor and VersionMinor
			// setters below look up their attributes through getSingleNode and nav_. The navigator
			// works over the live DOM, so the root appended afterwards is visible to it.
			nav_ = dom_.CreateNavigator();
			// Only an empty document gets a new ClinicalDocument root; a supplied document that
			// already has a root is left unchanged, including any version attributes.
			if (dom_.DocumentElement == null) {
				XmlElement rootElement;
				rootElement = dom_.CreateElement("ClinicalDocument", HL7NS);
				dom_.AppendChild(rootElement);
				VersionMajor = 2;
				VersionMinor = 2;
			}
		}

		private void setEntityName(XmlNode node, EntityName name) {
			XmlAttribute a;
			// use is written only when set; the name parts follow as child elements in array
			// order.
			if (name.use != null) {
				a = dom_.CreateAttribute("use");
				a.Value = name.use;
				node.Attributes.Append(a);
			}
			EntityNamePart[] partsList = name.entityNamePart;
			if (partsList != null) {
				foreach (EntityNamePart part in partsList) {
					String partTypeName = part.partType;
					XmlElement namePartElt;
					// Each part type maps to one HL7 element name; getEntityName applies the
					// reverse mapping when reading.
					if (partTypeName == EntityNameTools.FAM) {
						namePartElt = dom_.CreateElement(string.Empty, "family", HL7NS);
					} else if (partTypeName == EntityNameTools.GIV) {
						namePartElt = dom_.CreateElement(string.Empty, "given", HL7NS);
					} else if (partTypeName == EntityNameTools.PFX) {
						namePartElt = dom_.CreateElement(string.Empty, "prefix", HL7NS);
					} else if (partTypeName == EntityNameTools.SFX) {
						namePartElt = dom_.CreateElement(string.Empty, "suffix", HL7NS);
					} else if (partTypeName == EntityNameTools.DEL) {
						namePartElt = dom_.CreateElement(string.Empty, "delimiter", HL7NS);
					} else {
						// An unknown type stops the whole call with ArgumentException, and parts
						// earlier in the array have already been appended to node.
						throw new ArgumentException(string.Format("Unkown entity name part type {0}", partTypeName));
					}
					string[] qs = part.qualifier;
					if (qs != null) {
						// The qualifier strings are joined with spaces, as getEntityName splits
						// them, and then trimmed. An all-blank list produces no attribute.
						string qualifierValue = "";
						foreach (string q in qs) {
							qualifierValue += q + " ";
						}
						// Example: the qualifiers "" and "CL" build " CL ", which trims to CL. A
						// lone "" builds a single space, which trims to empty and adds no
						// attribute.
						qualifierValue = qualifierValue.Trim();
						if (qualifierValue.Length > 0) {
							XmlAttribute qualifierAttr = dom_.CreateAttribute("qualifier");
							qualifierAttr.Value = qualifierValue;
							namePartElt.Attributes.Append(qualifierAttr);
						}
					}
					// A null text leaves the part element empty.
					if (part.text != null) {
						namePartElt.InnerText = part.text;
					}
					node.AppendChild(namePartElt);
				}
			}
		}

		private EntityName getEntityName(XmlNode node) {
			EntityName name = new EntityName();
			// use is copied only when present; otherwise the field stays as the new EntityName
			// left it.
			XmlAttribute n_use = node.Attributes["use"];
			if (n_use != null) {
				name.use = n_use.Value;
			}
			ArrayList nameParts = new ArrayList();
			XmlNodeList nps = node.ChildNodes;
			for (int i=0; i<nps.Count; i++) {
				XmlNode np = nps[i];
				// Only element children become parts; text, comment and whitespace nodes between
				// them are skipped.
				if ((np != null) && (np.NodeType == XmlNodeType.Element)) {
					EntityNamePart p = new EntityNamePart();
					string ln = np.LocalName;
					// An unrecognised local name leaves partType unset but still adds the part,
					// unlike setEntityName, which rejects unknown types.
					if (ln == "family") {
						p.partType = EntityNameTools.FAM;
					} else if (ln == "given") {
						p.partType = EntityNameTools.GIV;
					} else if (ln == "prefix") {
						p.partType = EntityNameTools.PFX;
					} else if (ln == "suffix") {
						p.partType = EntityNameTools.SFX;
					} else if (ln == "delimiter") {
						p.partType = EntityNameTools.DEL;
					}
					XmlAttribute q = np.Attributes["qualifier"];
					if ((q != null) && (q.Value != null)) {
						// Splitting on single spaces reverses the join in setEntityName; two
						// adjacent spaces would produce an empty qualifier entry.
						p.qualifier = q.Value.Split(' ');
					}
					// InnerText flattens any nested markup of the part into its text.
					p.text = np.InnerText;
					nameParts.Add(p);
				}
				// Reassigned after each child, so once the loop ends the array holds every element
				// child in document order; a name element with no child nodes never reaches this
				// assignment.
				name.entityNamePart = (EntityNamePart[])nameParts.ToArray(typeof(EntityNamePart));
			}
			return name;
		}
		#endregion
	}
}
