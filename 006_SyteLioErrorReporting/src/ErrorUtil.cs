using System;
using System.Diagnostics;

namespace SyteLio.ErrorReporting
{
	/// <summary>
	/// Provides methods to deal with exceptions.
	/// </summary>
	public class ErrorUtil
	{
		/// <summary>
		/// Default constructor made protected to prevent instantiation
		/// </summary>
		protected ErrorUtil()
		{
		}

		/// <summary>
		/// Writes the specified exception to the application's log file.
		/// </summary>
		/// <param name="ex">Exception to log.</param>
		public static void ReportException(Exception ex)
		{
			Console.WriteLine(ex.ToString());
			// The exception text goes to the log and, at Debug level, is also echoed to the
			// console, so it appears there twice.
			Logging.writeLogLine(ex);
			Logging.writeLogLine(SpecificExceptionInfo(ex));
		}

		/// <summary>
		/// Same as ReportException but skips the extra console write; the log line is still echoed
		/// to the console.
		/// </summary>
		public static void ReportSilentException(Exception ex)
		{
			Logging.writeLogLine(ex);
			Logging.writeLogLine(SpecificExceptionInfo(ex));
		}
		// Report a message to the user
		public static void ReportError(string msg)
		{
			Logging.writeLogLine(msg);
		}

		public static void ReportInfo(string msg)
		{
			Logging.writeLogLine(msg);
		}

		public static void ReportSilentMsg(string msg)
		{
			Logging.writeLogLine(msg);
		}

		public static void ReportStatus(string status, int idx)
		{
			// The index is ignored; only the status text is logged.
			ReportSilentMsg( status);
		}
		
		public static string SpecificExceptionInfo(Exception ex)
		{
			// Frame 0 is the frame where the exception was thrown; an exception that was never
			// thrown has no frames, so GetFrame(0) returns null and this throws.
			StackTrace t = new StackTrace(ex, true);
			string fileName = t.GetFrame(0).GetFileName();
			string methodName = t.GetFrame(0).GetMethod().Name;
			// Line and column are 0 when no debug symbols are available.
			int lineNumber = t.GetFrame(0).GetFileLineNumber();
			int columnNumber = t.GetFrame(0).GetFileColumnNumber();
			return "Exception in file " + fileName
				+ "\n        in method " + methodName
				+ "\n          at line " + lineNumber + ", column " + columnNumber;
		}
	}
}
