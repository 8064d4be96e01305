using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Saxon.Api;
using Tallenex.Cae.SaxonXformHelper;

namespace Examples
{
    // 019_TallenexCaeSaxonXformHelper over the Saxon.Api stand-in (stubs/SaxonApi, XSLT 1.0).
    public static class TallenexCaeSaxonXformHelperExamples
    {
        // SaxonTransformText <xml file> <xslt file> [name=value ...]: runs the stylesheet text over
        // the document and prints the result and the xsl:message output.
        public static void SaxonTransformText(string[] args)
        {
            SaxonDoc doc = new SaxonDoc(new FileInfo(args[0]));
            for (int i = 2; i < args.Length; i++)
            {
                string[] pair = args[i].Split(new[] { '=' }, 2);
                doc.InputParams[pair[0]] = pair[1];
            }
            CaeMessageListener listener = new CaeMessageListener();
            Console.WriteLine(doc.TransformToString(File.ReadAllText(args[1]), null, listener));
            foreach (KeyValuePair<string, string> message in listener.Messages)
            {
                Console.WriteLine(message.Key + " " + message.Value);
            }
        }

        // SaxonWrapperTransform <xml file> <stylesheet folder> <stylesheet name> [imported=substitute ...]:
        // runs a stylesheet file over an XmlDocument, substituting imported files by name.
        public static void SaxonWrapperTransform(string[] args)
        {
            XmlDocument source = new XmlDocument();
            source.Load(args[0]);
            SaxonWrapper wrapper = new SaxonWrapper();
            wrapper.BaseUri = new Uri(Path.GetFullPath(args[1]));
            wrapper.Stylesheet = args[2];
            wrapper.SubstituteResources = new Dictionary<string, string>();
            for (int i = 3; i < args.Length; i++)
            {
                string[] pair = args[i].Split(new[] { '=' }, 2);
                wrapper.SubstituteResources[pair[0]] = pair[1];
            }
            Serializer serializer = new Serializer();
            serializer.SetOutputWriter(Console.Out);
            XmlDestination destination = serializer;
            wrapper.ExecuteTransform(source, ref destination);
            Console.WriteLine();
        }

        // SaxonXPath <xml file> <xpath> [prefix uri]: prints the value the XPath evaluates to, or the
        // first node it selects.
        public static void SaxonXPath(string[] args)
        {
            SaxonDoc doc = new SaxonDoc(new FileInfo(args[0]));
            string prefix = args.Length > 3 ? args[2] : "";
            string uri = args.Length > 3 ? args[3] : "";
            XdmValue value = doc.evaluateXPath(args[1], prefix, uri);
            Console.WriteLine(value is XdmAtomicValue ? value.ToString() : doc.selectSingleChild(args[1], prefix, uri)?.OuterXml);
        }

        // SaxonSave <xml file> <output file>: saves the document indented.
        public static void SaxonSave(string[] args)
        {
            Console.WriteLine(new SaxonDoc(new FileInfo(args[0])).save(args[1], true) ? "saved " + args[1] : "not saved");
        }
    }
}
