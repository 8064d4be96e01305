/*
 * Tests a log writer end to end. Each test writes a message made unique with a fresh GUID, then
 * looks for the resulting entry in the list that CollectingTraceListener fills. Several tests also
 * read the row the writer stored in MySQL through ReadRow. FailingTraceListener throws on chosen
 * messages, so one test can check that a failing listener is logged as an error while the other
 * listeners still receive the entry. Entries is a single static list shared by every test, so each
 * access locks it and finds entries by their unique text rather than by position.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using Jallavik.Cms.Instrumentation;
using MySqlConnector;
using Xunit;
using LogEntry = Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry;

namespace Tests
{
    // Keeps every entry the "Logging" source hands it (named in tests/App.config).
    public class CollectingTraceListener : TraceListener
    {
        /// <summary>
        /// Static so the tests can reach it without holding the listener instance. It is never
        /// cleared, so it grows across the whole run and every lookup relies on a unique message.
        /// </summary>
        public static readonly List<LogEntry> Entries = new List<LogEntry>();

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            // The cast assumes the logging source passes a LogEntry as data. The lock matches the
            // one around every read, since writes may arrive from another thread while a test is
            // reading.
            lock (Entries) Entries.Add((LogEntry)data);
        }

        /// <summary>
        /// Plain text output is dropped; only entries passed to TraceData are kept.
        /// </summary>
        public override void Write(string message) { }

        public override void WriteLine(string message) { }

        public static LogEntry Find(string message)
        {
            // Single throws when no entry or more than one entry contains the text, so callers
            // pass a message made by Unique. The lock covers the whole query because Single
            // enumerates the list inside the call.
            lock (Entries) return Entries.Single(entry => entry.Message.Contains(message));
        }
    }

    // Fails on each entry whose message holds "listener fails", as a listener whose database is down.
    public class FailingTraceListener : TraceListener
    {
        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            // Only messages holding the marker throw, so entries from other tests pass through
            // this listener without effect.
            if (((LogEntry)data).Message.Contains("listener fails"))
                throw new InvalidOperationException("database down");
        }

        public override void Write(string message) { }

        public override void WriteLine(string message) { }
    }

    public class JallavikCmsInstrumentationTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own writer.
        /// </summary>
        private readonly ILogWriter writer = new LogWriter();

        private static string Unique(string text)
        {
            // The "N" format gives 32 hex digits without hyphens. This makes Contains match
            // exactly one entry, and makes the SQL lookup on Message match only this run's row.
            return text + " " + Guid.NewGuid().ToString("N");
        }

        [Fact]
        public void WritesMessage()
        {
            string message = Unique("message");
            // The Information level becomes the entry's Information severity and its only
            // category.
            writer.WriteMessage(message, LogLevel.Information);
            LogEntry entry = CollectingTraceListener.Find(message);
            Assert.Equal(TraceEventType.Information, entry.Severity);
            Assert.Equal(new[] { "Information" }, entry.Categories);
        }

        [Fact]
        public void WritesException()
        {
            string message = Unique("broken");
            writer.WriteError(new InvalidOperationException(message));
            LogEntry entry = CollectingTraceListener.Find(message);
            // The stored message is the exception's ToString form, which starts with the full type
            // name, a colon and the message.
            Assert.StartsWith("System.InvalidOperationException: " + message, entry.Message);
            Assert.Equal(TraceEventType.Error, entry.Severity);
        }

        [Fact]
        public void WritesCategorizedEntryAsRows()
        {
            string message = Unique("categorized");
            // The level name comes first among the categories, ahead of the caller's two in their
            // given order.
            writer.WriteMessage(message, LogLevel.Warning, new[] { "Orders", "Billing" });
            Assert.Equal(new[] { "Warning", "Orders", "Billing" }, CollectingTraceListener.Find(message).Categories);

            // ReadRow sorts categories alphabetically, which gives Billing,Orders,Warning. The
            // three empty fields at the end mean no UserId, ClientIP or OrderId was stored.
            Assert.Equal("Warning|Billing,Orders,Warning|||", ReadRow(message));
        }

        [Fact]
        public void WritesExtendedPropertiesAsRow()
        {
            string message = Unique("order placed");
            // This overload takes one category and no level; the expected row shows it is stored
            // as Verbose.
            writer.WriteMessage(message, "Orders", new Dictionary<string, object> { { "UserId", 7L }, { "IPAddress", "192.0.2.5" }, { "OrderId", 1234L } });
            Assert.Equal(1234L, CollectingTraceListener.Find(message).ExtendedProperties["OrderId"]);

            // The three extended properties land in their own columns, in the order UserId,
            // ClientIP, OrderId. For example, OrderId 1234 ends the row.
            Assert.Equal("Verbose|Orders,Verbose|7|192.0.2.5|1234", ReadRow(message));
        }

        [Fact]
        public void FailingListenerIsReportedAndTheOthersStillWrite()
        {
            string message = Unique("listener fails");
            writer.WriteMessage(message, LogLevel.Information);

            // Two entries contain the unique message: the error reported for the failing listener
            // comes first, then the original entry. Only the first line of each message is
            // compared, with trailing whitespace trimmed, because the error text carries the
            // exception's further lines.
            lock (CollectingTraceListener.Entries)
                Assert.Equal(new[] { "Error Listener 'failing' failed to write the entry \"" + message + "\": System.InvalidOperationException: database down", "Information " + message },
                    CollectingTraceListener.Entries.Where(entry => entry.Message.Contains(message)).Select(entry => entry.Severity + " " + entry.Message.Split('\n')[0].TrimEnd()));
            // The database row is still written, so the failure of one listener did not stop the
            // others.
            Assert.Equal("Information|Information|||", ReadRow(message));
        }

        [Fact]
        public void DropsMessageWithoutCategory()
        {
            string message = Unique("no category");
            // The cast selects the string-category overload of the static Log front end. A null
            // category must keep the entry from reaching any listener.
            Log.WriteMessage(message, (string)null);
            lock (CollectingTraceListener.Entries)
                Assert.DoesNotContain(CollectingTraceListener.Entries, entry => entry.Message == message);
        }

        // The log row of the message: severity|categories sorted|UserId|ClientIP|OrderId.
        private static string ReadRow(string message)
        {
            // Each Log row is joined to its LogCategory rows and grouped by LogID, so a message
            // written once yields one row. IFNULL turns missing columns into empty fields between
            // the pipes.
            using (MySqlConnection connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["Jallavik.DbConnection"].ConnectionString))
            using (MySqlCommand command = new MySqlCommand(
                "SELECT CONCAT_WS('|', l.Severity, GROUP_CONCAT(c.CategoryName ORDER BY c.CategoryName), IFNULL(l.UserId, ''), IFNULL(l.ClientIP, ''), IFNULL(l.OrderId, '')) " +
                "FROM Log l JOIN LogCategory c ON c.LogID = l.LogID WHERE l.Message = @message GROUP BY l.LogID", connection))
            {
                // The message is passed as a parameter, so its text is never spliced into the SQL.
                command.Parameters.AddWithValue("@message", message);
                connection.Open();
                // ExecuteScalar returns the first column of the first row, or null if the message
                // was never stored.
                return (string)command.ExecuteScalar();
            }
        }
    }
}
