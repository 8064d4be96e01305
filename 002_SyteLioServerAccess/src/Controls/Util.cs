using System;
using System.Net;

namespace EvnoRex.Controls
{
	/// <summary>
	/// Helpers of the EvnoRex client windows.
	/// </summary>
	public class Util
	{
		/// <summary>
		/// Warns the user when the server could not be reached or did not answer (a WebException):
		/// reading tells a failed read from a failed connection or action. Any other exception, such
		/// as a fault the server answered with, is left to the caller, which reports it.
		/// </summary>
		public static void ShowWarningOnInternetException(Exception e, bool reading)
		{
			if (e is WebException)
			{
				TopMostOkMessageBox.Show("Warning", (reading ? "Could not read data from the server." : "Could not reach the server.")
					+ "  Please check the internet connection and try again.  (" + e.Message + ")", true);
			}
		}
	}
}
