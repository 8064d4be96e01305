// Stand-in for the CDS server (see CdsServer.cs): the AuthorSet service, which keeps author profiles
// (see ItemSetService), and the AuthorControl service, which sets the status an author has in the
// AuthorSet's listAuthorContent.
using System.Linq;
using System.Xml.Linq;

namespace CdsServer
{
    public class AuthorSetService : ItemSetService
    {
        public AuthorSetService() : base("AuthorSet", "AuthorProfile")
        {
            WithExternalIds("getAuthorProfileForExternalId", true);
            Operations["listAuthorContent"] = request => OfService(Name, request).Select(author => {
                XElement descriptor = Descriptor(author);
                object status;
                descriptor.Add(Element("authorStatus", author.Values.TryGetValue("authorStatus", out status) ? status : 0));
                return descriptor;
            }).ToList();
        }
    }

    public class AuthorControlService : ItemSetService
    {
        public AuthorControlService() : base("AuthorControl")
        {
            Operations["setAuthorStatus"] = request => {
                Find("AuthorSet", request, true).Values["authorStatus"] = Int(request, "status");
                return Void;
            };
        }
    }
}
