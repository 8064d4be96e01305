// Client of the CDS UserManager service, with the operations
// 002_SyteLioServerAccess calls.
namespace SyteLio {
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// This class is bound to UserManagerSoapBinding, and each operation below uses urn:cds for
    /// both its request and its response.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="UserManagerSoapBinding", Namespace="urn:cds")]
    public class WSUserManagerImplService : CdsClientProtocol {

        /// <summary>
        /// The url goes straight to the CdsClientProtocol constructor, and nothing here checks it.
        /// </summary>
        public WSUserManagerImplService(string url) : base(url) {
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getUserAccountForReturn")]
        public UserAccount getUserAccountFor(ObjectId serviceObjectOid, string login) {
            // This looks up an account by login within the given service object, whereas
            // getUserAccount takes the account's own oid. The service object oid is sent first.
            object[] results = this.Invoke("getUserAccountFor", new object[] {
                        serviceObjectOid,
                        login});
            return ((UserAccount)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void resetPassword(ObjectId oid, string password) {
            // resetPassword sends only the account oid and the new password, with no old password,
            // and it reads no result. The password travels as an ordinary string element in the
            // request body.
            this.Invoke("resetPassword", new object[] {
                        oid,
                        password});
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("changePasswordReturn")]
        public bool changePassword(ObjectId oid, string oldPassword, string newPassword) {
            // The oid, the old password and the new password must stay in this order, because
            // swapping the two passwords would send each under the other's element.
            object[] results = this.Invoke("changePassword", new object[] {
                        oid,
                        oldPassword,
                        newPassword});
            // The outcome comes back as a bool, and unboxing throws NullReferenceException if
            // results[0] is null.
            return ((bool)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("saveUserAccountReturn")]
        public ObjectId saveUserAccount(ObjectId serviceObjectOid, UserAccount account) {
            // The account is serialized whole after the scoping oid, and the ObjectId that comes
            // back is read from saveUserAccountReturn.
            object[] results = this.Invoke("saveUserAccount", new object[] {
                        serviceObjectOid,
                        account});
            return ((ObjectId)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void deleteUserAccount(ObjectId oid) {
            // deleteUserAccount and deleteUserGroup each send a single oid and read no result.
            this.Invoke("deleteUserAccount", new object[] {
                        oid});
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("saveUserGroupReturn")]
        public ObjectId saveUserGroup(ObjectId serviceObjectOid, UserGroup group) {
            // saveUserGroup mirrors saveUserAccount, with the scoping oid first and the group
            // second, and it returns an ObjectId.
            object[] results = this.Invoke("saveUserGroup", new object[] {
                        serviceObjectOid,
                        group});
            return ((ObjectId)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void deleteUserGroup(ObjectId oid) {
            this.Invoke("deleteUserGroup", new object[] {
                        oid});
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("listGroupsReturn")]
        public ContentDescriptor[] listGroups(ObjectId serviceObjectOid) {
            // listGroups returns ContentDescriptor[] while listAccounts returns
            // AccountDescriptor[], although both take only the service object oid.
            object[] results = this.Invoke("listGroups", new object[] {
                        serviceObjectOid});
            return ((ContentDescriptor[])(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getUserAccountReturn")]
        public UserAccount getUserAccount(ObjectId oid) {
            // The account is fetched by its own oid, and a null first result is returned as null.
            object[] results = this.Invoke("getUserAccount", new object[] {
                        oid});
            return ((UserAccount)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("listAccountsReturn")]
        public AccountDescriptor[] listAccounts(ObjectId serviceObjectOid) {
            object[] results = this.Invoke("listAccounts", new object[] {
                        serviceObjectOid});
            // A null first result passes the cast, so callers may get null rather than an empty
            // array.
            return ((AccountDescriptor[])(results[0]));
        }
    }
}
