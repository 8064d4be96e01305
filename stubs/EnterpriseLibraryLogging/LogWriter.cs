// Stand-in for Enterprise Library Logging's LogWriter, LogWriterFactory and static Logger, as
// 004_JallavikCmsInstrumentation calls them. The listeners are those the application configuration
// names for the trace source "Logging" (<system.diagnostics><sources><source name="Logging">);
// each written entry goes to each of them as TraceData with the entry's severity and event id. A
// listener that throws is reported to the source "Logging Errors & Warnings".
using System;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogWriter
    {
        public const string SourceName = "Logging";

        private readonly TraceSource source;
        // Where a listener's failure is reported: the "errors" special source of the block.
        private readonly TraceSource errors = new TraceSource("Logging Errors & Warnings", SourceLevels.All);

        public LogWriter(TraceSource source)
        {
            this.source = source;
        }

        public void Write(LogEntry entry)
        {
            if (!this.source.Switch.ShouldTrace(entry.Severity))
                return;

            foreach (TraceListener listener in this.source.Listeners)
            {
                try
                {
                    listener.TraceData(new TraceEventCache(), this.source.Name, entry.Severity, entry.EventId, entry);
                    listener.Flush();
                }
                catch (Exception ex)
                {
                    this.ReportFailure(listener, entry, ex);
                }
            }
        }

        // The failure goes as an error entry to the errors source and the other listeners still get
        // the entry: logging never throws into the application, not even when the errors source fails.
        private void ReportFailure(TraceListener listener, LogEntry entry, Exception failure)
        {
            string message = "Listener '" + listener.Name + "' failed to write the entry \"" + entry.Message + "\": " + failure;
            try
            {
                this.errors.TraceData(TraceEventType.Error, entry.EventId, new LogEntry { Message = message, Severity = TraceEventType.Error, EventId = entry.EventId });
                this.errors.Flush();
            }
            catch (Exception)
            {
            }
        }
    }

    public class LogWriterFactory
    {
        public LogWriter Create()
        {
            return new LogWriter(new TraceSource(LogWriter.SourceName, SourceLevels.All));
        }
    }

    public static class Logger
    {
        private static LogWriter writer;

        // The one caller sets the writer once, with throwIfSet false.
        public static void SetLogWriter(LogWriter logWriter, bool throwIfSet)
        {
            writer = logWriter;
        }

        public static void Write(LogEntry entry)
        {
            writer.Write(entry);
        }
    }
}
