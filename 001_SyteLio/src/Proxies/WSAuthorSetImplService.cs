// Client of the CDS AuthorSet service, with the operations
// 002_SyteLioServerAccess calls.
namespace SyteLio {
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Sends literal, wrapped document-style SOAP under AuthorSetSoapBinding; the empty action
    /// string on each method means requests carry an empty SOAPAction.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="AuthorSetSoapBinding", Namespace="urn:cds")]
    public class WSAuthorSetImplService : CdsClientProtocol {

        /// <summary>
        /// Takes only the endpoint URL and passes it to the base class.
        /// </summary>
        public WSAuthorSetImplService(string url) : base(url) {
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("updateExternalIdReturn")]
        public ObjectId updateExternalId(ObjectId serviceObjectOid, string currentId, string newId) {
            // currentId and newId are sent in that order; swapping them at the call site changes
            // which identifier the service receives as current.
            object[] results = this.Invoke("updateExternalId", new object[] {
                        serviceObjectOid,
                        currentId,
                        newId});
            // The returned ObjectId is read from the updateExternalIdReturn element named by the
            // return attribute; if that name stops matching the response, the value is no longer
            // mapped and comes back null.
            return ((ObjectId)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("saveAuthorProfileReturn")]
        public ObjectId saveAuthorProfile(ObjectId serviceObjectOid, AuthorProfile profile) {
            // XmlSerializer writes the AuthorProfile as a literal child element named profile,
            // placed after serviceObjectOid.
            object[] results = this.Invoke("saveAuthorProfile", new object[] {
                        serviceObjectOid,
                        profile});
            return ((ObjectId)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getAuthorProfileReturn")]
        public AuthorProfile getAuthorProfile(ObjectId oid) {
            // oid is the only child element of the getAuthorProfile request.
            object[] results = this.Invoke("getAuthorProfile", new object[] {
                        oid});
            return ((AuthorProfile)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void deleteAuthorProfile(ObjectId oid) {
            // Nothing is read back, so success is signalled only by the absence of an exception.
            this.Invoke("deleteAuthorProfile", new object[] {
                        oid});
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getAuthorProfileForExternalIdReturn")]
        public AuthorProfile getAuthorProfileForExternalId(ObjectId serviceObjectOid, string externalId) {
            // Looks up by serviceObjectOid and externalId; the profile comes from
            // getAuthorProfileForExternalIdReturn, and a nil element there yields a null
            // AuthorProfile.
            object[] results = this.Invoke("getAuthorProfileForExternalId", new object[] {
                        serviceObjectOid,
                        externalId});
            return ((AuthorProfile)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("listContentReturn")]
        public ContentDescriptor[] listContent(ObjectId serviceObjectOid) {
            // Returns whatever ContentDescriptor array the response holds; a missing or nil
            // element gives null, not an empty array.
            object[] results = this.Invoke("listContent", new object[] {
                        serviceObjectOid});
            return ((ContentDescriptor[])(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("listAuthorContentReturn")]
        public AuthorDescriptor[] listAuthorContent(ObjectId serviceObjectOid) {
            // Same shape as listContent, but typed as AuthorDescriptor[] and read from
            // listAuthorContentReturn.
            object[] results = this.Invoke("listAuthorContent", new object[] {
                        serviceObjectOid});
            return ((AuthorDescriptor[])(results[0]));
        }
    }
}
