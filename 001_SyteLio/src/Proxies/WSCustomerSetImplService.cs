// Client of the CDS CustomerSet service, with the operations
// 002_SyteLioServerAccess calls.
namespace SyteLio {
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Wraps the CustomerSetSoapBinding operations; each method packs its arguments in parameter
    /// order and casts element 0 of Invoke's result to the declared return type.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="CustomerSetSoapBinding", Namespace="urn:cds")]
    public class WSCustomerSetImplService : CdsClientProtocol {

        /// <summary>
        /// Only the endpoint URL is supplied, and it is passed straight to the base constructor.
        /// </summary>
        public WSCustomerSetImplService(string url) : base(url) {
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getCustomerReturn")]
        public Customer getCustomer(ObjectId oid) {
            // oid is sent as the request's single child element.
            object[] results = this.Invoke("getCustomer", new object[] {
                        oid});
            return ((Customer)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void deleteCustomer(ObjectId oid) {
            // No response value is read, so an error from the service surfaces as an exception
            // from Invoke.
            this.Invoke("deleteCustomer", new object[] {
                        oid});
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("updateExternalIdReturn")]
        public ObjectId updateExternalId(ObjectId serviceObjectOid, string currentId, string newId) {
            // Same signature and argument order as the author and department clients'
            // updateExternalId, but sent under this class's binding and URL.
            object[] results = this.Invoke("updateExternalId", new object[] {
                        serviceObjectOid,
                        currentId,
                        newId});
            return ((ObjectId)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getCustomerForExternalIdReturn")]
        public Customer getCustomerForExternalId(ObjectId serviceObjectOid, string externalId) {
            // Sends serviceObjectOid, then externalId; the Customer is deserialized from
            // getCustomerForExternalIdReturn, and a nil element yields null.
            object[] results = this.Invoke("getCustomerForExternalId", new object[] {
                        serviceObjectOid,
                        externalId});
            return ((Customer)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("saveCustomerReturn")]
        public ObjectId saveCustomer(ObjectId serviceObjectOid, Customer customer) {
            // customer is serialized as a literal element named customer, placed after
            // serviceObjectOid.
            object[] results = this.Invoke("saveCustomer", new object[] {
                        serviceObjectOid,
                        customer});
            // The returned ObjectId is read from the saveCustomerReturn element.
            return ((ObjectId)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("listContentReturn")]
        public ContentDescriptor[] listContent(ObjectId serviceObjectOid) {
            // Shares the listContent operation name with the author and department clients; the
            // binding and URL of this instance decide which service answers.
            object[] results = this.Invoke("listContent", new object[] {
                        serviceObjectOid});
            return ((ContentDescriptor[])(results[0]));
        }
    }
}
