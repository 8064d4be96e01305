using System;
using System.IO;
using System.Text;
using ConvertUsingWord;
using Xunit;

namespace Tests
{
	public class ConvertUsingWordTests
	{
		private static string Folder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "convertusingword-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		[Fact]
		public void ConvertsOneDocumentToSeveralFormatsWhileKeptAlive()
		{
			string folder = Folder(), input = Path.Combine(folder, "note.rtf");
			File.WriteAllText(input, "{\\rtf1\\ansi {\\b Release} note\\par Second line\\par}");
			Converter converter = new Converter { KeepAlive = true };

			converter.ConvertWithWord(input, Path.Combine(folder, "note.docx"), Converter.WordFormat.docx);
			converter.ConvertWithWord(input, Path.Combine(folder, "note.pdf"), Converter.WordFormat.pdf);
			converter.ConvertWithWord(input, Path.Combine(folder, "note.txt"), Converter.WordFormat.text);
			converter.Dispose();

			Assert.Equal("PK", Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(folder, "note.docx")), 0, 2));
			Assert.Equal("%PDF", Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(folder, "note.pdf")), 0, 4));
			Assert.Equal(new[] { "Release note", "Second line" }, File.ReadAllLines(Path.Combine(folder, "note.txt")));
		}

		[Fact]
		public void MissingInputPropagatesTheError()
		{
			string folder = Folder();
			Converter converter = new Converter();
			Assert.ThrowsAny<Exception>(() => converter.ConvertWithWord(Path.Combine(folder, "none.rtf"), Path.Combine(folder, "none.pdf"), Converter.WordFormat.pdf));
			Assert.False(File.Exists(Path.Combine(folder, "none.pdf")));
		}
	}
}
