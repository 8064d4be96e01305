// Client of the CDS WrittenFormModelService service, with the operations
// 002_SyteLioServerAccess calls.
namespace SyteLio {
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// The urn:cds namespace is repeated as the request and response namespace of each method
    /// below, so all of them must change together.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="WrittenFormModelServiceSoapBinding", Namespace="urn:cds")]
    public class WSWrittenFormModelServiceImplService : CdsClientProtocol {

        public WSWrittenFormModelServiceImplService(string url) : base(url) {
        }

        /// <summary>
        /// Literal, wrapped document style with an empty SOAP action: the request is one
        /// retrieveWrittenFormModel element holding serviceObjectOid, and the reply value is read
        /// from the retrieveWrittenFormModelReturn element named below.
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("retrieveWrittenFormModelReturn")]
        public string retrieveWrittenFormModel(ObjectId serviceObjectOid) {
            // Invoke finds this method by the name string, so the string must stay equal to the C#
            // method name, and the array must list the arguments in parameter order.
            object[] results = this.Invoke("retrieveWrittenFormModel", new object[] {
                        serviceObjectOid});
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("retrieveHierarchicalWrittenFormModelReturn")]
        public string retrieveHierarchicalWrittenFormModel(ObjectId serviceObjectOid) {
            object[] results = this.Invoke("retrieveHierarchicalWrittenFormModel", new object[] {
                        serviceObjectOid});
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void installWrittenFormModel(ObjectId serviceObjectOid, string model) {
            // No return element is declared, so the array Invoke gives back is not read.
            this.Invoke("installWrittenFormModel", new object[] {
                        serviceObjectOid,
                        model});
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("applyReturn")]
        public string apply(ObjectId serviceObjectOid, [XmlElement("sentences")] string[] sentences, string writtenFormRules) {
            object[] results = this.Invoke("apply", new object[] {
                        serviceObjectOid,
                        sentences,
                        writtenFormRules});
            return ((string)(results[0]));
        }
    }
}
