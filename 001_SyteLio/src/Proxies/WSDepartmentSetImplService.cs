// Client of the CDS DepartmentSet service, with the operations
// 002_SyteLioServerAccess calls.
namespace SyteLio {
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Calls the DepartmentSetSoapBinding operations with literal, wrapped document-style messages
    /// in urn:cds, mirroring the customer client method for method, with Department in place of
    /// Customer.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="DepartmentSetSoapBinding", Namespace="urn:cds")]
    public class WSDepartmentSetImplService : CdsClientProtocol {

        /// <summary>
        /// Needs only the endpoint URL, which is handed to the base constructor.
        /// </summary>
        public WSDepartmentSetImplService(string url) : base(url) {
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getDepartmentReturn")]
        public Department getDepartment(ObjectId oid) {
            // Department is deserialized from getDepartmentReturn; a nil element yields null.
            object[] results = this.Invoke("getDepartment", new object[] {
                        oid});
            return ((Department)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void deleteDepartment(ObjectId oid) {
            // Returns nothing, so success is only the absence of an exception from Invoke.
            this.Invoke("deleteDepartment", new object[] {
                        oid});
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("updateExternalIdReturn")]
        public ObjectId updateExternalId(ObjectId serviceObjectOid, string currentId, string newId) {
            // currentId precedes newId in the request; the service's reply is read from
            // updateExternalIdReturn.
            object[] results = this.Invoke("updateExternalId", new object[] {
                        serviceObjectOid,
                        currentId,
                        newId});
            return ((ObjectId)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getDepartmentForExternalIdReturn")]
        public Department getDepartmentForExternalId(ObjectId serviceObjectOid, string externalId) {
            // Looks up by serviceObjectOid and externalId, in that order, and returns the
            // Department from getDepartmentForExternalIdReturn.
            object[] results = this.Invoke("getDepartmentForExternalId", new object[] {
                        serviceObjectOid,
                        externalId});
            return ((Department)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("saveDepartmentReturn")]
        public ObjectId saveDepartment(ObjectId serviceObjectOid, Department department) {
            // department is sent as a literal child element named department, placed after
            // serviceObjectOid.
            object[] results = this.Invoke("saveDepartment", new object[] {
                        serviceObjectOid,
                        department});
            // The ObjectId comes back in saveDepartmentReturn; renaming that element in the return
            // attribute would leave the value unmatched.
            return ((ObjectId)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("listContentReturn")]
        public ContentDescriptor[] listContent(ObjectId serviceObjectOid) {
            // serviceObjectOid is the single argument; the descriptors are read from
            // listContentReturn.
            object[] results = this.Invoke("listContent", new object[] {
                        serviceObjectOid});
            // A null element gives a null array, not an empty one, so iteration needs a null
            // check.
            return ((ContentDescriptor[])(results[0]));
        }
    }
}
