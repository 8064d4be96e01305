using System.Xml;

namespace Requirements.Repository.WebService
{
	/// <summary>A line of business as the web service lists it: &lt;lob id name/&gt;.</summary>
	public class WebServiceLineOfBusiness : LineOfBusiness
	{
		public WebServiceLineOfBusiness(XmlElement lobElement)
		{
			Id = lobElement.GetAttribute("id");
			Name = lobElement.GetAttribute("name");
		}
	}
}
