// The other half of Workbook: the members that take a column as letters (as convertColumnNumToLetter
// gives them, lower case) and do the work on the active worksheet. The int overloads in Workbook.cs
// convert and call these.
using System;
using System.Drawing;

using MSExcel = Microsoft.Office.Interop.Excel;

namespace ExcelInterface
{
	//Workbook
	public partial class Workbook
	{
		//readRow
		public string[] readRow(int rowNumber, int startAt, int numCells)
		{
			//Read numCells cells starting at column startAt; empty cells give "".
			string[] values = new string[numCells];

			for (int i = 0; i < numCells; i++)
				values[i] = readCell(startAt + i, rowNumber);

			return values;
		}

		//readCell
		public string readCell(string column, int row)
		{
			object value = cell(column, row).Value;

			return value == null ? "" : value.ToString();
		}

		//writeCell
		public void writeCell(string column, int row, object value)
		{
			cell(column, row).Value = value;
		}

		//selectCell
		public void selectCell(string column, int row)
		{
			cell(column, row).Select();
		}

		//formatCell
		public void formatCell(string column, int row, int width, bool bold, bool wrapText, Color backgroundColor)
		{
			formatColumnWidth(column, width);
			formatCellTextBold(column, row, bold);
			formatCellTextWrap(column, row, wrapText);

			//Excel takes colours as OLE values.
			cell(column, row).Interior.Color = ColorTranslator.ToOle(backgroundColor);
		}

		//formatCellTextWrap
		public void formatCellTextWrap(string column, int row, bool wrapText)
		{
			cell(column, row).WrapText = wrapText;
		}

		//formatCellTextBold
		public void formatCellTextBold(string column, int row, bool bold)
		{
			cell(column, row).Font.Bold = bold;
		}

		//formatCellNumber
		public void formatCellNumber(string column, int row, string format)
		{
			cell(column, row).NumberFormat = format;
		}

		//formatColumnWidth
		public void formatColumnWidth(string column, int width)
		{
			entireColumn(column).ColumnWidth = width;
		}

		//formatColumnTextBold
		public void formatColumnTextBold(string column, bool bold)
		{
			entireColumn(column).Font.Bold = bold;
		}

		//createList
		public void createList(string column, string listName)
		{
			//Name the whole column, so a validation can refer to it by name.
			entireColumn(column).Name = listName;
		}

		//createList
		public void createList(string startColumn, int startRow, string endColumn, int endRow, string listName)
		{
			mWorksheet.Range[startColumn + startRow, endColumn + endRow].Name = listName;
		}

		//setListValidation
		public void setListValidation(string column, string listName)
		{
			//Cells of the column then only take the values of the named list.
			MSExcel.Range range = entireColumn(column);
			range.Validation.Delete();
			range.Validation.Add(MSExcel.XlDVType.xlValidateList, MSExcel.XlDVAlertStyle.xlValidAlertStop,
				MSExcel.XlFormatConditionOperator.xlBetween, "=" + listName, Type.Missing);
		}

		//cell
		private MSExcel.Range cell(string column, int row)
		{
			return mWorksheet.Range[column + row];
		}

		//entireColumn
		private MSExcel.Range entireColumn(string column)
		{
			return mWorksheet.Range[column + ":" + column];
		}
	}
}
