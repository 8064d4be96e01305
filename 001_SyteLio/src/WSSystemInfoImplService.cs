using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using SyteLio.SystemInfo;

namespace SyteLio {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SystemInfoSoapBinding", Namespace="urn:cds")]
    [Guid("3113C8F9-6673-459e-8517-069D5BFC2AFB")]
    [ComVisibleAttribute(true)]
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    [PermissionSetAttribute(SecurityAction.InheritanceDemand, Name="FullTrust")]
    public class WSSystemInfoImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        private string redirectUrl_;

        private System.Threading.SendOrPostCallback getSystemVersionOperationCompleted;

        private System.Threading.SendOrPostCallback getServiceVersionOperationCompleted;

        private System.Threading.SendOrPostCallback throwBackOperationCompleted;

        private System.Threading.SendOrPostCallback whoamiOperationCompleted;

        private System.Threading.SendOrPostCallback getCurrentEndPointOperationCompleted;

        private System.Threading.SendOrPostCallback listAllEndPointsOperationCompleted;

        private System.Threading.SendOrPostCallback sleepOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;

        protected override System.Net.WebRequest GetWebRequest(Uri uri) {
            WebRequest request = base.GetWebRequest(uri);
            if (!String.IsNullOrEmpty(redirectUrl_))
            {
                request.Headers.Add("cdsRedirect", redirectUrl_);
            }

            return request;
        }

        public WSSystemInfoImplService(String url) {
            EndPointManagerResult result = EndPointManager.resolve(this, url); 
            if (result.ProxyServer != null && result.ProxyServer.Length > 0)
            {
                this.Url = result.ProxyServer;
                if (result.DestinationEndPoint != null && result.DestinationEndPoint.Length > 0)
                {
                    redirectUrl_ = result.DestinationEndPoint;
                }
            }
            else 
            {
                this.Url = result.DestinationEndPoint;
            }

            this.PreAuthenticate = true;
            this.EnableDecompression = true;

            if (this.IsLocalFileSystemWebService(this.Url)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public new string Url {
            get {
                return base.Url;
            }
            set {
                if (this.IsLocalFileSystemWebService(base.Url) 
                    && !this.useDefaultCredentialsSetExplicitly 
                    && !this.IsLocalFileSystemWebService(value)) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }

        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public event getSystemVersionCompletedEventHandler getSystemVersionCompleted;

        public event getServiceVersionCompletedEventHandler getServiceVersionCompleted;

        public event throwBackCompletedEventHandler throwBackCompleted;

        public event whoamiCompletedEventHandler whoamiCompleted;
        
        public event getCurrentEndPointCompletedEventHandler getCurrentEndPointCompleted;
        
        public event listAllEndPointsCompletedEventHandler listAllEndPointsCompleted;
        
        public event sleepCompletedEventHandler sleepCompleted;

        [SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void sleep(int durationMs) {
            this.Invoke("sleep", new object[] {
                        durationMs});
        }

        public System.IAsyncResult Beginsleep(int durationMs, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("sleep", new object[] {
                        durationMs}, callback, asyncState);
        }

        public void Endsleep(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }

        public void sleepAsync(int durationMs) {
            this.sleepAsync(durationMs, null);
        }

        public void sleepAsync(int durationMs, object userState) {
            if ((this.sleepOperationCompleted == null)) {
                this.sleepOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsleepOperationCompleted);
            }
            this.InvokeAsync("sleep", new object[] {
                        durationMs}, this.sleepOperationCompleted, userState);
        }

        private void OnsleepOperationCompleted(object arg) {
            if ((this.sleepCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sleepCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getSystemVersionReturn")]
        public string getSystemVersion() {
            object[] results = this.Invoke("getSystemVersion", new object[0]);
            return ((string)(results[0]));
        }

        public System.IAsyncResult BegingetSystemVersion(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getSystemVersion", new object[0], callback, asyncState);
        }

        public string EndgetSystemVersion(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        public void getSystemVersionAsync() {
            this.getSystemVersionAsync(null);
        }

        public void getSystemVersionAsync(object userState) {
            if ((this.getSystemVersionOperationCompleted == null)) {
                this.getSystemVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSystemVersionOperationCompleted);
            }
            this.InvokeAsync("getSystemVersion", new object[0], this.getSystemVersionOperationCompleted, userState);
        }

        private void OngetSystemVersionOperationCompleted(object arg) {
            if ((this.getSystemVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSystemVersionCompleted(this, new getSystemVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getServiceVersionReturn")]
        public string getServiceVersion() {
            object[] results = this.Invoke("getServiceVersion", new object[0]);
            return ((string)(results[0]));
        }

        public System.IAsyncResult BegingetServiceVersion(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getServiceVersion", new object[0], callback, asyncState);
        }

        public string EndgetServiceVersion(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        public void getServiceVersionAsync() {
            this.getServiceVersionAsync(null);
        }

        public void getServiceVersionAsync(object userState) {
            if ((this.getServiceVersionOperationCompleted == null)) {
                this.getServiceVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetServiceVersionOperationCompleted);
            }
            this.InvokeAsync("getServiceVersion", new object[0], this.getServiceVersionOperationCompleted, userState);
        }

        private void OngetServiceVersionOperationCompleted(object arg) {
            if ((this.getServiceVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getServiceVersionCompleted(this, new getServiceVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void throwBack(string className, string message) {
            this.Invoke("throwBack", new object[] {
                        className,
                        message});
        }
        
        public System.IAsyncResult BeginthrowBack(string className, string message, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("throwBack", new object[] {
                        className,
                        message}, callback, asyncState);
        }
        
        public void EndthrowBack(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void throwBackAsync(string className, string message) {
            this.throwBackAsync(className, message, null);
        }
        
        public void throwBackAsync(string className, string message, object userState) {
            if ((this.throwBackOperationCompleted == null)) {
                this.throwBackOperationCompleted = new System.Threading.SendOrPostCallback(this.OnthrowBackOperationCompleted);
            }
            this.InvokeAsync("throwBack", new object[] {
                        className,
                        message}, this.throwBackOperationCompleted, userState);
        }
        
        private void OnthrowBackOperationCompleted(object arg) {
            if ((this.throwBackCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.throwBackCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("whoamiReturn")]
        public string whoami() {
            object[] results = this.Invoke("whoami", new object[0]);
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult Beginwhoami(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("whoami", new object[0], callback, asyncState);
        }
        
        public string Endwhoami(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void whoamiAsync() {
            this.whoamiAsync(null);
        }
        
        public void whoamiAsync(object userState) {
            if ((this.whoamiOperationCompleted == null)) {
                this.whoamiOperationCompleted = new System.Threading.SendOrPostCallback(this.OnwhoamiOperationCompleted);
            }
            this.InvokeAsync("whoami", new object[0], this.whoamiOperationCompleted, userState);
        }
        
        private void OnwhoamiOperationCompleted(object arg) {
            if ((this.whoamiCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.whoamiCompleted(this, new whoamiCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getCurrentEndPointReturn")]
        public CdsEndpoint getCurrentEndPoint() {
            object[] results = this.Invoke("getCurrentEndPoint", new object[0]);
            return ((CdsEndpoint)(results[0]));
        }
        
        public System.IAsyncResult BegingetCurrentEndPoint(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getCurrentEndPoint", new object[0], callback, asyncState);
        }
        
        public CdsEndpoint EndgetCurrentEndPoint(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CdsEndpoint)(results[0]));
        }
        
        public void getCurrentEndPointAsync() {
            this.getCurrentEndPointAsync(null);
        }
        
        public void getCurrentEndPointAsync(object userState) {
            if ((this.getCurrentEndPointOperationCompleted == null)) {
                this.getCurrentEndPointOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCurrentEndPointOperationCompleted);
            }
            this.InvokeAsync("getCurrentEndPoint", new object[0], this.getCurrentEndPointOperationCompleted, userState);
        }
        
        private void OngetCurrentEndPointOperationCompleted(object arg) {
            if ((this.getCurrentEndPointCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCurrentEndPointCompleted(this, new getCurrentEndPointCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listAllEndPointsReturn")]
        public CdsEndpoint[] listAllEndPoints() {
            object[] results = this.Invoke("listAllEndPoints", new object[0]);
            return ((CdsEndpoint[])(results[0]));
        }
        
        public System.IAsyncResult BeginlistAllEndPoints(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("listAllEndPoints", new object[0], callback, asyncState);
        }
        
        public CdsEndpoint[] EndlistAllEndPoints(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CdsEndpoint[])(results[0]));
        }
        
        public void listAllEndPointsAsync() {
            this.listAllEndPointsAsync(null);
        }
        
        public void listAllEndPointsAsync(object userState) {
            if ((this.listAllEndPointsOperationCompleted == null)) {
                this.listAllEndPointsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistAllEndPointsOperationCompleted);
            }
            this.InvokeAsync("listAllEndPoints", new object[0], this.listAllEndPointsOperationCompleted, userState);
        }
        
        private void OnlistAllEndPointsOperationCompleted(object arg) {
            if ((this.listAllEndPointsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listAllEndPointsCompleted(this, new listAllEndPointsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
