namespace SyteLio.ErrorReporting
{
	/// <summary>
	/// Summary description for LogLvl.
	/// </summary>
	public enum LogLvl
	{	Debug,
		/// <summary>
		/// Values are ordered; a level counts as significant when it is Event or above.
		/// </summary>
		Event
	};
}
