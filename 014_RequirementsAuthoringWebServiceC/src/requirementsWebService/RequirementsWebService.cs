// The client of the requirements web service (web reference requirementsWebService). It holds the operation
// and the types that the code uses; the URL comes from the setting
// RequirementsAuthoringWebServiceClient_requirementsWebService_RequirementsWebService.
namespace RequirementsAuthoringWebServiceClient.requirementsWebService {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="RequirementsWebServiceSoap", Namespace="http://tempuri.org/")]
    public partial class RequirementsWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        private System.Threading.SendOrPostCallback getAllOrganizationsOperationCompleted;

        public RequirementsWebService() {
            this.Url = global::RequirementsAuthoringWebServiceClient.Properties.Settings.Default.RequirementsAuthoringWebServiceClient_requirementsWebService_RequirementsWebService;
        }

        public event getAllOrganizationsCompletedEventHandler getAllOrganizationsCompleted;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getAllOrganizations", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public StringResponse getAllOrganizations(bool includeDocuments) {
            object[] results = this.Invoke("getAllOrganizations", new object[] {
                        includeDocuments});
            return ((StringResponse)(results[0]));
        }

        public void getAllOrganizationsAsync(bool includeDocuments, object userState) {
            if ((this.getAllOrganizationsOperationCompleted == null)) {
                this.getAllOrganizationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllOrganizationsOperationCompleted);
            }
            this.InvokeAsync("getAllOrganizations", new object[] {
                        includeDocuments}, this.getAllOrganizationsOperationCompleted, userState);
        }

        private void OngetAllOrganizationsOperationCompleted(object arg) {
            if ((this.getAllOrganizationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllOrganizationsCompleted(this, new getAllOrganizationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }

    /// <summary>A named value, such as one column of a rule row in the search grid.</summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Field {
        public string name;
        public string value;
    }

    /// <summary>The answer of a fields query (its members are read by no code here).</summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class FieldResponse {
    }

    /// <summary>A text answer: the response, or the error the service met.</summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class StringResponse {
        public string error;
        public string response;
    }

    public delegate void getAllOrganizationsCompletedEventHandler(object sender, getAllOrganizationsCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getAllOrganizationsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getAllOrganizationsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public StringResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((StringResponse)(this.results[0]));
            }
        }
    }
}
