/*
 * Reads and writes the header fields of a clinical document held as an XML DOM in the HL7 v3
 * namespace, plus elements and attributes in a second namespace taken from MMextension.MMNS. Every
 * property resolves an XPath expression through getSingleNode, which uses the shared namespace
 * manager and the navigator over the same document, so initDom must set nav_ and nsmgr_ before any
 * property is touched. Setters follow one pattern: find the target, create any missing ancestors
 * under the document element, then either remove the target for null or write it through
 * setObjectId, setCodedValue or setEntityName. Constructors check or stamp version 2.0,
 * setSectionContent appends body sections, and AsXmlString or AsXmlDom hands back the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;

namespace SyteLio {
    /// <summary>
    /// Exposed to COM with an automatically generated dual class interface under the fixed GUID;
    /// the PermissionSet inheritance demand requires any deriving class to run with full trust.
    /// </summary>
    [System.Serializable()]
    [System.Runtime.InteropServices.Guid("5117EA41-817F-4a78-809E-6D97C16A2CAE")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
    public class HL7CdaV2 : HL7Cda {

        /// <summary>
        /// Namespace given to every HL7 element created here; initDom binds it both as the default
        /// namespace and as the HL7 prefix used in the paths.
        /// </summary>
        private static readonly string HL7NS = "urn:hl7-org:v3";

        /// <summary>
        /// Prefix bindings for all XPath queries; getSingleNode sets it as the context of each
        /// compiled expression, so any prefix used in a path must be registered in initDom.
        /// </summary>
        private XmlNamespaceManager nsmgr_;
        /// <summary>
        /// Navigator over the whole document, used for absolute paths. initDom recreates it
        /// whenever dom_ is replaced, so it reads the document being edited.
        /// </summary>
        private XPathNavigator nav_;
        /// <summary>
        /// Starts as an empty document; initDom either adds a root to it or swaps in the caller's
        /// document.
        /// </summary>
        private XmlDocument dom_ = new XmlDocument();

        /// <summary>
        /// Builds a new document whose only content is an empty ClinicalDocument root stamped with
        /// version 2.0.
        /// </summary>
        public HL7CdaV2() {
            initDom(null);
        }
        /// <summary>
        /// Wraps the given document without copying it, so edits made here show in the caller's
        /// DOM. initDom throws unless the document's version attributes read as 2.0.
        /// </summary>
        public HL7CdaV2(XmlDocument dom) {
            initDom(dom);
        }

        /// <summary>
        /// Strips the structured body and the information recipient, keeping header fields such as
        /// ids, patient and author. The enclosing component element stays in place, so a later
        /// setSectionContent reuses it. Either lookup throws if its path matches more than one
        /// node.
        /// </summary>
        public void blankDocument() {
            XmlNode node = getSingleNode("/HL7:ClinicalDocument/HL7:component/HL7:structuredBody");
            if (node != null) {
                node.ParentNode.RemoveChild(node);
            }
            node = getSingleNode("/HL7:ClinicalDocument/HL7:informationRecipient");
            if (node != null) {
                node.ParentNode.RemoveChild(node);
            }

        }


        //
        // General properties
        //
        public ObjectId DocumentId {
            // Returns null when there is no id element. A missing root or extension attribute is
            // passed on as null.
            get {
                return getObjectId("/HL7:ClinicalDocument/HL7:id");
            }
            set {
                // There is no null branch here, so value must be non-null because setObjectId
                // reads its root and extension. A new id element goes last under the root.
                XmlNode node = getSingleNode("/HL7:ClinicalDocument/HL7:id");
                if (node == null) {
                    XmlNode parent = dom_.DocumentElement;
                    node = dom_.CreateElement("id", HL7NS);
                    parent.AppendChild(node);
                }
                setObjectId((XmlElement)node, value);
            }
        }
        public CodedValue Code {
            get {
                return getCodedValue("/HL7:ClinicalDocument/HL7:code");
            }
            set {
                // A missing element is created first and then removed again on null, so null
                // leaves no code element; otherwise the attributes are rewritten on the element in
                // place.
                XmlNode node = getSingleNode("/HL7:ClinicalDocument/HL7:code");
                if (node == null) {
                    XmlNode parent = dom_.DocumentElement;
                    node = dom_.CreateElement(string.Empty, "code", HL7NS);
                    parent.AppendChild(node);
                }
                if (value == null) {
                    node.ParentNode.RemoveChild(node);
                    return;
                }
                setCodedValue((XmlElement)node, value);
            }
        }
        public string Title {
            get {
                return getString("/HL7:ClinicalDocument/HL7:title");
            }
            set {
                XmlNode node = getSingleNode("/HL7:ClinicalDocument/HL7:title");
                if (node == null) {
                    XmlNode parent = dom_.DocumentElement;
                    node = dom_.CreateElement(string.Empty, "title", HL7NS);
                    parent.AppendChild(node);
                }
                // Null removes the title. Otherwise the text replaces the title's current text.
                if (value == null) {
                    node.ParentNode.RemoveChild(node);
                    return;
                }
                node.InnerText = value;
            }
        }
        public Time EffectiveTime {
            get {
                // An absent value attribute passes null on to TimeTools.createTime.
                string s = getAttributeValue("/HL7:ClinicalDocument/HL7:effectiveTime/@value");
                return TimeTools.createTime(s);
            }
            set {
                // The attribute is made ready before null is tested: a missing effectiveTime
                // element and value attribute are created first, so on null the element stays but
                // loses its value attribute.
                XmlAttribute att = getAttribute("/HL7:ClinicalDocument/HL7:effectiveTime/@value");
                if (att == null) {
                    XmlNode parent = dom_.DocumentElement;
                    XmlNode node = getSingleNode(parent, "HL7:effectiveTime");
                    if (node == null) {
                        node = dom_.CreateElement(string.Empty, "effectiveTime", HL7NS);
                        parent.AppendChild(node);
                    }
                    att = dom_.CreateAttribute("value");
                    node.Attributes.Append(att);
                }
                if ((Time)null == value) {
                    XmlNode node = getSingleNode("/HL7:ClinicalDocument/HL7:effectiveTime");
                    if (node != null) {
                        node.Attributes.Remove(att);
                    }
                }
                else {
                    att.Value = TimeTools.toString(value);
                }
            }
        }
        public ObjectId DocumentSetId {
            get {
                return getObjectId("/HL7:ClinicalDocument/HL7:setId");
            }
            set {
                // Same create-then-remove order as Code: null ends with no setId element.
                XmlNode node = getSingleNode("/HL7:ClinicalDocument/HL7:setId");
                if (node == null) {
                    XmlNode parent = dom_.DocumentElement;
                    node = dom_.CreateElement(string.Empty, "setId", HL7NS);
                    parent.AppendChild(node);
                }
                if (value == null) {
                    node.ParentNode.RemoveChild(node);
                    return;
                }
                setObjectId((XmlElement)node, value);
            }
        }
        public int VersionNumber {
            get {
                // A missing versionNumber reads as 0; a present value must parse as an int or
                // int.Parse throws FormatException.
                string value = getAttributeValue("/HL7:ClinicalDocument/HL7:versionNumber/@value");
                if (value != null) {
                    return int.Parse(value);
                }
                return 0;
            }
            set {
                XmlAttribute att = getAttribute("/HL7:ClinicalDocument/HL7:versionNumber/@value");
                if (att == null) {
                    XmlNode parent = dom_.DocumentElement;
                    XmlNode node = getSingleNode(parent, "HL7:versionNumber");
                    if (node == null) {
                        node = dom_.CreateElement(string.Empty, "versionNumber", HL7NS);
                        parent.AppendChild(node);
                    }
                    att = dom_.CreateAttribute("value");
                    node.Attributes.Append(att);
                }
                // -1 is the removal marker here, not 0: setting -1 drops the value attribute but
                // keeps the element, so the getter then returns 0. Any other number, including 0,
                // is written as text.
                if (value == -1) {
                    XmlNode node = getSingleNode("/HL7:ClinicalDocument/HL7:versionNumber");
                    if (node != null) {
                        node.Attributes.Remove(att);
                    }
                }
                else {
                    att.Value = Convert.ToString(value);
                }
            }
        }

        //
        // Author
        //

        public AuthorProfile Author {
            get {
                // A fresh profile is filled from assignedAuthor; absent parts stay null, so a
                // document without an author yields an empty profile rather than null.
                AuthorProfile author = new AuthorProfile();
                string prefix = "/HL7:ClinicalDocument/HL7:author/HL7:assignedAuthor";
                author.objectId = getObjectId(prefix + "/HL7:id");
                XmlNode nameNode = getSingleNode(prefix + "/HL7:assignedPerson/HL7:name");
                if (nameNode != null) {
                    author.name = getEntityName(nameNode);
                }
                return author;
            }
            set {
                // Finds or creates author and then assignedAuthor, then clears the latter so it
                // holds only what value carries.
                XmlNode parent = dom_.DocumentElement;
                XmlNode node = getSingleNode(parent, "HL7:author");
                if (node == null) {
                    node = dom_.CreateElement(string.Empty, "author", HL7NS);
                    parent.AppendChild(node);
                }
                parent = node;
                node = getSingleNode(parent, "HL7:assignedAuthor");
                if (node == null) {
                    node = dom_.CreateElement(string.Empty, "assignedAuthor", HL7NS);
                    parent.AppendChild(node);
                }
                // RemoveAll drops both the child elements and the attributes of assignedAuthor.
                // value itself must be non-null.
                node.RemoveAll();
                if (value.objectId != null) {
                    XmlElement elt = dom_.CreateElement(string.Empty, "id", HL7NS);
                    node.AppendChild(elt);
                    setObjectId(elt, value.objectId);
                }
                // The name goes under a new assignedPerson, which is why parent moves down one
                // level first.
                if (value.name != null) {
                    parent = node;
                    node = dom_.CreateElement(string.Empty, "assignedPerson", HL7NS);
                    parent.AppendChild(node);
                    XmlElement elt = dom_.CreateElement(string.Empty, "name", HL7NS);
                    setEntityName(elt, value.name);
                    node.AppendChild(elt);
                }
            }
        }

        //
        // Patient
        //

        public Patient Patient {
            get {
                // Each field maps to one child of patient; missing children give null fields, and
                // birthTime is set only when its value attribute is present.
                Patient patient = new Patient();
                string prefix = "/HL7:ClinicalDocument/HL7:recordTarget/HL7:patientRole/HL7:patient";
                patient.id = getObjectId(prefix + "/HL7:id");
                XmlNode nameNode = getSingleNode(prefix + "/HL7:name");
                if (nameNode != null) {
                    patient.name = getEntityName(nameNode);
                }
                patient.administrativeGenderCode = getCodedValue(prefix + "/HL7:administrativeGenderCode");
                patient.maritalStatusCode = getCodedValue(prefix + "/HL7:maritalStatusCode");
                patient.religiousAffiliationCode = getCodedValue(prefix + "/HL7:religiousAffiliationCode");
                patient.raceCode = getCodedValue(prefix + "/HL7:raceCode");
                patient.ethnicGroupCode = getCodedValue(prefix + "/HL7:ethnicGroupCode");
                string timeString = getAttributeValue(prefix + "/HL7:birthTime/@value");
                if (timeString != null) {
                    patient.birthTime = TimeTools.createTime(timeString);
                }
                return patient;
            }
            set {
                // Walks recordTarget, patientRole and patient, creating each level that is
                // missing, then clears patient and rebuilds it.
                XmlNode parent = dom_.DocumentElement;
                XmlNode node = getSingleNode(parent, "HL7:recordTarget");
                if (node == null) {
                    node = dom_.CreateElement(string.Empty, "recordTarget", HL7NS);
                    parent.AppendChild(node);
                }
                parent = node;
                node = getSingleNode(parent, "HL7:patientRole");
                if (node == null) {
                    node = dom_.CreateElement(string.Empty, "patientRole", HL7NS);
                    parent.AppendChild(node);
                }
                parent = node;
                node = getSingleNode(parent, "HL7:patient");
                if (node == null) {
                    node = dom_.CreateElement(string.Empty, "patient", HL7NS);
                    parent.AppendChild(node);
                }
                // Children are appended in a fixed order (id, name, the five codes, birthTime)
                // whatever order they had before; null fields are simply left out.
                node.RemoveAll();
                if (value.id != null) {
                    XmlElement elt = dom_.CreateElement(string.Empty, "id", HL7NS);
                    node.AppendChild(elt);
                    setObjectId(elt, value.id);
                }
                if (value.name != null) {
                    XmlElement elt = dom_.CreateElement(string.Empty, "name", HL7NS);
                    setEntityName(elt, value.name);
                    node.AppendChild(elt);
                }
                if (value.administrativeGenderCode != null) {
                    XmlElement elt = dom_.CreateElement(string.Empty, "administrativeGenderCode", HL7NS);
                    node.AppendChild(elt);
                    setCodedValue(elt, value.administrativeGenderCode);
                }
                if (value.maritalStatusCode != null) {
                    XmlElement elt = dom_.CreateElement(string.Empty, "maritalStatusCode", HL7NS);
                    node.AppendChild(elt);
                    setCodedValue(elt, value.maritalStatusCode);
                }
                if (value.religiousAffiliationCode != null) {
                    XmlElement elt = dom_.CreateElement(string.Empty, "religiousAffiliationCode", HL7NS);
                    node.AppendChild(elt);
                    setCodedValue(elt, value.religiousAffiliationCode);
                }
                if (value.raceCode != null) {
                    XmlElement elt = dom_.CreateElement(string.Empty, "raceCode", HL7NS);
                    node.AppendChild(elt);
                    setCodedValue(elt, value.raceCode);
                }
                if (value.ethnicGroupCode != null) {
                    XmlElement elt = dom_.CreateElement(string.Empty, "ethnicGroupCode", HL7NS);
                    node.AppendChild(elt);
                    setCodedValue(elt, value.ethnicGroupCode);
                }
                // birthTime is written as a value attribute on its own element, in the text form
                // TimeTools.toString returns.
                if (value.birthTime != (Time)null) {
                    XmlElement elt = dom_.CreateElement(string.Empty, "birthTime", HL7NS);
                    node.AppendChild(elt);
                    XmlAttribute att1 = dom_.CreateAttribute("value");
                    att1.Value = TimeTools.toString(value.birthTime);
                    elt.Attributes.Append(att1);
                }
            }
        }
        //
        // Document relationships
        //

        public ObjectId DocumentParentId {
            get {
                return getObjectId("/HL7:ClinicalDocument/HL7:relatedDocument/HL7:parentDocument/HL7:id");
            }
            set {
                // The full path is tried first; only on a miss are relatedDocument, parentDocument
                // and id looked up or created level by level.
                XmlNode node = getSingleNode("/HL7:ClinicalDocument/HL7:relatedDocument/HL7:parentDocument/HL7:id");
                if (node == null) {
                    XmlNode parent = dom_.DocumentElement;
                    node = getSingleNode(parent, "HL7:relatedDocument");
                    if (node == null) {
                        node = dom_.CreateElement(string.Empty, "relatedDocument", HL7NS);
                        parent.AppendChild(node);
                    }
                    parent = node;
                    node = getSingleNode(parent, "HL7:parentDocument");
                    if (node == null) {
                        node = dom_.CreateElement(string.Empty, "parentDocument", HL7NS);
                        parent.AppendChild(node);
                    }
                    parent = node;
                    node = getSingleNode(parent, "HL7:id");
                    if (node == null) {
                        node = dom_.CreateElement(string.Empty, "id", HL7NS);
                        parent.AppendChild(node);
                    }
                }
                // Null removes just the id. If the path did not exist, the chain was just built,
                // so relatedDocument and parentDocument remain behind empty.
                if (value == null) {
                    node.ParentNode.RemoveChild(node);
                    return;
                }
                setObjectId((XmlElement)node, value);
            }
        }
        public ObjectId DocumentParentSetId {
            get {
                return getObjectId("/HL7:ClinicalDocument/HL7:relatedDocument/HL7:parentDocument/HL7:setId");
            }
            set {
                // Same find-or-create walk as DocumentParentId, ending at setId. Both setters
                // share one relatedDocument and parentDocument, so setting one after the other
                // puts id and setId side by side.
                XmlNode node = getSingleNode("/HL7:ClinicalDocument/HL7:relatedDocument/HL7:parentDocument/HL7:setId");
                if (node == null) {
                    XmlNode parent = dom_.DocumentElement;
                    node = getSingleNode(parent, "HL7:relatedDocument");
                    if (node == null) {
                        node = dom_.CreateElement(string.Empty, "relatedDocument", HL7NS);
                        parent.AppendChild(node);
                    }
                    parent = node;
                    node = getSingleNode(parent, "HL7:parentDocument");
                    if (node == null) {
                        node = dom_.CreateElement(string.Empty, "parentDocument", HL7NS);
                        parent.AppendChild(node);
                    }
                    parent = node;
                    node = getSingleNode(parent, "HL7:setId");
                    if (node == null) {
                        node = dom_.CreateElement(string.Empty, "setId", HL7NS);
                        parent.AppendChild(node);
                    }
                }
                if (value == null) {
                    node.ParentNode.RemoveChild(node);
                    return;
                }
                setObjectId((XmlElement)node, value);
            }
        }
        public string DocumentRelationship {
            get {
                return getAttributeValue("/HL7:ClinicalDocument/HL7:relatedDocument/@typeCode");
            }
            set {
                // typeCode lives on relatedDocument itself. Null drops the attribute but leaves
                // the element, creating it first if it was absent.
                XmlAttribute att = getAttribute("/HL7:ClinicalDocument/HL7:relatedDocument/@typeCode");
                if (att == null) {
                    XmlNode parent = dom_.DocumentElement;
                    XmlNode node = getSingleNode(parent, "HL7:relatedDocument");
                    if (node == null) {
                        node = dom_.CreateElement(string.Empty, "relatedDocument", HL7NS);
                        parent.AppendChild(node);
                    }
                    att = dom_.CreateAttribute("typeCode");
                    node.Attributes.Append(att);
                }
                if (value == null) {
                    XmlNode node = getSingleNode("/HL7:ClinicalDocument/HL7:relatedDocument");
                    if (node != null) {
                        node.Attributes.Remove(att);
                    }
                }
                else {
                    att.Value = value;
                }
            }
        }

        //
        // Extension specific
        //
        public ObjectId MediaId {
            get {
                return getObjectId("/HL7:ClinicalDocument/mm:recordSource/mm:externalSourceData/mm:media");
            }
            set {
                // Same walk as the parent-document setters but in the mm namespace, with elements
                // created under the mm prefix; null removes only the media element.
                XmlNode node = getSingleNode("/HL7:ClinicalDocument/mm:recordSource/mm:externalSourceData/mm:media");
                if (node == null) {
                    XmlNode parent = dom_.DocumentElement;
                    node = getSingleNode(parent, "mm:recordSource");
                    if (node == null) {
                        node = dom_.CreateElement("mm", "recordSource", MMextension.MMNS);
                        parent.AppendChild(node);
                    }
                    parent = node;
                    node = getSingleNode(parent, "mm:externalSourceData");
                    if (node == null) {
                        node = dom_.CreateElement("mm", "externalSourceData", MMextension.MMNS);
                        parent.AppendChild(node);
                    }
                    parent = node;
                    node = getSingleNode(parent, "mm:media");
                    if (node == null) {
                        node = dom_.CreateElement("mm", "media", MMextension.MMNS);
                        parent.AppendChild(node);
                    }
                }
                if (value == null) {
                    node.ParentNode.RemoveChild(node);
                    return;
                }
                setObjectId((XmlElement)node, value);
            }
        }

        public ObjectId DocumentModelId {
            get {
                return getObjectId("/HL7:ClinicalDocument/mm:documentModel");
            }
            set {
                // A single mm:documentModel directly under the root; null ends with none.
                XmlNode node = getSingleNode("/HL7:ClinicalDocument/mm:documentModel");
                if (node == null) {
                    XmlNode parent = dom_.DocumentElement;
                    node = dom_.CreateElement("mm", "documentModel", MMextension.MMNS);
                    parent.AppendChild(node);
                }
                if (value == null) {
                    node.ParentNode.RemoveChild(node);
                    return;
                }
                setObjectId((XmlElement)node, value);
            }
        }

        public CodedValue Worktype {
            get {
                return getCodedValue("/HL7:ClinicalDocument/mm:worktype");
            }
            set {
                // Coded value in the mm namespace directly under the root; null ends with no
                // worktype element.
                XmlNode node = getSingleNode("/HL7:ClinicalDocument/mm:worktype");
                if (node == null) {
                    XmlNode parent = dom_.DocumentElement;
                    node = dom_.CreateElement("mm", "worktype", MMextension.MMNS);
                    parent.AppendChild(node);
                }
                if (value == null) {
                    node.ParentNode.RemoveChild(node);
                    return;
                }
                setCodedValue((XmlElement)node, value);
            }
        }

        //
        // Plain document
        //

        public int VersionMajor {
            get {
                // The major number is an mm-qualified attribute on the root. When absent it reads
                // as 2, the value initDom requires, so a document without it passes the check.
                string version = getAttributeValue("/HL7:ClinicalDocument/@mm:major");
                if (version != null) {
                    return int.Parse(version);
                }
                return 2;
            }
            set {
                string v = Convert.ToString(value);
                // Updates the attribute in place when present, otherwise adds it with the mm
                // prefix. No value is rejected here; initDom is what insists on 2.
                XmlAttribute att1 = getAttribute("/HL7:ClinicalDocument/@mm:major");
                if (att1 == null) {
                    XmlElement elt = dom_.DocumentElement; ;
                    XmlAttribute att2 = dom_.CreateAttribute("mm:major", MMextension.MMNS);
                    att2.Value = v;
                    elt.Attributes.Append(att2);
                }
                else {
                    att1.Value = v;
                }
            }
        }

        public int VersionMinor {
            get {
                // An absent minor number reads as 0, again matching what initDom requires.
                string version = getAttributeValue("/HL7:ClinicalDocument/@mm:minor");
                if (version != null) {
                    return int.Parse(version);
                }
                return 0;
            }
            set {
                string v = Convert.ToString(value);
                XmlAttribute att1 = getAttribute("/HL7:ClinicalDocument/@mm:minor");
                if (att1 == null) {
                    XmlElement elt = dom_.DocumentElement; ;
                    XmlAttribute att2 = dom_.CreateAttribute("mm:minor", MMextension.MMNS);
                    att2.Value = v;
                    elt.Attributes.Append(att2);
                }
                else {
                    att1.Value = v;
                }
            }
        }

        public Property[] CustomProperties {
            get {
                // Null comes back when there is no customerADT element; otherwise MMextension
                // builds the array from that element.
                XmlNode parentNode = getSingleNode("/HL7:ClinicalDocument/mm:customerADT");
                if (parentNode != null) {
                    return MMextension.getProperty(dom_, parentNode);
                }
                return null;
            }
            set {
                // The old customerADT is removed before anything is written, so each set replaces
                // the whole list; null only removes it.
                XmlElement elt = dom_.DocumentElement;
                XmlNode parentNode = getSingleNode("/HL7:ClinicalDocument/mm:customerADT");
                if (parentNode != null) {
                    elt.RemoveChild(parentNode);
                }
                if (value != null) {
                    parentNode = dom_.CreateElement("mm","customerADT",MMextension.MMNS);
                    elt.AppendChild(parentNode);
                    MMextension.setProperty(dom_, parentNode, value);
                }
            }
        }

        /// <summary>
        /// Top-level sections only; the subsection arrays are passed as null so no nested
        /// components are made.
        /// </summary>
        public void setSectionContent(CodedValue[] sectionCodeArray, string[] sectionTitleArray, string[] sectionContentArray) {
            setSectionContent(sectionCodeArray, sectionTitleArray, sectionContentArray,null,null,null);
        }
        /// <summary>
        /// Section n takes index n of all three arrays, which must match in length or a plain
        /// Exception is thrown before the DOM is touched. Sections are appended after any already
        /// in structuredBody rather than replacing them. Example: two codes, two titles and two
        /// contents give structuredBody holding two component elements, each with one section.
        /// </summary>
        public void setSectionContent(CodedValue[] sectionCodeArray, string[] sectionTitleArray, string[] sectionContentArray, CodedValue[][] subSectionCodeArray, string[][] subSectionTitleArray, string[][] subSectionContentArray) {
            if ((sectionCodeArray.Length != sectionTitleArray.Length) || (sectionCodeArray.Length != sectionContentArray.Length)) {
                throw new Exception("Arrays are of different size.");
            }
            // component and structuredBody are found or created once; blankDocument removes only
            // structuredBody, so a later call rebuilds it under the kept component.
            XmlNode parent = dom_.DocumentElement;
            XmlNode node1 = getSingleNode(parent, "HL7:component");
            if (node1 == null) {
                node1 = dom_.CreateElement("component", HL7NS);
                parent.AppendChild(node1);
            }
            XmlNode node = getSingleNode(node1, "HL7:structuredBody");
            if (node == null) {
                node = dom_.CreateElement("structuredBody", HL7NS);
                node1.AppendChild(node);
            }
            for (int n = 0; n < sectionCodeArray.Length; n++) {
                XmlNode componentNode = dom_.CreateElement("component", HL7NS);
                XmlNode sectionNode = createSectionElement(sectionCodeArray[n], sectionTitleArray[n], sectionContentArray[n]);
                componentNode.AppendChild(sectionNode);
                node.AppendChild(componentNode);
                // Subsections are optional per section: a null outer array or a null entry n skips
                // them. When entry n is present, the title and content arrays must have an entry n
                // of the same length, or the check throws after section n is already in the DOM.
                // Each subsection becomes a component appended to the section after its text
                // element.
                if (subSectionCodeArray != null && subSectionCodeArray[n] != null) {
                    if ((subSectionCodeArray[n].Length != subSectionTitleArray[n].Length) || (subSectionCodeArray[n].Length != subSectionContentArray[n].Length)) {
                        throw new Exception("Arrays are of different size.");
                    }
                    for (int s = 0; s < subSectionCodeArray[n].Length; s++) {
                        XmlNode subComponentNode = dom_.CreateElement("component", HL7NS);
                        subComponentNode.AppendChild(createSectionElement(subSectionCodeArray[n][s], subSectionTitleArray[n][s], subSectionContentArray[n][s]));
                        sectionNode.AppendChild(subComponentNode);
                    }
                }
            }
        }

        /// <summary>
        /// Builds section holding code, title and text, with text holding paragraph holding
        /// content. codedValue must be non-null; its three fields become attributes of code. The
        /// content string goes into the innermost element, and only the outermost text element is
        /// attached here since the rest already hang under it.
        /// </summary>
        private XmlNode createSectionElement(CodedValue codedValue, string title, string content) {
            XmlNode sectionNode = dom_.CreateElement("section", HL7NS);
            XmlNode codeNode = dom_.CreateElement("code", HL7NS);
            addAttribute(dom_, codeNode, "code", codedValue.code);
            addAttribute(dom_, codeNode, "codeSystem", codedValue.codeSystem);
            addAttribute(dom_, codeNode, "displayName", codedValue.displayName);
            sectionNode.AppendChild(codeNode);
            XmlNode titleNode = dom_.CreateElement("title", HL7NS);
            titleNode.InnerText = title;
            sectionNode.AppendChild(titleNode);
            String[] subPath = new String[] { "text", "paragraph", "content" };
            XmlNode[] subNodeArray = createElements(dom_, subPath, HL7NS);
            subNodeArray[2].InnerText = content;
            sectionNode.AppendChild(subNodeArray[0]);
            return sectionNode;
        }

        /// <summary>
        /// Appends one unqualified attribute; XmlAttributeCollection.Append replaces an existing
        /// attribute of the same name.
        /// </summary>
        static private void addAttribute(XmlDocument dom_, XmlNode node, string attName, string attVal) {
            XmlAttribute att = dom_.CreateAttribute(attName);
            att.Value = attVal;
            node.Attributes.Append(att);
        }
        /// <summary>
        /// Returns the chain outermost first: for {"text","paragraph","content"} index 0 is text
        /// holding paragraph, which holds content at index 2. Only index 0 has no parent, so the
        /// caller attaches it. An empty path gives an empty array.
        /// </summary>
        static private XmlNode[] createElements(XmlDocument dom_, string[] contentPath, string ns) {
            XmlNode[] nodeArray = new XmlNode[contentPath.Length];
            for (int n = 0; n != contentPath.Length; n++) {
                nodeArray[n] = dom_.CreateElement(contentPath[n], ns);
                if (n > 0) {
                    nodeArray[n - 1].AppendChild(nodeArray[n]);
                }
            }
            return nodeArray;
        }


        /// <summary>
        /// OuterXml starts with "&lt;?xml" only when the document has a declaration node; otherwise
        /// a version 1.0, utf-8 declaration and a newline are put in front of the text.
        /// </summary>
        public string AsXmlString() {
            if (dom_.OuterXml.StartsWith("<?xml")) {
                return dom_.OuterXml;
            }
            return string.Format("<?xml version=\"1.0\" encoding=\"utf-8\" ?>{0}{1}", Environment.NewLine, dom_.OuterXml);
        }
        /// <summary>
        /// Returns the live document, not a copy; changes made through it are seen by every
        /// property because nav_ reads the same DOM.
        /// </summary>
        public XmlDocument AsXmlDom() {
            return dom_;
        }

        //
        // Implementation
        //

        private ObjectId getObjectId(string path) {
            // The cast expects the path to select an element; missing root or extension attributes
            // are passed on as null.
            XmlElement elt = (XmlElement)getSingleNode(path);
            if (elt == null) {
                return null;
            }
            XmlAttribute rootAtt = elt.Attributes["root"];
            XmlAttribute extAtt = elt.Attributes["extension"];
            return ObjectIdTools.construct((rootAtt == null) ? null : rootAtt.Value, (extAtt == null) ? null : extAtt.Value);
        }

        /// <summary>
        /// Append replaces an attribute of the same name, so calling this on an existing element
        /// overwrites root and extension rather than adding second copies. oid must be non-null.
        /// </summary>
        private void setObjectId(XmlElement elt, ObjectId oid) {
            XmlAttribute rootAtt = dom_.CreateAttribute("root");
            rootAtt.Value = oid.root;
            XmlAttribute extAtt = dom_.CreateAttribute("extension");
            extAtt.Value = oid.extension;
            elt.Attributes.Append(rootAtt);
            elt.Attributes.Append(extAtt);
        }

        private CodedValue getCodedValue(string path) {
            // A missing element gives null; a present element gives a CodedValue with null for
            // each of code, codeSystem and displayName that is absent.
            XmlElement elt = (XmlElement)getSingleNode(path);
            if (elt == null) {
                return null;
            }
            XmlAttribute codeAtt = elt.Attributes["code"];
            XmlAttribute csAtt = elt.Attributes["codeSystem"];
            XmlAttribute csnAtt = elt.Attributes["codeSystemName"];
            XmlAttribute dnAtt = elt.Attributes["displayName"];
            CodedValue cv = new CodedValue();
            cv.code = (codeAtt == null) ? null : codeAtt.Value;
            cv.codeSystem = (csAtt == null) ? null : csAtt.Value;
            cv.displayName = (dnAtt == null) ? null : dnAtt.Value;
            return cv;
        }

        /// <summary>
        /// Only non-null parts become attributes, and a null field removes the value the element
        /// already had.
        /// </summary>
        private void setCodedValue(XmlElement elt, CodedValue cv) {
            string s;
            // Example: a CodedValue with code set and displayName null, written to an element that
            // had both, leaves only code and any codeSystem from cv.
            if ((s = cv.code) != (string)null) {
                XmlAttribute att = dom_.CreateAttribute("code");
                att.Value = cv.code;
                elt.Attributes.Append(att);
            }
            else {
                elt.RemoveAttribute("code");
            }
            if ((s = cv.codeSystem) != (string)null) {
                XmlAttribute att = dom_.CreateAttribute("codeSystem");
                att.Value = s;
                elt.Attributes.Append(att);
            }
            else {
                elt.RemoveAttribute("codeSystem");
            }
            if ((s = cv.displayName) != (string)null) {
                XmlAttribute att = dom_.CreateAttribute("displayName");
                att.Value = s;
                elt.Attributes.Append(att);
            }
            else {
                elt.RemoveAttribute("displayName");
            }
        }

        private string getString(string path) {
            // InnerText joins the text of all descendants, so any markup inside the element is
            // flattened.
            XmlElement elt = (XmlElement)getSingleNode(path);
            if (elt == null) {
                return null;
            }
            return elt.InnerText;
        }
        private string getAttributeValue(string path) {
            XmlAttribute att = getAttribute(path);
            if (att == null) {
                return null;
            }
            return att.Value;
        }
        /// <summary>
        /// Null when nothing matches; a match that is not an attribute, such as an element path,
        /// throws ArgumentException.
        /// </summary>
        private XmlAttribute getAttribute(string path) {
            XmlNode node = getSingleNode(path);
            if (node == null) {
                return null;
            }
            if (node.NodeType == XmlNodeType.Attribute) {
                return (XmlAttribute)node;
            }
            throw new ArgumentException(string.Format("Path '{0}' does not point to an attribute", path));
        }

        /// <summary>
        /// The path is evaluated relative to node, so callers pass names such as HL7:author rather
        /// than absolute paths. A null node falls back to the document navigator, where a relative
        /// path starts at the document node.
        /// </summary>
        private XmlNode getSingleNode(XmlNode node, string path) {
            if (node == null) {
                return getSingleNode(path);
            }
            XPathNavigator nav = node.CreateNavigator();
            return getSingleNode(nav, path);
        }
        private XmlNode getSingleNode(string path) {
            return getSingleNode(nav_, path);
        }
        /// <summary>
        /// Every call compiles the path and attaches nsmgr_, so all prefixes must be registered
        /// there. Zero matches gives null, one gives the underlying XmlNode, and two or more throws
        /// ArgumentException, so any lookup of an element that appears twice throws.
        /// </summary>
        private XmlNode getSingleNode(XPathNavigator nav, string path) {
            XPathExpression exp = nav.Compile(path);
            exp.SetContext(nsmgr_);
            XPathNodeIterator iter = nav.Select(exp);
            int count = iter.Count;
            if (count == 0) {
                return null;
            }
            else if (count == 1) {
                iter.MoveNext();
                XPathNavigator navCurrent = iter.Current;
                // The cast to IHasXmlNode holds for navigators created from an XmlDocument or its
                // nodes, which are the only kind used here.
                return ((IHasXmlNode)navCurrent).GetNode();
            }
            throw new ArgumentException(string.Format("Expression '{0}' lead to more than one node", path));
        }

        private void initDom(XmlDocument dom) {
            // Binds every prefix the paths use: HL7, voc, xsi and mm, with HL7NS also as the
            // default.
            nsmgr_ = new XmlNamespaceManager(dom_.NameTable);
            // Default is HL7NS.
            nsmgr_.AddNamespace(string.Empty, HL7NS);
            nsmgr_.AddNamespace("HL7", HL7NS);
            nsmgr_.AddNamespace("voc", "urn:hl7-org:v3/voc");
            nsmgr_.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            nsmgr_.AddNamespace("mm", MMextension.MMNS);
            // A new document gets a bare ClinicalDocument root, and nav_ is created only after
            // that root exists.
            if (dom == null) {
                XmlElement elt = dom_.CreateElement("ClinicalDocument", HL7NS);
                dom_.AppendChild(elt);
                nav_ = dom_.CreateNavigator();
            }
            else {
                dom_ = dom;
                // nav_ must point at the supplied document before the version getters run, because
                // they query through it. Missing version attributes read as 2 and 0 and so pass.
                nav_ = dom_.CreateNavigator();
                int major = VersionMajor;
                int minor = VersionMinor;
                if (major != 2) {
                    throw new Exception("CDA major version must be 2, not " + major);
                }
                if (minor != 0) {
                    throw new Exception("CDA minor version must be 0, not "+minor);
                }
            }
            // Stamps 2.0 in both cases, adding the mm attributes to a supplied document that
            // lacked them.
            VersionMajor = 2;
            VersionMinor = 0;
        }

        /// <summary>
        /// Writes the use attribute and one child element per name part, in array order. partType
        /// is compared with the EntityNameTools constants; any other value throws
        /// ArgumentException, by which point earlier parts are already appended to node.
        /// </summary>
        private void setEntityName(XmlNode node, EntityName name) {
            if (name.use != null) {
                XmlAttribute att = dom_.CreateAttribute("use");
                att.Value = name.use;
                node.Attributes.Append(att);
            }
            EntityNamePart[] partArray = name.entityNamePart;
            if (partArray != null) {
                foreach (EntityNamePart part in partArray) {
                    string code = part.partType;
                    XmlElement elt;
                    if (code == EntityNameTools.FAM) {
                        elt = dom_.CreateElement(string.Empty, "family", HL7NS);
                    }
                    else if (code == EntityNameTools.GIV) {
                        elt = dom_.CreateElement(string.Empty, "given", HL7NS);
                    }
                    else if (code == EntityNameTools.PFX) {
                        elt = dom_.CreateElement(string.Empty, "prefix", HL7NS);
                    }
                    else if (code == EntityNameTools.SFX) {
                        elt = dom_.CreateElement(string.Empty, "suffix", HL7NS);
                    }
                    else if (code == EntityNameTools.DEL) {
                        elt = dom_.CreateElement(string.Empty, "delimiter", HL7NS);
                    }
                    else {
                        throw new ArgumentException(string.Format("Unkown entity name part type {0}", code));
                    }
                    if (part.qualifier != null) {
                        string s = "";
                        // Qualifiers are joined with spaces and the result is trimmed. For example
                        // {"BR","CL"} becomes "BR CL". A result that is empty after trimming adds
                        // no attribute.
                        foreach (string qual in part.qualifier) {
                            s += qual + " ";
                        }
                        s = s.Trim();
                        if (s.Length > 0) {
                            XmlAttribute qualAtt = dom_.CreateAttribute("qualifier");
                            qualAtt.Value = s;
                            elt.Attributes.Append(qualAtt);
                        }
                    }
                    // A null text leaves the part's element empty.
                    if (part.text != null) {
                        elt.InnerText = part.text;
                    }
                    node.AppendChild(elt);
                }
            }

        }
        /// <summary>
        /// Reverses setEntityName: each element child becomes a part typed from its local name, in
        /// document order. Other node kinds such as text or comments are skipped.
        /// </summary>
        private EntityName getEntityName(XmlNode node) {
            EntityName name = new EntityName();
            XmlAttribute useAtt = node.Attributes["use"];
            if (useAtt != null) {
                name.use = useAtt.Value;
            }
            ArrayList parts = new ArrayList();
            XmlNodeList list = node.ChildNodes;
            for (int n = 0; n < list.Count; n++) {
                XmlNode child = list[n];
                if (child != null && child.NodeType == XmlNodeType.Element) {
                    EntityNamePart part = new EntityNamePart();
                    // An element with any other local name is still added, with partType left
                    // unset.
                    string ln = child.LocalName;
                    if (ln == "family") {
                        part.partType = EntityNameTools.FAM;
                    }
                    else if (ln == "given") {
                        part.partType = EntityNameTools.GIV;
                    }
                    else if (ln == "prefix") {
                        part.partType = EntityNameTools.PFX;
                    }
                    else if (ln == "suffix") {
                        part.partType = EntityNameTools.SFX;
                    }
                    else if (ln == "delimiter") {
                        part.partType = EntityNameTools.DEL;
                    }
                    XmlAttribute att = child.Attributes["qualifier"];
                    if (att != null && att.Value != null) {
                        // Splits on single spaces, so "BR CL" gives {"BR","CL"}; an element
                        // without the attribute leaves qualifier null.
                        part.qualifier = att.Value.Split(' ');
                    }
                    // InnerText is an empty string, not null, for an element with no text, so a
                    // part written with null text reads back as empty.
                    part.text = child.InnerText;
                    parts.Add(part);
                }
                // The array is rebuilt from the list after each child node, so after the loop it
                // holds every part gathered; with no child nodes at all it is never assigned.
                name.entityNamePart = (EntityNamePart[])parts.ToArray(typeof(EntityNamePart));
            }
            return name;
        }
    }
}
