/*
 * Produces a revision history spreadsheet in Excel from the selected release notes. BuildReport
 * opens a new workbook through the Workbook wrapper and fills in its document properties. It then
 * calls FormatWorksheet to lay out the columns and heading row, and writes one row for each
 * DocNote. Finally it activates the first sheet, calls Sort, freezes the heading row and saves the
 * file as .xls. LOB, ReleaseNumber, PublishDate and OutputPath must be set before BuildReport
 * runs, because both the metadata and the file name read them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using ExcelInterface;
using Excel = Microsoft.Office.Interop.Excel;
using Requirements;

namespace RevisionHistory
{
	/// <summary>
	/// Builds the custom Knowledge Base revision history POD (the actual Excel file)
	/// </summary>
	public class RevisionHistoryBuilder
	{
    #region Constructor
		public RevisionHistoryBuilder()
		{
		}
		#endregion
		
    #region Properties
    public string LOB { get; set; }
    public string ReleaseNumber { get; set; }
    public string PublishDate { get; set; }
    public string OutputPath { get; set; }
    /// <summary>
    /// Every write goes through this single wrapper instance. BuildReport closes it once the file
    /// is saved.
    /// </summary>
    private Workbook wb = new Workbook();
    /// <summary>
    /// Thirteen headings, in the order BuildReport writes columns 1 to 13. FormatWorksheet styles
    /// A1:M1, which is exactly this span.
    /// </summary>
    private string[] columnHeadings = {"Document Display Name", "Document ID", "Release Date", "Jurisdiction", "Service Request", "File Type", "Type of Change", 
      "Description", "Mandatory Change (Y/N)", "Effective Date", "Mandatory Change Description", "Non-Mandatory Change Description", "Reason for Change"}; 
    #endregion

    #region Public Methods
    /// <summary>
    /// Builds the CX Knowledge Base Revision History (the actual Excel file)
    /// </summary>
    /// <param name="releaseNotes">All release notes the user selected in the GUI</param>
    /// <remarks>This is where all the Excel magic happens</remarks>
    public void BuildReport( List<ReleaseNoteTemplate> releaseNotes)
    {

        // Data starts at row 2 because FormatWorksheet puts the headings in row 1.
        int currRow = 2;
        wb.createNewWorkbook(true, "REQ Content");

        // The built-in properties are reached late-bound through dynamic and looked up by their
        // Excel names.
        dynamic docProps = wb.workbook.BuiltinDocumentProperties;
        dynamic author = docProps["Author"];
        dynamic title = docProps["Title"];
        dynamic subject = docProps["Subject"];
        dynamic keywords = docProps["Keywords"];
        dynamic category = docProps["Category"];
        dynamic company = docProps["Company"];

        // Let's fill out some of the document properties so it's apparent this is an official publication
        author.Value = "Software Technical Writing";
        title.Value = "Bririzo Knowledge Base Document Revision History-" + this.LOB;
        subject.Value = this.LOB;
        // Keywords carries PublishDate and Category carries ReleaseNumber.
        keywords.Value = this.PublishDate;
        category.Value = this.ReleaseNumber;
        company.Value = "Northwind Compliance Group";

        // The layout is applied before any data is written, and it writes the heading row that the
        // sort later treats as a header.
        FormatWorksheet();
        foreach (ReleaseNoteTemplate releaseNote in releaseNotes)
        {
            // Each DocNote becomes its own row, so a release note with no DocNotes adds nothing.
            // For example, release notes holding 3 and 2 notes fill rows 2 to 6.
            foreach(DocNote docNote in releaseNote.DocNotes)
            {
               // When the name is null or empty, column 1 falls back to docId from its fifth
               // character onward, so docId needs at least four characters in that case.
               if (releaseNote.name != ""  && releaseNote.name != null )
                    wb.writeCell(1, currRow, releaseNote.name);
                else
                    wb.writeCell(1, currRow, releaseNote.docId.Substring(4));

               wb.writeCell(2, currRow, releaseNote.docId);
               // The date columns 3 and 10 are assigned through Cells[row, column].Value rather
               // than writeCell. Note that Cells takes row first while writeCell takes column
               // first. Both columns carry the mm/yyyy format set in FormatWorksheet.
               wb.worksheet.Cells[currRow, 3].Value = docNote.revisionDate;
               wb.writeCell(4, currRow, docNote.jurisdiction);
               wb.writeCell(5, currRow, docNote.serviceRequest);
               wb.writeCell(6, currRow, docNote.reqFileType);
               wb.writeCell(7, currRow, docNote.typeOfChange);
               // Each text field that gets Trim must be non-null, or the call throws.
               wb.writeCell(8, currRow, docNote.description.Trim());
               wb.writeCell(9, currRow, docNote.mandatoryChange);
               wb.worksheet.Cells[currRow, 10].Value = docNote.effectiveDate;
               wb.writeCell(11, currRow, docNote.mandatoryChangeDescription.Trim());
               wb.writeCell(12, currRow, docNote.nonMandatoryChangeDescription.Trim());
               wb.writeCell(13, currRow, docNote.reasonForChange.Trim());
                currRow++;
            }
        }
        // Sort works on activeWorksheet rather than worksheet, so the first sheet is made active
        // before sorting.
        wb.setActiveWorksheet(0);

        Sort();
		
		// Splitting below row 1 and then freezing keeps the heading row in view while scrolling.
		wb.application.ActiveWindow.SplitRow = 1;
		wb.application.ActiveWindow.FreezePanes = true;
        wb.application.ActiveWindow.Zoom = 70;
        // The path is OutputPath, a separator, a fixed title prefix, then LOB and ReleaseNumber in
        // parentheses, ending in .xls. That extension matches the xlWorkbookNormal format. No
        // backup is made and the file is left out of the recent-files list.
        wb.workbook.SaveAs(OutputPath + Path.DirectorySeparatorChar + "Bririzo Knowledge Base Document Revision History-" + this.LOB + " (" + this.ReleaseNumber + ").xls", Excel.XlFileFormat.xlWorkbookNormal, Type.Missing, Type.Missing, false, false, Excel.XlSaveAsAccessMode.xlNoChange,
                Excel.XlSaveConflictResolution.xlUserResolution, false, Type.Missing, Type.Missing, true);
        wb.close();
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Sets up a newly minted spreadsheet
    /// </summary>
    /// <remarks>Turns on column wrap, sets up column widths, adds header row, etc, etc.</remarks>
    private void FormatWorksheet()
    {
        // Borders, wrapping, font size and top alignment are applied to the whole sheet before any
        // per-column settings.
        wb.worksheet.Cells.Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
        wb.worksheet.Columns.WrapText = true;
        wb.worksheet.Columns.Font.Size = 10;
        wb.worksheet.Columns.VerticalAlignment = Excel.XlVAlign.xlVAlignTop;

        // Widths are in Excel's character units, one line per heading column from A to M.
        wb.worksheet.Columns.EntireColumn[1].ColumnWidth = 67.7;
        wb.worksheet.Columns.EntireColumn[2].ColumnWidth = 60.5;
        wb.worksheet.Columns.EntireColumn[3].ColumnWidth = 9.2;
		// Column 3 (Release Date) and column 10 (Effective Date) show only the month and year.
		wb.worksheet.Columns.EntireColumn[3].NumberFormat = "mm/yyyy";
        wb.worksheet.Columns.EntireColumn[3].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
        wb.worksheet.Columns.EntireColumn[4].ColumnWidth = 50;
        wb.worksheet.Columns.EntireColumn[5].ColumnWidth = 9;
        wb.worksheet.Columns.EntireColumn[5].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
        wb.worksheet.Columns.EntireColumn[6].ColumnWidth = 8.2;
        wb.worksheet.Columns.EntireColumn[6].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
        wb.worksheet.Columns.EntireColumn[7].ColumnWidth = 13.3;
        wb.worksheet.Columns.EntireColumn[7].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
        wb.worksheet.Columns.EntireColumn[8].ColumnWidth = 83.8;
        wb.worksheet.Columns.EntireColumn[9].ColumnWidth = 14.3;
        wb.worksheet.Columns.EntireColumn[9].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
        wb.worksheet.Columns.EntireColumn[10].ColumnWidth = 12.4;
		wb.worksheet.Columns.EntireColumn[10].NumberFormat = "mm/yyyy";
        wb.worksheet.Columns.EntireColumn[10].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
        wb.worksheet.Columns.EntireColumn[11].ColumnWidth = 60;
        wb.worksheet.Columns.EntireColumn[12].ColumnWidth = 60;
        wb.worksheet.Columns.EntireColumn[13].ColumnWidth = 65;

        // The heading styling covers A1:M1, the thirteen heading cells, with bold white text on
        // gray.
        Excel.Range currCell = wb.worksheet.Range["A1","M1"];
        currCell.RowHeight = 33.6;
        currCell.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
        currCell.Font.Bold = true;
        currCell.Font.Name = "Trebuchet MS";
        currCell.Font.Color =System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.White);
        currCell.Interior.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Gray);

        // The heading text is written last, into the styled row 1.
        wb.writeRow(1, columnHeadings);
    }


    /// <summary>
    /// Sorts data in the new spreadsheet alphabetically by Document Name and ID
    /// </summary>
    private void Sort()
    {
        // The last used cell marks the bottom-right corner of the data. The range starts at A1 and
        // the sort is told it has a header (xlYes), so the heading row is left out of the sort.
        Excel.Range lastCell = wb.activeWorksheet.Cells.SpecialCells(Excel.XlCellType.xlCellTypeLastCell); 
        Excel.Range rangeToSort = wb.activeWorksheet.Range["A1", lastCell];

        // The sort is called through dynamic so that its positional arguments bind late.
        dynamic d = rangeToSort;

        // The primary key is column 1 (Document Display Name) and the secondary key is column 3
        // (Release Date), both ascending. The third key is left unset.
        d.Sort(rangeToSort.Columns[1]
                    , Excel.XlSortOrder.xlAscending
                    , rangeToSort.Columns[3]
                    , System.Type.Missing
                    , Excel.XlSortOrder.xlAscending
                    , System.Type.Missing
                    , Excel.XlSortOrder.xlAscending
                    , Excel.XlYesNoGuess.xlYes, System.Type.Missing, System.Type.Missing,
                     Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin,
                     Excel.XlSortDataOption.xlSortNormal, Excel.XlSortDataOption.xlSortNormal, Excel.XlSortDataOption.xlSortNormal
               );
    }
    #endregion
	} 
}
