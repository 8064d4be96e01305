namespace SyteLio
{
	/// <summary>
	/// One line of the CdsRedirect list: an object id (or "*") and the base URL it is sent to.
	/// </summary>
	public class EndPoint
	{
		public string OID { get; set; }
		public string URL { get; set; }
	}
}
