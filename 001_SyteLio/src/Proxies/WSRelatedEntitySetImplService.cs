// Client of the CDS RelatedEntitySet service, with the operations
// 002_SyteLioServerAccess calls.
namespace SyteLio {
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// This class is bound to RelatedEntitySetSoapBinding, and each operation below uses urn:cds
    /// for both its request and its response.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="RelatedEntitySetSoapBinding", Namespace="urn:cds")]
    public class WSRelatedEntitySetImplService : CdsClientProtocol {

        /// <summary>
        /// The url goes straight to the CdsClientProtocol constructor, and nothing here checks it.
        /// </summary>
        public WSRelatedEntitySetImplService(string url) : base(url) {
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getObjectReturn")]
        public RelatedEntity getObject(ObjectId oid) {
            // The entity is fetched by its own oid, and a null first result is returned as null.
            object[] results = this.Invoke("getObject", new object[] {
                        oid});
            return ((RelatedEntity)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("saveObjectReturn")]
        public ObjectId saveObject(ObjectId serviceObjectOid, RelatedEntity entity) {
            // The service object oid is sent first and the entity second. The ObjectId that comes
            // back is read from saveObjectReturn.
            object[] results = this.Invoke("saveObject", new object[] {
                        serviceObjectOid,
                        entity});
            return ((ObjectId)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void deleteObject(ObjectId oid) {
            // deleteObject sends only the entity oid and reads no result.
            this.Invoke("deleteObject", new object[] {
                        oid});
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("listContentReturn")]
        public ContentDescriptor[] listContent(ObjectId serviceObjectOid) {
            // A null first result passes the cast, so callers may get null rather than an empty
            // array.
            object[] results = this.Invoke("listContent", new object[] {
                        serviceObjectOid});
            return ((ContentDescriptor[])(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("listBundlesReturn")]
        public BundleDescriptor[] listBundles(ObjectId serviceObjectOid) {
            // listBundles returns an array of the same BundleDescriptor type that buildBundle
            // returns one at a time.
            object[] results = this.Invoke("listBundles", new object[] {
                        serviceObjectOid});
            return ((BundleDescriptor[])(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("buildBundleReturn")]
        public BundleDescriptor buildBundle(ObjectId serviceObjectOid) {
            // This has the same operation name, argument and return type as the
            // NormalTextRepository client's buildBundle, but it goes through this class's
            // RelatedEntitySetSoapBinding.
            object[] results = this.Invoke("buildBundle", new object[] {
                        serviceObjectOid});
            return ((BundleDescriptor)(results[0]));
        }
    }
}
