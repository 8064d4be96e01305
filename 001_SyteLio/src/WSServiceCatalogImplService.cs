namespace SyteLio {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceCatalogSoapBinding", Namespace="urn:cds")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("C210F926-933F-4b33-A749-D51972F17650")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.SerializableAttribute()]
    [System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.InheritanceDemand, Name="FullTrust")]
    public class WSServiceCatalogImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        private System.Threading.SendOrPostCallback getServiceForOperationCompleted;
        
        private System.Threading.SendOrPostCallback listServicesBelowOperationCompleted;
        
        private System.Threading.SendOrPostCallback listMultipleServicesBelowOperationCompleted;
        
        private System.Threading.SendOrPostCallback listServicesAtOperationCompleted;
        
        private System.Threading.SendOrPostCallback listMultipleServicesAtOperationCompleted;
        
        private System.Threading.SendOrPostCallback listDataPartitionsAtOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDataPartitionContentBelowOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDataPartitionContentAtOperationCompleted;
        
        private System.Threading.SendOrPostCallback getServiceVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCompanyObjectIdOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;

        /// <remarks/>
        public string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event SyteLio.ServiceCatalog.getServiceForCompletedEventHandler getServiceForCompleted;

        public event SyteLio.ServiceCatalog.listServicesBelowCompletedEventHandler listServicesBelowCompleted;

        public event SyteLio.ServiceCatalog.listMultipleServicesBelowCompletedEventHandler listMultipleServicesBelowCompleted;

        public event SyteLio.ServiceCatalog.listServicesAtCompletedEventHandler listServicesAtCompleted;

        public event SyteLio.ServiceCatalog.listMultipleServicesAtCompletedEventHandler listMultipleServicesAtCompleted;

        public event SyteLio.ServiceCatalog.listDataPartitionsAtCompletedEventHandler listDataPartitionsAtCompleted;

        public event SyteLio.ServiceCatalog.getDataPartitionContentBelowCompletedEventHandler getDataPartitionContentBelowCompleted;

        public event SyteLio.ServiceCatalog.getDataPartitionContentAtCompletedEventHandler getDataPartitionContentAtCompleted;

        public event SyteLio.ServiceCatalog.getServiceVersionCompletedEventHandler getServiceVersionCompleted;
        
        public event SyteLio.ServiceCatalog.getCompanyObjectIdCompletedEventHandler getCompanyObjectIdCompleted;
        
        private string redirectUrl_;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getServiceForReturn")]
        public ObjectId getServiceFor(string name, ObjectId @object) {
            object[] results = this.Invoke("getServiceFor", new object[] {
                        name,
                        @object});
            return ((ObjectId)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BegingetServiceFor(string name, ObjectId @object, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getServiceFor", new object[] {
                        name,
                        @object}, callback, asyncState);
        }
        
        /// <remarks/>
        public ObjectId EndgetServiceFor(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ObjectId)(results[0]));
        }
        
        /// <remarks/>
        public void getServiceForAsync(string name, ObjectId @object) {
            this.getServiceForAsync(name, @object, null);
        }
        
        /// <remarks/>
        public void getServiceForAsync(string name, ObjectId @object, object userState) {
            if ((this.getServiceForOperationCompleted == null)) {
                this.getServiceForOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetServiceForOperationCompleted);
            }
            this.InvokeAsync("getServiceFor", new object[] {
                        name,
                        @object}, this.getServiceForOperationCompleted, userState);
        }
        
        private void OngetServiceForOperationCompleted(object arg) {
            if ((this.getServiceForCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getServiceForCompleted(this, new SyteLio.ServiceCatalog.getServiceForCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listServicesBelowReturn")]
        public ObjectId[] listServicesBelow(string name, ObjectId root) {
            object[] results = this.Invoke("listServicesBelow", new object[] {
                        name,
                        root});
            return ((ObjectId[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginlistServicesBelow(string name, ObjectId root, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("listServicesBelow", new object[] {
                        name,
                        root}, callback, asyncState);
        }
        
        /// <remarks/>
        public ObjectId[] EndlistServicesBelow(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ObjectId[])(results[0]));
        }
        
        /// <remarks/>
        public void listServicesBelowAsync(string name, ObjectId root) {
            this.listServicesBelowAsync(name, root, null);
        }
        
        /// <remarks/>
        public void listServicesBelowAsync(string name, ObjectId root, object userState) {
            if ((this.listServicesBelowOperationCompleted == null)) {
                this.listServicesBelowOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistServicesBelowOperationCompleted);
            }
            this.InvokeAsync("listServicesBelow", new object[] {
                        name,
                        root}, this.listServicesBelowOperationCompleted, userState);
        }
        
        private void OnlistServicesBelowOperationCompleted(object arg) {
            if ((this.listServicesBelowCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listServicesBelowCompleted(this, new SyteLio.ServiceCatalog.listServicesBelowCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listMultipleServicesBelowReturn")]
        public ObjectId[] listMultipleServicesBelow([System.Xml.Serialization.XmlElementAttribute("name")] string[] name, ObjectId root) {
            object[] results = this.Invoke("listMultipleServicesBelow", new object[] {
                        name,
                        root});
            return ((ObjectId[])(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginlistMultipleServicesBelow(string[] name, ObjectId root, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("listMultipleServicesBelow", new object[] {
                        name,
                        root}, callback, asyncState);
        }
        
        /// <remarks/>
        public ObjectId[] EndlistMultipleServicesBelow(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ObjectId[])(results[0]));
        }
        
        /// <remarks/>
        public void listMultipleServicesBelowAsync(string[] name, ObjectId root) {
            this.listMultipleServicesBelowAsync(name, root, null);
        }
        
        /// <remarks/>
        public void listMultipleServicesBelowAsync(string[] name, ObjectId root, object userState) {
            if ((this.listMultipleServicesBelowOperationCompleted == null)) {
                this.listMultipleServicesBelowOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistMultipleServicesBelowOperationCompleted);
            }
            this.InvokeAsync("listMultipleServicesBelow", new object[] {
                        name,
                        root}, this.listMultipleServicesBelowOperationCompleted, userState);
        }
        
        private void OnlistMultipleServicesBelowOperationCompleted(object arg) {
            if ((this.listMultipleServicesBelowCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listMultipleServicesBelowCompleted(this, new SyteLio.ServiceCatalog.listMultipleServicesBelowCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listServicesAtReturn")]
        public ObjectId[] listServicesAt(string name, ObjectId root) {
            object[] results = this.Invoke("listServicesAt", new object[] {
                        name,
                        root});
            return ((ObjectId[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginlistServicesAt(string name, ObjectId root, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("listServicesAt", new object[] {
                        name,
                        root}, callback, asyncState);
        }
        
        /// <remarks/>
        public ObjectId[] EndlistServicesAt(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ObjectId[])(results[0]));
        }
        
        /// <remarks/>
        public void listServicesAtAsync(string name, ObjectId root) {
            this.listServicesAtAsync(name, root, null);
        }
        
        /// <remarks/>
        public void listServicesAtAsync(string name, ObjectId root, object userState) {
            if ((this.listServicesAtOperationCompleted == null)) {
                this.listServicesAtOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistServicesAtOperationCompleted);
            }
            this.InvokeAsync("listServicesAt", new object[] {
                        name,
                        root}, this.listServicesAtOperationCompleted, userState);
        }
        
        private void OnlistServicesAtOperationCompleted(object arg) {
            if ((this.listServicesAtCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listServicesAtCompleted(this, new SyteLio.ServiceCatalog.listServicesAtCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listMultipleServicesAtReturn")]
        public ObjectId[] listMultipleServicesAt([System.Xml.Serialization.XmlElementAttribute("name")] string[] name, ObjectId root) {
            object[] results = this.Invoke("listMultipleServicesAt", new object[] {
                        name,
                        root});
            return ((ObjectId[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginlistMultipleServicesAt(string[] name, ObjectId root, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("listMultipleServicesAt", new object[] {
                        name,
                        root}, callback, asyncState);
        }
        
        /// <remarks/>
        public ObjectId[] EndlistMultipleServicesAt(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ObjectId[])(results[0]));
        }
        
        /// <remarks/>
        public void listMultipleServicesAtAsync(string[] name, ObjectId root) {
            this.listMultipleServicesAtAsync(name, root, null);
        }
        
        /// <remarks/>
        public void listMultipleServicesAtAsync(string[] name, ObjectId root, object userState) {
            if ((this.listMultipleServicesAtOperationCompleted == null)) {
                this.listMultipleServicesAtOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistMultipleServicesAtOperationCompleted);
            }
            this.InvokeAsync("listMultipleServicesAt", new object[] {
                        name,
                        root}, this.listMultipleServicesAtOperationCompleted, userState);
        }
        
        private void OnlistMultipleServicesAtOperationCompleted(object arg) {
            if ((this.listMultipleServicesAtCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listMultipleServicesAtCompleted(this, new SyteLio.ServiceCatalog.listMultipleServicesAtCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listDataPartitionsAtReturn")]
        public ObjectId[] listDataPartitionsAt(ObjectId root) {
            object[] results = this.Invoke("listDataPartitionsAt", new object[] {
                        root});
            return ((ObjectId[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginlistDataPartitionsAt(ObjectId root, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("listDataPartitionsAt", new object[] {
                        root}, callback, asyncState);
        }
        
        /// <remarks/>
        public ObjectId[] EndlistDataPartitionsAt(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ObjectId[])(results[0]));
        }
        
        /// <remarks/>
        public void listDataPartitionsAtAsync(ObjectId root) {
            this.listDataPartitionsAtAsync(root, null);
        }
        
        /// <remarks/>
        public void listDataPartitionsAtAsync(ObjectId root, object userState) {
            if ((this.listDataPartitionsAtOperationCompleted == null)) {
                this.listDataPartitionsAtOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistDataPartitionsAtOperationCompleted);
            }
            this.InvokeAsync("listDataPartitionsAt", new object[] {
                        root}, this.listDataPartitionsAtOperationCompleted, userState);
        }
        
        private void OnlistDataPartitionsAtOperationCompleted(object arg) {
            if ((this.listDataPartitionsAtCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listDataPartitionsAtCompleted(this, new SyteLio.ServiceCatalog.listDataPartitionsAtCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getDataPartitionContentBelowReturn")]
        public ContentDescriptor[] getDataPartitionContentBelow(ObjectId root) {
            object[] results = this.Invoke("getDataPartitionContentBelow", new object[] {
                        root});
            return ((ContentDescriptor[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetDataPartitionContentBelow(ObjectId root, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getDataPartitionContentBelow", new object[] {
                        root}, callback, asyncState);
        }
        
        /// <remarks/>
        public ContentDescriptor[] EndgetDataPartitionContentBelow(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ContentDescriptor[])(results[0]));
        }
        
        /// <remarks/>
        public void getDataPartitionContentBelowAsync(ObjectId root) {
            this.getDataPartitionContentBelowAsync(root, null);
        }
        
        /// <remarks/>
        public void getDataPartitionContentBelowAsync(ObjectId root, object userState) {
            if ((this.getDataPartitionContentBelowOperationCompleted == null)) {
                this.getDataPartitionContentBelowOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDataPartitionContentBelowOperationCompleted);
            }
            this.InvokeAsync("getDataPartitionContentBelow", new object[] {
                        root}, this.getDataPartitionContentBelowOperationCompleted, userState);
        }
        
        private void OngetDataPartitionContentBelowOperationCompleted(object arg) {
            if ((this.getDataPartitionContentBelowCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDataPartitionContentBelowCompleted(this, new SyteLio.ServiceCatalog.getDataPartitionContentBelowCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getDataPartitionContentAtReturn")]
        public ContentDescriptor[] getDataPartitionContentAt(ObjectId root) {
            object[] results = this.Invoke("getDataPartitionContentAt", new object[] {
                        root});
            return ((ContentDescriptor[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetDataPartitionContentAt(ObjectId root, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getDataPartitionContentAt", new object[] {
                        root}, callback, asyncState);
        }
        
        /// <remarks/>
        public ContentDescriptor[] EndgetDataPartitionContentAt(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ContentDescriptor[])(results[0]));
        }
        
        /// <remarks/>
        public void getDataPartitionContentAtAsync(ObjectId root) {
            this.getDataPartitionContentAtAsync(root, null);
        }
        
        /// <remarks/>
        public void getDataPartitionContentAtAsync(ObjectId root, object userState) {
            if ((this.getDataPartitionContentAtOperationCompleted == null)) {
                this.getDataPartitionContentAtOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDataPartitionContentAtOperationCompleted);
            }
            this.InvokeAsync("getDataPartitionContentAt", new object[] {
                        root}, this.getDataPartitionContentAtOperationCompleted, userState);
        }
        
        private void OngetDataPartitionContentAtOperationCompleted(object arg) {
            if ((this.getDataPartitionContentAtCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDataPartitionContentAtCompleted(this, new SyteLio.ServiceCatalog.getDataPartitionContentAtCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getServiceVersionReturn")]
        public string getServiceVersion() {
            object[] results = this.Invoke("getServiceVersion", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetServiceVersion(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getServiceVersion", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndgetServiceVersion(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getServiceVersionAsync() {
            this.getServiceVersionAsync(null);
        }
        
        /// <remarks/>
        public void getServiceVersionAsync(object userState) {
            if ((this.getServiceVersionOperationCompleted == null)) {
                this.getServiceVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetServiceVersionOperationCompleted);
            }
            this.InvokeAsync("getServiceVersion", new object[0], this.getServiceVersionOperationCompleted, userState);
        }
        
        private void OngetServiceVersionOperationCompleted(object arg) {
            if ((this.getServiceVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getServiceVersionCompleted(this, new SyteLio.ServiceCatalog.getServiceVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getCompanyObjectIdReturn")]
        public ObjectId getCompanyObjectId() {
            object[] results = this.Invoke("getCompanyObjectId", new object[0]);
            return ((ObjectId)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegingetCompanyObjectId(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getCompanyObjectId", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public ObjectId EndgetCompanyObjectId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ObjectId)(results[0]));
        }
        
        /// <remarks/>
        public void getCompanyObjectIdAsync() {
            this.getCompanyObjectIdAsync(null);
        }
        
        /// <remarks/>
        public void getCompanyObjectIdAsync(object userState) {
            if ((this.getCompanyObjectIdOperationCompleted == null)) {
                this.getCompanyObjectIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCompanyObjectIdOperationCompleted);
            }
            this.InvokeAsync("getCompanyObjectId", new object[0], this.getCompanyObjectIdOperationCompleted, userState);
        }
        
        private void OngetCompanyObjectIdOperationCompleted(object arg) {
            if ((this.getCompanyObjectIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCompanyObjectIdCompleted(this, new SyteLio.ServiceCatalog.getCompanyObjectIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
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

        protected override System.Net.WebRequest GetWebRequest(System.Uri uri) {
            System.Net.WebRequest request = base.GetWebRequest(uri);
            if (!string.IsNullOrEmpty(redirectUrl_))
            {
                request.Headers.Add("cdsRedirect", redirectUrl_);
            }
            return request;
        }

        public WSServiceCatalogImplService(string url) {
            EndPointManagerResult epMng = EndPointManager.resolve(this, url);
            if (epMng.ProxyServer != null && epMng.ProxyServer.Length > 0)
            {
                Url = epMng.ProxyServer;
                if (epMng.DestinationEndPoint != null && epMng.DestinationEndPoint.Length > 0)
                {
                    redirectUrl_ = epMng.DestinationEndPoint;
                }
            }
            else
            {
                Url = epMng.DestinationEndPoint;
            }
            this.PreAuthenticate = true;
            this.EnableDecompression = true;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
    }
}
