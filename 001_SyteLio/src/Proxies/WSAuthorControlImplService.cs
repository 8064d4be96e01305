// Client of the CDS AuthorControl service, with the operations
// 002_SyteLioServerAccess calls.
namespace SyteLio {
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Every call goes out under AuthorControlSoapBinding in urn:cds.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="AuthorControlSoapBinding", Namespace="urn:cds")]
    public class WSAuthorControlImplService : CdsClientProtocol {

        public WSAuthorControlImplService(string url) : base(url) {
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void setAuthorStatus(ObjectId authorOid, int status) {
            // No return value is read, so an error the service sends back as a SOAP fault surfaces
            // as an exception from Invoke rather than as a status; status is sent as a literal
            // element after authorOid.
            this.Invoke("setAuthorStatus", new object[] {
                        authorOid,
                        status});
        }
    }
}
