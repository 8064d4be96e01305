// Client of the CDS NormalTextRepository service, with the operations
// 002_SyteLioServerAccess calls.
namespace SyteLio {
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// This class is bound to NormalTextRepositorySoapBinding, and each operation below uses
    /// urn:cds for both its request and its response.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="NormalTextRepositorySoapBinding", Namespace="urn:cds")]
    public class WSNormalTextRepositoryImplService : CdsClientProtocol {

        /// <summary>
        /// The url goes straight to the CdsClientProtocol constructor, and nothing here checks it.
        /// </summary>
        public WSNormalTextRepositoryImplService(string url) : base(url) {
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void deleteNormalText(ObjectId oid) {
            // The call takes only the normal text's own oid and reads no result.
            this.Invoke("deleteNormalText", new object[] {
                        oid});
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getNormalTextReturn")]
        public NormalText getNormalText(ObjectId oid) {
            // getNormalText fetches by the item's own oid, while saveNormalText and listContent
            // take the oid of the service object that scopes the items.
            object[] results = this.Invoke("getNormalText", new object[] {
                        oid});
            return ((NormalText)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("saveNormalTextReturn")]
        public ObjectId saveNormalText(ObjectId serviceObjectOid, NormalText normalText) {
            // The normal text is serialized whole into the request, and the ObjectId that comes
            // back is read from saveNormalTextReturn.
            object[] results = this.Invoke("saveNormalText", new object[] {
                        serviceObjectOid,
                        normalText});
            return ((ObjectId)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("listContentReturn")]
        public NormalTextDescriptor[] listContent(ObjectId serviceObjectOid) {
            // listContent here returns NormalTextDescriptor[], while the facility, related entity
            // and transcriber clients return ContentDescriptor[] from their own listContentReturn
            // elements.
            object[] results = this.Invoke("listContent", new object[] {
                        serviceObjectOid});
            return ((NormalTextDescriptor[])(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("buildBundleReturn")]
        public BundleDescriptor buildBundle(ObjectId serviceObjectOid) {
            // buildBundle takes only the service object oid and returns a single BundleDescriptor.
            object[] results = this.Invoke("buildBundle", new object[] {
                        serviceObjectOid});
            return ((BundleDescriptor)(results[0]));
        }
    }
}
