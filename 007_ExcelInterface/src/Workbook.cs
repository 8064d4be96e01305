using System;
using System.Drawing;
using System.Linq;

using Dir = System.IO.Directory;
using File = System.IO.File;
using Path = System.IO.Path;

using System.Runtime.InteropServices;
using MSExcel = Microsoft.Office.Interop.Excel;

namespace ExcelInterface
{
	//HeaderFooterOptions
	public enum HeaderFooterOptions
	{
		/// <summary>
		/// None is the default value and maps to empty text.
		/// </summary>
		None = 0,
		FileName,
		FilePath,
		PageNumber,
		PageNumberAndPageCount,
		Time,
		Date,
		DateTime,
		TimeDate,
		WorksheetName,
		StrikeThroughText,
		SuperscriptText,
		SubscriptText
	};

	//PageSeupOrientation
	public enum PageSeupOrientation
	{
		Portrait,
		Landscape
	};

	//Workbook
	public partial class Workbook
	{
		//*****************************************************************
		//
		// Constants
		//
		//*****************************************************************
		public const string kVersion = "1.0.3";

		//*****************************************************************
		//
		// Imports
		//
		//*****************************************************************
		[DllImport("user32.dll")]
		private static extern int GetClipboardData(int wFormat);

		private const int CF_TEXT = 1;

		//*****************************************************************
		//
		// Public Methods
		//
		//*****************************************************************
		//ctor
		public Workbook()
			: this(null)
		{ }

		//ctor
		public Workbook(string path)
			: this(path, true)
		{ }

		//ctor
		public Workbook(bool visible)
			: this(null, true, visible)
		{ }

		//ctor
		public Workbook(string path, bool openReadOnly)
			: this(path, openReadOnly, false)
		{ }

		//ctor
		public Workbook(string path, bool openReadOnly, bool visible)
		{
			//Start a new workbook in Excel.
			if (mExcelApp == null)
			{
				// Starts a new application instance (the interop's Application class; Mono cannot
				// create COM classes from their class id).
				mExcelApp = new MSExcel.Application();
			}

			//Make it visible or not.
			mExcelApp.DisplayAlerts = false; //false to stop prompts for overwrites, etc.
			mExcelApp.Visible = visible;

			//Open the workbook if it exists.
			if (path != null)
			{
				try
				{
					open(path, openReadOnly);
				}
				catch
				{
					//Quit the application since the caller gets no object to close it.
					mExcelApp.Quit();
					mExcelApp = null;
					throw;
				}
			}
		}

		//createNewWorkbook
		public MSExcel.Workbook createNewWorkbook(bool removeWorksheets, string firstWorksheetName)
		{
			//Create a new workbook.
			mWorkbook = mExcelApp.Workbooks.Add(Type.Missing);

			//Remove all worksheets except one and rename it.
			if (removeWorksheets)
			{
				// Captures the sheet count once and always deletes index 1, so Count - 1 sheets go
				// and the one that was last stays, e.g. 3 sheets gives 2 deletions.
				for (int i = mWorkbook.Worksheets.Count, j = 1; j < i; j++)
					((MSExcel.Worksheet)mWorkbook.Worksheets[1]).Delete();

				((MSExcel.Worksheet)mWorkbook.Worksheets[1]).Name = firstWorksheetName;

				//Set the first worksheet in the new Workbook to the active worksheet.
				setActiveWorksheet(0);
			}

			//Return
			return mWorkbook;
		}
		
		//open
		public void open(string path)
		{
			// The one-argument overload opens read-only.
			open(path, true);
		}

		//open
		public void open(string path, bool openReadOnly)
		{
			// Arguments are positional in the interop signature, so each must keep its slot;
			// readOnly is the third.
			mWorkbook = mExcelApp.Workbooks.Open(path,
				0,
				openReadOnly, //readOnly
				5,
				Type.Missing,
				Type.Missing,
				true,
				MSExcel.XlPlatform.xlWindows,
				Type.Missing,
				false,
				false,
				Type.Missing,
				false,
				true,
				Type.Missing);

			// Read back by filePath and documentName; close resets it.
			mFilePath = path;

			//Check to make sure the document was indeed created.
			if (mWorkbook == null)
				throw new ExceptionCExcelDoc("Couldn't open workbook.");

			//Set the first worksheet in the Workbook to the active worksheet.
			setActiveWorksheet(0);
		}

		//openXML
		public void openXml(string path)
		{
			//Open an XML file as a new workbook.
			mWorkbook = mExcelApp.Workbooks.OpenXML(path, Type.Missing,
				MSExcel.XlXmlLoadOption.xlXmlLoadImportToList);
		}

		//save
		public void save()
		{
			//Make sure there is a workbook to be saving first.
			if (mWorkbook == null)
				throw new ExceptionCExcelDoc("Couldn't save file, reference to workbook is invalid.");

			mWorkbook.Save();
		}

		//saveAs
		public void saveAs(string path)
		{
			//Make sure there is a workbook to be saving first.
			if (mWorkbook == null)
				throw new ExceptionCExcelDoc("Couldn't save file, reference to workbook is invalid.");

			// Positional interop arguments; on a sharing conflict the changes from this session
			// win, and with DisplayAlerts off an existing file is replaced without a prompt.
			mWorkbook.SaveAs(path, Type.Missing, Type.Missing, Type.Missing,
				false, false, MSExcel.XlSaveAsAccessMode.xlNoChange,
				MSExcel.XlSaveConflictResolution.xlLocalSessionChanges,
				false, Type.Missing, Type.Missing, true);
		}

		//close
		public void close()
		{
			// Closing without arguments also quits the application.
			close(true);
		}

		//close
		public void close(bool closeApp)
		{
			// Nothing to close once the application has been quit.
			if (mExcelApp == null)
				return;

			//Close the workbook.
			mExcelApp.Workbooks.Close();

			//Reset path.
			mFilePath = null;

			if (closeApp)
			{
				//Quit the application.
				mExcelApp.Quit();
				// Cleared so a second close returns at the guard above instead of calling Quit
				// again.
				mExcelApp = null;
			}
		}

		//createWorksheet
		public MSExcel.Worksheet createWorksheet(string worksheetName)
		{
			if (mWorkbook == null)
				throw new ExceptionCExcelDoc("Need to create a workbook first.");

			//Call the function that creates a worksheet in the current workbook.
			mWorksheet = (MSExcel.Worksheet)(mWorkbook.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing));

			//Move this new worksheet to the end.
			mWorksheet.Move(Type.Missing, mWorkbook.Sheets[mWorkbook.Sheets.Count]);

			//Set the name of this worksheet.
			mWorksheet.Name = worksheetName;

			//Return the new worksheet.
			return mWorksheet;
		}

		//deleteWorksheet
		public void deleteWorksheet(string worksheetName)
		{
			//Find the worksheet by name and delete it.
			for (int i = 1; i <= mWorkbook.Worksheets.Count; i++)
			{
				// The COM collection is 1-based.
				MSExcel.Worksheet ws = (MSExcel.Worksheet)mWorkbook.Worksheets[i];

				if (ws.Name == worksheetName)
				{
					ws.Delete();
					// Return at once because deleting shifts the later indexes; only the first
					// matching sheet is removed.
					return;
				}
			}
		}

		//copyWorksheet
		public void copyWorksheet(string newWorksheetName)
		{
			//Copy the current worksheet and move it to the end.
			mWorksheet.Copy(Type.Missing, mWorkbook.Worksheets[mWorkbook.Worksheets.Count]);

			//Make this worksheet active.
			setActiveWorksheet(mWorkbook.Worksheets.Count - 1);

			//Set the name for this worksheet.
			mWorksheet.Name = newWorksheetName;
		}

		//setActiveWorksheet
		public bool setActiveWorksheet(int index)
		{
			//Check to make sure the index is OK.
			if (index >= mWorkbook.Worksheets.Count)
				throw new ExceptionCExcelDoc("Index out of range.");

			//Set the worksheet.
			setActiveWorksheet((MSExcel.Worksheet)mWorkbook.Worksheets[index + 1]);

			// Always true; an index at or past Count throws instead.
			return true;
		}

		//setActiveWorksheet
		public bool setActiveWorksheet(string worksheetName)
		{
			//Make sure it's lower case.
			worksheetName = worksheetName.ToLower();

			//Find the worksheet by name.
			for (int i = 0; i < mWorkbook.Worksheets.Count; i++)
			{
				// Both sides are lowered, so the match ignores case; the indexer takes the
				// zero-based i.
				if (this[i].Name.ToLower() == worksheetName)
				{
					//Set the worksheet.
					return setActiveWorksheet(i);
				}
			}

			// No sheet matched; the current sheet and row counter are left as they were.
			return false;
		}

		//setActiveWorksheet
		public void setActiveWorksheet(MSExcel.Worksheet ws)
		{
			// A null sheet is accepted and simply skips activation, but the row counter is still
			// reset.
			mWorksheet = ws;

			//Activate it.
			if (mWorksheet != null)
				mWorksheet.Activate();

			//Set the current row back to 0.
			mWorksheetRow = 0;
		}

		//readNextRow
		public string[] readNextRow()
		{
			// Defaults to 50 cells starting at column 1.
			return readNextRow(1, 50);
		}

		//readNextRow
		public string[] readNextRow(int startAt, int numCells)
		{
			//Read the next row.
			return readRow(++mWorksheetRow, startAt, numCells);
		}

		//readRow
		public string[] readRow(int rowNumber)
		{
			// Same 50-cell default as readNextRow.
			return readRow(rowNumber, 1, 50);
		}

		//readCell
		public string readCell(int column, int row)
		{
			//Convert this column integer to an Excel literal.
			return readCell(convertColumnNumToLetter(column), row);
		}

		//convertColumnNumToLetter
		private string convertColumnNumToLetter(int column)
		{
			// Columns are 1-based, so zero and negatives are rejected.
			if (column <= 0)
				throw new ExceptionCExcelDoc("Column out of range.");

			//Figure out the letter(s) that represents this column
			int firstChar = 97;//'a'
			string columnChar = "";

			if (column > 26)
			{
				// Integer division already floors, so the second letter comes from (column - 1) /
				// 26; column 28 gives 27 / 26 = 1 for 'a', then 27 % 26 = 1 for 'b', giving "ab".
				columnChar += (char)(firstChar + Math.Floor((double)((column - 1) / 26)) - 1); //2nd letter
			}
			// Lowercase letters; 1 gives "a", 26 gives "z", 27 gives "aa".
			columnChar += (char)(firstChar + ((column - 1) % 26)); //1st letter

			return columnChar;
		}

		//writeCell
		public void writeCell(int column, object value)
		{
			// Uses the row last advanced by readNextRow or set through currentRow.
			writeCell(column, currentRow, value);
		}

		//writeCell
		public void writeCell(string column, object value)
		{
			writeCell(column, currentRow, value);
		}

		//writeCell
		public void writeCell(int column, int row, object value)
		{
			//Convert this column integer to an Excel literal.
			writeCell(convertColumnNumToLetter(column), row, value);
		}

		//writeRow
		public void writeRow(int row, string[] values)
		{
			for (int i = 0; i < values.Length; i++)
			{
				// values[0] lands in column 1; an empty array writes nothing.
				writeCell(i + 1, row, values[i]);
			}
		}

		//selectCell
		public void selectCell(int column, int row)
		{
			//Convert this column integer to an Excel literal.
			selectCell(convertColumnNumToLetter(column), row);
		}

		//formatCell
		public void formatCell(int column, int row, int width, bool bold, bool wrapText, Color backgroundColor)
		{
			//Convert this column integer to an Excel literal.
			formatCell(convertColumnNumToLetter(column), row, width, bold, wrapText, backgroundColor);
		}

		//formatCellTextWrap
		public void formatCellTextWrap(int column, int row, bool wrapText)
		{
			formatCellTextWrap(convertColumnNumToLetter(column), row, wrapText);
		}

		//formatCellTextBold
		public void formatCellTextBold(int column, int row, bool bold)
		{
			formatCellTextBold(convertColumnNumToLetter(column), row, bold);
		}

		//formatCellNumber
		public void formatCellNumber(int column, int row, string format)
		{
			formatCellNumber(convertColumnNumToLetter(column), row, format);
		}

		//formatColumnWidth
		public void formatColumnWidth(int column, int width)
		{
			//Convert this column integer to an Excel literal.
			formatColumnWidth(convertColumnNumToLetter(column), width);
		}

		//formatColumnTextBold
		public void formatColumnTextBold(int column, bool bold)
		{
			formatColumnTextBold(convertColumnNumToLetter(column), bold);
		}

		//formatPageSetupFooter
		public void formatPageSetupFooter(HeaderFooterOptions leftOption, HeaderFooterOptions centerOption, HeaderFooterOptions rightOption)
		{
			// -1, like any value of zero or below, adds no font size code.
			formatPageSetupFooter(leftOption, centerOption, rightOption, -1);
		}

		//formatPageSetupFooter
		public void formatPageSetupFooter(HeaderFooterOptions leftOption, HeaderFooterOptions centerOption, HeaderFooterOptions rightOption,
			int fontSize)
		{
			formatPageSetupFooter(HeaderFooterOptionToString(leftOption),
				HeaderFooterOptionToString(centerOption),
				HeaderFooterOptionToString(rightOption), fontSize);
		}

		//formatPageSetupFooter
		public void formatPageSetupFooter(string left, string center, string right)
		{
			formatPageSetupFooter(left, center, right, -1);
		}

		//formatPageSetupFooter
		public void formatPageSetupFooter(string left, string center, string right, int fontSize)
		{
			//Add the font size to the options.
			string fontOption = fontSize > 0 ? "&" + fontSize + " " : "";

			//Set the footer settings.
			mWorksheet.PageSetup.LeftFooter = fontOption + left;
			// The size code is repeated per section because each section is formatted on its own;
			// size 10 and "Page &P" give "&10 Page &P", the space keeping the size apart from text
			// that starts with a digit.
			mWorksheet.PageSetup.CenterFooter = fontOption + center;
			mWorksheet.PageSetup.RightFooter = fontOption + right;
		}

		//formatPageSetupHeader
		public void formatPageSetupHeader(HeaderFooterOptions leftOption, HeaderFooterOptions centerOption, HeaderFooterOptions rightOption)
		{
			formatPageSetupHeader(leftOption, centerOption, rightOption, -1);
		}

		//formatPageSetupHeader
		public void formatPageSetupHeader(HeaderFooterOptions leftOption, HeaderFooterOptions centerOption, HeaderFooterOptions rightOption,
			int fontSize)
		{
			formatPageSetupHeader(HeaderFooterOptionToString(leftOption),
				HeaderFooterOptionToString(centerOption),
				HeaderFooterOptionToString(rightOption), fontSize);
		}

		//formatPageSetupHeader
		public void formatPageSetupHeader(string left, string center, string right)
		{
			formatPageSetupHeader(left, center, right, -1);
		}

		//formatPageSetupHeader
		public void formatPageSetupHeader(string left, string center, string right, int fontSize)
		{
			//Add the font size to the options.
			string fontOption = fontSize > 0 ? "&" + fontSize + " " : "";

			//Set the header settings.
			mWorksheet.PageSetup.LeftHeader = fontOption + left;
			mWorksheet.PageSetup.CenterHeader = fontOption + center;
			mWorksheet.PageSetup.RightHeader = fontOption + right;
		}

		//headerFooterOptionToString
		public string HeaderFooterOptionToString(HeaderFooterOptions option)
		{
			switch (option)
			{
				// Unknown values fall through to None and give empty text.
				default:
				case HeaderFooterOptions.None:					return "";
				// &P is the page number and &N the total page count.
				case HeaderFooterOptions.PageNumber:			return "Page &P";
				case HeaderFooterOptions.PageNumberAndPageCount:return "Page &P of &N";
				case HeaderFooterOptions.FileName:				return "&F";
				// &Z is the file's folder path, &F alone its name.
				case HeaderFooterOptions.FilePath:				return "&Z";
				case HeaderFooterOptions.Time:					return "&T";
				case HeaderFooterOptions.Date:					return "&D";
				case HeaderFooterOptions.DateTime:				return "&D &T";
				case HeaderFooterOptions.TimeDate:				return "&T &D";
				// &A prints the worksheet name.
				case HeaderFooterOptions.WorksheetName:			return "&A";
				// These three switch a text effect on for the text that follows rather than
				// printing anything themselves.
				case HeaderFooterOptions.StrikeThroughText:		return "&S";
				case HeaderFooterOptions.SuperscriptText:		return "&X";
				case HeaderFooterOptions.SubscriptText:			return "&Y";

			}
		}

		//pageSetupPrintGridlines
		public bool pageSetupPrintGridlines
		{
			set
			{
				mWorksheet.PageSetup.PrintGridlines = value;
			}
			get
			{
				return mWorksheet.PageSetup.PrintGridlines;
			}
		}

		//pageSetupPrintHeadings
		public bool pageSetupPrintHeadings
		{
			set
			{
				mWorksheet.PageSetup.PrintHeadings = value;
			}
			get
			{
				return mWorksheet.PageSetup.PrintHeadings;
			}
		}

		//pageSetupMarginLeft
		public double pageSetupMarginLeft
		{
			set
			{
				mWorksheet.PageSetup.LeftMargin = value;
			}
			get
			{
				return mWorksheet.PageSetup.LeftMargin;
			}
		}

		//pageSetupMarginRight
		public double pageSetupMarginRight
		{
			set
			{
				mWorksheet.PageSetup.RightMargin = value;
			}
			get
			{
				return mWorksheet.PageSetup.RightMargin;
			}
		}

		//pageSetupMarginTop
		public double pageSetupMarginTop
		{
			set
			{
				mWorksheet.PageSetup.TopMargin = value;
			}
			get
			{
				return mWorksheet.PageSetup.TopMargin;
			}
		}

		//pageSetupMarginBottom
		public double pageSetupMarginBottom
		{
			set
			{
				mWorksheet.PageSetup.BottomMargin = value;
			}
			get
			{
				return mWorksheet.PageSetup.BottomMargin;
			}
		}

		//pageSetupMarginHeader
		public double pageSetupMarginHeader
		{
			set
			{
				mWorksheet.PageSetup.HeaderMargin = value;
			}
			get
			{
				return mWorksheet.PageSetup.HeaderMargin;
			}
		}

		//pageSetupMarginFooter
		public double pageSetupMarginFooter
		{
			set
			{
				mWorksheet.PageSetup.FooterMargin = value;
			}
			get
			{
				return mWorksheet.PageSetup.FooterMargin;
			}
		}

		//pageSetupOrientation
		public PageSeupOrientation pageSetupOrientation
		{
			set
			{
				// Only Landscape maps to landscape; everything else is set to portrait.
				mWorksheet.PageSetup.Orientation = (value == PageSeupOrientation.Landscape ?
					MSExcel.XlPageOrientation.xlLandscape :
					MSExcel.XlPageOrientation.xlPortrait);
			}
			get
			{
				// Any orientation other than landscape is reported as Portrait.
				return (mWorksheet.PageSetup.Orientation == MSExcel.XlPageOrientation.xlLandscape ?
					PageSeupOrientation.Landscape :
					PageSeupOrientation.Portrait);
			}
		}

		//createList
		public void createList(int column, string listName)
		{
			//Convert this column integer to an Excel literal.
			createList(convertColumnNumToLetter(column), listName);
		}

		//createList
		public void createList(int startColumn, int startRow, int endColumn, int endRow, string listName)
		{
			createList(convertColumnNumToLetter(startColumn), startRow, convertColumnNumToLetter(endColumn), endRow, listName);
		}

		//setListValidation
		public void setListValidation(int column, string listName)
		{
			//Convert this column integer to an Excel literal.
			setListValidation(convertColumnNumToLetter(column), listName);
		}

		//*****************************************************************
		//
		// Public Structures
		//
		//*****************************************************************
		//ExceptionCExcelDoc
		public class ExceptionCExcelDoc : Exception
		{
			private string mMessage;

			//ctor
			public ExceptionCExcelDoc(string msg)
			{
				// The base constructor gets no message, so Message is overridden to return this
				// text.
				mMessage = msg;
			}

			//Message
			public override string Message
			{
				get
				{
					return mMessage;
				}
			}
		}

		//*****************************************************************
		//
		// iVars
		//
		//*****************************************************************
		private MSExcel.Application mExcelApp;
		private MSExcel.Workbook mWorkbook;
		private MSExcel.Worksheet mWorksheet;
		/// <summary>
		/// Row last read by readNextRow; 0 after a sheet change, so the next read is row 1.
		/// </summary>
		private int mWorksheetRow;
		private string mFilePath;

		//*****************************************************************
		//
		// Accessors
		//
		//*****************************************************************
		//application
		public MSExcel.Application application
		{
			get
			{
				return mExcelApp;
			}
		}

		//workbook
		public MSExcel.Workbook workbook
		{
			get
			{
				return mWorkbook;
			}
		}

		//worksheet
		public MSExcel.Worksheet worksheet
		{
			get
			{
				return mWorksheet;
			}
		}

		//filePath
		public string filePath
		{
			get
			{
				return mFilePath;
			}
		}

		//activeWorksheet
		public MSExcel.Worksheet activeWorksheet
		{
			get
			{
				return mWorksheet;
			}
		}

		//Count
		public int Count
		{
			get
			{
				return mWorkbook.Worksheets.Count;
			}
		}

		//Worksheet[]
		public MSExcel.Worksheet this[int index]
		{
			get
			{
				// Callers index from 0; the COM collection starts at 1.
				return (MSExcel.Worksheet)mWorkbook.Worksheets[index + 1];
			}
		}

		//currentRow
		public int currentRow
		{
			get
			{
				return mWorksheetRow;
			}
			set
			{
				mWorksheetRow = value;
			}
		}

		//name
		public string name
		{
			get
			{
				return mWorksheet.Name;
			}
		}

		//documentName
		public string documentName
		{
			get
			{
				// Path.GetFileName returns null when no path is recorded.
				return Path.GetFileName(mFilePath);
			}
		}

		//visible
		public bool visible
		{
			set
			{
				mExcelApp.Visible = value;
			}
			get
			{
				return mExcelApp.Visible;
			}
		}

		//displayAlerts
		public bool displayAlerts
		{
			set
			{
				mExcelApp.DisplayAlerts = value;
			}
			get
			{
				return mExcelApp.DisplayAlerts;
			}
		}
	}
}
