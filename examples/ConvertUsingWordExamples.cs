using System;
using ConvertUsingWord;

namespace Examples
{
	// 008_ConvertUsingWord: convert a document to another format (docx, pdf, text, html, rtf, ...).
	public static class ConvertUsingWordExamples
	{
		// WordConvert <input> <output> <format>
		public static void WordConvert(string[] args)
		{
			Converter converter = new Converter();
			converter.ConvertWithWord(args[0], args[1], (Converter.WordFormat)Enum.Parse(typeof(Converter.WordFormat), args[2]));
		}
	}
}
