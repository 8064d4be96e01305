
using EvnoRex.ConfigurationManager;
using EvnoRex.Controls;
using SyteLio.ErrorReporting;

namespace SyteLio.ServerAccess
{
	/// <summary>	
	/// This is a cache class based on web reference.
	/// Each time a utilization of a web function might be costly,
	///		we cached the return of the function so 
	///		there will not have a actual call to the server on the subsequent operations.
	/// </summary>
	public class Cache
	{
		//timespan in minutes
		public static double OutdateMin = 1;

		/// <summary>
		/// Entries older than this many minutes are fetched again by
		/// TranscriberSetCache.listContent; LongOutdateMin is not read by the classes here.
		/// </summary>
		public static double LongOutdateMin = 15;

		/// <summary>
		/// Protected so the class only carries shared settings and is never created directly.
		/// </summary>
		protected Cache() {}
	}//class Cache
}//namespace SyteLio.ServerAccess
