// Stand-in for Microsoft.Office.Interop.Excel (Excel is a host program and its interop assembly
// is not served). A plain in-memory spreadsheet: workbooks, sheets, cells and their formats, with
// only the members ExcelInterface (007) and RevisionHistory (016) call. SaveAs writes SpreadsheetML
// 2003 XML (SpreadsheetMl.cs), which LibreOffice opens; Open reads such a file back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	/// <summary>
	/// The enum members here are numbered from 0, unlike the interop enums, which carry Excel's own
	/// constants (xlPortrait is 1, xlHAlignCenter is -4108), so a value cast to a number differs
	/// from Excel's.
	/// </summary>
	public enum XlPlatform { xlWindows }
	public enum XlXmlLoadOption { xlXmlLoadImportToList }
	public enum XlSaveAsAccessMode { xlNoChange }
	public enum XlSaveConflictResolution { xlLocalSessionChanges, xlUserResolution }
	public enum XlPageOrientation { xlPortrait, xlLandscape }
	public enum XlFileFormat { xlWorkbookNormal }
	public enum XlLineStyle { xlContinuous }
	public enum XlVAlign { xlVAlignTop }
	public enum XlHAlign { xlHAlignCenter }
	public enum XlCellType { xlCellTypeLastCell }
	public enum XlSortOrder { xlAscending }
	public enum XlYesNoGuess { xlYes }
	public enum XlSortOrientation { xlSortColumns }
	public enum XlSortMethod { xlPinYin }
	public enum XlSortDataOption { xlSortNormal }
	public enum XlDVType { xlValidateList }
	public enum XlDVAlertStyle { xlValidAlertStop }
	public enum XlFormatConditionOperator { xlBetween }

	public class Application
	{
		internal Workbook activeWorkbook;

		public Application()
		{
			Workbooks = new Workbooks(this);
			ActiveWindow = new Window(this);
		}

		/// <summary>
		/// DisplayAlerts is kept but never read, and nothing here prompts, whereas Excel with
		/// alerts on asks before, for example, deleting a sheet or quitting with unsaved changes.
		/// </summary>
		public bool DisplayAlerts { get; set; } = true;
		public bool Visible { get; set; }
		public Workbooks Workbooks { get; }
		public Window ActiveWindow { get; }

		public void Quit()
		{
			Workbooks.Close();
		}
	}

	public class Workbooks
	{
		private readonly Application application;
		internal readonly List<Workbook> open = new List<Workbook>();

		internal Workbooks(Application application)
		{
			this.application = application;
		}

		// A new workbook has three sheets, as a fresh Excel gives.
		public Workbook Add(object template)
		{
			Workbook workbook = Track(new Workbook());
			for (int i = 0; i < 3; i++)
				workbook.Worksheets.Append(null);
			workbook.activeSheet = workbook.Worksheets.list[0];
			return workbook;
		}

		public Workbook Open(object filename, object updateLinks, object readOnly, object format, object password,
			object writeResPassword, object ignoreReadOnlyRecommended, object origin, object delimiter, object editable,
			object notify, object converter, object addToMru, object local, object corruptLoad)
		{
			Workbook workbook = Track(SpreadsheetMl.Read((string)filename));
			workbook.fullName = (string)filename;
			workbook.readOnly = readOnly is bool && (bool)readOnly;
			return workbook;
		}

		// Opens a SpreadsheetML file as it is, or imports any other XML file as a list: one row per
		// child of the root, one column per element or attribute name, headings in row 1.
		public Workbook OpenXML(object filename, object stylesheets, object loadOption)
		{
			return Track(SpreadsheetMl.Import((string)filename));
		}

		public void Close()
		{
			open.Clear();
			application.activeWorkbook = null;
		}

		private Workbook Track(Workbook workbook)
		{
			workbook.application = application;
			open.Add(workbook);
			application.activeWorkbook = workbook;
			return workbook;
		}
	}

	public class Workbook
	{
		internal Application application;
		internal Worksheet activeSheet;
		internal string fullName;
		internal bool readOnly;
		internal readonly Dictionary<string, Range> names = new Dictionary<string, Range>(StringComparer.OrdinalIgnoreCase);
		internal readonly DocumentProperties properties = new DocumentProperties();

		internal Workbook()
		{
			Worksheets = new Sheets(this);
		}

		public Sheets Worksheets { get; }
		public Sheets Sheets { get { return Worksheets; } }
		public object BuiltinDocumentProperties { get { return properties; } }

		public void Save()
		{
			if (fullName == null)
				throw new COMException("The workbook has no file name yet; use SaveAs.");
			if (readOnly)
				throw new COMException("The workbook was opened read-only: " + fullName);
			SpreadsheetMl.Write(this, fullName);
		}

		public void SaveAs(object filename, object fileFormat, object password, object writeResPassword,
			object readOnlyRecommended, object createBackup, XlSaveAsAccessMode accessMode, object conflictResolution,
			object addToMru, object textCodepage, object textVisualLayout, object local)
		{
			// The file format argument is ignored: the file is always SpreadsheetML 2003 XML, even
			// for xlWorkbookNormal, which Excel writes as a binary workbook.
			SpreadsheetMl.Write(this, (string)filename);
			fullName = (string)filename;
			readOnly = false;
		}
	}

	public class DocumentProperties
	{
		internal readonly Dictionary<string, DocumentProperty> items = new Dictionary<string, DocumentProperty>();

		public DocumentProperty this[object name]
		{
			get
			{
				DocumentProperty property;
				// Any name gives a property, made empty on first use, where Excel's built-in
				// properties raise an error for a name they do not define.
				if (!items.TryGetValue((string)name, out property))
					items[(string)name] = property = new DocumentProperty();
				return property;
			}
		}
	}

	public class DocumentProperty
	{
		public object Value { get; set; }
	}

	// The window shows the active sheet of the active workbook; its settings are kept on that sheet.
	public class Window
	{
		private readonly Application application;

		internal Window(Application application)
		{
			this.application = application;
		}

		private Worksheet Sheet { get { return application.activeWorkbook.activeSheet; } }

		public int SplitRow { set { Sheet.splitRow = value; } }
		public bool FreezePanes { set { Sheet.freezePanes = value; } }
		public object Zoom { set { Sheet.zoom = Convert.ToInt32(value); } }
	}

	public class Sheets
	{
		private readonly Workbook workbook;
		internal readonly List<Worksheet> list = new List<Worksheet>();
		internal int created;

		internal Sheets(Workbook workbook)
		{
			this.workbook = workbook;
		}

		public int Count { get { return list.Count; } }

		// 1-based, or by name.
		public object this[object index]
		{
			get
			{
				string name = index as string;
				if (name != null)
					return list.First(sheet => sheet.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
				return list[Convert.ToInt32(index) - 1];
			}
		}

		// The new sheet goes before the active one and becomes active (callers give no position).
		public object Add(object before, object after, object count, object type)
		{
			Worksheet sheet = Append(null);
			sheet.Move(workbook.activeSheet, after);
			sheet.Activate();
			return sheet;
		}

		internal Worksheet Append(string name)
		{
			Worksheet sheet = new Worksheet(workbook, name ?? "Sheet" + (++created));
			list.Add(sheet);
			return sheet;
		}
	}

	public class Worksheet
	{
		internal const int MaxRows = 1048576, MaxColumns = 16384;
		internal readonly Workbook workbook;
		internal readonly Dictionary<long, Cell> cells = new Dictionary<long, Cell>();
		internal readonly Dictionary<int, Dictionary<string, object>> columnFormats = new Dictionary<int, Dictionary<string, object>>();
		internal Dictionary<string, object> sheetFormat = new Dictionary<string, object>();
		internal readonly Dictionary<int, double> columnWidths = new Dictionary<int, double>();
		internal readonly Dictionary<int, double> rowHeights = new Dictionary<int, double>();
		internal readonly List<KeyValuePair<Range, string>> validations = new List<KeyValuePair<Range, string>>();
		internal int splitRow;
		internal bool freezePanes;
		internal int zoom = 100;

		internal Worksheet(Workbook workbook, string name)
		{
			this.workbook = workbook;
			Name = name;
			PageSetup = new PageSetup();
		}

		/// <summary>
		/// Any text is taken as a name, duplicates included, while Excel rejects a name already in
		/// use, one over 31 characters or one with characters such as : or /.
		/// </summary>
		public string Name { get; set; }
		public PageSetup PageSetup { get; private set; }
		public Range Cells { get { return new Range(this, 1, 1, MaxRows, MaxColumns); } }
		public Range Columns { get { return Cells; } }
		// Indexed with A1 references: Range["A1"], Range["A1", "M1"], Range["A2", otherRange].
		public Range Range { get { return Cells; } }

		public void Delete()
		{
			if (workbook.Worksheets.Count == 1)
				throw new COMException("A workbook must contain at least one visible worksheet.");
			int index = workbook.Worksheets.list.IndexOf(this);
			workbook.Worksheets.list.Remove(this);
			// Names that refer to the deleted sheet are removed, where Excel keeps them with a
			// #REF! reference.
			foreach (string name in workbook.names.Where(name => name.Value.sheet == this).Select(name => name.Key).ToList())
				workbook.names.Remove(name);
			if (workbook.activeSheet == this)
				workbook.activeSheet = workbook.Worksheets.list[Math.Min(index, workbook.Worksheets.Count - 1)];
		}

		public void Move(object before, object after)
		{
			List<Worksheet> list = workbook.Worksheets.list;
			list.Remove(this);
			// With neither before nor after, the sheet goes last in its own workbook, while Excel
			// moves it into a new workbook.
			if (before is Worksheet)
				list.Insert(list.IndexOf((Worksheet)before), this);
			else if (after is Worksheet)
				list.Insert(list.IndexOf((Worksheet)after) + 1, this);
			else
				list.Add(this);
		}

		// The copy is named "<name> (2)" and becomes the active sheet.
		public void Copy(object before, object after)
		{
			// A second copy of the same sheet gets the same "<name> (2)" name, where Excel counts
			// on to (3).
			Worksheet copy = workbook.Worksheets.Append(Name + " (2)");
			foreach (KeyValuePair<long, Cell> cell in cells)
				copy.cells[cell.Key] = new Cell { Value = cell.Value.Value, Format = new Dictionary<string, object>(cell.Value.Format) };
			foreach (KeyValuePair<int, Dictionary<string, object>> format in columnFormats)
				copy.columnFormats[format.Key] = new Dictionary<string, object>(format.Value);
			copy.sheetFormat = new Dictionary<string, object>(sheetFormat);
			foreach (KeyValuePair<int, double> width in columnWidths)
				copy.columnWidths[width.Key] = width.Value;
			foreach (KeyValuePair<int, double> height in rowHeights)
				copy.rowHeights[height.Key] = height.Value;
			foreach (KeyValuePair<Range, string> rule in validations)
				copy.validations.Add(new KeyValuePair<Range, string>(new Range(copy, rule.Key.top, rule.Key.left, rule.Key.bottom, rule.Key.right), rule.Value));
			copy.PageSetup = PageSetup.Clone();
			copy.Move(before, after);
			copy.Activate();
		}

		public void Activate()
		{
			workbook.activeSheet = this;
			workbook.application.activeWorkbook = workbook;
		}

		internal Cell GetCell(int row, int column, bool create)
		{
			Cell cell;
			long key = (long)row << 16 | (uint)column;
			if (!cells.TryGetValue(key, out cell) && create)
				cells[key] = cell = new Cell();
			return cell;
		}

		// The format a cell shows: its own settings over its column's and the sheet's.
		internal Dictionary<string, object> EffectiveFormat(int row, int column)
		{
			Dictionary<string, object> format = new Dictionary<string, object>(sheetFormat);
			Dictionary<string, object> layer;
			if (columnFormats.TryGetValue(column, out layer))
				foreach (KeyValuePair<string, object> pair in layer) format[pair.Key] = pair.Value;
			Cell cell = GetCell(row, column, false);
			if (cell != null)
				foreach (KeyValuePair<string, object> pair in cell.Format) format[pair.Key] = pair.Value;
			return format;
		}
	}

	internal class Cell
	{
		public object Value;
		public Dictionary<string, object> Format = new Dictionary<string, object>();
	}

	public class PageSetup
	{
		public string LeftHeader { get; set; } = "";
		public string CenterHeader { get; set; } = "";
		public string RightHeader { get; set; } = "";
		public string LeftFooter { get; set; } = "";
		public string CenterFooter { get; set; } = "";
		public string RightFooter { get; set; } = "";
		public bool PrintGridlines { get; set; }
		public bool PrintHeadings { get; set; }
		// Margins in points.
		public double LeftMargin { get; set; } = 50.4;
		public double RightMargin { get; set; } = 50.4;
		public double TopMargin { get; set; } = 54;
		public double BottomMargin { get; set; } = 54;
		public double HeaderMargin { get; set; } = 21.6;
		public double FooterMargin { get; set; } = 21.6;
		public XlPageOrientation Orientation { get; set; }

		internal PageSetup Clone()
		{
			return (PageSetup)MemberwiseClone();
		}
	}

	// A rectangle of cells.
	public class Range
	{
		internal readonly Worksheet sheet;
		internal readonly int top, left, bottom, right;

		internal Range(Worksheet sheet, int top, int left, int bottom, int right)
		{
			this.sheet = sheet;
			this.top = top;
			this.left = left;
			this.bottom = bottom;
			this.right = right;
		}

		// [row, column] relative to this range; [n] its n-th column (callers index only Columns and
		// EntireColumn so); ["A1"], ["A1", "M1"] or ["A2", range] an area by A1 reference.
		public Range this[object first, object second = null]
		{
			get
			{
				if (first is string)
				{
					// Workbook names defined through Name are not looked up, unlike Excel's
					// Range["name"]: the text is read as a reference, so "abc" gives cell ABC1
					// (column 1·676 + 2·26 + 3 = 731), and four or more letters exceed the column
					// limit and throw.
					Range from = Parse((string)first);
					Range to = second == null ? from : second as Range ?? Parse((string)second);
					return new Range(sheet, Math.Min(from.top, to.top), Math.Min(from.left, to.left),
						Math.Max(from.bottom, to.bottom), Math.Max(from.right, to.right));
				}
				int index = Convert.ToInt32(first);
				if (second != null)
				{
					int column = Convert.ToInt32(second);
					return new Range(sheet, top + index - 1, left + column - 1, top + index - 1, left + column - 1);
				}
				return new Range(sheet, top, left + index - 1, bottom, left + index - 1);
			}
		}

		public Range Columns { get { return this; } }
		public Range EntireColumn { get { return new Range(sheet, 1, left, Worksheet.MaxRows, right); } }

		// The value of the top-left cell; setting it fills every cell of the range.
		public object Value
		{
			// For a range of several cells Excel returns a two-dimensional array, but this gives
			// the top-left value alone, as stored, without Excel's conversion of numbers to
			// double.
			get
			{
				Cell cell = sheet.GetCell(top, left, false);
				return cell == null ? null : cell.Value;
			}
			set
			{
				// A string starting with "=" is stored as text, not entered as a formula as in
				// Excel.
				for (int row = top; row <= bottom; row++)
					for (int column = left; column <= right; column++)
						sheet.GetCell(row, column, true).Value = value;
			}
		}

		public object WrapText { set { Set("WrapText", value); } }
		public object NumberFormat { set { Set("NumberFormat", value); } }
		public object HorizontalAlignment { set { Set("Horizontal", value); } }
		public object VerticalAlignment { set { Set("Vertical", value); } }
		public Font Font { get { return new Font(this); } }
		public Interior Interior { get { return new Interior(this); } }
		public Borders Borders { get { return new Borders(this); } }
		public Validation Validation { get { return new Validation(this); } }

		// Width in characters, kept per column.
		public object ColumnWidth
		{
			set
			{
				for (int column = left; column <= right; column++)
					sheet.columnWidths[column] = Convert.ToDouble(value);
			}
		}

		// Height in points, kept per row.
		public object RowHeight
		{
			set
			{
				for (int row = top; row <= bottom; row++)
					sheet.rowHeights[row] = Convert.ToDouble(value);
			}
		}

		// Setting a name defines a workbook name that refers to this range.
		public object Name
		{
			set { sheet.workbook.names[(string)value] = this; }
		}

		public void Select()
		{
			sheet.Activate();
		}

		// The last cell is the bottom-right corner of the cells that hold a value or a format.
		public Range SpecialCells(XlCellType type)
		{
			int lastRow = 1, lastColumn = 1;
			foreach (long key in sheet.cells.Keys)
			{
				lastRow = Math.Max(lastRow, (int)(key >> 16));
				lastColumn = Math.Max(lastColumn, (int)(key & 0xFFFF));
			}
			return new Range(sheet, lastRow, lastColumn, lastRow, lastColumn);
		}

		// Sorts the rows of the range by up to three key columns, ascending (the one order callers
		// use); with header xlYes the first row stays. Blanks go last, numbers before text, text
		// ignoring case.
		public void Sort(object key1, object order1, object key2, object type, object order2, object key3,
			object order3, object header, object orderCustom, object matchCase, object orientation, object sortMethod,
			object dataOption1, object dataOption2, object dataOption3)
		{
			int first = header is XlYesNoGuess ? top + 1 : top;
			List<int> keys = new[] { key1, key2, key3 }.OfType<Range>().Select(key => key.left).ToList();
			List<Cell[]> rows = new List<Cell[]>();
			for (int row = first; row <= bottom; row++)
				rows.Add(Enumerable.Range(left, right - left + 1).Select(column => sheet.GetCell(row, column, false)).ToArray());
			List<Cell[]> sorted = rows.OrderBy(r => r, Comparer<Cell[]>.Create((a, b) =>
			{
				foreach (int key in keys)
				{
					int result = CompareValues(a[key - left], b[key - left]);
					if (result != 0)
						return result;
				}
				return 0;
			})).ToList();
			for (int i = 0; i < sorted.Count; i++)
				for (int column = left; column <= right; column++)
				{
					long cellKey = (long)(first + i) << 16 | (uint)column;
					Cell cell = sorted[i][column - left];
					if (cell == null)
						sheet.cells.Remove(cellKey);
					else
						sheet.cells[cellKey] = cell;
				}
		}

		private static int CompareValues(Cell a, Cell b)
		{
			object x = a == null ? null : a.Value, y = b == null ? null : b.Value;
			if (x == null || y == null)
				return x == null ? (y == null ? 0 : 1) : -1;
			// Anything not a string counts as a number, so true and false sort as 1 and 0 among
			// the numbers, whereas Excel sorts logical values after text.
			bool xNumber = !(x is string), yNumber = !(y is string);
			return xNumber != yNumber ? (xNumber ? -1 : 1)
				: xNumber ? Convert.ToDouble(x).CompareTo(Convert.ToDouble(y))
				: string.Compare((string)x, (string)y, StringComparison.CurrentCultureIgnoreCase);
		}

		// A format set on the whole sheet or on whole columns is kept for them, not cell by cell.
		internal void Set(string key, object value)
		{
			// Only whole columns and the whole sheet get a layer; a whole-row range such as "3:3"
			// creates and formats all 16384 of its cells, unlike Excel's row formats.
			bool allRows = top == 1 && bottom == Worksheet.MaxRows;
			if (allRows && left == 1 && right == Worksheet.MaxColumns)
				sheet.sheetFormat[key] = value;
			else if (allRows)
				for (int column = left; column <= right; column++)
					Layer(sheet.columnFormats, column)[key] = value;
			else
				for (int row = top; row <= bottom; row++)
					for (int column = left; column <= right; column++)
						sheet.GetCell(row, column, true).Format[key] = value;
		}

		private static Dictionary<string, object> Layer(Dictionary<int, Dictionary<string, object>> layers, int index)
		{
			Dictionary<string, object> layer;
			if (!layers.TryGetValue(index, out layer))
				layers[index] = layer = new Dictionary<string, object>();
			return layer;
		}

		// "b2", "A1:M1", "c:c" or "3:3" (letters in either case).
		internal Range Parse(string reference)
		{
			string[] parts = reference.Split(':');
			int[] from = Corner(parts[0], true), to = Corner(parts[parts.Length - 1], parts.Length == 1);
			if (from[0] < 1 || from[1] < 1 || to[0] > Worksheet.MaxRows || to[1] > Worksheet.MaxColumns)
				throw new COMException("'" + reference + "' is not a cell reference.");
			return new Range(sheet, from[0], from[1], to[0], to[1]);
		}

		// A missing row or column stands for the first one at the start and the last one at the end.
		private static int[] Corner(string reference, bool start)
		{
			string letters = new string(reference.TakeWhile(char.IsLetter).ToArray());
			string digits = reference.Substring(letters.Length);
			return new[] {
				digits.Length > 0 ? int.Parse(digits, CultureInfo.InvariantCulture) : (start ? 1 : Worksheet.MaxRows),
				letters.Length > 0 ? ColumnNumber(letters) : (start ? 1 : Worksheet.MaxColumns) };
		}

		internal static int ColumnNumber(string letters)
		{
			return letters.ToUpperInvariant().Aggregate(0, (number, letter) => number * 26 + letter - 'A' + 1);
		}
	}

	public class Font
	{
		private readonly Range range;
		internal Font(Range range) { this.range = range; }

		public object Bold { set { range.Set("Bold", value); } }
		public object Size { set { range.Set("Size", value); } }
		public object Name { set { range.Set("FontName", value); } }
		// An OLE colour (0x00BBGGRR).
		public object Color { set { range.Set("Color", value); } }
	}

	public class Interior
	{
		private readonly Range range;
		internal Interior(Range range) { this.range = range; }

		public object Color { set { range.Set("Interior", value); } }
	}

	public class Borders
	{
		private readonly Range range;
		internal Borders(Range range) { this.range = range; }

		public object LineStyle { set { range.Set("Border", value); } }
	}

	// One list rule per range: the allowed values are those of the range that Formula1 names.
	public class Validation
	{
		private readonly Range range;
		internal Validation(Range range) { this.range = range; }

		public void Add(object type, object alertStyle, object @operator, object formula1, object formula2)
		{
			// A second Add for the same range stores another rule, where Excel raises an error
			// until the range's validation is deleted.
			range.sheet.validations.Add(new KeyValuePair<Range, string>(range, (string)formula1));
		}

		public void Delete()
		{
			// Only rules set on exactly this rectangle go, so overlapping rules stay, while Excel
			// clears validation from every cell of the range.
			range.sheet.validations.RemoveAll(rule => rule.Key.top == range.top && rule.Key.left == range.left
				&& rule.Key.bottom == range.bottom && rule.Key.right == range.right);
		}
	}
}
