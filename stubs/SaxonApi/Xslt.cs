// Stand-in for the Saxon .NET API (not served by any registry): the XSLT compiler, executable
// and transformer, the static error and the listener interfaces, written from the calls in
// 019_TallenexCaeSaxonXformHelper and 011_GarlaVik. The work is done by
// System.Xml.Xsl.XslCompiledTransform, so stylesheets are XSLT 1.0: xsl:result-document and
// character maps do not exist there, and the result-document handler is never called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Xsl;

namespace Saxon.Api
{
    public interface IXmlLocation
    {
        Uri BaseUri { get; }
        int LineNumber { get; }
    }

    public interface IMessageListener
    {
        void Message(XdmNode content, bool terminate, IXmlLocation location);
    }

    public interface IResultDocumentHandler
    {
        XmlDestination HandleResultDocument(string href, Uri baseUri);
    }

    /// <summary>
    /// An error found while compiling a stylesheet.
    /// </summary>
    public class StaticError : Exception
    {
        private readonly int lineNumber;

        internal StaticError(string message, int lineNumber, Exception innerException)
            : base(message, innerException)
        {
            this.lineNumber = lineNumber;
        }

        public int LineNumber
        {
            get { return this.lineNumber; }
        }
    }

    /// <summary>
    /// Where an xsl:message came from: the stylesheet's base URI. XslCompiledTransform does not
    /// tell the line of a message, so LineNumber is -1 (unknown).
    /// </summary>
    internal class XmlLocation : IXmlLocation
    {
        private readonly Uri baseUri;

        internal XmlLocation(Uri baseUri)
        {
            this.baseUri = baseUri;
        }

        public Uri BaseUri
        {
            get { return this.baseUri; }
        }

        public int LineNumber
        {
            get { return -1; }
        }
    }

    public class XsltCompiler
    {
        private readonly Processor processor;

        internal XsltCompiler(Processor processor)
        {
            this.processor = processor;
        }

        public Uri BaseUri { internal get; set; }

        /// <summary>
        /// Receives a StaticError for each compile error, when set.
        /// </summary>
        public IList ErrorList { get; set; }

        public XsltExecutable Compile(TextReader input)
        {
            string text = input.ReadToEnd();
            string baseUri = this.BaseUri == null ? "" : this.BaseUri.AbsoluteUri;
            return this.Load(settings => XmlReader.Create(new StringReader(text), settings, baseUri), this.BaseUri);
        }

        public XsltExecutable Compile(Uri uri)
        {
            return this.Load(settings => XmlReader.Create(uri.AbsoluteUri, settings), uri);
        }

        private XsltExecutable Load(Func<XmlReaderSettings, XmlReader> open, Uri baseUri)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Parse;
            XmlResolver resolver = this.processor.XmlResolver ?? new XmlUrlResolver();
            settings.XmlResolver = resolver;
            XslCompiledTransform transform = new XslCompiledTransform();
            try
            {
                using (XmlReader reader = open(settings))
                {
                    transform.Load(reader, new XsltSettings(true, false), resolver);
                }
            }
            catch (XsltException ex)
            {
                throw this.Report(new StaticError(ex.Message, ex.LineNumber, ex));
            }
            catch (XmlException ex)
            {
                throw this.Report(new StaticError(ex.Message, ex.LineNumber, ex));
            }
            catch (ArgumentNullException ex) when (ex.ParamName == "args")
            {
                // Mono's XslCompiledTransform loses the error of a module that cannot be read or
                // is not well-formed while it wraps it: read the modules again to find it.
                throw this.Report(ReadError(() => open(settings), settings, resolver, 0) ?? new StaticError(ex.Message, 0, ex));
            }
            // A stylesheet given as text with no base URI lives in the current directory, where
            // XmlUrlResolver resolves its relative imports.
            Uri location = baseUri ?? new Uri(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar);
            return new XsltExecutable(transform, location);
        }

        /// <summary>
        /// The first read or parse error of a stylesheet module and of the modules it imports or
        /// includes, at its line or else the line of the xsl:import or xsl:include; null if none.
        /// </summary>
        private static StaticError ReadError(Func<XmlReader> open, XmlReaderSettings settings, XmlResolver resolver, int line)
        {
            try
            {
                using (XmlReader reader = open())
                {
                    while (reader.Read())
                    {
                        line = ((IXmlLineInfo)reader).LineNumber;
                        string href = reader.NamespaceURI == "http://www.w3.org/1999/XSL/Transform"
                            && (reader.LocalName == "import" || reader.LocalName == "include") ? reader.GetAttribute("href") : null;
                        Uri module = href == null ? null : resolver.ResolveUri(reader.BaseURI.Length == 0 ? null : new Uri(reader.BaseURI), href);
                        StaticError error = module == null ? null : ReadError(() => XmlReader.Create(module.AbsoluteUri, settings), settings, resolver, line);
                        if (error != null)
                        {
                            return error;
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                XmlException parse = ex as XmlException;
                return new StaticError(ex.Message, parse == null ? line : parse.LineNumber, ex);
            }
        }

        private StaticError Report(StaticError error)
        {
            if (this.ErrorList != null)
            {
                this.ErrorList.Add(error);
            }
            return error;
        }
    }

    public class XsltExecutable
    {
        private readonly XslCompiledTransform transform;
        private readonly Uri baseUri;

        internal XsltExecutable(XslCompiledTransform transform, Uri baseUri)
        {
            this.transform = transform;
            this.baseUri = baseUri;
        }

        public XsltTransformer Load()
        {
            return new XsltTransformer(this.transform, this.baseUri);
        }
    }

    public class XsltTransformer
    {
        private readonly XslCompiledTransform transform;
        private readonly Uri baseUri;
        private readonly Dictionary<QName, XdmValue> parameters = new Dictionary<QName, XdmValue>();
        private XmlResolver inputXmlResolver = new XmlUrlResolver();

        internal XsltTransformer(XslCompiledTransform transform, Uri baseUri)
        {
            this.transform = transform;
            this.baseUri = baseUri;
        }

        /// <summary>
        /// Kept only: without xsl:result-document there are no secondary outputs to place.
        /// </summary>
        public Uri BaseOutputUri { internal get; set; }

        /// <summary>
        /// Kept only: XslCompiledTransform has no recoverable errors to choose a policy for.
        /// </summary>
        public RecoveryPolicy RecoveryPolicy { internal get; set; }

        /// <summary>
        /// Kept only: XSLT 1.0 has no xsl:result-document, so the handler is never called.
        /// </summary>
        public IResultDocumentHandler ResultDocumentHandler { internal get; set; }

        public IMessageListener MessageListener { internal get; set; }

        public XdmNode InitialContextNode { internal get; set; }

        /// <summary>
        /// Resolves document() calls; null resolves nothing.
        /// </summary>
        public XmlResolver InputXmlResolver
        {
            set { this.inputXmlResolver = value; }
        }

        public void SetParameter(QName name, XdmValue value)
        {
            this.parameters[name] = value;
        }

        public void Run(XmlDestination destination)
        {
            XsltArgumentList arguments = new XsltArgumentList();
            foreach (KeyValuePair<QName, XdmValue> parameter in this.parameters)
            {
                arguments.RemoveParam(parameter.Key.LocalName, parameter.Key.Uri);
                arguments.AddParam(parameter.Key.LocalName, parameter.Key.Uri, ((XdmAtomicValue)parameter.Value).value);
            }
            IMessageListener listener = this.MessageListener;
            XmlLocation location = new XmlLocation(this.baseUri);
            string lastMessage = null;
            arguments.XsltMessageEncountered += (sender, e) =>
            {
                lastMessage = e.Message;
                listener?.Message(MessageContent(e.Message), false, location);
            };

            XmlWriter writer = destination.Open(this.transform.OutputSettings);
            try
            {
                this.transform.Transform(this.InitialContextNode.node, arguments, writer, this.inputXmlResolver);
            }
            catch (ArgumentNullException ex) when (ex.ParamName == "args")
            {
                // Mono's XslCompiledTransform loses the text of the errors it raises itself: at
                // xsl:message terminate="yes", which sends its message first, or at an instruction
                // or function of a later XSLT version in a forwards-compatible stylesheet.
                throw new XsltException(lastMessage == null
                    ? "An instruction or function of a later XSLT version failed (XSLT 1.0 processor)"
                    : "Processing terminated by xsl:message: " + lastMessage, ex);
            }
            finally
            {
                writer.Close();
            }
        }

        /// <summary>
        /// The message text as a document fragment: its markup as nodes where it parses, else one
        /// text node.
        /// </summary>
        private static XdmNode MessageContent(string message)
        {
            XmlDocument owner = new XmlDocument();
            XmlDocumentFragment fragment = owner.CreateDocumentFragment();
            try
            {
                fragment.InnerXml = message;
            }
            catch (XmlException)
            {
                fragment.RemoveAll();
                fragment.AppendChild(owner.CreateTextNode(message));
            }
            return new XdmNode(fragment);
        }
    }
}
