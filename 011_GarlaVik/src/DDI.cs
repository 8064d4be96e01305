using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Collections;
using System.Text.RegularExpressions;

using Saxon.Api;

namespace GarlaVik
{
    /// <summary>
    /// Metadata container 
    /// </summary>
    class DDI
    {
        /// <summary>
        /// Path to the DDI file currently in use
        /// </summary>
        public string ddiPath;
        
        private XmlDocument ddiDoc;
        private XmlNamespaceManager xmlnsManager;
        
        /// <summary>
        /// Flag set to indicate if Saxon should be used to process XSL
        /// </summary>
        public bool useSaxon;
        /// <summary>
        /// Flag set to indicate if RenderX should be used to generate PDF output
        /// </summary>
        public bool useRenderX;
        
        /// <summary>
        /// Variable to hold the last encountered error message
        /// </summary>
        public string lastErrorMessage;

        /// <summary>
        /// Constructor to instantiate DDI object and set XML namespaces.
        /// </summary>
        public DDI()
        {
            ddiDoc = new XmlDocument();
            xmlnsManager = new XmlNamespaceManager(ddiDoc.NameTable);
            xmlnsManager.AddNamespace("ddi", "http://www.icpsr.umich.edu/DDI");
            xmlnsManager.AddNamespace("rdf", "http://www.w3.org/1999/02/22-rdf-syntax-ns#");
            xmlnsManager.AddNamespace("dc", "http://purl.org/dc/elements/1.1/");
            xmlnsManager.AddNamespace("dcterms", "http://purl.org/dc/terms/");
        }

        #region Properties

        /// <summary>
        /// Returns the raw DDI text read from the open file
        /// </summary>
        public string ddiText
        {
            get
            {
                // Includes any otherMat elements that MergeDublinCore has already appended.
                return ddiDoc.InnerXml;
            }
        }

        private string _title = null;
        /// <summary>
        /// Returns the title of the study described by the DDI
        /// </summary>
        public string Title
        {
            get
            {
                // Before a successful Open, this returns an empty string rather than null.
                if (_title == null)
                {
                    _title = "";
                }
                return _title;
            }
        }

        private int nVars;

        #endregion

        #region Public methods

        /// <summary>
        /// Opens the DDI document referred to by path parameter
        /// </summary>
        /// <param name="path">String path to the DDI document to open</param>
        /// <returns>A status indicator. True if the file is successfully validated; otherwise False.</returns>
        public bool Open(string path)
        {
            return Open(path, null);
        }

        /// <summary>
        /// Opens the DDI document referred to by path parameter and merges in Dublin Core from the RDF input, if present
        /// </summary>
        /// <param name="path">String path to the DDI document to open</param>
        /// <param name="rdfPath">String path to the RDF document containing Dublin Core elements that should be included as otherMat elements in the DDI</param>
        /// <returns>True if the file is successfully validated; otherwise False</returns>
        public bool Open(string path, string rdfPath)
        {
            bool ret = false;
            try
            {
                FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // A null resolver stops Load from fetching external DTDs or entities that the file
                // refers to.
                ddiDoc.XmlResolver = null;
                ddiDoc.Load(fs);

                // Make sure the document is valid and extract the title
                if (!ddiDoc.DocumentElement.Name.Equals("codeBook"))
                {
                    lastErrorMessage = "File does not start with a codeBook element";
                }
                else
                {
                    // The study title is required. A file with a codeBook root but no title is
                    // still reported as invalid.
                    XmlElement titl = (XmlElement)ddiDoc.SelectSingleNode("/ddi:codeBook/ddi:stdyDscr/ddi:citation/ddi:titlStmt/ddi:titl", xmlnsManager);
                    if (titl != null)
                    {
                        _title = titl.InnerText.Trim();

                        XmlNodeList nvars = ddiDoc.SelectNodes("/ddi:codeBook/ddi:dataDscr/ddi:var", xmlnsManager);
                        nVars = nvars.Count;
                        
                        // ddiPath and the true result are set only after the title is found. When
                        // a later Open fails, ddiPath keeps its earlier value while ddiDoc already
                        // holds the newly loaded content.
                        ddiPath = path;
                        ret = true;

                        // File.Exists returns false for null, so the single-argument Open never
                        // merges.
                        if (File.Exists(rdfPath))
                        {
                            MergeDublinCore(rdfPath);
                        }
                    }
                    else
                    {
                        lastErrorMessage = "Study title not found";
                    }
                }
            }
            catch (XmlException e)
            {
                lastErrorMessage = e.Message;
            }
            return ret;
        }

        /// <summary>
        /// Merge in Dublin Core elements from an RDF document as otherMat elements
        /// </summary>
        /// <param name="path">Path to RDF file containing Dublin Core elements</param>
        public void MergeDublinCore(string path)
        {
            XmlDocument rdfDoc = new XmlDocument();
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            rdfDoc.XmlResolver = null;
            rdfDoc.Load(fs);

            // Matches at any depth. Each rdf:Description becomes one study-level otherMat element,
            // appended after the existing children of codeBook.
            XmlNodeList RDFs = rdfDoc.SelectNodes("//rdf:Description", xmlnsManager);
            foreach (XmlNode rdf in RDFs)
            {
                XmlElement otherMat = ddiDoc.CreateElement("otherMat", "http://www.icpsr.umich.edu/DDI");
                otherMat.SetAttribute("level", "study");

                // The lookup uses the qualified name, so it only matches when the RDF file uses
                // the "rdf" prefix.
                XmlAttribute rdfAbout = (XmlAttribute)rdf.Attributes["rdf:about"];
                string rdfAboutVal = null;
                if (rdfAbout != null) rdfAboutVal = rdfAbout.Value;
                if (rdfAboutVal != null && !rdfAboutVal.Equals("")) otherMat.SetAttribute("URI", rdfAboutVal);

                ddiDoc.DocumentElement.AppendChild(otherMat);
                
                // Only direct children in the Dublin Core elements or terms namespaces are copied.
                // Their qualified name, as written in the file, becomes the notes type.
                foreach (XmlNode dc in rdf.SelectNodes("dc:*|dcterms:*", xmlnsManager))
                {
                    XmlElement noteEl = ddiDoc.CreateElement("notes", "http://www.icpsr.umich.edu/DDI");
                    noteEl.SetAttribute("type", dc.Name);
                    string noteVal = dc.InnerText;
                    // Empty values produce no notes element; the element created above is simply
                    // dropped.
                    if (!noteVal.Equals(""))
                    {
                        // Trims whitespace at both ends (\s already covers \n). For example, "\n
                        // Survey \n" becomes "Survey".
                        noteVal = Regex.Replace(noteVal, "^[\\n\\s]+", "");
                        noteVal = Regex.Replace(noteVal, "[\\n\\s]+$", "");

                        noteEl.InnerText = noteVal;

                        // This also depends on the "dc" prefix in the source file. With several
                        // dc:type children, the last one sets the otherMat type.
                        if (dc.Name.Equals("dc:type"))
                        {
                            otherMat.SetAttribute("type", noteVal);
                        }

                        otherMat.AppendChild(noteEl);
                    }
                }
            }
        }

        /// <summary>
        /// Transform the opened DDI document using the specified XSLT stylesheet and generate a string containing
        /// the transformed output
        /// </summary>
        /// <param name="xsltPath">Path to the XSLT stylesheet document</param>
        /// <param name="xsltParams">Hashtable indicating any optional parameters to be passed into the transform (where key = param name 
        /// and value = param value).  May be null</param>
        /// <returns>A string containing the transformed output</returns>
        public string TransformToString(string xsltPath, Hashtable xsltParams)
        {
            // On the Saxon path, errors are written into the returned string instead of being
            // thrown, so callers display them as output.
            StringWriter sw = new StringWriter();
            string sExceptions = "";

            if (ddiDoc != null)
            {
                if (useSaxon)
                {
                    Processor processor = new Processor();            

                    XsltCompiler xc = processor.NewXsltCompiler();
                    // Collects compile errors so the catch block can report them with line
                    // numbers.
                    xc.ErrorList = new ArrayList();
                    try
                    {
                        var sheet = xc.Compile(new Uri(xsltPath));

                        var transform = sheet.Load();
                        transform.InputXmlResolver = null;  // Do not resolve external DTDs, etc
                        // Gets and sets the initial context node (it is the raw XML data).
                        var builder = processor.NewDocumentBuilder();
                        // A Saxon tree is built from the current DOM on every call, so merged
                        // Dublin Core content is included.
                        XdmNode input = builder.Build(ddiDoc);
                        transform.InitialContextNode = input;
                        // This is how we send parameters to the stylesheet
                        if (xsltParams != null)
                        {
                            foreach (DictionaryEntry de in xsltParams)
                            {
                                // Parameters are placed in no namespace and passed as strings. A
                                // non-string key or value throws a cast exception, which the catch
                                // below reports.
                                QName qname = new QName("", (string)de.Key);
                                transform.SetParameter(qname, new XdmAtomicValue((string)de.Value));
                            }
                        }
                        var serializer = new Serializer();
                        serializer.SetOutputWriter(sw);
                        transform.Run(serializer);
                    }
                    catch (Exception ex)
                    {
                        if (xc.ErrorList != null)
                        {
                            foreach (StaticError err in xc.ErrorList)
                            {
                                // Each entry has the form "\nError on line:12\t<message>\n".
                                sExceptions = sExceptions + "\nError on line:" + err.LineNumber + "\t" + err.Message + "\n";
                            }
                        }
                        sExceptions = sExceptions + "\n" + ex.Message + "\n";

                        sw.Write(sExceptions);
                    }
                }
                else
                {
                    // On the System.Xml path, load and transform exceptions propagate to the
                    // caller.
                    XslCompiledTransform transformer = new XslCompiledTransform();
                    XmlTextWriter xtw = new XmlTextWriter(sw);
                    XsltArgumentList xalist = new XsltArgumentList();
                    if (xsltParams != null)
                    {
                        foreach (DictionaryEntry de in xsltParams)
                        {
                            xalist.AddParam((string)de.Key, "", de.Value);
                        }
                    }
                    // XsltSettings(true, false) enables the document() function and disables
                    // embedded script.
                    transformer.Load(xsltPath, new XsltSettings(true, false), new XmlUrlResolver());
                    transformer.Transform(ddiDoc, xalist, xtw);   // Does not resolve external DTDs, etc.
                    xtw.Flush();
                    xtw.Close();
                }
            }
            else
            {
                sw.Write("Error: No DDI input file has been specified");
            }

            sw.Flush();

            return sw.ToString();
        }

        /// <summary>
        /// Transform the opened DDI document using the specified XSLT stylesheet and generate a string containing
        /// the transformed output.
        /// </summary>
        /// <param name="xsltPath">Path to the XSLT stylesheet document</param>
        /// <param name="xsltParams">Hashtable indicating any optional parameters to be passed into the transform (where key = param name 
        /// and value = param value).  May be null</param>
        /// <param name="outputPath">Path where the output file should be written</param>
        public void TransformToFile(string xsltPath, Hashtable xsltParams, string outputPath)
        {
            // Unlike TransformToString, Saxon failures here are thrown as one Exception carrying
            // the collected compile errors.
            string sExceptions = "";

            if (useSaxon)
            {
                Processor processor = new Processor();
                
                XsltCompiler xc = processor.NewXsltCompiler();
                xc.ErrorList = new ArrayList();
                try
                {
                    var sheet = xc.Compile(new Uri(xsltPath));

                    var transform = sheet.Load();

                    // Gets and sets the initial context node (it is the raw XML data).
                    var builder = processor.NewDocumentBuilder();
                    // As in TransformToString, the tree is rebuilt from the current DOM, including
                    // merged content.
                    XdmNode input = builder.Build(ddiDoc);
                    transform.InitialContextNode = input;
                    // This is how we send parameters to the stylesheet
                    if (xsltParams != null)
                    {
                        foreach (DictionaryEntry de in xsltParams)
                        {
                            QName qname = new QName("", (string)de.Key);
                            transform.SetParameter(qname, new XdmAtomicValue((string)de.Value));
                        }
                    }
                    var serializer = new Serializer();
                    // Saxon creates and writes the output file itself.
                    serializer.SetOutputFile(outputPath);
                    transform.Run(serializer);
                }
                catch (Exception ex)
                {
                    if (xc.ErrorList != null)
                    {
                        foreach (StaticError err in xc.ErrorList)
                        {
                            sExceptions = sExceptions + "\nError on line:" + err.LineNumber + "\t" + err.Message + "\n";
                        }
                    }
                    sExceptions = sExceptions + "\n" + ex.Message + "\n";

                    throw new Exception(sExceptions);
                }
            }
            else
            {
                XslCompiledTransform transformer = new XslCompiledTransform();
                // A null encoding makes XmlTextWriter write UTF-8.
                XmlTextWriter xtw = new XmlTextWriter(outputPath, null);
                transformer.Load(xsltPath, new XsltSettings(true, false), new XmlUrlResolver());
                XsltArgumentList xalist = new XsltArgumentList();
                if (xsltParams != null)
                {
                    foreach (DictionaryEntry de in xsltParams)
                    {
                        xalist.AddParam((string)de.Key, "", de.Value);
                    }
                }
                transformer.Transform(ddiDoc, xalist, xtw);   // Does not resolve external DTDs, etc.
                xtw.Flush();
                xtw.Close();
            }
        }
        #endregion
    }
}
