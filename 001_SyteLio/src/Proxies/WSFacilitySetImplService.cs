// Client of the CDS FacilitySet service, with the operations
// 002_SyteLioServerAccess calls.
namespace SyteLio {
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// This class is bound to FacilitySetSoapBinding, and each operation below uses urn:cds for
    /// both its request and its response.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="FacilitySetSoapBinding", Namespace="urn:cds")]
    public class WSFacilitySetImplService : CdsClientProtocol {

        /// <summary>
        /// The url goes straight to the CdsClientProtocol constructor, and nothing here checks it.
        /// </summary>
        public WSFacilitySetImplService(string url) : base(url) {
        }

        /// <summary>
        /// With literal use and the wrapped style, the arguments are sent as child elements of one
        /// element named after the operation. The return XmlElement name tells the serializer which
        /// child of the response holds the result.
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getFacilityReturn")]
        public Facility getFacility(ObjectId oid) {
            object[] results = this.Invoke("getFacility", new object[] {
                        oid});
            return ((Facility)(results[0]));
        }

        /// <summary>
        /// No return element is declared and no result is read, so the call is made only for its
        /// effect on the server.
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void deleteFacility(ObjectId oid) {
            this.Invoke("deleteFacility", new object[] {
                        oid});
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("updateExternalIdReturn")]
        public ObjectId updateExternalId(ObjectId serviceObjectOid, string currentId, string newId) {
            // Arguments go into the array in the order the method declares them. The request
            // follows that order, so swapping currentId and newId here would send each value under
            // the other's element.
            object[] results = this.Invoke("updateExternalId", new object[] {
                        serviceObjectOid,
                        currentId,
                        newId});
            return ((ObjectId)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getFacilityForExternalIdReturn")]
        public Facility getFacilityForExternalId(ObjectId serviceObjectOid, string externalId) {
            // Both the scoping oid and the external id are sent as given, and nothing here checks
            // them for null or empty.
            object[] results = this.Invoke("getFacilityForExternalId", new object[] {
                        serviceObjectOid,
                        externalId});
            return ((Facility)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("saveFacilityReturn")]
        public ObjectId saveFacility(ObjectId serviceObjectOid, Facility facility) {
            // The whole facility object is serialized into the request, and the ObjectId that
            // comes back is read from saveFacilityReturn.
            object[] results = this.Invoke("saveFacility", new object[] {
                        serviceObjectOid,
                        facility});
            return ((ObjectId)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("listContentReturn")]
        public ContentDescriptor[] listContent(ObjectId serviceObjectOid) {
            object[] results = this.Invoke("listContent", new object[] {
                        serviceObjectOid});
            // A null first result passes the cast, so callers get null rather than an empty array
            // and should be ready for it.
            return ((ContentDescriptor[])(results[0]));
        }
    }
}
