/*
 * Opens a requirements XML document, picks a reader subclass by inspecting its root element, and
 * exposes the document's header attributes and several sections as typed properties. The static
 * create methods load or parse the XML, then dispatch on the root element name, and for
 * requirements roots on the document node's type attribute, to a concrete subclass. That
 * subclass's constructor runs the protected constructor, which finds the same node create
 * inspected, wraps it in a ReaderWriter and reads it, so header properties work at once. Section
 * accessors return fresh ReaderWriter cursors over paths below that node, and save writes the
 * whole tree back as tab-indented UTF-8.
 */
using System;
using System.Text;
using System.Xml;
using System.IO;

namespace Requirements.IO
{
    /// <summary>
    /// Base class that gives a strongly typed interface for reading requirements documents.
    /// </summary>
    public abstract class DocumentIO
    {
        #region public

        /// <summary>
        /// The XML document type -> each will be implemented separately
        /// </summary>
        abstract public DocumentType documentType { get; }

        /// <summary>
        /// Gets the xml document being reader.
        /// </summary>
        public XmlDocument xmlDocument { get { return mDocument; } }

        /// <summary>
        /// True for documents built by the parameterless constructor, which are new prototypes; the
        /// XmlDocument constructor sets it false.
        /// </summary>
        public bool created { get { return mCreated; } }

        /// <summary>
        /// Header attributes below all live on the node mReader was read onto:
        /// requirements/document, or the Pages or Sessions root element. Each string getter passes
        /// an empty-string default to getAttribute.
        /// </summary>
        public string transactionSchemaUri
        {
            get { return mReader.getAttribute(kTransactionSchemaUri, ""); }
            set { mReader.setAttribute(kTransactionSchemaUri, value); }
        }

        public string formName
		{
			get { return mReader.getAttribute(kFormNameTag, ""); }
			set { mReader.setAttribute(kFormNameTag, value); }
		}

		public string revisionDate
		{
			get { return mReader.getAttribute(kRevisionDateTag, ""); }
			set { mReader.setAttribute(kRevisionDateTag, value); }
		}

		public string documentID
		{
			get { return mReader.getAttribute(kDocumentIDTag, ""); }
			set { mReader.setAttribute(kDocumentIDTag, value); }
		}

		public string documentDisplayName
		{
			get { return mReader.getAttribute(kDocumentDisplayNameTag, ""); }
			set { mReader.setAttribute(kDocumentDisplayNameTag, value); }
		} 
		public string documentStyle
		{
            // Passes a fixed style name rather than an empty string as the default, so a document
            // without a documentStyle attribute still reports a style.
            get { return mReader.getAttribute(kDocumentStyle, "BririzoStandard"); }
			set { mReader.setAttribute(kDocumentStyle, value); }
		}


        public string state
        {
            get { return mReader.getAttribute(kStateTag, ""); }
            set { mReader.setAttribute(kStateTag, value); }
        }

        public string xtemplatePath
        {
            get { return mReader.getAttribute(kXTemplatePathTag, ""); }
            set { mReader.setAttribute(kXTemplatePathTag, value); }
        }

        public string organization
        {
            get { return mReader.getAttribute(kOrganization, ""); }
            set { mReader.setAttribute(kOrganization, value); }
        }

        public Boolean overRide
        {
            // Uses the bool overload on the attribute named override, with false as the default.
            get { return mReader.getAttribute(kOverride, false); }
            set { mReader.setAttribute(kOverride, value); }
        }

        /// <summary>
        /// Parses in-memory XML the same way create(path) loads a file. PreserveWhitespace keeps
        /// whitespace-only text nodes in the tree, so save writes them back out. Malformed XML
        /// makes LoadXml throw before any dispatch.
        /// </summary>
        public static DocumentIO createFromXmlString(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;            
            doc.LoadXml(xml);
            return DocumentIO.create(doc);
        }

		public static DocumentIO create(String path)
		{
			XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
			// Load throws for a missing or unreadable file or malformed XML, so no reader is
			// returned in that case.
			doc.Load(path);
            return DocumentIO.create(doc);
		}

		/// <summary>
		/// Chooses the reader class. doc[name] yields the child element of that name, so each test
		/// checks the root element's name, in the order requirements, Pages, Sessions. These tests
		/// must stay in step with the protected constructor, which repeats them to find its node.
		/// </summary>
		public static DocumentIO create(XmlDocument doc)
		{
			if (doc[kRootNodeName] != null)
			{
				XmlElement node = doc[kRootNodeName][kDocumentNodeName];
				if (node != null)
				{
					XmlAttribute attribute = node.Attributes["type"];
					if (attribute != null)
					{
						// The comparison is case-sensitive against the enum name: type="Static"
						// gives DocumentStaticIO, while "static" or any other value reaches the
						// unknown-type exception.
						if (attribute.Value == DocumentType.Static.ToString())
							return new DocumentStaticIO(doc);
						if (attribute.Value == DocumentType.Dynamic.ToString())
							return new DocumentDynamicIO(doc);

						throw new Exception("Error creating document reader. Unknown document type.");
					}
				}
			}
            else if (doc[kScreenDefRoot] != null)
            {
                // A Pages root only counts as a screen definition when it has a Page child; an
                // empty Pages root falls through to the unknown-format exception.
                XmlElement node = doc[kScreenDefRoot][kScreenDefPage];
                if (node != null)
                {
                    return new DocumentScreenDefIO(doc);
                }
            }
            else if (doc[kInterfacesRoot] != null)
            {
                XmlElement node = doc[kInterfacesRoot][kInterfacesSession];
                if (node != null)
                {
                    return new DocumentInterfacesIO(doc);
                }
            }

			// Reached for an unrecognised root, a requirements root without a document node or
			// type attribute, or a Pages or Sessions root missing its expected child. Because the
			// branches are else-if, a requirements root is never retried as another format.
			throw new Exception("Error creating document reader. Unknown document format.");
		}

        public DocumentIO.SchemaRequestIO getSchemaRequestIO()
        {
            // Unlike the other section readers, this one is rooted at the document's root element,
            // not at mDocumentNode, so in a requirements document SchemaRequests sits beside the
            // document node rather than inside it.
            return new SchemaRequestIO(mDocument.DocumentElement);
        }

        public DocumentIO.CommonFileIO getCommonFileIO()
        {
            // Each call constructs a new cursor, so the current row is not shared between calls.
            return new CommonFileIO(mDocumentNode);
        }

        public DocumentIO.TransactionXmlIO getTransactionXmlIO()
        {
            return new TransactionXmlIO(mDocumentNode);
        }

        public DocumentIO.XtmpXmlIO getXtmpXmlIO()
        {
            return new XtmpXmlIO(mDocumentNode);
        }

		/// <summary>
		/// Writes the document to the disk.
		/// </summary>
		/// <param name="path"></param>
		public void save(string path)
		{
			// FileMode.Create replaces an existing file of that name. The using block closes the
			// file even if writing throws.
			using (FileStream  stream = new FileStream (path, FileMode.Create))
			{
				save(stream);
			}
		}

        public virtual void save(Stream s)
        {
            // Disposing the XmlWriter flushes it. The caller's stream is left open, since
            // XmlWriterSettings.CloseOutput defaults to false.
            XmlWriterSettings settings = new XmlWriterSettings() { Indent = true, IndentChars = "\t", Encoding = Encoding.UTF8 };
            using (XmlWriter writer = XmlWriter.Create(s, settings))
                mDocument.WriteTo(writer);
        }

        /// <summary>
        /// Cursor over SchemaRequests/row elements. status is an attribute of the row; every other
        /// field is the text of a same-named child element.
        /// </summary>
        public class SchemaRequestIO : ReaderWriter
        {
            public string status    { get { return getAttribute("status", ""); } set { setAttribute("status", value); } }
            public string requester { get { return getChildText("requester", ""); } set { setChildText("requester", value); } }
            public string sr        { get { return getChildText("sr", ""); } set { setChildText("sr", value); } }
            public string changeType { get { return getChildText("changeType", ""); } set { setChildText("changeType", value); } }
            public string schema     { get { return getChildText("schema", ""); } set { setChildText("schema", value); } }
            public string proposedSchemaPath { get { return getChildText("proposedSchemaPath", ""); } set { setChildText("proposedSchemaPath", value); } }
            public string formID { get { return getChildText("formID", ""); } set { setChildText("formID", value); } }
            public string fieldName { get { return getChildText("fieldName", ""); } set { setChildText("fieldName", value); } }
            public string description { get { return getChildText("description", ""); } set { setChildText("description", value); } }
            public string dataType { get { return getChildText("dataType", ""); } set { setChildText("dataType", value); } }
            public string possibleValues { get { return getChildText("possibleValues", ""); } set { setChildText("possibleValues", value); } }
            public string possibleValueStateLimitation { get { return getChildText("possibleValueStateLimitation", ""); } set { setChildText("possibleValueStateLimitation", value); } }
            public string additionalNotes { get { return getChildText("additionalNotes", ""); } set { setChildText("additionalNotes", value); } }
            public string approvedSchemaPath { get { return getChildText("approvedSchemaPath", ""); } set { setChildText("approvedSchemaPath", value); } }

            public SchemaRequestIO(XmlNode parentNode)
                : base(parentNode, "SchemaRequests/row")
            {
            }
            
        }

        /// <summary>
        /// Cursor over CommonFiles/file elements below the document node. Only the localPath child
        /// is exposed.
        /// </summary>
        public class CommonFileIO : ReaderWriter 
        {
            public string localPath { get { return getChildText("localPath", ""); } set { setChildText("localPath", value); } }

            public CommonFileIO(XmlNode parentNode)
                : base(parentNode, "CommonFiles/file")
            {
            }
        }

        /// <summary>
        /// Cursor over Transaction elements, each wrapping an embedded XML tree as its element
        /// child.
        /// </summary>
        public class TransactionXmlIO : ReaderWriter
        {
            public string name { get { return getAttribute("name", ""); } set { setAttribute("name", value); } }

            public XmlNode transactionRootNode
            {
                get 
                {
                    foreach (XmlNode n in currentNode.ChildNodes)
                        // can be element or CDATA; only the element is returned
                        if (n.NodeType == XmlNodeType.Element)
                            return n;
                    // Null means the row holds no element child, for example only CDATA.
                    return null; 
                }
                set
                {
                    // Writing targets newNode, the record made by addRecord, not the row the
                    // getter reads, so replacing a tree needs a new record first.
                    if (newNode == null)
                        throw new Exception("Must call 'ReaderWriter.addRecord' before modifying values.");
                    // All existing children are removed first, so the record ends up with exactly
                    // one element child, which is the one the getter returns.
                    while (newNode.FirstChild != null) // can be element or CDATA
                        newNode.RemoveChild(newNode.FirstChild);
                    // ImportNode with deep=true copies the value into this document, because a
                    // node owned by another XmlDocument cannot be appended directly. The caller's
                    // node is left unchanged.
                    newNode.AppendChild(newNode.OwnerDocument.ImportNode(value, true));
                }
            }

            public TransactionXmlIO(XmlNode parentNode)
                : base(parentNode, "Transaction")
            {
            }
        }

        public class XtmpXmlIO : ReaderWriter
        {   
            /// <summary>
            /// Works like transactionRootNode, but on XTMP elements: it reads the first element
            /// child of the current row and replaces all children of the new record.
            /// </summary>
            public XmlNode xtmpRootNode
            {
                get
                {
                    foreach (XmlNode n in currentNode.ChildNodes)
                        if (n.NodeType == XmlNodeType.Element)
                            return n;
                    return null;
                }
                set
                {
                    if (newNode == null)
                        throw new Exception("Must call 'ReaderWriter.addRecord' before modifying values.");
                    while (newNode.FirstChild != null)                    
                        newNode.RemoveChild(newNode.FirstChild);
                    
                    newNode.AppendChild(newNode.OwnerDocument.ImportNode(value, true));
                }
            }

            public string InheritedFieldHash { get { return getAttribute("InheritedFieldHash", ""); } set { setAttribute("InheritedFieldHash", value); } }

            public XtmpXmlIO(XmlNode parentNode)
                : base(parentNode, "XTMP")
            {
            }
        }

        #endregion
		#region internal

		/// <summary>
		/// Element names used both by create to recognise a format and by the constructor to find
		/// its node, so changing one value affects both.
		/// </summary>
		internal const string kRootNodeName         = "requirements";
		internal const string kDocumentNodeName     = "document";

        internal const string kScreenDefRoot = "Pages";
        internal const string kScreenDefPage = "Page";
        internal const string kInterfacesRoot = "Sessions";
        internal const string kInterfacesSession = "Session";        

		/// <summary>
		/// Attribute names read and written by the header properties on the reader node.
		/// </summary>
		internal const string kFormNameTag          = "formName";
		internal const string kRevisionDateTag      = "revisionDate";
		internal const string kDocumentIDTag        = "documentID";
        internal const string kStateTag             = "state";
        internal const string kXTemplatePathTag     = "xTemplatePath";
		internal const string kDocumentDisplayNameTag= "documentDisplayName";
		internal const string kDocumentStyle        = "documentStyle";
        internal const string kTransactionSchemaUri = "transactionSchemaUri";        
        internal const string kOrganization         = "organization";
        internal const string kOverride             = "override";

        XmlDocument mDocument;
        bool mCreated; // If true, the document is a new prototype. It is not a valid document until it has been saved. Loaded documents are always valid
        /// <summary>
        /// Parent node for most section readers: the document element under requirements, or the
        /// Pages or Sessions root itself.
        /// </summary>
        protected XmlNode mDocumentNode;
        /// <summary>
        /// Positioned on the same node as mDocumentNode; it backs every header property.
        /// </summary>
        protected ReaderWriter mReader;

		 /// <summary>
        /// Setup the reader hierarchy
        /// </summary>
        /// <param name="doc"></param>
		internal DocumentIO(XmlDocument doc) 
		{
            mCreated = false;
            mDocument = doc;
            // Uses the same root tests in the same order as create, so the node found here is the
            // one create checked.
            if (doc[kRootNodeName] != null)
            {
                mDocumentNode = doc[kRootNodeName][kDocumentNodeName];
                mReader = new ReaderWriter(doc, kRootNodeName + "/" + kDocumentNodeName);
            }
            else if (doc[kScreenDefRoot] != null)
            {
                mDocumentNode = doc[kScreenDefRoot];
                mReader = new ReaderWriter(doc, kScreenDefRoot);
            }
            else if (doc[kInterfacesRoot] != null)
            {
                mDocumentNode = doc[kInterfacesRoot];
                mReader = new ReaderWriter(doc, kInterfacesRoot);
            }
            // read() positions the reader on that node, so the header getters and setters have a
            // row to act on.
            mReader.read();
		}

        /// <summary>
        /// Setup a blank document
        /// </summary>
        internal DocumentIO()
        {
            mCreated = true;
            mDocument = new XmlDocument();
            // addRecord must run before mDocumentNode is looked up, because the lookup indexes
            // requirements/document and would dereference null if those elements did not yet
            // exist.
            mReader = new ReaderWriter(mDocument, kRootNodeName + "/" + kDocumentNodeName);
            mReader.addRecord();
            mDocumentNode = mDocument[kRootNodeName][kDocumentNodeName];
            // documentType is virtual and called from the base constructor, so the subclass
            // override runs before the subclass's own constructor body. It must return a constant,
            // as DocumentStaticIO does. create later matches this stored value to choose the
            // reader class.
            mReader.setAttribute("type", documentType.ToString());
        }

		#endregion 
    }
}
