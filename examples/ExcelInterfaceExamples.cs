using System;
using System.Drawing;
using ExcelInterface;

namespace Examples
{
	// 007_ExcelInterface: write a workbook (sheets, cells, formats, page setup, a list with
	// validation) and read one back.
	public static class ExcelInterfaceExamples
	{
		// ExcelWrite <file.xml>
		public static void ExcelWrite(string[] args)
		{
			Workbook wb = new Workbook();
			wb.createNewWorkbook(true, "Fruit");
			wb.writeRow(1, new[] { "name", "count", "colour" });
			wb.formatCell("a", 1, 20, true, false, Color.LightGray);
			wb.writeRow(2, new[] { "apple", "3", "red" });
			wb.writeCell("a", 3, "pear");
			wb.writeCell(2, 3, 5);
			wb.createWorksheet("Colours");
			wb.writeRow(1, new[] { "red", "green", "yellow" });
			wb.createList(1, 1, 3, 1, "colours");
			wb.setActiveWorksheet("Fruit");
			wb.setListValidation("c", "colours");
			wb.formatPageSetupFooter(HeaderFooterOptions.WorksheetName, HeaderFooterOptions.PageNumberAndPageCount, HeaderFooterOptions.Date);
			wb.pageSetupOrientation = PageSeupOrientation.Landscape;
			wb.saveAs(args[0]);
			wb.close();
		}

		// ExcelRead <file.xml>: prints the first sheet's rows up to the first empty one.
		public static void ExcelRead(string[] args)
		{
			Workbook wb = new Workbook(args[0]);
			for (string[] row = wb.readNextRow(1, 5); row[0] != ""; row = wb.readNextRow(1, 5))
				Console.WriteLine(string.Join("\t", row));
			wb.close();
		}
	}
}
