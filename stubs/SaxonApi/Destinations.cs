// Stand-in for the Saxon .NET API (not served by any registry): where a transform writes its
// result, written from the calls in 019_TallenexCaeSaxonXformHelper and 011_GarlaVik. Each
// destination gives XslCompiledTransform an XmlWriter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Xsl;

namespace Saxon.Api
{
    public abstract class XmlDestination
    {
        /// <summary>
        /// Gives the writer for one run; outputSettings are the stylesheet's xsl:output.
        /// </summary>
        internal abstract XmlWriter Open(XmlWriterSettings outputSettings);
    }

    /// <summary>
    /// Writes the result as text to a writer, a stream or a file. Of the output properties it
    /// applies method, indent and encoding over the stylesheet's xsl:output; XSLT 1.0 has no
    /// character maps nor a serializer-level cdata-section-elements, so those are kept only.
    /// </summary>
    public class Serializer : XmlDestination
    {
        public static readonly QName METHOD = new QName("", "", "method");
        public static readonly QName ENCODING = new QName("", "", "encoding");
        public static readonly QName USE_CHARACTER_MAPS = new QName("", "", "use-character-maps");
        public static readonly QName INDENT = new QName("", "", "indent");
        public static readonly QName CDATA_SECTION_ELEMENTS = new QName("", "", "cdata-section-elements");

        private readonly Dictionary<string, string> outputProperties = new Dictionary<string, string>();
        private TextWriter outputWriter;
        private Stream outputStream;
        private string outputFile;

        public void SetOutputProperty(QName name, string value)
        {
            this.outputProperties[name.LocalName] = value;
        }

        public void SetOutputWriter(TextWriter writer)
        {
            this.outputWriter = writer;
            this.outputStream = null;
            this.outputFile = null;
        }

        public void SetOutputStream(Stream stream)
        {
            this.outputWriter = null;
            this.outputStream = stream;
            this.outputFile = null;
        }

        public void SetOutputFile(string fileName)
        {
            this.outputWriter = null;
            this.outputStream = null;
            this.outputFile = fileName;
        }

        internal override XmlWriter Open(XmlWriterSettings outputSettings)
        {
            XmlWriterSettings settings = outputSettings.Clone();
            string value;
            if (this.outputProperties.TryGetValue(METHOD.LocalName, out value)
                && !settings.OutputMethod.ToString().Equals(value, StringComparison.OrdinalIgnoreCase))
            {
                XmlWriterSettings method = MethodSettings(value);
                method.Encoding = settings.Encoding;
                method.Indent = settings.Indent;
                method.OmitXmlDeclaration = settings.OmitXmlDeclaration;
                settings = method;
            }
            if (this.outputProperties.TryGetValue(INDENT.LocalName, out value))
            {
                settings.Indent = value == "yes";
            }
            if (this.outputProperties.TryGetValue(ENCODING.LocalName, out value))
            {
                settings.Encoding = Encoding.GetEncoding(value);
            }
            if (this.outputWriter != null)
            {
                return XmlWriter.Create(this.outputWriter, settings);
            }
            if (this.outputStream != null)
            {
                return XmlWriter.Create(this.outputStream, settings);
            }
            // The file is the serializer's own, so closing the writer closes it.
            settings.CloseOutput = true;
            return XmlWriter.Create(new FileStream(this.outputFile, FileMode.Create), settings);
        }

        /// <summary>
        /// Writer settings for an output method ("xml", "html", "text"): XmlWriterSettings takes its
        /// method only from a compiled stylesheet's xsl:output.
        /// </summary>
        private static XmlWriterSettings MethodSettings(string method)
        {
            XslCompiledTransform transform = new XslCompiledTransform();
            string stylesheet = "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>"
                + "<xsl:output method='" + method + "'/></xsl:stylesheet>";
            using (XmlReader reader = XmlReader.Create(new StringReader(stylesheet)))
            {
                transform.Load(reader);
            }
            return transform.OutputSettings.Clone();
        }
    }

    /// <summary>
    /// Builds the result as an XmlDocument.
    /// </summary>
    public class DomDestination : XmlDestination
    {
        internal XmlDocument document;

        internal override XmlWriter Open(XmlWriterSettings outputSettings)
        {
            this.document = new XmlDocument();
            return this.document.CreateNavigator().AppendChild();
        }
    }

    /// <summary>
    /// Builds the result as a tree, read back through XdmNode.
    /// </summary>
    public class XdmDestination : DomDestination
    {
        public XdmNode XdmNode
        {
            get { return new XdmNode(this.document); }
        }
    }
}
