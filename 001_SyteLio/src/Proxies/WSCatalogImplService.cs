// Client of the CDS Catalog service, with the operations
// 002_SyteLioServerAccess calls.
namespace SyteLio {
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Each method blocks until Invoke returns the parsed response or throws.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="CatalogSoapBinding", Namespace="urn:cds")]
    public class WSCatalogImplService : CdsClientProtocol {

        public WSCatalogImplService(string url) : base(url) {
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getDataPartitionContentBelowReturn")]
        public ContentDescriptor[] getDataPartitionContentBelow(ObjectId root) {
            // root is the only argument; the descriptors come from
            // getDataPartitionContentBelowReturn.
            object[] results = this.Invoke("getDataPartitionContentBelow", new object[] {
                        root});
            return ((ContentDescriptor[])(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("listServicesAtReturn")]
        public ObjectId[] listServicesAt(string name, ObjectId root) {
            // name precedes root in the request; listServicesAt, listAllServicesBelow and
            // listServicesBelow share this argument order and differ only in the operation name
            // sent.
            object[] results = this.Invoke("listServicesAt", new object[] {
                        name,
                        root});
            // A null response element gives a null array, so callers that loop over the result
            // check for it.
            return ((ObjectId[])(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("listAllServicesBelowReturn")]
        public ObjectId[] listAllServicesBelow(string name, ObjectId root) {
            // Only the operation name and the response element listAllServicesBelowReturn set this
            // apart from listServicesBelow below.
            object[] results = this.Invoke("listAllServicesBelow", new object[] {
                        name,
                        root});
            // Cast to ObjectId[]; a value of another type throws InvalidCastException.
            return ((ObjectId[])(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("listServicesBelowReturn")]
        public ObjectId[] listServicesBelow(string name, ObjectId root) {
            // Same request layout as listAllServicesBelow, sent as operation listServicesBelow.
            object[] results = this.Invoke("listServicesBelow", new object[] {
                        name,
                        root});
            return ((ObjectId[])(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("listDataPartitionsAtReturn")]
        public ObjectId[] listDataPartitionsAt(ObjectId root) {
            // Sends only root, with no name argument, unlike the three service listings.
            object[] results = this.Invoke("listDataPartitionsAt", new object[] {
                        root});
            // Read from listDataPartitionsAtReturn; a null element yields a null array.
            return ((ObjectId[])(results[0]));
        }
    }
}
