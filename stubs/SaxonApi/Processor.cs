// Stand-in for the Saxon .NET API (not served by any registry): the processor and the document
// builder, written from the calls in 019_TallenexCaeSaxonXformHelper and 011_GarlaVik. Documents
// are System.Xml DOM trees.
using System;
using System.IO;
using System.Xml;

namespace Saxon.Api
{
    public enum WhitespacePolicy
    {
        PreserveAll
    }

    public enum XdmAxis
    {
        Descendant
    }

    public enum RecoveryPolicy
    {
        RecoverSilently
    }

    /// <summary>
    /// Hands out the builders and compilers; its XmlResolver loads stylesheets and their
    /// xsl:import/xsl:include modules.
    /// </summary>
    public class Processor
    {
        public XmlResolver XmlResolver { internal get; set; }

        public DocumentBuilder NewDocumentBuilder()
        {
            return new DocumentBuilder();
        }

        public XsltCompiler NewXsltCompiler()
        {
            return new XsltCompiler(this);
        }

        public XPathCompiler NewXPathCompiler()
        {
            return new XPathCompiler();
        }
    }

    /// <summary>
    /// Builds documents as XmlDocument trees. Build copies its input; Wrap keeps the given DOM.
    /// </summary>
    public class DocumentBuilder
    {
        private WhitespacePolicy? whitespacePolicy;

        public WhitespacePolicy WhitespacePolicy
        {
            set { this.whitespacePolicy = value; }
        }

        public Uri BaseUri { internal get; set; }

        public XdmNode Build(Stream input)
        {
            string baseUri = this.BaseUri == null ? "" : this.BaseUri.AbsoluteUri;
            using (XmlReader reader = XmlReader.Create(input, this.ReaderSettings(), baseUri))
            {
                return this.Load(reader);
            }
        }

        public XdmNode Build(Uri uri)
        {
            using (XmlReader reader = XmlReader.Create(uri.AbsoluteUri, this.ReaderSettings()))
            {
                return this.Load(reader);
            }
        }

        public XdmNode Build(XmlNode node)
        {
            using (XmlReader reader = new XmlNodeReader(node))
            {
                return this.Load(reader);
            }
        }

        public XdmNode Wrap(XmlDocument doc)
        {
            return new XdmNode(doc);
        }

        private XmlReaderSettings ReaderSettings()
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Parse;
            return settings;
        }

        private XdmNode Load(XmlReader reader)
        {
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = this.whitespacePolicy == Saxon.Api.WhitespacePolicy.PreserveAll;
            doc.Load(reader);
            return new XdmNode(doc);
        }
    }
}
