/*
 * Exercises the static Logging singleton and ErrorUtil. Entries are written through the static
 * methods, counted through the NewLogEntry event, and read back both from the kept list and from
 * the log files on disk. startLogging runs before the handler is attached, so its start-up entry
 * reaches the kept list but not the handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SyteLio.ErrorReporting;
using Xunit;

namespace Tests
{
    public class ErrorReportingTests
    {
        [Fact]
        public void LoggingWritesFileKeepsEventsAndNotifiesSubscribers()
        {
            Logging.startLogging("SyteLioTests", "1.0");
            var seen = new List<NewLogEntryEventArgs>();
            Logging.getSingleton().NewLogEntry += (s, e) => seen.Add(e);

            Logging.writeLogLine("debug line");
            Logging.writeLogLine(LogLvl.Event, "event line", "details", null);
            ErrorUtil.ReportError("an error");

            // The subscriber sees every level, ReportError's entry included, while getLogEntries
            // holds only Event entries. A one-argument writeLogLine puts its text in Details.
            Assert.Equal(3, seen.Count);
            Assert.Equal("debug line", seen[0].Details);
            // Only Event entries are kept: "application started" and ours.
            var entries = Logging.getLogEntries();
            Assert.Equal(2, entries.Count);
            Assert.Equal("event line", ((LogEntry)entries[1]).message);
            Assert.Equal("details", ((LogEntry)entries[1]).details);

            string logs = Logging.getTmpFileRoot() + "logs";
            // getTmpFileRoot is joined to logs without a separator, so it must end with one. The
            // .txt files are counted recursively while the current log is still open, so closing
            // it must lower the count by exactly one.
            int open = Logging.listFilesRec(logs, "*.txt").Count;
            Assert.True(open > 0);
            // On close the file gets a time suffix and no longer ends in .txt.
            Logging.closeAndRenameLogFile();
            Assert.Equal(open - 1, Logging.listFilesRec(logs, "*.txt").Count);
        }

        [Fact]
        public void SpecificExceptionInfoNamesTheThrowingMethod()
        {
            try
            {
                throw new InvalidOperationException("boom");
            }
            catch (Exception ex)
            {
                Assert.Contains("in method SpecificExceptionInfoNamesTheThrowingMethod", ErrorUtil.SpecificExceptionInfo(ex));
            }
        }
    }
}
