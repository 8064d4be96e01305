/*
 * Converts a document file to another format by driving Microsoft Word through COM interop. The
 * constructor sets up log4net logging and starts a hidden Word instance, which is held in wordApp.
 * ConvertWithWord opens the input file, maps the requested WordFormat to a Word save format
 * through getFormat, saves to the output path and then closes the document. When KeepAlive is
 * false, each conversion ends by quitting Word through Dispose, and the next call starts a new
 * instance. When KeepAlive is true, the same instance is reused until the caller calls Dispose.
 */
using System;
using log4net;
using log4net.Config;
using System.Reflection;
using Microsoft.Office.Interop.Word;

namespace ConvertUsingWord
{
    public class Converter
    {
        #region members

        /// <summary>
        /// The one Word instance used for conversions; it is null after Dispose and is recreated on
        /// demand by ConvertWithWord.
        /// </summary>
        private ApplicationClass wordApp=null;
        /// <summary>
        /// Defaults to false, so unless the caller changes it, every conversion quits Word when it
        /// finishes.
        /// </summary>
        private bool keepAlive_=false;
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region properties

        /// <summary>
        /// It is read only in the finally block of ConvertWithWord, so a change takes effect from
        /// the next conversion. A caller that sets it to true must call Dispose itself, or Word
        /// keeps running.
        /// </summary>
        public bool KeepAlive
        {
            get
            {
                return this.keepAlive_;
            }
            set
            {
                this.keepAlive_= value;
            }
        }

        #endregion

        #region .doc
        /// <summary>
        /// Enum of output file formats used in Converter.ConvertWithWord
        /// </summary>
        public enum WordFormat : int
        {
            doc,
            doc97,
            dosText,
            dosTextLineBreaks,
            html,
            pdf,
            rtf,
            text,
            textLineBreaks,
            unicodeText,
            docx,
            xml
        };

        /// <summary>
        /// Each declared WordFormat member has its own case, so the default is reached only by a
        /// value cast outside the enum, such as (WordFormat)99. Note that docx maps to the XML
        /// document format and xml maps to flat XML.
        /// </summary>
        private WdSaveFormat getFormat(WordFormat format)
        {
            switch (format)
            {
                case WordFormat.doc:
                    return WdSaveFormat.wdFormatDocument;
                case WordFormat.doc97:
                    return WdSaveFormat.wdFormatDocument97;
                case WordFormat.dosText:
                    return WdSaveFormat.wdFormatDOSText;
                case WordFormat.dosTextLineBreaks:
                    return WdSaveFormat.wdFormatDOSTextLineBreaks;
                case WordFormat.html:
                    return WdSaveFormat.wdFormatHTML;
                case WordFormat.pdf:
                    return WdSaveFormat.wdFormatPDF;
                case WordFormat.rtf:
                    return WdSaveFormat.wdFormatRTF;
                case WordFormat.text:
                    return WdSaveFormat.wdFormatText;
                case WordFormat.textLineBreaks:
                    return WdSaveFormat.wdFormatTextLineBreaks;
                case WordFormat.unicodeText:
                    return WdSaveFormat.wdFormatUnicodeText;
                case WordFormat.docx:
                    return WdSaveFormat.wdFormatXMLDocument;
                case WordFormat.xml:
                    return WdSaveFormat.wdFormatFlatXML;
                default:
                    // Because ConvertWithWord calls getFormat inside its try block, this exception
                    // still lets the finally block close the open document and, unless KeepAlive
                    // is set, quit Word.
                    throw new Exception("Format not supported");
            }
        }

        #endregion

        #region methods

        public Converter()
        {
            // Word is launched right here, so constructing a Converter starts a Word process even
            // if no conversion ever runs.
            DOMConfigurator.Configure();
            wordApp = new ApplicationClass();
        }
        /// <summary>
        /// Type.Missing is passed by ref for every optional COM argument of Open, SaveAs, Close and
        /// Quit, so Word applies its own default for each of them.
        /// </summary>
        private object paramMissing = Type.Missing;
        public void ConvertWithWord(String inFile, String outFile, WordFormat format)
        {
            logger.Debug("Word automation begins. inputfile="+inFile+"outFile="+outFile+"format="+format);
            // Needed when an earlier conversion ran with KeepAlive false, because Dispose then set
            // wordApp to null.
            if (wordApp == null) wordApp = new ApplicationClass();
            if (wordApp != null)
                logger.Debug("Application class instantiated successfully");
            else
                logger.Debug("Application class COULD NOT instantiated successfully");
            Microsoft.Office.Interop.Word.Document doc = null;
            wordApp.Visible = false;
            wordApp.Application.Visible = false;
            if (wordApp != null)
                logger.Debug("wordApp.Visible=" + wordApp.Visible + "wordApp.Application.Visible=" + wordApp.Application.Visible);

            Object oInputFile = inFile;
            Object oOutFile = outFile;
            // Passed as the Visible argument of Open (the twelfth), so Word opens the document
            // without showing its window.
            Object oIsConverter = false;

            try
            {
                logger.Debug("Going to open the Word document");
                doc = wordApp.Documents.Open(ref oInputFile,
                                        ref paramMissing, ref paramMissing, ref paramMissing,
                                        ref paramMissing, ref paramMissing, ref paramMissing,
                                        ref paramMissing, ref paramMissing, ref paramMissing,
                                        ref paramMissing, ref oIsConverter, ref paramMissing,
                                        ref paramMissing, ref paramMissing, ref paramMissing);
                // A null result is only logged and no exception follows, so the caller cannot tell
                // that no output was written.
                if (doc != null)
                {
                    logger.Debug("Word document opened" + oInputFile.ToString() + "sucessfully");
                    Object oFormat = getFormat(format);
                    doc.SaveAs(ref oOutFile, ref oFormat, ref paramMissing, ref paramMissing, 
                               ref paramMissing, ref paramMissing, ref paramMissing, 
                               ref paramMissing, ref paramMissing, ref paramMissing,
                               ref paramMissing, ref paramMissing, ref paramMissing, 
                               ref paramMissing, ref paramMissing, ref paramMissing);
                    logger.Debug("Word Document saved the document successfully in the required format" +
                                 "And the outputfile=" + oOutFile.ToString());
                }
                else
                {
                    logger.Error("Error in opening word document");
                }
            }
            finally
            {
                // This runs even if Open or SaveAs threw, so the document is released before Word
                // may be quit below.
                if (doc != null)
                {
                    doc.Close(ref paramMissing, ref paramMissing, ref paramMissing);
                    doc = null;
                }

                if (!keepAlive_)// if hold alive as false then only dispose...:)
                    this.Dispose();
            }
            // The two rounds of collecting and then waiting for finalizers let the finalizers of
            // the released COM wrappers run. A second pass also reclaims objects that those
            // finalizers left unreachable.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        /// <summary>
        /// Calling this again does nothing, because wordApp is set to null after Quit. A later
        /// ConvertWithWord call starts a new Word instance.
        /// </summary>
        public void Dispose()
        {
            if (wordApp != null)
            {
                wordApp.Quit(ref paramMissing, ref paramMissing, ref paramMissing);
                wordApp = null;
            }
        }
        #endregion
    }

}
