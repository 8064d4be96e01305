// Stand-in for the Saxon .NET API (not served by any registry): XPath compilation and
// evaluation, written from the calls in 019_TallenexCaeSaxonXformHelper. The work is done by
// System.Xml.XPath, so expressions are XPath 1.0.
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

namespace Saxon.Api
{
    public class XPathCompiler
    {
        private readonly XmlNamespaceManager namespaces = new XmlNamespaceManager(new NameTable());

        internal XPathCompiler()
        {
        }

        /// <summary>
        /// Declares a prefix for the expressions compiled later. XPath 1.0 has no default
        /// namespace for names, so an empty prefix declares nothing.
        /// </summary>
        public void DeclareNamespace(string prefix, string uri)
        {
            if (!String.IsNullOrEmpty(prefix))
            {
                this.namespaces.AddNamespace(prefix, uri);
            }
        }

        public XPathExecutable Compile(string source)
        {
            XPathExpression expression = XPathExpression.Compile(source);
            expression.SetContext(this.namespaces);
            return new XPathExecutable(expression);
        }
    }

    public class XPathExecutable
    {
        private readonly XPathExpression expression;

        internal XPathExecutable(XPathExpression expression)
        {
            this.expression = expression;
        }

        public XPathSelector Load()
        {
            return new XPathSelector(this.expression);
        }
    }

    public class XPathSelector
    {
        private readonly XPathExpression expression;

        internal XPathSelector(XPathExpression expression)
        {
            this.expression = expression;
        }

        public XdmItem ContextItem { internal get; set; }

        /// <summary>
        /// The result: a single item as itself, otherwise the sequence of nodes.
        /// </summary>
        public XdmValue Evaluate()
        {
            List<XdmItem> items = this.Items();
            return items.Count == 1 ? items[0] : new XdmValue(items);
        }

        /// <summary>
        /// The first item of the result, or null when it is empty.
        /// </summary>
        public XdmItem EvaluateSingle()
        {
            List<XdmItem> items = this.Items();
            return items.Count == 0 ? null : items[0];
        }

        private List<XdmItem> Items()
        {
            XPathNavigator navigator = ((XdmNode)this.ContextItem).node.CreateNavigator();
            object result = navigator.Evaluate(this.expression);
            List<XdmItem> items = new List<XdmItem>();
            XPathNodeIterator nodes = result as XPathNodeIterator;
            if (nodes == null)
            {
                items.Add(result is bool ? new XdmAtomicValue((bool)result)
                    : result is double ? new XdmAtomicValue((double)result)
                    : new XdmAtomicValue((string)result));
                return items;
            }
            while (nodes.MoveNext())
            {
                items.Add(new XdmNode(((IHasXmlNode)nodes.Current).GetNode()));
            }
            return items;
        }
    }
}
