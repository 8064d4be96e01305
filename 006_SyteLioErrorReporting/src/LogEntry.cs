using System;

namespace SyteLio.ErrorReporting
{
	/// <summary>
	/// Summary description for LogEntry.
	/// </summary>
	public class LogEntry
	{
		/// <summary>
		/// Set from DateTime.UtcNow, so entries are in UTC.
		/// </summary>
		public DateTime time;
		public LogLvl lvl;
		public string message;
		/// <summary>
		/// Either text field may be null; the writer skips null parts.
		/// </summary>
		public string details;
		public Exception ex;
	}
}
