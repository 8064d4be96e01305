/*
 * Holds one XDM tree, built from any of several XML forms, and runs XSLT and XPath against it with
 * a single Saxon Processor. Every public constructor first runs the private one, which prepares
 * the shared DocumentBuilder, and then sets _rootXdmNode, which all later members read.
 * ExecuteTransform builds a CaeXmlResolver from SubstituteResources, compiles the stylesheet text
 * through compileStylesheet, converts InputParams to XDM values and runs the transform, wrapping
 * any failure together with the collected xsl:message output. The tree can be read back as an
 * XmlDocument, an XDocument, bytes or a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

using Saxon.Api;
using System.Xml.Linq;

namespace Tallenex.Cae.SaxonXformHelper
{
    /// <summary>
    /// Wrapper class provides general use methods to perform transformation.
    /// </summary>
    public class SaxonDoc
    {
        /// <summary>
        /// Shared by the builder, the XSLT compiler and the XPath compilers; compileStylesheet
        /// replaces its XmlResolver on every call, and that setting stays for later use of this
        /// processor.
        /// </summary>
        Saxon.Api.Processor processor = new Processor();
        XdmNode _rootXdmNode;
        DocumentBuilder docBuilder;
        
        /// <summary>
        /// Base URI given to the XSLT compiler, to BaseOutputUri for result documents, and to the
        /// builder by getXdmNode.
        /// </summary>
        private Uri baseFileURI = new Uri("file://");
        private Dictionary<string, object> inputParams = new Dictionary<string, object>();

        XsltCompiler stylesheetCompiler;

        // CONSTRUCTORS
        #region Constructors

        private SaxonDoc()
        {
            this.docBuilder = this.processor.NewDocumentBuilder();
            // PreserveAll keeps whitespace-only text nodes, so stylesheets and save see the
            // input's whitespace unchanged.
            this.docBuilder.WhitespacePolicy = WhitespacePolicy.PreserveAll;
            // A file-scheme root URI is the base for documents this builder creates, until
            // getXdmNode overrides it.
            UriBuilder ub = new UriBuilder();
            ub.Scheme = "file";
            ub.Path = "/";
            this.docBuilder.BaseUri = ub.Uri;
        }


        public SaxonDoc(FileInfo fileInfo) : this()
        {
            using (FileStream fs = File.OpenRead(fileInfo.FullName))
            {
                this._rootXdmNode = this.docBuilder.Build(fs);
                fs.Close();
            }

        }

        public SaxonDoc(string xmlText) : this()
        {
             XmlDocument doc = new XmlDocument();
             // With no resolver, LoadXml does not fetch external DTDs or entities referenced by
             // the text.
             doc.XmlResolver = null;
             doc.LoadXml(xmlText);
             // Wrap presents the existing DOM as an XdmNode instead of building a separate Saxon
             // tree.
             this._rootXdmNode = this.docBuilder.Wrap(doc);
        }


        public SaxonDoc(byte[] xmlBytes) : this()
        {          
            // Build reads the whole array before the using block disposes the stream.
            using (MemoryStream ms = new MemoryStream(xmlBytes))
            {
                this._rootXdmNode = this.docBuilder.Build(ms);
            }
            
        }
       

        public SaxonDoc(Uri uri) : this()
        {
            this._rootXdmNode = this.docBuilder.Build(uri);
        }


        public SaxonDoc(Stream input) : this()
        {
            // The caller keeps ownership of input, and it is not closed here.
            this._rootXdmNode = this.docBuilder.Build(input);
        }

        public SaxonDoc(XdmNode doc)  : this()
        {
            this._rootXdmNode = doc;
        }


        public SaxonDoc(XmlNode node) : this()
        {
            this._rootXdmNode = this.docBuilder.Build(node);
        }

        public SaxonDoc(XmlDocument doc)  : this()
        {
            this._rootXdmNode = this.docBuilder.Wrap(doc);
        }


        public SaxonDoc(XDocument doc)  : this()
        {
            XmlDocument xmlDoc = new XmlDocument();

            // The XDocument is copied into a new XmlDocument through its reader, so later edits to
            // the XDocument do not reach this object.
            using (XmlReader xmlReader = doc.CreateReader())
            {
                xmlDoc.Load(xmlReader);
            }

            this._rootXdmNode = this.docBuilder.Wrap(xmlDoc);
        }


        public SaxonDoc(XdmDestination doc)  : this()
        {
            // Uses the result tree held by an XdmDestination, such as one filled by
            // ExecuteTransform.
            this._rootXdmNode = doc.XdmNode;
        }
        #endregion Constructors


        #region Properties
        /// <summary>
        /// Walks the descendant axis from the root and returns the local name of the first element
        /// found, or "" if there is none. For a document node over &lt;a&gt;&lt;b/&gt;&lt;/a&gt; it
        /// returns "a"; if the root is itself the element a, the axis excludes it and the result is
        /// "b".
        /// </summary>
        public string rootNodeName
        {
            get
            {
                System.Collections.IEnumerator iter = this._rootXdmNode.EnumerateAxis(XdmAxis.Descendant);

                while (iter.MoveNext())
                {
                    XdmNode node = (XdmNode)iter.Current;
                    if (node.NodeKind.Equals(XmlNodeType.Element))
                    {
                        return node.NodeName.LocalName;
                    }
                }
                return "";
            }
        }

        public XdmNode xdmNode
        {
            get
            {
                return this._rootXdmNode;
            }
        }

        public XmlDocument xmlDocument
        {
            get
            {
                // Each call re-parses the root's OuterXml into a new XmlDocument, so changes to
                // the returned copy never affect this object.
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(this._rootXdmNode.OuterXml);
                return doc;
            }
        }


    
        public XDocument xDocument
        {
            get
            {
                using (XmlNodeReader xmlReader = new XmlNodeReader(this.xmlDocument))
                {
                    // Positions the reader on the first content node, the root element, before the
                    // XDocument is loaded.
                    xmlReader.MoveToContent();
                    XDocument doc = XDocument.Load(xmlReader);
                    return doc;
                }
            }
        }
        #endregion Properties


        #region Public methods


        /// <summary>
        /// Returns an XdmNode representing well-formed xml text.
        /// </summary>
        /// <param name="xmlText">The text to return in the node.</param>
        /// <returns>An XdmNode.</returns>
        public XdmNode getXdmNode(string xmlText)
        {
            // The text becomes a separate node and does not replace the tree this object holds.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xmlText);

            
            // Setting BaseUri here also changes the builder for every later Build or Wrap on this
            // object.
            this.docBuilder.BaseUri = this.baseFileURI;
            return this.docBuilder.Wrap(doc);
        }


        public Dictionary<string, object> InputParams
        {
            get { return this.inputParams; }
            set { this.inputParams = value; }
        }

        public Dictionary<string, string> SubstituteResources
        {
            get;
            set;
        }

        /// <summary>
        /// Takes the stylesheet text itself, not a path, and compiles it against baseFileURI; hrefs
        /// in xsl:include and xsl:import go through the given resolver, which is installed on the
        /// shared processor.
        /// </summary>
        public XsltTransformer compileStylesheet(string stylesheet, CaeXmlResolver resolver)
        {
            StringReader xlstSource = new StringReader(stylesheet);

            this.processor.XmlResolver = resolver;

            this.stylesheetCompiler = this.processor.NewXsltCompiler();
            this.stylesheetCompiler.BaseUri = this.baseFileURI;


            // The compiler records static errors in this list. When Compile throws, the first
            // recorded StaticError is rethrown in place of the generic exception, and the original
            // exception is used only when the list is empty.
            System.Collections.IList errorList = new System.Collections.ArrayList();
            this.stylesheetCompiler.ErrorList = errorList;

            XsltExecutable exec = null;
            try
            {
                exec = this.stylesheetCompiler.Compile(xlstSource);
            }
            catch (Exception e)
            {
                if (errorList.Count > 0)
                {
                    throw (StaticError)errorList[0];
                }
                else
                {
                    throw e;
                }                
            }

            xlstSource.Close();

            XsltTransformer transform = exec.Load();
            // Relative xsl:result-document hrefs resolve against this base before they reach a
            // result document handler.
            transform.BaseOutputUri = this.baseFileURI;
            // Recoverable dynamic errors are handled silently instead of being reported.
            transform.RecoveryPolicy = RecoveryPolicy.RecoverSilently;

            return transform;
        }

        /// <summary>
        /// Serializes the principal result as indented HTML into a string. Secondary documents
        /// still go to handler, and failures propagate as SaxonWrapperException from
        /// ExecuteTransform.
        /// </summary>
        public string TransformToString(string stylesheet, CaeResultDocumentHandler handler, CaeMessageListener listener)
        {
            StringWriter writer = new StringWriter();
            Serializer destination = new Serializer();
            destination.SetOutputWriter(writer);
            destination.SetOutputProperty(Serializer.INDENT, "yes");
            destination.SetOutputProperty(Serializer.METHOD, "html");

            this.ExecuteTransform(stylesheet, destination, handler, listener);

            string result = writer.GetStringBuilder().ToString();
     

            return result;
        }


        public XmlDestination ExecuteTransform(string stylesheet, XmlDestination destination, 
            CaeResultDocumentHandler handler, CaeMessageListener listener)
        {
            // The resolver shares the SubstituteResources dictionary rather than copying it.
            CaeXmlResolver resolver = new CaeXmlResolver();
            if (this.SubstituteResources != null)
            {
                resolver.SubstituteResources = this.SubstituteResources;
            }

            XsltTransformer transformer = compileStylesheet(stylesheet, resolver);

            if (handler != null)
            {
                transformer.ResultDocumentHandler = handler;
            }
            // A listener is always attached, so the exception thrown below can include the
            // xsl:message output collected up to the failure.
            listener = (listener == null ? new CaeMessageListener() : listener);
            transformer.MessageListener = listener;
            

            XdmNode nodeIn = this._rootXdmNode;
            transformer.InitialContextNode = nodeIn;

            if (this.InputParams != null)
            {               
                XdmAtomicValue value = null;
                // Only string, bool, double, float, decimal and long values become parameters,
                // each named by its key in no namespace; any other value, including an int or
                // null, is skipped silently. For example, {"count", 5} is dropped, while {"count",
                // 5L} is passed as a long.
                foreach (KeyValuePair<string, object> pair in this.InputParams)
                {
                    if (pair.Value is string)
                    {
                        value = new XdmAtomicValue((string)pair.Value);
                    }
                    else if (pair.Value is bool)
                    {
                        value = new XdmAtomicValue((bool)pair.Value);
                    }
                    else if (pair.Value is double)
                    {
                        value = new XdmAtomicValue((double)pair.Value);
                    }
                    else if (pair.Value is float)
                    {
                        value = new XdmAtomicValue((float)pair.Value);
                    }
                    else if (pair.Value is decimal)
                    {
                        value = new XdmAtomicValue((decimal)pair.Value);
                    }
                    else if (pair.Value is long)
                    {
                        value = new XdmAtomicValue((long)pair.Value);
                    }
                    else
                    {
                        value = null;
                    }

                    if (value != null)
                    {
                        transformer.SetParameter(new QName("", "", pair.Key), value);
                    }
                }
            }

            // With no destination, the result goes to a new DomDestination, which is returned so
            // the caller can read it.
            XmlDestination dest = (destination == null ? new DomDestination() : destination);

            try
            {
                transformer.Run(dest);
            }
            catch (Exception ex)
            {
                // The wrapper exception carries the listener's messages, keyed by message number
                // and location.
                StringBuilder message = new StringBuilder();
                message.AppendLine("Transformation failed:");
                message.Append(ex.Message);

                throw new SaxonWrapperException(message.ToString(), ex, listener.Messages);
            }
            return dest;
        }

        /// <summary>
        /// Declares one prefix-to-namespace binding, compiles the expression on each call and
        /// evaluates it with the root node as the context item. The whole result sequence is
        /// returned, and it is empty when nothing matches.
        /// </summary>
        public XdmValue evaluateXPath(string xpath, string prefix, string uri)
        {
            XPathCompiler xpCompiler = this.processor.NewXPathCompiler();
            xpCompiler.DeclareNamespace(prefix, uri);

            XPathExecutable xpExec = xpCompiler.Compile(xpath);

            XPathSelector selector = xpExec.Load();

            selector.ContextItem = this._rootXdmNode;

            XdmValue value = selector.Evaluate();            
            return value;
        }


        public XdmNode selectSingleChild(string xpath, string prefix, string uri)
        {
            XPathCompiler xpCompiler = this.processor.NewXPathCompiler();
            xpCompiler.DeclareNamespace(prefix, uri);

            XPathExecutable xpExec = xpCompiler.Compile(xpath);

            XPathSelector selector = xpExec.Load();

            selector.ContextItem = this._rootXdmNode;

            // EvaluateSingle gives the first item of the result, which need not be a child, or
            // null when the sequence is empty; if that first item is an atomic value, this cast
            // throws InvalidCastException.
            XdmNode value = (XdmNode)selector.EvaluateSingle();
            return value;
        }

        public bool save(string fileName)
        {
            return this.save(fileName, false);
        }

        /// <summary>
        /// Writes the tree as UTF-8 to fileName, replacing any existing file. Any exception is
        /// printed to the console and reported only as a false return.
        /// </summary>
        public bool save(string fileName, bool indent)
        {
            try
            {
                FileStream fs = new FileStream(fileName, FileMode.Create);

                
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = Encoding.UTF8;
                settings.Indent = indent;                
                // CloseOutput makes xw.Close also close the FileStream.
                settings.CloseOutput = true;

                XmlWriter xw = XmlWriter.Create(fs, settings);

                _rootXdmNode.WriteTo(xw);

                xw.Close();

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + '\n' + ex.StackTrace);
                return false;
            }
        }
        #endregion Public methods


        #region Serialization methods
        /// <summary>
        /// Returns a serializer bound to fileName with UTF-8 encoding. Indentation is requested
        /// only when indent is true, and cdata-section-elements is set only for a non-empty list; a
        /// null list throws NullReferenceException.
        /// </summary>
        public Serializer getSerializer(string fileName, bool indent, string cdataSectionElements)
        {
            Serializer s = new Serializer();
            s.SetOutputFile(fileName);
            
            s.SetOutputProperty(Serializer.ENCODING, "UTF-8");
            if (indent)
            {
                s.SetOutputProperty(Serializer.INDENT, "yes");
            }
            if (cdataSectionElements.Length > 0)
            {
                s.SetOutputProperty(Serializer.CDATA_SECTION_ELEMENTS, 
                    cdataSectionElements);
            }

                
            s.SetOutputFile(fileName);

            return s;
        }

        /// <summary>
        /// Converts the document to a UTF-8 byte array, preceded by an xml declaration.
        /// </summary>
        /// <returns>A byte array representing the document text.</returns>
        public byte[] getBytes()
        {
            // The declaration is a literal prepended to OuterXml, so the text always declares
            // UTF-8, which matches the encoding used below.
            string input = "<?xml version='1.0' encoding='UTF-8'?>" + _rootXdmNode.OuterXml;

            return Encoding.UTF8.GetBytes(input);
        }

        #endregion Serialization methods
    }
}
