using System;
using System.Web.Services.Protocols;

namespace SyteLio
{
	/// <summary>
	/// Client of a media servlet of the server (repository or live) at the URL given, with the
	/// credentials and time-out of its requests, with the members 002_SyteLioServerAccess uses.
	/// </summary>
	public class MediaTools : HttpWebClientProtocol
	{
		public MediaTools(string url)
		{
			Url = url;
		}
	}
}
