/*
 * Treats a document rooted at an interfaces element as a dynamic document whose base node is that
 * root, and saves only that root's subtree as tab-indented UTF-8 XML. sessionsNode and
 * mDocumentNode point to the same node after either constructor, so paths inherited from
 * DocumentDynamicIO, such as Outline, resolve under it.
 */
using System.Text;
using System.Xml;

namespace Requirements.IO
{
    public class DocumentInterfacesIO :
        DocumentDynamicIO
    {
        #region Construction
        override public DocumentType documentType { get { return DocumentType.Interfaces; } }

        internal DocumentInterfacesIO( XmlDocument doc )
            : base( doc )
        {
            // The indexer yields the first child element named kInterfacesRoot, or null when it is
            // absent.
            sessionsNode = doc[ kInterfacesRoot ];
            // Replacing the inherited document node moves every later Outline and DataGrid lookup
            // beneath the interfaces root.
            mDocumentNode = sessionsNode;
        }
        #endregion

        public XmlNode sessionsNode;

        public DocumentInterfacesIO()
        {
            // Aliases whatever node the base parameterless constructor set up.
            sessionsNode = mDocumentNode;
        }

        public override void save( System.IO.Stream s)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "\t";
            settings.Encoding = Encoding.UTF8;

            using (XmlWriter xw = XmlWriter.Create( s, settings ))
            {
                XmlDocument doc = new XmlDocument();
                // Re-parsing OuterXml writes only the sessionsNode subtree, leaving out anything
                // else in the owning document.
                doc.LoadXml( sessionsNode.OuterXml );
                doc.WriteTo( xw );
            }
        }
    }
}
