// Stand-in for Microsoft.Office.Interop.Word (Word is a host program and its interop assembly is
// not served), with only the members ConvertUsingWord (008) calls. Opening a document records its
// path; SaveAs hands the conversion to LibreOffice (`soffice --headless --convert-to`). Each
// application has its own LibreOffice profile folder, removed by Quit.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
	public enum WdSaveFormat
	{
		wdFormatDocument,
		wdFormatDocument97,
		wdFormatText,
		wdFormatTextLineBreaks,
		wdFormatDOSText,
		wdFormatDOSTextLineBreaks,
		wdFormatRTF,
		wdFormatUnicodeText,
		wdFormatHTML,
		wdFormatXMLDocument,
		wdFormatPDF,
		wdFormatFlatXML
	}

	public class ApplicationClass
	{
		internal readonly string profile = Path.Combine(Path.GetTempPath(), "word-standin-" + Guid.NewGuid().ToString("N"));

		public ApplicationClass()
		{
			Documents = new Documents(this);
		}

		public bool Visible { get; set; }
		public ApplicationClass Application { get { return this; } }
		public Documents Documents { get; }

		public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument)
		{
			if (Directory.Exists(profile))
				Directory.Delete(profile, true);
		}
	}

	public class Documents
	{
		private readonly ApplicationClass application;

		internal Documents(ApplicationClass application)
		{
			this.application = application;
		}

		public Document Open(ref object fileName, ref object confirmConversions, ref object readOnly, ref object addToRecentFiles,
			ref object passwordDocument, ref object passwordTemplate, ref object revert, ref object writePasswordDocument,
			ref object writePasswordTemplate, ref object format, ref object encoding, ref object visible,
			ref object openAndRepair, ref object documentDirection, ref object noEncodingDialog, ref object xmlTransform)
		{
			string path = Path.GetFullPath((string)fileName);
			if (!File.Exists(path))
				throw new COMException("The file could not be found: " + path);
			return new Document(application, path);
		}
	}

	public class Document
	{
		private readonly ApplicationClass application;
		private readonly string path;

		internal Document(ApplicationClass application, string path)
		{
			this.application = application;
			this.path = path;
		}

		// LibreOffice filter for each format; plain text is written as UTF-8, DOS text in code page
		// 437, Unicode text as UTF-16, each with CR LF line ends.
		private static string Filter(WdSaveFormat format)
		{
			switch (format)
			{
				case WdSaveFormat.wdFormatDocument:
				case WdSaveFormat.wdFormatDocument97: return "doc:MS Word 97";
				case WdSaveFormat.wdFormatText:
				case WdSaveFormat.wdFormatTextLineBreaks: return "txt:Text (encoded):UTF8,CRLF";
				case WdSaveFormat.wdFormatDOSText:
				case WdSaveFormat.wdFormatDOSTextLineBreaks: return "txt:Text (encoded):IBM_437,CRLF";
				case WdSaveFormat.wdFormatUnicodeText: return "txt:Text (encoded):UNICODE,CRLF";
				case WdSaveFormat.wdFormatRTF: return "rtf:Rich Text Format";
				case WdSaveFormat.wdFormatHTML: return "html:HTML (StarWriter)";
				case WdSaveFormat.wdFormatXMLDocument: return "docx:MS Word 2007 XML";
				case WdSaveFormat.wdFormatPDF: return "pdf:writer_pdf_Export";
				case WdSaveFormat.wdFormatFlatXML: return "xml:MS Word 2003 XML";
				default: throw new COMException("Save format not supported: " + format);
			}
		}

		// The import filter for HTML and text: soffice opens HTML in its web editor and may read
		// CR LF line ends as two, where Word reads a text file in the encoding its byte order mark
		// gives (else UTF-8) with the line ends it has.
		private static string InFilter(string path)
		{
			string extension = Path.GetExtension(path).ToLowerInvariant();
			if (extension == ".htm" || extension == ".html")
				return " --infilter=\"HTML (StarWriter)\"";
			if (extension != ".txt")
				return "";
			using (StreamReader reader = new StreamReader(path, true))
			{
				string text = reader.ReadToEnd();
				return " --infilter=\"Text (encoded):" + (reader.CurrentEncoding is UnicodeEncoding ? "UNICODE," : "UTF8,")
					+ (text.Contains("\r\n") ? "CRLF" : text.Contains("\r") ? "CR" : "LF") + "\"";
			}
		}

		public void SaveAs(ref object fileName, ref object fileFormat, ref object lockComments, ref object password,
			ref object addToRecentFiles, ref object writePassword, ref object readOnlyRecommended, ref object embedTrueTypeFonts,
			ref object saveNativePictureFormat, ref object saveFormsData, ref object saveAsAOCELetter, ref object encoding,
			ref object insertLineBreaks, ref object allowSubstitutions, ref object lineEnding, ref object addBiDiMarks)
		{
			string filter = Filter((WdSaveFormat)fileFormat);
			string folder = Path.Combine(application.profile, "out-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);

			ProcessStartInfo start = new ProcessStartInfo("soffice",
				"\"-env:UserInstallation=" + new Uri(application.profile + "/user").AbsoluteUri + "\" --headless" + InFilter(path) + " --convert-to \"" + filter
				+ "\" --outdir \"" + folder + "\" \"" + path + "\"")
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true
			};
			string errors;
			using (Process soffice = Process.Start(start))
			{
				soffice.StandardOutput.ReadToEnd();
				errors = soffice.StandardError.ReadToEnd();
				soffice.WaitForExit();
			}

			string converted = Path.Combine(folder, Path.GetFileNameWithoutExtension(path) + "." + filter.Substring(0, filter.IndexOf(':')));
			if (!File.Exists(converted))
				throw new COMException("LibreOffice could not convert " + path + ": " + errors);
			string target = Path.GetFullPath((string)fileName);
			File.Delete(target);
			File.Move(converted, target);
			Directory.Delete(folder, true);
		}

		public void Close(ref object saveChanges, ref object originalFormat, ref object routeDocument)
		{
		}
	}
}
