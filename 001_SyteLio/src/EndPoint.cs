namespace SyteLio
{
	/// <summary>
	/// One line of the CdsRedirect list: an object id (or "*") and the base URL it is sent to.
	/// Written for the build (the class is not in the repository).
	/// </summary>
	public class EndPoint
	{
		public string OID { get; set; }
		public string URL { get; set; }
	}
}
