// Client of the CDS MediaRepository service, written for the build in the shape of the generated clients
// (see WSServiceCatalogImplService.cs); 002_SyteLioServerAccess hands it out and calls none of its
// operations. The generated file is not in the repository.
namespace SyteLio {

    [System.Web.Services.WebServiceBindingAttribute(Name="MediaRepositorySoapBinding", Namespace="urn:cds")]
    public class WSMediaRepositoryImplService : CdsClientProtocol {

        public WSMediaRepositoryImplService(string url) : base(url) {
        }
    }
}
