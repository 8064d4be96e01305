/*
 * Carries the details text and exception of one log write to NewLogEntry handlers; either may be
 * null.
 */
using System;

namespace SyteLio.ErrorReporting
{
	public class NewLogEntryEventArgs : EventArgs
	{
		public NewLogEntryEventArgs(string details, Exception ex)
		{
			ex_ = ex;
			details_ = details;
		}

		public Exception Exception
		{
			get { return ex_; }
		}

		public string Details
		{
			get { return details_; }
		}

		private Exception ex_;
		private string details_;
	}
}
