using System;
using System.IO;
using System.Net;
using System.Text;

namespace SyteLio
{
	/// <summary>
	/// A plain HTTP GET of a text resource (EndPointManager reads the CdsRedirect list with it).
	/// </summary>
	public class HttpClient
	{
		public int TimeOut { get; set; }
		public string URL { get; set; }

		public string get()
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(URL);
			request.Method = "GET";
			if (TimeOut > 0) {
				request.Timeout = TimeOut;
			}
			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8)) {
				return reader.ReadToEnd();
			}
		}
	}
}
