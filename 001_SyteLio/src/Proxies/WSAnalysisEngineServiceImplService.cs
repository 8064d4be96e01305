// Client of the CDS AnalysisEngineService service, with the operations
// 002_SyteLioServerAccess calls.
namespace SyteLio {
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// The binding name and the urn:cds namespace shape every SOAP message this client sends, so
    /// they must match the service's published binding.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="AnalysisEngineServiceSoapBinding", Namespace="urn:cds")]
    public class WSAnalysisEngineServiceImplService : CdsClientProtocol {

        public WSAnalysisEngineServiceImplService(string url) : base(url) {
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("processReturn")]
        public string process(ObjectId serviceObjectOid, string data) {
            // Arguments go in parameter order inside the wrapped process element; the response
            // value is read from the element named processReturn.
            object[] results = this.Invoke("process", new object[] {
                        serviceObjectOid,
                        data});
            return ((string)(results[0]));
        }
    }
}
