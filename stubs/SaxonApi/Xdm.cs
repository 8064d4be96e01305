// Stand-in for the Saxon .NET API (not served by any registry): values, nodes and names,
// written from the calls in 019_TallenexCaeSaxonXformHelper and 011_GarlaVik. A node is a
// System.Xml DOM node; an atomic value is the CLR value XSLT 1.0 and XPath 1.0 use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace Saxon.Api
{
    /// <summary>
    /// A sequence of items, as an XPath evaluation returns it.
    /// </summary>
    public class XdmValue
    {
        internal List<XdmItem> items;

        internal XdmValue()
        {
        }

        internal XdmValue(List<XdmItem> items)
        {
            this.items = items;
        }
    }

    public abstract class XdmItem : XdmValue
    {
    }

    public class XdmAtomicValue : XdmItem
    {
        internal readonly object value;

        public XdmAtomicValue(string value) { this.value = value; }
        public XdmAtomicValue(bool value) { this.value = value; }
        public XdmAtomicValue(double value) { this.value = value; }
        // XSLT 1.0 and XPath 1.0 have one number type, the double.
        public XdmAtomicValue(float value) { this.value = (double)value; }
        public XdmAtomicValue(decimal value) { this.value = (double)value; }
        public XdmAtomicValue(long value) { this.value = (double)value; }

        public override string ToString()
        {
            if (this.value is bool)
            {
                return (bool)this.value ? "true" : "false";
            }
            return Convert.ToString(this.value, CultureInfo.InvariantCulture);
        }
    }

    public class XdmNode : XdmItem
    {
        internal readonly XmlNode node;

        internal XdmNode(XmlNode node)
        {
            this.node = node;
        }

        public XmlNodeType NodeKind
        {
            get { return this.node.NodeType; }
        }

        public QName NodeName
        {
            get { return new QName(this.node.Prefix, this.node.NamespaceURI, this.node.LocalName); }
        }

        /// <summary>
        /// The node as XML text. A document gives its children without the XML declaration, which
        /// is not a node of the data model.
        /// </summary>
        public string OuterXml
        {
            get { return string.Concat(this.Parts().Select(part => part.OuterXml)); }
        }

        private IEnumerable<XmlNode> Parts()
        {
            return this.node.NodeType != XmlNodeType.Document
                ? new[] { this.node }
                : this.node.ChildNodes.Cast<XmlNode>().Where(child => child.NodeType != XmlNodeType.XmlDeclaration);
        }

        public IEnumerator EnumerateAxis(XdmAxis axis)
        {
            // Descendant is the only axis the callers walk: every node below this one in document
            // order.
            XmlNodeList nodes = this.node.SelectNodes("descendant::node()");
            foreach (XmlNode descendant in nodes)
            {
                yield return new XdmNode(descendant);
            }
        }

        /// <summary>
        /// Writes the node; a document without its XML declaration, so the writer declares the
        /// encoding it writes.
        /// </summary>
        public void WriteTo(XmlWriter writer)
        {
            foreach (XmlNode part in this.Parts())
            {
                part.WriteTo(writer);
            }
        }
    }

    /// <summary>
    /// A name with its namespace URI and prefix.
    /// </summary>
    public class QName
    {
        private readonly string prefix;
        private readonly string uri;
        private readonly string localName;

        public QName(string prefix, string uri, string local)
        {
            this.prefix = prefix ?? "";
            this.uri = uri ?? "";
            this.localName = local;
        }

        /// <summary>
        /// A name in the given namespace from its lexical form "local" or "prefix:local".
        /// </summary>
        public QName(string uri, string lexical)
        {
            int colon = lexical.IndexOf(':');
            this.prefix = colon < 0 ? "" : lexical.Substring(0, colon);
            this.uri = uri ?? "";
            this.localName = lexical.Substring(colon + 1);
        }

        public string LocalName
        {
            get { return this.localName; }
        }

        internal string Uri
        {
            get { return this.uri; }
        }
    }
}
