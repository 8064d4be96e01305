/*
 * Runs Converter on small RTF, HTML and text files and checks what it writes by content: the
 * leading bytes of DOCX and PDF files, the lines of text files, and the page and title entries
 * inside a PDF. Each test gets its own temporary folder.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using ConvertUsingWord;
using Xunit;

namespace Tests
{
	public class ConvertUsingWordTests
	{
		private static string Folder()
		{
			// The N format gives 32 hex digits with no hyphens, so each call makes a folder that
			// no other test uses.
			string folder = Path.Combine(Path.GetTempPath(), "convertusingword-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		[Fact]
		public void ConvertsOneDocumentToSeveralFormatsWhileKeptAlive()
		{
			string folder = Folder(), input = Path.Combine(folder, "note.rtf");
			File.WriteAllText(input, "{\\rtf1\\ansi {\\b Release} note\\par Second line\\par}");
			// With KeepAlive set, one converter serves all three calls, and Dispose comes only
			// after the last one.
			Converter converter = new Converter { KeepAlive = true };

			converter.ConvertWithWord(input, Path.Combine(folder, "note.docx"), Converter.WordFormat.docx);
			converter.ConvertWithWord(input, Path.Combine(folder, "note.pdf"), Converter.WordFormat.pdf);
			converter.ConvertWithWord(input, Path.Combine(folder, "note.txt"), Converter.WordFormat.text);
			converter.Dispose();

			// A DOCX file is a zip package, so it starts with PK, and a PDF starts with %PDF.
			Assert.Equal("PK", Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(folder, "note.docx")), 0, 2));
			Assert.Equal("%PDF", Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(folder, "note.pdf")), 0, 4));
			Assert.Equal(new[] { "Release note", "Second line" }, File.ReadAllLines(Path.Combine(folder, "note.txt")));
		}

		[Fact]
		public void HtmlBecomesOnePdfPageWithItsHeadings()
		{
			string folder = Folder(), input = Path.Combine(folder, "page.html"), output = Path.Combine(folder, "page.pdf");
			File.WriteAllText(input, "<html><body><h1>Release</h1><p>Note</p><h2>Fixes</h2><p>None</p></body></html>");

			new Converter().ConvertWithWord(input, output, Converter.WordFormat.pdf);

			string pdf = Encoding.ASCII.GetString(File.ReadAllBytes(output));
			// The \b keeps /Type /Pages, the page tree, from being counted as a page.
			Assert.Single(Regex.Matches(pdf, @"/Type\s*/Page\b"));
			// The first heading must appear as a /Title string in hex UTF-16BE after the
			// byte-order mark FEFF: Release gives FEFF00520065006C0065006100730065.
			Assert.Contains("/Title<FEFF" + BitConverter.ToString(Encoding.BigEndianUnicode.GetBytes("Release")).Replace("-", ""), pdf);
		}

		[Fact]
		public void CrLfTextKeepsItsLineEnds()
		{
			string folder = Folder(), input = Path.Combine(folder, "lines.txt"), output = Path.Combine(folder, "out.txt");
			File.WriteAllText(input, "one\r\ntwo\r\n");

			new Converter().ConvertWithWord(input, output, Converter.WordFormat.text);

			Assert.Equal("one\r\ntwo\r\n", File.ReadAllText(output));
		}

		[Fact]
		public void MissingInputPropagatesTheError()
		{
			string folder = Folder();
			Converter converter = new Converter();
			Assert.ThrowsAny<Exception>(() => converter.ConvertWithWord(Path.Combine(folder, "none.rtf"), Path.Combine(folder, "none.pdf"), Converter.WordFormat.pdf));
			// A failed conversion leaves no output file behind.
			Assert.False(File.Exists(Path.Combine(folder, "none.pdf")));
		}
	}
}
