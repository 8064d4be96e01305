namespace SyteLio {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DocumentModelRepositorySoapBinding", Namespace="urn:cds")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SimpleCode))]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("E87497BF-1689-44e1-957E-1B4DF4DC60DC")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.InheritanceDemand, Name="FullTrust")]
    public class WSDocumentModelRepositoryImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        private string redirectUrl_;
        private System.Threading.SendOrPostCallback getContentOperationCompleted;

        private System.Threading.SendOrPostCallback getServiceNameOperationCompleted;

        private System.Threading.SendOrPostCallback getObjectIdOperationCompleted;

        private System.Threading.SendOrPostCallback saveModelOperationCompleted;

        private System.Threading.SendOrPostCallback persistModelOperationCompleted;

        private System.Threading.SendOrPostCallback selectModelOperationCompleted;

        private System.Threading.SendOrPostCallback getMatchingModelOperationCompleted;

        private System.Threading.SendOrPostCallback getModelOperationCompleted;

        private System.Threading.SendOrPostCallback getMatchingCompleteModelOperationCompleted;

        private System.Threading.SendOrPostCallback getMatchingCompleteModelParentOperationCompleted;

        private System.Threading.SendOrPostCallback deleteModelOperationCompleted;

        private System.Threading.SendOrPostCallback deleteModelsOperationCompleted;

        private System.Threading.SendOrPostCallback getChangeLogHistoryOperationCompleted;

        private System.Threading.SendOrPostCallback fetchAbbreviationMapOperationCompleted;

        private System.Threading.SendOrPostCallback listContentOperationCompleted;

        private System.Threading.SendOrPostCallback listMergedContentOperationCompleted;

        private System.Threading.SendOrPostCallback listWorktypesOperationCompleted;

        private System.Threading.SendOrPostCallback listAvailableWorktypesOperationCompleted;

        private System.Threading.SendOrPostCallback listKnownWorktypesOperationCompleted;

        private System.Threading.SendOrPostCallback listSpecialtiesOperationCompleted;

        private System.Threading.SendOrPostCallback getCheckSumOperationCompleted;

        private System.Threading.SendOrPostCallback getServiceVersionOperationCompleted;

        private System.Threading.SendOrPostCallback createServiceAtOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;
        
        protected override System.Net.WebRequest GetWebRequest(Uri uri) {
          System.Net.WebRequest webRequest = base.GetWebRequest(uri);
          if(! String.IsNullOrEmpty(redirectUrl_)) {
            webRequest.Headers.Add("cdsRedirect", redirectUrl_);
          }
          return webRequest;
        }
        public WSDocumentModelRepositoryImplService(string url) {
          EndPointManagerResult endpoint = EndPointManager.resolve(this, url);
          if(endpoint.ProxyServer != null && endpoint.ProxyServer.Length > 0) {
            Url = endpoint.ProxyServer;
            if(endpoint.DestinationEndPoint != null && endpoint.DestinationEndPoint.Length > 0) {
              redirectUrl_ = endpoint.DestinationEndPoint;
            }
          } else {
            Url = endpoint.DestinationEndPoint;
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
        
        public new string Url {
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
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event getContentCompletedEventHandler getContentCompleted;
        
        public event getServiceNameCompletedEventHandler getServiceNameCompleted;
        
        public event getObjectIdCompletedEventHandler getObjectIdCompleted;
        
        public event SyteLio.DocumentModelRepository.saveModelCompletedEventHandler saveModelCompleted;
        
        public event SyteLio.DocumentModelRepository.persistModelCompletedEventHandler persistModelCompleted;
        
        public event SyteLio.DocumentModelRepository.selectModelCompletedEventHandler selectModelCompleted;
        
        public event SyteLio.DocumentModelRepository.getMatchingModelCompletedEventHandler getMatchingModelCompleted;
        
        public event SyteLio.DocumentModelRepository.getModelCompletedEventHandler getModelCompleted;
        
        public event SyteLio.DocumentModelRepository.getMatchingCompleteModelCompletedEventHandler getMatchingCompleteModelCompleted;
        
        public event SyteLio.DocumentModelRepository.getMatchingCompleteModelParentCompletedEventHandler getMatchingCompleteModelParentCompleted;
        
        public event SyteLio.DocumentModelRepository.deleteModelCompletedEventHandler deleteModelCompleted;
        
        public event SyteLio.DocumentModelRepository.deleteModelsCompletedEventHandler deleteModelsCompleted;
        
        public event SyteLio.DocumentModelRepository.getChangeLogHistoryCompletedEventHandler getChangeLogHistoryCompleted;
        
        public event SyteLio.DocumentModelRepository.fetchAbbreviationMapCompletedEventHandler fetchAbbreviationMapCompleted;
        
        public event listContentCompletedEventHandler listContentCompleted;
        
        public event SyteLio.DocumentModelRepository.listMergedContentCompletedEventHandler listMergedContentCompleted;
        
        public event SyteLio.DocumentModelRepository.listWorktypesCompletedEventHandler listWorktypesCompleted;
        
        public event SyteLio.DocumentModelRepository.listAvailableWorktypesCompletedEventHandler listAvailableWorktypesCompleted;
        
        public event SyteLio.DocumentModelRepository.listKnownWorktypesCompletedEventHandler listKnownWorktypesCompleted;
        
        public event SyteLio.DocumentModelRepository.listSpecialtiesCompletedEventHandler listSpecialtiesCompleted;
        
        public event SyteLio.DocumentModelRepository.getCheckSumCompletedEventHandler getCheckSumCompleted;
        
        public event SyteLio.DocumentModelRepository.getServiceVersionCompletedEventHandler getServiceVersionCompleted;
        
        public event createServiceAtCompletedEventHandler createServiceAtCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getContentReturn")]
        public DocumentModel[] getContent(ObjectId serviceObjectOid, TimeInterval created) {
            object[] results = this.Invoke("getContent", new object[] {
                        serviceObjectOid,
                        created});
            return ((DocumentModel[])(results[0]));
        }
        
        public System.IAsyncResult BegingetContent(ObjectId serviceObjectOid, TimeInterval created, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getContent", new object[] {
                        serviceObjectOid,
                        created}, callback, asyncState);
        }
        
        public DocumentModel[] EndgetContent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DocumentModel[])(results[0]));
        }
        
        public void getContentAsync(ObjectId serviceObjectOid, TimeInterval created) {
            this.getContentAsync(serviceObjectOid, created, null);
        }
        
        public void getContentAsync(ObjectId serviceObjectOid, TimeInterval created, object userState) {
            if ((this.getContentOperationCompleted == null)) {
                this.getContentOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetContentOperationCompleted);
            }
            this.InvokeAsync("getContent", new object[] {
                        serviceObjectOid,
                        created}, this.getContentOperationCompleted, userState);
        }
        
        private void OngetContentOperationCompleted(object arg) {
            if ((this.getContentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getContentCompleted(this, new getContentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getServiceNameReturn")]
        public string getServiceName() {
            object[] results = this.Invoke("getServiceName", new object[0]);
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegingetServiceName(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getServiceName", new object[0], callback, asyncState);
        }
        
        public string EndgetServiceName(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void getServiceNameAsync() {
            this.getServiceNameAsync(null);
        }
        
        public void getServiceNameAsync(object userState) {
            if ((this.getServiceNameOperationCompleted == null)) {
                this.getServiceNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetServiceNameOperationCompleted);
            }
            this.InvokeAsync("getServiceName", new object[0], this.getServiceNameOperationCompleted, userState);
        }
        
        private void OngetServiceNameOperationCompleted(object arg) {
            if ((this.getServiceNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getServiceNameCompleted(this, new getServiceNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getObjectIdReturn")]
        public ObjectId getObjectId(ObjectId serviceObjectOid) {
            object[] results = this.Invoke("getObjectId", new object[] {
                        serviceObjectOid});
            return ((ObjectId)(results[0]));
        }
        
        public System.IAsyncResult BegingetObjectId(ObjectId serviceObjectOid, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getObjectId", new object[] {
                        serviceObjectOid}, callback, asyncState);
        }
        
        public ObjectId EndgetObjectId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ObjectId)(results[0]));
        }
        
        public void getObjectIdAsync(ObjectId serviceObjectOid) {
            this.getObjectIdAsync(serviceObjectOid, null);
        }
        
        public void getObjectIdAsync(ObjectId serviceObjectOid, object userState) {
            if ((this.getObjectIdOperationCompleted == null)) {
                this.getObjectIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetObjectIdOperationCompleted);
            }
            this.InvokeAsync("getObjectId", new object[] {
                        serviceObjectOid}, this.getObjectIdOperationCompleted, userState);
        }
        
        private void OngetObjectIdOperationCompleted(object arg) {
            if ((this.getObjectIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getObjectIdCompleted(this, new getObjectIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("saveModelReturn")]
        public ObjectId saveModel(ObjectId serviceObjectOid, DocumentModel model) {
            object[] results = this.Invoke("saveModel", new object[] {
                        serviceObjectOid,
                        model});
            return ((ObjectId)(results[0]));
        }
        
        public System.IAsyncResult BeginsaveModel(ObjectId serviceObjectOid, DocumentModel model, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("saveModel", new object[] {
                        serviceObjectOid,
                        model}, callback, asyncState);
        }
        
        public ObjectId EndsaveModel(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ObjectId)(results[0]));
        }
        
        public void saveModelAsync(ObjectId serviceObjectOid, DocumentModel model) {
            this.saveModelAsync(serviceObjectOid, model, null);
        }
        
        public void saveModelAsync(ObjectId serviceObjectOid, DocumentModel model, object userState) {
            if ((this.saveModelOperationCompleted == null)) {
                this.saveModelOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsaveModelOperationCompleted);
            }
            this.InvokeAsync("saveModel", new object[] {
                        serviceObjectOid,
                        model}, this.saveModelOperationCompleted, userState);
        }
        
        private void OnsaveModelOperationCompleted(object arg) {
            if ((this.saveModelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.saveModelCompleted(this, new SyteLio.DocumentModelRepository.saveModelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("persistModelReturn")]
        public ObjectId persistModel(ObjectId serviceObjectOid, DocumentModel model, string author, string reasonForChange) {
            object[] results = this.Invoke("persistModel", new object[] {
                        serviceObjectOid,
                        model,
                        author,
                        reasonForChange});
            return ((ObjectId)(results[0]));
        }
        
        public System.IAsyncResult BeginpersistModel(ObjectId serviceObjectOid, DocumentModel model, string author, string reasonForChange, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("persistModel", new object[] {
                        serviceObjectOid,
                        model,
                        author,
                        reasonForChange}, callback, asyncState);
        }
        
        public ObjectId EndpersistModel(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ObjectId)(results[0]));
        }
        
        public void persistModelAsync(ObjectId serviceObjectOid, DocumentModel model, string author, string reasonForChange) {
            this.persistModelAsync(serviceObjectOid, model, author, reasonForChange, null);
        }
        
        public void persistModelAsync(ObjectId serviceObjectOid, DocumentModel model, string author, string reasonForChange, object userState) {
            if ((this.persistModelOperationCompleted == null)) {
                this.persistModelOperationCompleted = new System.Threading.SendOrPostCallback(this.OnpersistModelOperationCompleted);
            }
            this.InvokeAsync("persistModel", new object[] {
                        serviceObjectOid,
                        model,
                        author,
                        reasonForChange}, this.persistModelOperationCompleted, userState);
        }
        
        private void OnpersistModelOperationCompleted(object arg) {
            if ((this.persistModelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.persistModelCompleted(this, new SyteLio.DocumentModelRepository.persistModelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("selectModelReturn")]
        public ObjectId selectModel(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality) {
            object[] results = this.Invoke("selectModel", new object[] {
                        serviceObjectOid,
                        worktype,
                        speciality});
            return ((ObjectId)(results[0]));
        }
        
        public System.IAsyncResult BeginselectModel(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("selectModel", new object[] {
                        serviceObjectOid,
                        worktype,
                        speciality}, callback, asyncState);
        }
        
        public ObjectId EndselectModel(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ObjectId)(results[0]));
        }
        
        public void selectModelAsync(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality) {
            this.selectModelAsync(serviceObjectOid, worktype, speciality, null);
        }
        
        public void selectModelAsync(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality, object userState) {
            if ((this.selectModelOperationCompleted == null)) {
                this.selectModelOperationCompleted = new System.Threading.SendOrPostCallback(this.OnselectModelOperationCompleted);
            }
            this.InvokeAsync("selectModel", new object[] {
                        serviceObjectOid,
                        worktype,
                        speciality}, this.selectModelOperationCompleted, userState);
        }
        
        private void OnselectModelOperationCompleted(object arg) {
            if ((this.selectModelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.selectModelCompleted(this, new SyteLio.DocumentModelRepository.selectModelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getMatchingModelReturn")]
        public DocumentModel getMatchingModel(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality) {
            object[] results = this.Invoke("getMatchingModel", new object[] {
                        serviceObjectOid,
                        worktype,
                        speciality});
            return ((DocumentModel)(results[0]));
        }
        
        public System.IAsyncResult BegingetMatchingModel(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMatchingModel", new object[] {
                        serviceObjectOid,
                        worktype,
                        speciality}, callback, asyncState);
        }
        
        public DocumentModel EndgetMatchingModel(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DocumentModel)(results[0]));
        }
        
        public void getMatchingModelAsync(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality) {
            this.getMatchingModelAsync(serviceObjectOid, worktype, speciality, null);
        }
        
        public void getMatchingModelAsync(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality, object userState) {
            if ((this.getMatchingModelOperationCompleted == null)) {
                this.getMatchingModelOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMatchingModelOperationCompleted);
            }
            this.InvokeAsync("getMatchingModel", new object[] {
                        serviceObjectOid,
                        worktype,
                        speciality}, this.getMatchingModelOperationCompleted, userState);
        }
        
        private void OngetMatchingModelOperationCompleted(object arg) {
            if ((this.getMatchingModelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getMatchingModelCompleted(this, new SyteLio.DocumentModelRepository.getMatchingModelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getModelReturn")]
        public DocumentModel getModel(ObjectId id) {
            object[] results = this.Invoke("getModel", new object[] {
                        id});
            return ((DocumentModel)(results[0]));
        }
        
        public System.IAsyncResult BegingetModel(ObjectId id, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getModel", new object[] {
                        id}, callback, asyncState);
        }
        
        public DocumentModel EndgetModel(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DocumentModel)(results[0]));
        }
        
        public void getModelAsync(ObjectId id) {
            this.getModelAsync(id, null);
        }
        
        public void getModelAsync(ObjectId id, object userState) {
            if ((this.getModelOperationCompleted == null)) {
                this.getModelOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetModelOperationCompleted);
            }
            this.InvokeAsync("getModel", new object[] {
                        id}, this.getModelOperationCompleted, userState);
        }
        
        private void OngetModelOperationCompleted(object arg) {
            if ((this.getModelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getModelCompleted(this, new SyteLio.DocumentModelRepository.getModelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getMatchingCompleteModelReturn")]
        public DocumentModel getMatchingCompleteModel(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality) {
            object[] results = this.Invoke("getMatchingCompleteModel", new object[] {
                        serviceObjectOid,
                        worktype,
                        speciality});
            return ((DocumentModel)(results[0]));
        }
        
        public System.IAsyncResult BegingetMatchingCompleteModel(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMatchingCompleteModel", new object[] {
                        serviceObjectOid,
                        worktype,
                        speciality}, callback, asyncState);
        }
        
        public DocumentModel EndgetMatchingCompleteModel(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DocumentModel)(results[0]));
        }
        
        public void getMatchingCompleteModelAsync(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality) {
            this.getMatchingCompleteModelAsync(serviceObjectOid, worktype, speciality, null);
        }
        
        public void getMatchingCompleteModelAsync(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality, object userState) {
            if ((this.getMatchingCompleteModelOperationCompleted == null)) {
                this.getMatchingCompleteModelOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMatchingCompleteModelOperationCompleted);
            }
            this.InvokeAsync("getMatchingCompleteModel", new object[] {
                        serviceObjectOid,
                        worktype,
                        speciality}, this.getMatchingCompleteModelOperationCompleted, userState);
        }
        
        private void OngetMatchingCompleteModelOperationCompleted(object arg) {
            if ((this.getMatchingCompleteModelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getMatchingCompleteModelCompleted(this, new SyteLio.DocumentModelRepository.getMatchingCompleteModelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getMatchingCompleteModelParentReturn")]
        public DocumentModel getMatchingCompleteModelParent(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality) {
            object[] results = this.Invoke("getMatchingCompleteModelParent", new object[] {
                        serviceObjectOid,
                        worktype,
                        speciality});
            return ((DocumentModel)(results[0]));
        }
        
        public System.IAsyncResult BegingetMatchingCompleteModelParent(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getMatchingCompleteModelParent", new object[] {
                        serviceObjectOid,
                        worktype,
                        speciality}, callback, asyncState);
        }
        
        public DocumentModel EndgetMatchingCompleteModelParent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DocumentModel)(results[0]));
        }
        
        public void getMatchingCompleteModelParentAsync(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality) {
            this.getMatchingCompleteModelParentAsync(serviceObjectOid, worktype, speciality, null);
        }
        
        public void getMatchingCompleteModelParentAsync(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality, object userState) {
            if ((this.getMatchingCompleteModelParentOperationCompleted == null)) {
                this.getMatchingCompleteModelParentOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMatchingCompleteModelParentOperationCompleted);
            }
            this.InvokeAsync("getMatchingCompleteModelParent", new object[] {
                        serviceObjectOid,
                        worktype,
                        speciality}, this.getMatchingCompleteModelParentOperationCompleted, userState);
        }
        
        private void OngetMatchingCompleteModelParentOperationCompleted(object arg) {
            if ((this.getMatchingCompleteModelParentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getMatchingCompleteModelParentCompleted(this, new SyteLio.DocumentModelRepository.getMatchingCompleteModelParentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deleteModel(ObjectId oid) {
            this.Invoke("deleteModel", new object[] {
                        oid});
        }
        
        public System.IAsyncResult BegindeleteModel(ObjectId oid, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteModel", new object[] {
                        oid}, callback, asyncState);
        }
        
        public void EnddeleteModel(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void deleteModelAsync(ObjectId oid) {
            this.deleteModelAsync(oid, null);
        }
        
        public void deleteModelAsync(ObjectId oid, object userState) {
            if ((this.deleteModelOperationCompleted == null)) {
                this.deleteModelOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteModelOperationCompleted);
            }
            this.InvokeAsync("deleteModel", new object[] {
                        oid}, this.deleteModelOperationCompleted, userState);
        }
        
        private void OndeleteModelOperationCompleted(object arg) {
            if ((this.deleteModelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteModelCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void deleteModels(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality) {
            this.Invoke("deleteModels", new object[] {
                        serviceObjectOid,
                        worktype,
                        speciality});
        }
        
        public System.IAsyncResult BegindeleteModels(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("deleteModels", new object[] {
                        serviceObjectOid,
                        worktype,
                        speciality}, callback, asyncState);
        }
        
        public void EnddeleteModels(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void deleteModelsAsync(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality) {
            this.deleteModelsAsync(serviceObjectOid, worktype, speciality, null);
        }
        
        public void deleteModelsAsync(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality, object userState) {
            if ((this.deleteModelsOperationCompleted == null)) {
                this.deleteModelsOperationCompleted = new System.Threading.SendOrPostCallback(this.OndeleteModelsOperationCompleted);
            }
            this.InvokeAsync("deleteModels", new object[] {
                        serviceObjectOid,
                        worktype,
                        speciality}, this.deleteModelsOperationCompleted, userState);
        }
        
        private void OndeleteModelsOperationCompleted(object arg) {
            if ((this.deleteModelsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteModelsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getChangeLogHistoryReturn")]
        public string getChangeLogHistory(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality) {
            object[] results = this.Invoke("getChangeLogHistory", new object[] {
                        serviceObjectOid,
                        worktype,
                        speciality});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegingetChangeLogHistory(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getChangeLogHistory", new object[] {
                        serviceObjectOid,
                        worktype,
                        speciality}, callback, asyncState);
        }
        
        public string EndgetChangeLogHistory(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void getChangeLogHistoryAsync(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality) {
            this.getChangeLogHistoryAsync(serviceObjectOid, worktype, speciality, null);
        }
        
        public void getChangeLogHistoryAsync(ObjectId serviceObjectOid, CodedValue worktype, CodedValue speciality, object userState) {
            if ((this.getChangeLogHistoryOperationCompleted == null)) {
                this.getChangeLogHistoryOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetChangeLogHistoryOperationCompleted);
            }
            this.InvokeAsync("getChangeLogHistory", new object[] {
                        serviceObjectOid,
                        worktype,
                        speciality}, this.getChangeLogHistoryOperationCompleted, userState);
        }
        
        private void OngetChangeLogHistoryOperationCompleted(object arg) {
            if ((this.getChangeLogHistoryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getChangeLogHistoryCompleted(this, new SyteLio.DocumentModelRepository.getChangeLogHistoryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("fetchAbbreviationMapReturn")]
        public string fetchAbbreviationMap(ObjectId serviceObjectOid) {
            object[] results = this.Invoke("fetchAbbreviationMap", new object[] {
                        serviceObjectOid});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginfetchAbbreviationMap(ObjectId serviceObjectOid, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("fetchAbbreviationMap", new object[] {
                        serviceObjectOid}, callback, asyncState);
        }
        
        public string EndfetchAbbreviationMap(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void fetchAbbreviationMapAsync(ObjectId serviceObjectOid) {
            this.fetchAbbreviationMapAsync(serviceObjectOid, null);
        }
        
        public void fetchAbbreviationMapAsync(ObjectId serviceObjectOid, object userState) {
            if ((this.fetchAbbreviationMapOperationCompleted == null)) {
                this.fetchAbbreviationMapOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfetchAbbreviationMapOperationCompleted);
            }
            this.InvokeAsync("fetchAbbreviationMap", new object[] {
                        serviceObjectOid}, this.fetchAbbreviationMapOperationCompleted, userState);
        }
        
        private void OnfetchAbbreviationMapOperationCompleted(object arg) {
            if ((this.fetchAbbreviationMapCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.fetchAbbreviationMapCompleted(this, new SyteLio.DocumentModelRepository.fetchAbbreviationMapCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listContentReturn")]
        public TemplateDescriptor[] listContent(ObjectId serviceObjectOid) {
            object[] results = this.Invoke("listContent", new object[] {
                        serviceObjectOid});
            return ((TemplateDescriptor[])(results[0]));
        }
        
        public System.IAsyncResult BeginlistContent(ObjectId serviceObjectOid, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("listContent", new object[] {
                        serviceObjectOid}, callback, asyncState);
        }
        
        public TemplateDescriptor[] EndlistContent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TemplateDescriptor[])(results[0]));
        }
        
        public void listContentAsync(ObjectId serviceObjectOid) {
            this.listContentAsync(serviceObjectOid, null);
        }
        
        public void listContentAsync(ObjectId serviceObjectOid, object userState) {
            if ((this.listContentOperationCompleted == null)) {
                this.listContentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistContentOperationCompleted);
            }
            this.InvokeAsync("listContent", new object[] {
                        serviceObjectOid}, this.listContentOperationCompleted, userState);
        }
        
        private void OnlistContentOperationCompleted(object arg) {
            if ((this.listContentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listContentCompleted(this, new listContentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listMergedContentReturn")]
        public TemplateDescriptor[] listMergedContent(ObjectId serviceObjectOid) {
            object[] results = this.Invoke("listMergedContent", new object[] {
                        serviceObjectOid});
            return ((TemplateDescriptor[])(results[0]));
        }
        
        public System.IAsyncResult BeginlistMergedContent(ObjectId serviceObjectOid, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("listMergedContent", new object[] {
                        serviceObjectOid}, callback, asyncState);
        }
        
        public TemplateDescriptor[] EndlistMergedContent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TemplateDescriptor[])(results[0]));
        }
        
        public void listMergedContentAsync(ObjectId serviceObjectOid) {
            this.listMergedContentAsync(serviceObjectOid, null);
        }
        
        public void listMergedContentAsync(ObjectId serviceObjectOid, object userState) {
            if ((this.listMergedContentOperationCompleted == null)) {
                this.listMergedContentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistMergedContentOperationCompleted);
            }
            this.InvokeAsync("listMergedContent", new object[] {
                        serviceObjectOid}, this.listMergedContentOperationCompleted, userState);
        }
        
        private void OnlistMergedContentOperationCompleted(object arg) {
            if ((this.listMergedContentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listMergedContentCompleted(this, new SyteLio.DocumentModelRepository.listMergedContentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listWorktypesReturn")]
        public CodedValue[] listWorktypes(ObjectId serviceObjectOid) {
            object[] results = this.Invoke("listWorktypes", new object[] {
                        serviceObjectOid});
            return ((CodedValue[])(results[0]));
        }
        
        public System.IAsyncResult BeginlistWorktypes(ObjectId serviceObjectOid, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("listWorktypes", new object[] {
                        serviceObjectOid}, callback, asyncState);
        }
        
        public CodedValue[] EndlistWorktypes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CodedValue[])(results[0]));
        }
        
        public void listWorktypesAsync(ObjectId serviceObjectOid) {
            this.listWorktypesAsync(serviceObjectOid, null);
        }
        
        public void listWorktypesAsync(ObjectId serviceObjectOid, object userState) {
            if ((this.listWorktypesOperationCompleted == null)) {
                this.listWorktypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistWorktypesOperationCompleted);
            }
            this.InvokeAsync("listWorktypes", new object[] {
                        serviceObjectOid}, this.listWorktypesOperationCompleted, userState);
        }
        
        private void OnlistWorktypesOperationCompleted(object arg) {
            if ((this.listWorktypesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listWorktypesCompleted(this, new SyteLio.DocumentModelRepository.listWorktypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listAvailableWorktypesReturn")]
        public CodedValue[] listAvailableWorktypes(ObjectId serviceObjectOid) {
            object[] results = this.Invoke("listAvailableWorktypes", new object[] {
                        serviceObjectOid});
            return ((CodedValue[])(results[0]));
        }
        
        public System.IAsyncResult BeginlistAvailableWorktypes(ObjectId serviceObjectOid, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("listAvailableWorktypes", new object[] {
                        serviceObjectOid}, callback, asyncState);
        }
        
        public CodedValue[] EndlistAvailableWorktypes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CodedValue[])(results[0]));
        }
        
        public void listAvailableWorktypesAsync(ObjectId serviceObjectOid) {
            this.listAvailableWorktypesAsync(serviceObjectOid, null);
        }
        
        public void listAvailableWorktypesAsync(ObjectId serviceObjectOid, object userState) {
            if ((this.listAvailableWorktypesOperationCompleted == null)) {
                this.listAvailableWorktypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistAvailableWorktypesOperationCompleted);
            }
            this.InvokeAsync("listAvailableWorktypes", new object[] {
                        serviceObjectOid}, this.listAvailableWorktypesOperationCompleted, userState);
        }
        
        private void OnlistAvailableWorktypesOperationCompleted(object arg) {
            if ((this.listAvailableWorktypesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listAvailableWorktypesCompleted(this, new SyteLio.DocumentModelRepository.listAvailableWorktypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listKnownWorktypesReturn")]
        public CodedValue[] listKnownWorktypes(ObjectId serviceObjectOid) {
            object[] results = this.Invoke("listKnownWorktypes", new object[] {
                        serviceObjectOid});
            return ((CodedValue[])(results[0]));
        }
        
        public System.IAsyncResult BeginlistKnownWorktypes(ObjectId serviceObjectOid, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("listKnownWorktypes", new object[] {
                        serviceObjectOid}, callback, asyncState);
        }
        
        public CodedValue[] EndlistKnownWorktypes(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CodedValue[])(results[0]));
        }
        
        public void listKnownWorktypesAsync(ObjectId serviceObjectOid) {
            this.listKnownWorktypesAsync(serviceObjectOid, null);
        }
        
        public void listKnownWorktypesAsync(ObjectId serviceObjectOid, object userState) {
            if ((this.listKnownWorktypesOperationCompleted == null)) {
                this.listKnownWorktypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistKnownWorktypesOperationCompleted);
            }
            this.InvokeAsync("listKnownWorktypes", new object[] {
                        serviceObjectOid}, this.listKnownWorktypesOperationCompleted, userState);
        }
        
        private void OnlistKnownWorktypesOperationCompleted(object arg) {
            if ((this.listKnownWorktypesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listKnownWorktypesCompleted(this, new SyteLio.DocumentModelRepository.listKnownWorktypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listSpecialtiesReturn")]
        public CodedValue[] listSpecialties(ObjectId serviceObjectOid) {
            object[] results = this.Invoke("listSpecialties", new object[] {
                        serviceObjectOid});
            return ((CodedValue[])(results[0]));
        }
        
        public System.IAsyncResult BeginlistSpecialties(ObjectId serviceObjectOid, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("listSpecialties", new object[] {
                        serviceObjectOid}, callback, asyncState);
        }
        
        public CodedValue[] EndlistSpecialties(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CodedValue[])(results[0]));
        }
        
        public void listSpecialtiesAsync(ObjectId serviceObjectOid) {
            this.listSpecialtiesAsync(serviceObjectOid, null);
        }
        
        public void listSpecialtiesAsync(ObjectId serviceObjectOid, object userState) {
            if ((this.listSpecialtiesOperationCompleted == null)) {
                this.listSpecialtiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistSpecialtiesOperationCompleted);
            }
            this.InvokeAsync("listSpecialties", new object[] {
                        serviceObjectOid}, this.listSpecialtiesOperationCompleted, userState);
        }
        
        private void OnlistSpecialtiesOperationCompleted(object arg) {
            if ((this.listSpecialtiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listSpecialtiesCompleted(this, new SyteLio.DocumentModelRepository.listSpecialtiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getCheckSumReturn")]
        public int getCheckSum(ObjectId serviceObjectOid) {
            object[] results = this.Invoke("getCheckSum", new object[] {
                        serviceObjectOid});
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BegingetCheckSum(ObjectId serviceObjectOid, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getCheckSum", new object[] {
                        serviceObjectOid}, callback, asyncState);
        }
        
        public int EndgetCheckSum(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        public void getCheckSumAsync(ObjectId serviceObjectOid) {
            this.getCheckSumAsync(serviceObjectOid, null);
        }
        
        public void getCheckSumAsync(ObjectId serviceObjectOid, object userState) {
            if ((this.getCheckSumOperationCompleted == null)) {
                this.getCheckSumOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCheckSumOperationCompleted);
            }
            this.InvokeAsync("getCheckSum", new object[] {
                        serviceObjectOid}, this.getCheckSumOperationCompleted, userState);
        }
        
        private void OngetCheckSumOperationCompleted(object arg) {
            if ((this.getCheckSumCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCheckSumCompleted(this, new SyteLio.DocumentModelRepository.getCheckSumCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
                this.getServiceVersionCompleted(this, new SyteLio.DocumentModelRepository.getServiceVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("createServiceAtReturn")]
        public bool createServiceAt(string rootId) {
            object[] results = this.Invoke("createServiceAt", new object[] {
                        rootId});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BegincreateServiceAt(string rootId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("createServiceAt", new object[] {
                        rootId}, callback, asyncState);
        }
        
        public bool EndcreateServiceAt(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void createServiceAtAsync(string rootId) {
            this.createServiceAtAsync(rootId, null);
        }
        
        public void createServiceAtAsync(string rootId, object userState) {
            if ((this.createServiceAtOperationCompleted == null)) {
                this.createServiceAtOperationCompleted = new System.Threading.SendOrPostCallback(this.OncreateServiceAtOperationCompleted);
            }
            this.InvokeAsync("createServiceAt", new object[] {
                        rootId}, this.createServiceAtOperationCompleted, userState);
        }
        
        private void OncreateServiceAtOperationCompleted(object arg) {
            if ((this.createServiceAtCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.createServiceAtCompleted(this, new createServiceAtCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
