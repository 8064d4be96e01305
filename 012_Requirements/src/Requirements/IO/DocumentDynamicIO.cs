/*
 * Extends the static document IO with an XML area under the document's Outline element. That area
 * holds an Instances subtree, whose ContentDependencies records are stripped whenever it is read
 * or set, plus print settings and profile instance IO objects rooted at Outline. A cached
 * DataGridIO reads DataGrid/row records. The instancesNode setter, getOutlinePrintSettingsIO and
 * getOutlineProfileInstanceIO create Outline under mDocumentNode when it is missing, so even a
 * call made only to read can change the XML. The nested DataGridIO maps rule fields onto row
 * attributes and child elements through the ReaderWriter helpers, passing a default to every read.
 */
using System;
using System.Xml;

namespace Requirements.IO
{
    public class DocumentDynamicIO :
        DocumentStaticIO
    {
        #region Construction
        /// <summary>
        /// Derived IO classes override this again; DocumentInterfacesIO reports Interfaces, so the
        /// value tells the two kinds apart.
        /// </summary>
        override public DocumentType documentType { get { return DocumentType.Dynamic; } }

        /// <summary>
        /// Wraps an existing XmlDocument; locating the document node is left to the base
        /// constructor.
        /// </summary>
        internal DocumentDynamicIO( XmlDocument doc )
            : base( doc )
        {
        }
        #endregion

        /// <summary>
        /// Created on the first getDataGridIO call and bound to whatever mDocumentNode was at that
        /// moment; later calls return the same object even if mDocumentNode changes.
        /// </summary>
        private DataGridIO mDataGridIO = null;

        /// <summary>
        /// Relies on the base class's parameterless constructor to set up mDocumentNode.
        /// </summary>
        public DocumentDynamicIO()
        {
        }

        /// <summary>
        /// Reading strips every ContentDependencies element under Instances as a side effect, so
        /// even a getter call changes the XML. Setting imports a deep copy into this document,
        /// strips the same records from it and puts it under Outline in place of any existing
        /// Instances, creating Outline if needed.
        /// </summary>
        public XmlNode instancesNode
        {
            get
            {
                // The path is relative to mDocumentNode, so the result is null when either Outline
                // or Instances is missing, and in that case nothing is stripped.
                XmlNode instances = mDocumentNode.SelectSingleNode( "Outline/Instances" );
                if (instances != null)
                {
                    //
                    //  After the "Instances" XmlNode has been moved into the DocumentDynamicIO as an
                    //  artifact remove any ContentDependancies records. The IO is only used for 
                    //  common source documents which cannot be IDependent items.
                    //
                    XmlNodeList list = instances.SelectNodes(".//ContentDependencies" );
                    // Each match is detached from its own parent, so records nested at any depth
                    // under Instances are removed, not only direct children.
                    foreach (XmlNode cd in list)
                        cd.ParentNode.RemoveChild( cd );
                }
                return instances;
            }
            set
            {
                // The indexer gives the first child element named Outline, or null when there is
                // none.
                XmlElement outline = mDocumentNode[ "Outline" ];
                XmlNode parent = outline;
                if (outline == null)
                    parent = mDocumentNode.AppendChild( mDocumentNode.OwnerDocument.CreateElement( "Outline" ) );
                // Deep import copies the whole subtree into this document, so a node from another
                // XmlDocument can be set and the caller's node itself is left unchanged.
                XmlNode newInstances = parent.OwnerDocument.ImportNode( value, true );
                if (newInstances != null)
                {
                    // Stripping happens on the copy before insertion, so the records never enter
                    // this document's tree.
                    XmlNodeList list = newInstances.SelectNodes( "//ContentDependencies" );
                    foreach (XmlNode cd in list)
                        cd.ParentNode.RemoveChild( cd );
                }

                // Replaces an existing Instances node, so the getter returns the value set last.
                XmlNode oldInstances = parent.SelectSingleNode( "Instances" );
                if (oldInstances != null)
                    parent.ReplaceChild( newInstances, oldInstances );
                else
                    parent.AppendChild( newInstances );
            }
        }

        /// <summary>
        /// Get an IO handle for DataGrid I/O. 
        /// </summary>
        public DataGridIO getDataGridIO()
        {
            // Lazy creation means the first call decides which node the DataGridIO reads from.
            if (mDataGridIO == null)
                mDataGridIO = new DataGridIO( mDocumentNode );
            return mDataGridIO;
        }

        /// <summary>
        ///     Retrieve the Outline (document level) print settings.
        /// </summary>
        /// <returns>A PrintSettings IO object.</returns>
        public PrintSettingsIO getOutlinePrintSettingsIO()
        {
            // Same find-or-create step as the instancesNode setter; a missing Outline is added
            // here as well.
            XmlElement outline = mDocumentNode[ "Outline" ];
            XmlNode parent = outline;
            if (outline == null)
                parent = mDocumentNode.AppendChild( mDocumentNode.OwnerDocument.CreateElement( "Outline" ) );
            // Each call returns a new PrintSettingsIO over Outline, using the name printSettings.
            return new PrintSettingsIO( parent, "printSettings" );
        }

        public ProfileInstanceIO getOutlineProfileInstanceIO()
        {
            XmlElement outline = mDocumentNode[ "Outline" ];
            XmlNode parent = outline;
            if (outline == null)
                parent = mDocumentNode.AppendChild( mDocumentNode.OwnerDocument.CreateElement( "Outline" ) );
            // Each call builds a new ProfileInstanceIO rooted at Outline, creating Outline first
            // if needed.
            return new ProfileInstanceIO( parent );
        }

        /// <summary>
        /// Exposes one data grid rule row as ISimpleRuleIO and IRule. ruleName, ruleType,
        /// referencedContent, generate and override are stored as attributes; description, rule,
        /// ruleHash and ruleSourceDocuments are stored as child elements.
        /// </summary>
        public class DataGridIO
            : ReaderWriter,
            ISimpleRuleIO,
            IRule
        {
            /// <summary>
            /// The path is handed to the base together with the parent node, so rows are looked up
            /// under DataGrid beneath that node.
            /// </summary>
            private const String kXPath = "DataGrid/row";

            public DataGridIO( XmlNode parentNode )
                : base( parentNode, kXPath )
            {
            }

            public string ruleName
            {
                get
                {
                    // An empty string is passed as the default, so a missing attribute and an
                    // empty one read alike.
                    return getAttribute( "ruleName", "" );
                }
                set
                {
                    setAttribute( "ruleName", value );
                }
            }

            public string description
            {
                get
                {
                    return getChildText( "description", "" );
                }
                set
                {
                    setChildText( "description", value );
                }
            }

            public string rule
            {
                get
                {
                    return getChildText( "rule", "" );
                }
                set
                {
                    setChildText( "rule", value );
                }
            }

            public string ruleHash
            {
                get
                {
                    return getChildText( "ruleHash", "" );
                }
                set
                {
                    setChildText( "ruleHash", value );
                }
            }

            public string ruleSourceDocuments
            {
                get
                {
                    return getChildText( "ruleSourceDocuments", "" );
                }
                set
                {
                    setChildText( "ruleSourceDocuments", value );
                }
            }

            public string ruleType
            {
                get
                {
                    return getAttribute( "ruleType", "" );
                }
                set
                {
                    setAttribute( "ruleType", value );
                }
            }


            public bool referencedContent
            {
                get
                {
                    return getAttribute( "referencedContent", false );
                }
                set
                {
                    setAttribute( "referencedContent", value );
                }
            }

            public bool generate
            {
                get
                {
                    // Unlike the other flags, generate is passed true as its default, so a row
                    // without the attribute counts as generated.
                    return getAttribute( "generate", true );
                }
                set
                {
                    setAttribute( "generate", value );
                }
            }

            public bool overRide
            {
                get
                {
                    // The property overRide maps to the lowercase attribute override, the same
                    // text as Names.kNodeNameOverride.
                    return getAttribute( "override", false );
                }
                set
                {
                    setAttribute( "override", value);
                }
            }
        }
    }
}
