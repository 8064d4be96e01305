/*
 * Captures each secondary result document of an XSLT run in memory: Saxon calls
 * HandleResultDocument for every xsl:result-document href, and the method returns a serializer
 * that writes into a new MemoryStream, which it also stores under that href in ResultDocs. Callers
 * read ResultDocs after the transform completes.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Saxon.Api;

namespace Tallenex.Cae.SaxonXformHelper
{
    public class CaeResultDocumentHandler : IResultDocumentHandler
    {
        private Dictionary<string, MemoryStream> resultDocs = new Dictionary<string, MemoryStream>();
        /// <summary>
        /// Matches hrefs ending in ".px" plus one character that is 1-9 or a letter: "out.px3" and
        /// "out.pxA" match, while "out.px0" and "out.px12" do not.
        /// </summary>
        private Regex regex = new Regex(@"\.px[1-9A-Za-z]$");

        public XmlDestination HandleResultDocument(string href, Uri baseUri)
        {
            MemoryStream memOutStream = new MemoryStream();

            Serializer resultDoc = new Serializer();


            // The extension selects text output in ISO-8859-1 with a named character map, and the
            // three branches differ only in the map name; any other href keeps the serializer's
            // default properties.
            if (href.EndsWith(".fif"))
            {
                resultDoc.SetOutputProperty(Serializer.METHOD, "text");
                resultDoc.SetOutputProperty(Serializer.ENCODING, "iso-8859-1");
                resultDoc.SetOutputProperty(Serializer.USE_CHARACTER_MAPS, "JetForm");
            }
            else if (href.EndsWith(".fxy"))
            {
                resultDoc.SetOutputProperty(Serializer.METHOD, "text");
                resultDoc.SetOutputProperty(Serializer.ENCODING, "iso-8859-1");
                resultDoc.SetOutputProperty(Serializer.USE_CHARACTER_MAPS, "WinAnsi");
            }
            else if (regex.IsMatch(href))
            {
                resultDoc.SetOutputProperty(Serializer.METHOD, "text");
                resultDoc.SetOutputProperty(Serializer.ENCODING, "iso-8859-1");
                resultDoc.SetOutputProperty(Serializer.USE_CHARACTER_MAPS, "Roman-8");
            }

            // The stream is stored before anything is written to it, so its contents are complete
            // only after the transform finishes. Dictionary.Add throws ArgumentException if the
            // same href arrives twice.
            resultDoc.SetOutputStream(memOutStream);
            // save reference to memory stream for later retrieval
            resultDocs.Add(href, memOutStream);

            return resultDoc;
        }


        public Dictionary<string, MemoryStream> ResultDocs
        {
            get
            { 
                return resultDocs; 
            }
        }

    }
}
