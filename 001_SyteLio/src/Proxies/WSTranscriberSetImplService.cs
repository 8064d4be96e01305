// Client of the CDS TranscriberSet service, with the operations
// 002_SyteLioServerAccess calls.
namespace SyteLio {
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// This class is bound to TranscriberSetSoapBinding, and each operation below uses urn:cds for
    /// both its request and its response.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="TranscriberSetSoapBinding", Namespace="urn:cds")]
    public class WSTranscriberSetImplService : CdsClientProtocol {

        /// <summary>
        /// The url goes straight to the CdsClientProtocol constructor, and nothing here checks it.
        /// </summary>
        public WSTranscriberSetImplService(string url) : base(url) {
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getTranscriberByExternalIdReturn")]
        public TranscriberProfile getTranscriberByExternalId(ObjectId serviceObjectOid, string externalId) {
            // This looks up a profile by external id within the given service object, whereas
            // getTranscriber uses the profile's own oid. The service object oid is sent before the
            // external id.
            object[] results = this.Invoke("getTranscriberByExternalId", new object[] {
                        serviceObjectOid,
                        externalId});
            return ((TranscriberProfile)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getTranscriberReturn")]
        public TranscriberProfile getTranscriber(ObjectId oid) {
            // The profile is fetched by its own oid, and a null first result is returned as null.
            object[] results = this.Invoke("getTranscriber", new object[] {
                        oid});
            return ((TranscriberProfile)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void deleteTranscriber(ObjectId oid) {
            // deleteTranscriber sends only the profile oid and reads no result.
            this.Invoke("deleteTranscriber", new object[] {
                        oid});
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("saveTranscriberReturn")]
        public ObjectId saveTranscriber(ObjectId serviceObjectOid, TranscriberProfile profile) {
            // The whole profile is serialized after the scoping oid, and the ObjectId that comes
            // back is read from saveTranscriberReturn.
            object[] results = this.Invoke("saveTranscriber", new object[] {
                        serviceObjectOid,
                        profile});
            return ((ObjectId)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("listContentReturn")]
        public ContentDescriptor[] listContent(ObjectId serviceObjectOid) {
            object[] results = this.Invoke("listContent", new object[] {
                        serviceObjectOid});
            // A null first result passes the cast, so callers may get null rather than an empty
            // array.
            return ((ContentDescriptor[])(results[0]));
        }
    }
}
