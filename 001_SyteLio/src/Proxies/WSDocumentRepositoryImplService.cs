// Client of the CDS DocumentRepository service, with the operations
// 002_SyteLioServerAccess calls.
namespace SyteLio {
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// The binding name and the urn:cds namespace tie this class to the DocumentRepository SOAP
    /// binding, and getDocument sends its request and reads its response in urn:cds.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="DocumentRepositorySoapBinding", Namespace="urn:cds")]
    public class WSDocumentRepositoryImplService : CdsClientProtocol {

        public WSDocumentRepositoryImplService(string url) : base(url) {
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getDocumentReturn")]
        public CdsDocument getDocument(ObjectId oid) {
            object[] results = this.Invoke("getDocument", new object[] {
                        oid});
            // Invoke returns the response values as an array, and the one return value is at index
            // zero. A value of another type makes the cast throw, and a null value passes through
            // as null.
            return ((CdsDocument)(results[0]));
        }
    }
}
