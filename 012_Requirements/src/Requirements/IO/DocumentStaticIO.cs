/*
 * Reads and writes the sections of a Static requirements document: DataGrid rows, package rules,
 * instance rules, instance display rules and notes, plus an override flag on the PackageRules
 * element. Each get...IO method returns a new ReaderWriter cursor over a path below the document
 * node. Callers read() to move through existing rows and addRecord() before setting values on a
 * new one. Wrappers such as RuleIO, OverFlowDataItemsIO and CustomDataItemsIO sit on a child of
 * the current row; their getters report an absent child as null or a default, and their setters
 * create it on first write. PackageRulesIO caches its wrappers and clears them whenever the cursor
 * moves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Requirements.IO
{
	public class DocumentStaticIO : DocumentIO
	{
        #region public

		/// <summary>
		/// create maps type="Static" to this class, and the blank base constructor writes this
		/// value into a new document's type attribute.
		/// </summary>
		public override DocumentType documentType { get { return DocumentType.Static; } }

		/// <summary>
		/// Constructor used by DocumentHandler
		/// </summary>
		/// <param name="doc"></param>
		internal DocumentStaticIO(XmlDocument doc) : base(doc)
		{
			
		}

        /// <summary>
        /// Builds a blank prototype through the base parameterless constructor, so created is true
        /// and getPackageRulesIO picks the packageRow layout.
        /// </summary>
        public DocumentStaticIO()
        {
        }

        public DocumentStaticIO.DataGridIO getDataGridIO()
        {
            return new DataGridIO(mDocumentNode);
        }

        /// <summary>
        /// The layout test only looks for at least one PackageRules/row element, so an opened
        /// document with no package rules at all also gets the packageRow path.
        /// </summary>
        public DocumentStaticIO.PackageRulesIO getPackageRulesIO()
        {
            // !created -> the document has been opened
            // "PackageRules/packageRow" is the name of the new node for version 3 which supports
            // multiple package-rules in one document
            if(!created)
                if (mDocumentNode.SelectSingleNode("PackageRules/row") != null)//"PackageRules/row" is the name of the node for version 2
                    return new PackageRulesIO(mDocumentNode, "PackageRules/row");
                else //otherwise it must be version 3 or version 3.1 which supports multiple package-rules in one document
                    return new PackageRulesIO(mDocumentNode, "PackageRules/packageRow");

            // Otherwise, the document is new. Use version three which supports multiple package-rules in one document
            return new PackageRulesIO(mDocumentNode, "PackageRules/packageRow");
        }

        public DocumentStaticIO.InstanceRulesIO getInstanceRulesIO()
        {
            return new InstanceRulesIO(mDocumentNode);
        }

        public DocumentStaticIO.InstanceDisplayRulesIO getInstanceDisplayRulesIO()
        {
            return new InstanceDisplayRulesIO(mDocumentNode);
        }

        public NotesIO getNotesIO()
        {
            return new NotesIO(mDocumentNode);
        }

        /// <summary>
        /// Stored as the override attribute of the PackageRules element itself, separate from the
        /// override attribute on individual package rows.
        /// </summary>
        public bool packagesOverride
        {
            get 
            {
                XmlNode node = mDocumentNode["PackageRules"];
                if (node == null)
                    return false;
                XmlAttribute attribute = node.Attributes[kOverride];
                if (attribute == null)
                    return false;

                // A missing element or attribute, or any value other than true in any letter case,
                // reads as false: "TRUE" gives true, "yes" gives false.
                return string.Equals(attribute.Value, "true", StringComparison.OrdinalIgnoreCase);
            }
            set 
            {
                XmlNode node = mDocumentNode["PackageRules"];
                if (node == null)
                    node = mDocumentNode.AppendChild(mDocumentNode.OwnerDocument.CreateElement("PackageRules"));

                XmlAttribute attribute = node.Attributes[kOverride];
                if (attribute == null)
                    attribute = node.Attributes.Append(node.OwnerDocument.CreateAttribute(kOverride));
                
                // bool.ToString yields "True" or "False"; lowercasing stores "true" or "false".
                attribute.Value = value.ToString().ToLower();
            }
        }        

        /// <summary>
        /// Cursor over DataGrid/row. Identifying fields and flags are attributes of the row, while
        /// description, rule, ruleHash and ruleSourceDocuments are child element text.
        /// </summary>
        public class DataGridIO : ReaderWriter, ISimpleRuleIO
        {
            public string publicName { get { return getAttribute("publicName", ""); } set { setAttribute("publicName", value); } }

            public string ruleName { get { return getAttribute("ruleName", ""); } set { setAttribute("ruleName", value); } }

            public string bfoFieldName { get { return getAttribute("bfoFieldName", ""); } set { setAttribute("bfoFieldName", value); } }

            public string formPage { get { return getAttribute("formPage", ""); } set { setAttribute("formPage", value); } }

            public string fuid { get { return getAttribute("fuid", ""); } set { setAttribute("fuid", value); } }

            /// <summary>
            /// generate defaults to true when the attribute is absent, while override and
            /// suppressUI default to false.
            /// </summary>
            public bool generate { get { return getAttribute("generate", true); } set { setAttribute("generate", value); } }

            public string description { get { return getChildText("description", ""); } set { setChildText("description", value); } }

            public string rule { get { return getChildText("rule", ""); } set { setChildText("rule", value); } }

            public string ruleHash { get { return getChildText("ruleHash", ""); } set { setChildText("ruleHash", value); } }

            public string outputFormat { get { return getAttribute("outputFormat", ""); } set { setAttribute("outputFormat", value); } }

            public bool overRide { get { return getAttribute("override", false); } set { setAttribute("override", value); } }

            public bool suppressUI { get { return getAttribute("suppressUI", false); } set { setAttribute("suppressUI", value); } }

            /// <summary>
            /// Builds a new overflow wrapper on every access, on the record being added if there is
            /// one, otherwise on the row last read, so two accesses share no state.
            /// </summary>
            public OverFlowDataItemsIO getOverflowIO { get { OverFlowDataItemsIO overflowIO = new OverFlowDataItemsIO(newNode ?? currentNode, "overflow"); return overflowIO;} }

            public string ruleSourceDocuments { get { return getChildText("ruleSourceDocuments", ""); } set { setChildText("ruleSourceDocuments", value); } }

            public DataGridIO(XmlNode parentNode)
                : base(parentNode, "DataGrid/row")
            {
            }
        }

        /// <summary>
        /// Wraps a single overflow element. Getters return null when no overflow element exists,
        /// which keeps that case apart from an empty value "". Setters write to the element read,
        /// or create it when there is none.
        /// </summary>
        public class OverFlowDataItemsIO : IOverflow
        {
            private ReaderWriter mIO;
            public OverFlowDataItemsIO(XmlNode parentNode,string xpath)
            {                
                mIO = new ReaderWriter(parentNode, xpath);
                // read() positions on the first overflow child, if any; the getters and setters
                // then test currentNode for null to tell whether one was found.
                mIO.read();
            }

            public string behavior
            {
                get
                {
                    if (mIO.currentNode == null)
                        return null;
                    else return mIO.getChildText("behavior", "");
                }
                set
                {
                    if (mIO.currentNode == null)
                        mIO.addRecord();
                    mIO.setChildText("behavior", value);
                }
            }

            public string forwardingMessage
            {
                get
                {
                    if (mIO.currentNode == null)
                        return null;
                    else return mIO.getChildText("forwardingMessage", "");
                }
                set
                {
                    if (mIO.currentNode == null)
                        mIO.addRecord();
                    mIO.setChildText("forwardingMessage", value);
                }
            }
            public string page
            {
                get
                {
                    if (mIO.currentNode == null)
                        return null;
                    else return mIO.getChildText("page", "");
                }
                set
                {
                    if (mIO.currentNode == null)
                        mIO.addRecord();
                    mIO.setChildText("page", value);
                }
            }

            public string title
            {
                get
                {
                    if (mIO.currentNode == null)
                        return null;
                    else return mIO.getChildText("title", "");
                }
                set
                {
                    if (mIO.currentNode == null)
                        mIO.addRecord();
                    mIO.setChildText("title", value);
                }
            }

            public string target
            {
                get
                {
                    if (mIO.currentNode == null)
                        return null;
                    else return mIO.getChildText("target", "");
                }
                set
                {
                    if (mIO.currentNode == null)
                        mIO.addRecord();
                    mIO.setChildText("target", value);
                }
            }
        }

        /// <summary>
        /// Maps customDataItem elements below a parent node to a name-to-text dictionary and back.
        /// </summary>
        public class CustomDataItemsIO : ReaderWriter
        {
            public CustomDataItemsIO(XmlNode _parentNode, string xpath)
                : base(_parentNode, xpath)
            {
            }

            /// <summary>
            /// Dictionary with the Name and the Data representing the items.
            /// </summary>
            public Dictionary<string, string> customDataItems
            {
                get
                {
                    // Reads from parentNode, not from a current row, and scans every
                    // customDataItem child in document order.
                    ReaderWriter rw = new ReaderWriter(parentNode, "customDataItem");
                    string name;
                    string data;
                    Dictionary<string, string> overFlowDataItems = new Dictionary<string, string>();

                    while (rw.read())
                    {
                        name = rw.currentNode.Attributes.GetNamedItem("dataItemName").Value;
                        data = rw.currentNode.InnerText;
                        // Items with an empty or whitespace-only dataItemName are skipped. Two
                        // items with the same name make Dictionary.Add throw ArgumentException.
                        if (name != null && name.Trim() != "")
                            overFlowDataItems.Add(name, data);
                    }

                    return overFlowDataItems;
                }
                set
                {
                    // A null or empty dictionary writes nothing.
                    if (value== null || value.Count == 0)
                        return;

                    ReaderWriter rw = new ReaderWriter(parentNode, "customDataItem");
                    foreach (KeyValuePair<string, string> entry in value)
                    {
                        // Each entry becomes a new customDataItem record, in the dictionary's
                        // enumeration order, with the key in dataItemName and the value as inner
                        // text. The setter has no step that removes existing items.
                        rw.addRecord();
                        rw.setAttribute("dataItemName", entry.Key);
                        rw.newNode.InnerText = entry.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Cursor over package rule rows, at the path chosen by getPackageRulesIO. Each row holds
        /// its own description, rule and ruleHash plus selection and suggestion sub-rules,
        /// customDataItem children and packageID children.
        /// </summary>
        public class PackageRulesIO : ReaderWriter, ISimpleRuleIO
        {	
            /// <summary>
            /// Wrappers built lazily and bound to the row that was current when they were first
            /// requested; read and addRecord reset them.
            /// </summary>
            RuleIO mSelectionRuleIO;
            RuleIO mSuggestionRuleIO;
            CustomDataItemsIO mCustomDataItemIO;

            public PackageRulesIO(XmlNode _parentNode, string xpath)
                : base(_parentNode, xpath)
            {
            }

            public RuleIO getSelectionRuleIO
            {
                get
                {
                    if (mSelectionRuleIO == null)
                        mSelectionRuleIO = new RuleIO(newNode ?? currentNode, "selection");
                    return mSelectionRuleIO;
                }
            }

            public RuleIO getSuggestionRuleIO
            {
                get
                {
                    if (mSuggestionRuleIO == null)
                        mSuggestionRuleIO = new RuleIO(newNode ?? currentNode, "suggestion");
                    return mSuggestionRuleIO;
                }
            }

            public CustomDataItemsIO getCustomDataItemIO
            {
                get
                {
                    if (mCustomDataItemIO == null)
                        mCustomDataItemIO = new CustomDataItemsIO(currentNode, "customDataItem");
                    return mCustomDataItemIO;
                }
            }

            public string[] packageIds
            {
                get
                {
                    ReaderWriter rw = new ReaderWriter(currentNode, "packageID");
                    string id;

                    // ids stays null until a non-blank ID is found, so a row with no usable
                    // packageID returns null, not an empty array. For example, children "A" and "
                    // " give ["A"].
                    List<string> ids = null;
                    while (rw.read())
                    {
                        id = rw.currentNode.InnerText;
                        if (id != null && id.Trim() != "")
                        {
                            if (ids == null)
                                ids = new List<string>();
                            ids.Add(id);
                        }
                    }

                    if (ids == null)
                        return null;
                    else return ids.ToArray();
                }
                set
                {
                    // A null or empty array leaves the row unchanged.
                    if (value == null || value.Length == 0)
                        return;
                    
                    ReaderWriter rw = new ReaderWriter(currentNode, "packageID");
                    for (int i = 0; i < value.Length; ++i )
                    {
                        // Each value becomes a new packageID element under currentNode, appended
                        // in array order.
                        rw.addRecord();
                        rw.newNode.InnerText = value[i];
                    }
                }
            }

            public bool overRide { get { return getAttribute("override", false); } set { setAttribute("override", value); } }

            /// <summary>
            /// The selection and suggestion properties forward to the RuleIO over that child. For a
            /// missing child, string getters return null and bool getters return their defaults;
            /// setters create the child.
            /// </summary>
            public string selectionDescription { get { return getSelectionRuleIO.description; } set { getSelectionRuleIO.description = value; } }

            public string selectionRule { get { return getSelectionRuleIO.rule; } set { getSelectionRuleIO.rule = value; } }

            public string selectionRuleHash { get { return getSelectionRuleIO.ruleHash; } set { getSelectionRuleIO.ruleHash = value; } }

            public bool selectionGenerate { get { return getSelectionRuleIO.generate; } set { getSelectionRuleIO.generate = value; } }

            public bool selectionOverride { get { return getSelectionRuleIO.overRide; } set { getSelectionRuleIO.overRide = value; } }

            public string suggestionDescription { get { return getSuggestionRuleIO.description; } set { getSuggestionRuleIO.description = value; } }

            public string suggestionRule { get { return getSuggestionRuleIO.rule; } set { getSuggestionRuleIO.rule = value; } }

            public string suggestionRuleHash { get { return getSuggestionRuleIO.ruleHash; } set { getSuggestionRuleIO.ruleHash = value; } }

            public bool suggestionGenerate { get { return getSuggestionRuleIO.generate; } set { getSuggestionRuleIO.generate = value; } }

            public bool suggestionOverride { get { return getSuggestionRuleIO.overRide; } set { getSuggestionRuleIO.overRide = value; } }

            /// <summary>
            /// Built from the zero-based currentIndex, so the first row is PackageRule(1). Nothing
            /// is stored, so assignments are ignored.
            /// </summary>
            public string ruleName { get { return "PackageRule(" + (currentIndex + 1) + ")"; } set { } }

            public string description { get { return getChildText("description", ""); } set { setChildText("description", value); } }

            public string rule { get { return getChildText("rule", ""); } set { setChildText("rule", value); } }

            public string ruleHash { get { return getChildText("ruleHash", ""); } set { setChildText("ruleHash", value); } }

            public bool generate { get { return getAttribute("generate", true); } set { setAttribute("generate", value); } }

            public override bool read()
            {
                // Clearing the cache means the next wrapper access binds to the row the cursor
                // moves to, not the previous one.
                mSelectionRuleIO = null;
                mSuggestionRuleIO = null;
                mCustomDataItemIO = null;
                return base.read();
            }

            public override void addRecord()
            {
                // base.addRecord runs first, so wrappers rebuilt afterwards see the new newNode.
                base.addRecord();                
                mSelectionRuleIO = null;
                mSuggestionRuleIO = null;
                mCustomDataItemIO = null;
            }
        }

        /// <summary>
        /// Wraps a single child element of a rule row, such as selection or suggestion, found by
        /// the xpath relative to parentNode.
        /// </summary>
        public class RuleIO : IRule
        {
            private ReaderWriter mIO;
            public RuleIO(XmlNode parentNode, string xpath)
            {
                mIO = new ReaderWriter(parentNode, xpath);
                // Only the first matching child is read; the getters test EOF or currentNode to
                // tell whether it exists.
                mIO.read();
            }

            /// <summary>
            /// An absent element reads as null for ruleName and the text fields, true for generate
            /// and false for override. These match the defaults used when the element exists but
            /// lacks the attribute.
            /// </summary>
            public string ruleName { get { if (mIO.EOF) return null; else return mIO.getAttribute("ruleName", ""); } set { if (mIO.newNode == null) mIO.addRecord(); mIO.setAttribute("ruleName", value); } }

            public bool generate { get { if (mIO.EOF) return true; else return mIO.getAttribute("generate", true); } set { if (mIO.newNode == null) mIO.addRecord(); mIO.setAttribute("generate", value); } }

            /// <summary>
            /// Each setter calls addRecord only while newNode is null, so the first write on this
            /// wrapper creates the element and later writes reuse it.
            /// </summary>
            public string description { get { if (mIO.currentNode == null) return null; else return mIO.getChildText("description", ""); } set { if (mIO.newNode == null) mIO.addRecord(); mIO.setChildText("description", value); } }

            public string rule { get { if (mIO.currentNode == null) return null; else return mIO.getChildText("rule", ""); } set { if (mIO.newNode == null) mIO.addRecord(); mIO.setChildText("rule", value); } }

            public string ruleHash { get { if (mIO.currentNode == null) return null; else return mIO.getChildText("ruleHash", ""); } set { if (mIO.newNode == null) mIO.addRecord(); mIO.setChildText("ruleHash", value); } }

            public bool overRide { get { if (mIO.EOF) return false; else return mIO.getAttribute("override", false); } set { if (mIO.newNode == null) mIO.addRecord(); mIO.setAttribute("override", value); } }
        }

        /// <summary>
        /// Cursor over InstanceRules/row. The rule name comes from the row position, e.g.
        /// InstanceRule(1) for the first row, and cannot be set.
        /// </summary>
        public class InstanceRulesIO : ReaderWriter, ISimpleRuleIO
        {
            public string ruleName { get { return "InstanceRule(" + (currentIndex + 1) + ")"; } set { } }

            public string description { get { return getChildText("description", ""); } set { setChildText("description", value); } }

            public string rule { get { return getChildText("rule", ""); } set { setChildText("rule", value); } }

            public string ruleHash { get { return getChildText("ruleHash", ""); } set { setChildText("ruleHash", value); } }

            public bool generate { get { return getAttribute("generate", true); } set { setAttribute("generate", value); } }

            public bool overRide { get { return getAttribute("override", false); } set { setAttribute("override", value); } }

            public InstanceRulesIO(XmlNode parentNode)
                : base(parentNode, "InstanceRules/row")
            {
            }
        }

        /// <summary>
        /// Cursor over InstanceDisplayRules/row. The name comes from the row position with the
        /// InstanceDisplayRules prefix and cannot be set.
        /// </summary>
        public class InstanceDisplayRulesIO : ReaderWriter, ISimpleRuleIO
        {
            public string ruleName { get { return "InstanceDisplayRules(" + (currentIndex + 1) + ")"; } set { } }

            public string description { get { return getChildText("description", ""); } set { setChildText("description", value); } }

            public string rule { get { return getChildText("rule", ""); } set { setChildText("rule", value); } }

            public string ruleHash { get { return getChildText("ruleHash", ""); } set { setChildText("ruleHash", value); } }

            public bool generate { get { return getAttribute("generate", true); } set { setAttribute("generate", value); } }

            public bool overRide { get { return getAttribute("override", false); } set { setAttribute("override", value); } }

            public InstanceDisplayRulesIO(XmlNode parentNode)
                : base(parentNode, "InstanceDisplayRules/row")
            {
            }
        }

        #endregion
    }
}
