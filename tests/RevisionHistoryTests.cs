/*
 * Checks RevisionHistory in two ways. First its entry point is invoked in this process on the test
 * repositories, and the release-note XML files and the workbook it writes under a temporary output
 * folder are read back. Then it is started as a separate mono process with bad arguments to check
 * its exit code and message. Each test instance gets its own output folder, which Dispose deletes
 * if the run created it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
    // 016_RevisionHistory: the program's Main on the repositories of tests/data/revisionhistory (ORG's
    // loan letter has new notes and changed, new and deleted rules, its W-9 is unchanged, ORG.West's
    // notice is new), and the program started as a user starts it for its argument errors.
    public class RevisionHistoryTests : IDisposable
    {
        /// <summary>
        /// Unique per test instance, so runs do not see each other's files.
        /// </summary>
        private readonly string output_ = Path.Combine(Path.GetTempPath(), "revisionhistory-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(output_))
                Directory.Delete(output_, true);
        }

        [Fact]
        public void MainWritesAReleaseNotePerChangedDocumentAndTheWorkbookOfPublicNotes()
        {
            string data = Path.Combine("data", "revisionhistory");
            // Main receives one argument, the string array: LOB, revision level, release date,
            // existing repository, incoming repository and output folder.
            typeof(RevisionHistory.Compare).Assembly.EntryPoint.Invoke(null, new object[] {
                new[] { "Mortgage", "24.2", "2024-06-30", Path.Combine(data, "existing"), Path.Combine(data, "incoming"), output_ } });

            // Paths are made relative by cutting output_ and its separator, then sorted ordinally:
            // "ORG.West" comes before "ORG" plus separator because '.' sorts below both '/' and
            // '\'. The unchanged W-9 gets no file.
            Assert.Equal(new[] { Path.Combine("ORG.West", "EKB_ORG.Notice.xml"), Path.Combine("ORG", "EKB_ORG.LoanLetter.xml") },
                Directory.GetFiles(output_, "EKB_*", SearchOption.AllDirectories).Select(file => file.Substring(output_.Length + 1)).OrderBy(file => file, StringComparer.Ordinal));
            XDocument letter = XDocument.Load(Path.Combine(output_, "ORG", "EKB_ORG.LoanLetter.xml"));
            // Notes come in document order; only the loan letter's new notes are listed.
            Assert.Equal(new[] { "Borrower name from the borrower element", "Checked with legal" },
                letter.Descendants("DocNote").Select(note => (string)note.Element("description")));
            // Each RuleDiff's child values are joined with '|'; a deleted rule has only four
            // children and so no name or path.
            Assert.Equal(new[] {
                    "DTA.BorrowerName|Changed|false|true|Name|descendant::Borrower/Name",
                    "COND.IsPurchase|Changed|true|false|Purchase loans|Purchase loans only",
                    "DTA.Amount|New|false|false|Loan amount|descendant::Amount",
                    "DTA.Unused|Deleted|false|false" },
                letter.Descendants("RuleDiff").Select(diff => string.Join("|", diff.Elements().Select(e => e.Value))));
            Assert.Equal("Notice added", (string)XDocument.Load(Path.Combine(output_, "ORG.West", "EKB_ORG.Notice.xml")).Descendants("description").Single());

            // A row per Public note of every incoming document, sorted by name and release date; a
            // document without a display name shows its id without the organization prefix.
            ExcelInterface.Workbook workbook = new ExcelInterface.Workbook(Path.Combine(output_, "Bririzo Knowledge Base Document Revision History-Mortgage (24.2).xls"));
            // readRow reads columns 1 to 13 of a row; indexes 0, 1, 2 and 7 of the result are
            // name, id, date and description. Row 6 is empty, which shows the data ends after five
            // notes.
            Assert.Equal(new[] {
                    "Document Display Name|Document ID|Release Date|Description",
                    "Form W-9|ORG.W9|2024-03-01|Form added",
                    "Loan letter|ORG.LoanLetter|2023-12-01|Borrower name from the borrower element",
                    "Loan letter|ORG.LoanLetter|2024-01-15|First draft",
                    "Notice|ORG.Notice|2024-06-01|Notice added",
                    "|||" },
                Enumerable.Range(1, 6).Select(row => workbook.readRow(row, 1, 13)).Select(cells => string.Join("|", cells[0], cells[1], cells[2], cells[7])));
            // Closes the workbook once the rows have been read.
            workbook.close();
        }

        [Theory]
        [InlineData("Usage: RevisionHistory <LOB>", "Mortgage", "24.2")]
        [InlineData("The incoming repository path missing does not exist.", "Mortgage", "24.2", "2024-06-30", "data", "missing", "out")]
        public void AWrongArgumentCountOrAMissingRepositoryEndsWithExitCode1(string message, params string[] args)
        {
            // The arguments are joined with spaces, which works only because none of them contains
            // a space. The first case gives three arguments; the second names an incoming
            // repository "missing" that does not exist.
            ProcessStartInfo info = new ProcessStartInfo("mono", "RevisionHistory.exe " + string.Join(" ", args));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            using (Process program = Process.Start(info))
            {
                // Both streams are read to the end before WaitForExit, and the message may appear
                // in either one.
                string output = program.StandardOutput.ReadToEnd() + program.StandardError.ReadToEnd();
                program.WaitForExit();
                Assert.Equal(1, program.ExitCode);
                Assert.Contains(message, output);
            }
            // No "out" folder exists afterwards, so the repository check runs before the output
            // folder is created.
            Assert.False(Directory.Exists("out"));
        }
    }
}
