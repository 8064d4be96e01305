// Stand-in for Enterprise Library Logging's LogEntry: only the members 004_JallavikCmsInstrumentation
// uses. A new entry carries the time, machine, process and thread it was made on.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogEntry
    {
        public LogEntry()
        {
            this.Message = string.Empty;
            this.Title = string.Empty;
            this.Categories = new List<string>();
            this.ExtendedProperties = new Dictionary<string, object>();
            this.Severity = TraceEventType.Information;
            this.TimeStamp = DateTime.UtcNow;
            this.MachineName = Environment.MachineName;
            this.AppDomainName = AppDomain.CurrentDomain.FriendlyName;
            using (Process process = Process.GetCurrentProcess())
            {
                this.ProcessId = process.Id.ToString();
                this.ProcessName = process.ProcessName;
            }
            this.ManagedThreadName = Thread.CurrentThread.Name;
            this.Win32ThreadId = AppDomain.GetCurrentThreadId().ToString();
        }

        // The entry keeps the caller's collection of categories; an empty one gives no categories.
        public LogEntry(object message, ICollection<string> categories, int priority, int eventId, TraceEventType severity, string title, IDictionary<string, object> properties)
            : this()
        {
            this.Message = message == null ? null : message.ToString();
            this.Categories = categories;
            this.Priority = priority;
            this.EventId = eventId;
            this.Severity = severity;
            this.Title = title;
            this.ExtendedProperties = properties;
        }

        public string Message { get; set; }

        public ICollection<string> Categories { get; set; }

        public IDictionary<string, object> ExtendedProperties { get; set; }

        public TraceEventType Severity { get; set; }

        public int Priority { get; set; }

        public int EventId { get; set; }

        public string Title { get; set; }

        public DateTime TimeStamp { get; set; }

        public string MachineName { get; set; }

        public string AppDomainName { get; set; }

        public string ProcessId { get; set; }

        public string ProcessName { get; set; }

        public string ManagedThreadName { get; set; }

        public string Win32ThreadId { get; set; }

        // What a text listener (console, file) prints for the entry.
        public override string ToString()
        {
            // Enterprise Library's own ToString formats the entry with its default text formatter
            // template over several labelled lines, but this stub gives one line of time,
            // severity, categories and message.
            return string.Format("{0:u} {1} [{2}] {3}", this.TimeStamp, this.Severity, string.Join(", ", this.Categories), this.Message);
        }
    }
}
