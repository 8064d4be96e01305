// Client of the CDS MediaRepository service; 002_SyteLioServerAccess hands it out and
// calls none of its operations.
namespace SyteLio {

    [System.Web.Services.WebServiceBindingAttribute(Name="MediaRepositorySoapBinding", Namespace="urn:cds")]
    public class WSMediaRepositoryImplService : CdsClientProtocol {

        public WSMediaRepositoryImplService(string url) : base(url) {
        }
    }
}
