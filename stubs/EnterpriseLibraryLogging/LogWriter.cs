// Stand-in for Enterprise Library Logging's LogWriter, LogWriterFactory and static Logger, as
// 004_JallavikCmsInstrumentation calls them. The listeners are those the application configuration
// names for the trace source "Logging" (<system.diagnostics><sources><source name="Logging">);
// each written entry goes to each of them as TraceData with the entry's severity and event id.
using System;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogWriter
    {
        public const string SourceName = "Logging";

        private readonly TraceSource source;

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
                listener.TraceData(new TraceEventCache(), this.source.Name, entry.Severity, entry.EventId, entry);
                listener.Flush();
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
