/*
 * Drives Workbook through worksheet handling, cell reads and writes, formatting, page setup, named
 * lists and validation. Saved workbooks are checked by reading the XML Spreadsheet 2003 file with
 * LINQ to XML, and once by having LibreOffice convert one to CSV. Cells are addressed column
 * first, then row, both counted from 1, and a column can also be given as letters in either case.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ExcelInterface;
using Xunit;

namespace Tests
{
	public class ExcelInterfaceTests
	{
		private static string TempFile(string name)
		{
			// Each saved file gets a folder of its own, named with a fresh GUID.
			string folder = Path.Combine(Path.GetTempPath(), "excelinterface-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return Path.Combine(folder, name);
		}

		[Fact]
		public void WorksheetsAreCreatedCopiedMovedAndDeleted()
		{
			Workbook wb = new Workbook();
			wb.createNewWorkbook(true, "First");
			Assert.Equal(1, wb.Count);
			Assert.Equal("First", wb.name);

			wb.createWorksheet("Second");
			wb.createWorksheet("Third");
			// Worksheet names match without regard to case, and the copy made next is appended
			// after the last sheet.
			wb.setActiveWorksheet("second");
			wb.writeCell(1, 1, "kept");
			wb.copyWorksheet("Copy");
			Assert.Equal(new[] { "First", "Second", "Third", "Copy" }, Enumerable.Range(0, wb.Count).Select(i => wb[i].Name));
			Assert.Equal("kept", wb.readCell(1, 1));

			wb.deleteWorksheet("Third");
			Assert.Equal(new[] { "First", "Second", "Copy" }, Enumerable.Range(0, wb.Count).Select(i => wb[i].Name));
			// Once a sheet is deleted, selecting it by name returns false instead of throwing.
			Assert.False(wb.setActiveWorksheet("Third"));
			wb.close();
		}

		[Fact]
		public void CellsAreWrittenAndReadByNumberAndByLetter()
		{
			Workbook wb = new Workbook();
			wb.createNewWorkbook(true, "Data");
			wb.writeRow(1, new[] { "a1", "b1", "c1" });
			wb.writeCell("b", 2, 42);
			// Column 28 is AB: A to Z are 1 to 26, and AA is 27.
			wb.writeCell(28, 3, "ab3");

			Assert.Equal("42", wb.readCell(2, 2));
			Assert.Equal("ab3", wb.readCell("AB", 3));
			// readRow takes a row, a first column and a count, so this reads columns 2 to 4 of row
			// 1; the empty cell comes back as an empty string, and 42 comes back as text.
			Assert.Equal(new[] { "b1", "c1", "" }, wb.readRow(1, 2, 3));
			// readNextRow walks the rows from 1 onward, one row per call.
			Assert.Equal("a1", wb.readNextRow()[0]);
			Assert.Equal("42", wb.readNextRow()[1]);
			wb.close();
		}

		[Fact]
		public void CellsAndColumnsAreFormatted()
		{
			string path = TempFile("formats.xml");
			Workbook wb = new Workbook();
			wb.createNewWorkbook(true, "Formats");
			wb.formatCell(2, 3, 30, true, true, Color.Yellow);
			wb.formatCellNumber("c", 1, "0.00");
			wb.formatColumnTextBold(4, true);
			wb.saveAs(path);
			wb.close();

			XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
			XElement root = XDocument.Load(path).Root;
			// Lists a style as Element.attribute=value pairs in document order. The style is found
			// by matching its ss:ID to the element's ss:StyleID, and Single fails if none or
			// several match.
			Func<XElement, string> style = element => string.Join(" ", root.Descendants(ss + "Style")
				.Single(s => (string)s.Attribute(ss + "ID") == (string)element.Attribute(ss + "StyleID"))
				.Descendants().Attributes().Select(a => a.Parent.Name.LocalName + "." + a.Name.LocalName + "=" + a.Value));
			// Builds an R1C1 name from the row's and the cell's ss:Index, so every row and cell in
			// the file must carry an index.
			Func<string, XElement> cell = r1c1 => root.Descendants(ss + "Cell").Single(c => "R" + c.Parent.Attribute(ss + "Index").Value + "C" + c.Attribute(ss + "Index").Value == r1c1);
			XElement[] columns = root.Descendants(ss + "Column").ToArray();

			// Each entry is the column index followed by its width: column 2 is 161.25 wide after
			// formatCell's width of 30, and column 4 has an index only.
			Assert.Equal(new[] { "2161.25", "4" }, columns.Select(c => (string)c.Attribute(ss + "Index") + (string)c.Attribute(ss + "Width")));
			Assert.Equal("Font.Bold=1", style(columns[1]));
			Assert.Equal("Alignment.WrapText=1 Font.Bold=1 Interior.Color=#FFFF00 Interior.Pattern=Solid", style(cell("R3C2")));
			Assert.Equal("NumberFormat.Format=0.00", style(cell("R1C3")));
		}

		[Fact]
		public void PageSetupTakesHeadersFootersMarginsAndOrientation()
		{
			Workbook wb = new Workbook();
			wb.createNewWorkbook(true, "Print");
			wb.formatPageSetupHeader(HeaderFooterOptions.FileName, HeaderFooterOptions.None, HeaderFooterOptions.DateTime, 10);
			wb.formatPageSetupFooter("left", "Page &P", "right");
			wb.pageSetupOrientation = PageSeupOrientation.Landscape;
			wb.pageSetupMarginLeft = 36;

			// The size 10 goes before every header part as &10 and a space, even where the part is
			// None; FileName writes &F, and DateTime writes &D &T.
			Assert.Equal("&10 &F", wb.worksheet.PageSetup.LeftHeader);
			Assert.Equal("&10 ", wb.worksheet.PageSetup.CenterHeader);
			Assert.Equal("&10 &D &T", wb.worksheet.PageSetup.RightHeader);
			Assert.Equal("Page &P", wb.worksheet.PageSetup.CenterFooter);
			Assert.Equal(PageSeupOrientation.Landscape, wb.pageSetupOrientation);
			Assert.Equal(36, wb.pageSetupMarginLeft);
			wb.close();
		}

		[Fact]
		public void ListsAreNamedAndValidationRefersToThem()
		{
			string path = TempFile("lists.xml");
			Workbook wb = new Workbook();
			wb.createNewWorkbook(true, "Lists");
			wb.writeRow(1, new[] { "red", "green" });
			wb.createList("a", "colours");
			wb.createList(1, 1, 2, 1, "firstRow");
			wb.setListValidation(3, "colours");
			wb.saveAs(path);
			wb.close();

			XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet", x = "urn:schemas-microsoft-com:office:excel";
			XElement root = XDocument.Load(path).Root;
			// Named ranges are written in R1C1 form. Column a becomes all of C1, and (1,1,2,1)
			// spans R1C1:R1C2, so the arguments go column, row, column, row.
			Assert.Equal(new[] { "colours='Lists'!C1", "firstRow='Lists'!R1C1:R1C2" },
				root.Descendants(ss + "NamedRange").Select(n => (string)n.Attribute(ss + "Name") + (string)n.Attribute(ss + "RefersTo")));
			XElement rule = root.Descendants(x + "DataValidation").Single();
			Assert.Equal("C3", (string)rule.Element(x + "Range"));
			Assert.Equal("colours", (string)rule.Element(x + "Value"));
		}

		[Fact]
		public void CopiedSheetKeepsItsValidationAndDeletedSheetTakesItsNames()
		{
			string path = TempFile("copied.xml");
			Workbook wb = new Workbook();
			wb.createNewWorkbook(true, "Lists");
			wb.writeRow(1, new[] { "red", "green" });
			wb.createList("a", "colours");
			wb.createWorksheet("Form");
			wb.setListValidation(2, "colours");
			wb.copyWorksheet("Form copy");
			wb.deleteWorksheet("Lists");
			wb.saveAs(path);
			wb.close();

			new Workbook(path).close();
			XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet", x = "urn:schemas-microsoft-com:office:excel";
			XElement root = XDocument.Load(path).Root;
			// Deleting Lists removes the names that pointed into it, while the copied sheet keeps
			// Form's validation rule.
			Assert.Empty(root.Descendants(ss + "NamedRange"));
			Assert.Equal(new[] { "Form", "Form copy" }, root.Descendants(x + "DataValidation").Select(rule => (string)rule.Parent.Attribute(ss + "Name")));
		}

		[Fact]
		public void SavedWorkbookReopensAndLibreOfficeReadsIt()
		{
			string path = TempFile("saved.xml");
			Workbook wb = new Workbook();
			wb.createNewWorkbook(true, "Saved");
			wb.writeRow(1, new[] { "name", "count" });
			wb.writeCell(1, 2, "apples");
			wb.writeCell(2, 2, 3);
			wb.formatPageSetupFooter(HeaderFooterOptions.None, HeaderFooterOptions.PageNumberAndPageCount, HeaderFooterOptions.None);
			wb.saveAs(path);
			wb.close();

			Workbook reopened = new Workbook(path);
			// documentName is the file name without its folder.
			Assert.Equal("saved.xml", reopened.documentName);
			Assert.Equal("Saved", reopened.name);
			Assert.Equal(new[] { "apples", "3" }, reopened.readRow(2, 1, 2));
			Assert.Equal("Page &P of &N", reopened.worksheet.PageSetup.CenterFooter);
			// Opened read-only, as the one-argument constructor does.
			Assert.ThrowsAny<Exception>(() => reopened.save());
			reopened.close();

			string folder = Path.GetDirectoryName(path);
			// Giving LibreOffice a profile inside the test folder keeps it from using or locking
			// the user's own profile. The CSV is written beside the input as saved.csv.
			ProcessStartInfo start = new ProcessStartInfo("soffice", "\"-env:UserInstallation=" + new Uri(folder + "/profile").AbsoluteUri
				+ "\" --headless --convert-to csv --outdir \"" + folder + "\" \"" + path + "\"") { UseShellExecute = false };
			using (Process soffice = Process.Start(start))
				soffice.WaitForExit();
			Assert.Equal(new[] { "name,count", "apples,3" }, File.ReadAllLines(Path.Combine(folder, "saved.csv")));
		}

		[Fact]
		public void WrongIndexesAndMissingWorkbookThrow()
		{
			Workbook wb = new Workbook();
			// Before createNewWorkbook runs, calls that need a workbook throw ExceptionCExcelDoc.
			Assert.Throws<Workbook.ExceptionCExcelDoc>(() => wb.save());
			Assert.Throws<Workbook.ExceptionCExcelDoc>(() => wb.createWorksheet("x"));
			wb.createNewWorkbook(true, "Only");
			Assert.Equal("Column out of range.", Assert.Throws<Workbook.ExceptionCExcelDoc>(() => wb.readCell(0, 1)).Message);
			// With one sheet, index 1 is already out of range, so worksheet indexes start at 0.
			Assert.Equal("Index out of range.", Assert.Throws<Workbook.ExceptionCExcelDoc>(() => wb.setActiveWorksheet(1)).Message);
			wb.close();
			// A second close raises nothing.
			wb.close();
		}
	}
}
