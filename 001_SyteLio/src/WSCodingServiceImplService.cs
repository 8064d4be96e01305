namespace SyteLio {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
	
	[System.Serializable]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="CodingServiceSoapBinding", Namespace="urn:cds")]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SimpleCode))]
	[System.Runtime.InteropServices.ComVisibleAttribute(true)]
	[System.Runtime.InteropServices.GuidAttribute("CAC97EC2-8CCE-4517-9171-70178E9E2F68")]
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.InheritanceDemand, Name="FullTrust")]
	public class WSCodingServiceImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
		
		private string redirectUrl_;
		
		private System.Threading.SendOrPostCallback getServiceNameOperationCompleted;
		
		private System.Threading.SendOrPostCallback getObjectIdOperationCompleted;
		
		private System.Threading.SendOrPostCallback addDocumentOperationCompleted;
		
		private System.Threading.SendOrPostCallback getAllDocumentsOperationCompleted;
		
		private System.Threading.SendOrPostCallback createServiceAtOperationCompleted;
		
		private System.Threading.SendOrPostCallback getDocumentsOperationCompleted;
		
		private System.Threading.SendOrPostCallback openChartOperationCompleted;
		
		private System.Threading.SendOrPostCallback getPatientInfoOperationCompleted;
		
		private System.Threading.SendOrPostCallback retractDocumentOperationCompleted;
		
		private System.Threading.SendOrPostCallback processChartOperationCompleted;
		
		private System.Threading.SendOrPostCallback closeChartOperationCompleted;
		
		private System.Threading.SendOrPostCallback getChartStatusOperationCompleted;
		
		private System.Threading.SendOrPostCallback getChartResultOperationCompleted;
		
		private System.Threading.SendOrPostCallback getDocumentIdsOperationCompleted;
		
		private System.Threading.SendOrPostCallback getWelreVanIdOperationCompleted;
		
		private System.Threading.SendOrPostCallback listChartsOperationCompleted;
		
		private System.Threading.SendOrPostCallback getServiceVersionOperationCompleted;
		
		private bool useDefaultCredentialsSetExplicitly;
		
	    protected override System.Net.WebRequest GetWebRequest(Uri uri) 
        { 
            System.Net.WebRequest result = base.GetWebRequest(uri);
            if (!String.IsNullOrEmpty(redirectUrl_))
            {
                result.Headers.Add("cdsRedirect", redirectUrl_);
            }
            return result; 
        }
		public WSCodingServiceImplService(string url) {
			  EndPointManagerResult url_result = EndPointManager.resolve(this, url);
              if (url_result.ProxyServer != null && url_result.ProxyServer.Length > 0)
              {
                  Url = url_result.ProxyServer;
                  if (url_result.DestinationEndPoint != null && url_result.DestinationEndPoint.Length > 0)
                  {
                      redirectUrl_ = url_result.DestinationEndPoint;
                  }
              }
              else
              {
                  Url = url_result.DestinationEndPoint;
              }
              this.PreAuthenticate = true;
              this.EnableDecompression = true;
              if (IsLocalFileSystemWebService(Url))
              {
                  UseDefaultCredentials = true;
                  useDefaultCredentialsSetExplicitly = false;
              }
              else
              {
                  useDefaultCredentialsSetExplicitly = true;
              }
		}
		
	    public new string Url {
            get {
                return base.Url;
            }
            set {
                if (((IsLocalFileSystemWebService(base.Url) 
                            && (useDefaultCredentialsSetExplicitly == false)) 
                            && (IsLocalFileSystemWebService(value) == false))) {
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
                useDefaultCredentialsSetExplicitly = true;
            }
        }
		
		public event getServiceNameCompletedEventHandler getServiceNameCompleted;
		
		public event getObjectIdCompletedEventHandler getObjectIdCompleted;
		
		public event CodingService.addDocumentCompletedEventHandler addDocumentCompleted;
	
		public event CodingService.getAllDocumentsCompletedEventHandler getAllDocumentsCompleted;
		
		public event createServiceAtCompletedEventHandler createServiceAtCompleted;
		
		public event CodingService.getDocumentsCompletedEventHandler getDocumentsCompleted;
		
		public event CodingService.openChartCompletedEventHandler openChartCompleted;
		
		public event CodingService.getPatientInfoCompletedEventHandler getPatientInfoCompleted;
		
		public event CodingService.retractDocumentCompletedEventHandler retractDocumentCompleted;
		
		public event CodingService.processChartCompletedEventHandler processChartCompleted;
		
		public event CodingService.closeChartCompletedEventHandler closeChartCompleted;
		
		public event CodingService.getChartStatusCompletedEventHandler getChartStatusCompleted;
		
		public event CodingService.getChartResultCompletedEventHandler getChartResultCompleted;
		
		public event CodingService.getDocumentIdsCompletedEventHandler getDocumentIdsCompleted;
		
		public event CodingService.getWelreVanIdCompletedEventHandler getWelreVanIdCompleted;
		
		public event CodingService.listChartsCompletedEventHandler listChartsCompleted;
		
		public event CodingService.getServiceVersionCompletedEventHandler getServiceVersionCompleted;
		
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
		[return: System.Xml.Serialization.XmlElementAttribute("addDocumentReturn")]
		public ObjectId addDocument(ObjectId chartId, CdsDocument document) {
			object[] results = this.Invoke("addDocument", new object[] {
						chartId,
						document});
			return ((ObjectId)(results[0]));
		}

		public System.IAsyncResult BeginaddDocument(ObjectId chartId, CdsDocument document, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("addDocument", new object[] {
						chartId,
						document}, callback, asyncState);
		}
		
		public ObjectId EndaddDocument(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((ObjectId)(results[0]));
		}
		
		public void addDocumentAsync(ObjectId chartId, CdsDocument document) {
			this.addDocumentAsync(chartId, document, null);
		}
		
		public void addDocumentAsync(ObjectId chartId, CdsDocument document, object userState) {
			if ((this.addDocumentOperationCompleted == null)) {
				this.addDocumentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddDocumentOperationCompleted);
			}
			this.InvokeAsync("addDocument", new object[] {
						chartId,
						document}, this.addDocumentOperationCompleted, userState);
		}
		
		private void OnaddDocumentOperationCompleted(object arg) {
			if ((this.addDocumentCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.addDocumentCompleted(this, new CodingService.addDocumentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: System.Xml.Serialization.XmlElementAttribute("getAllDocumentsReturn")]
		public CdsDocument[] getAllDocuments(ObjectId chartId) {
			object[] results = this.Invoke("getAllDocuments", new object[] {
						chartId});
			return ((CdsDocument[])(results[0]));
		}
		
		public System.IAsyncResult BegingetAllDocuments(ObjectId chartId, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("getAllDocuments", new object[] {
						chartId}, callback, asyncState);
		}
		
		public CdsDocument[] EndgetAllDocuments(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((CdsDocument[])(results[0]));
		}
		
		public void getAllDocumentsAsync(ObjectId chartId) {
			this.getAllDocumentsAsync(chartId, null);
		}
		
		public void getAllDocumentsAsync(ObjectId chartId, object userState) {
			if ((this.getAllDocumentsOperationCompleted == null)) {
				this.getAllDocumentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAllDocumentsOperationCompleted);
			}
			this.InvokeAsync("getAllDocuments", new object[] {
						chartId}, this.getAllDocumentsOperationCompleted, userState);
		}
		
		private void OngetAllDocumentsOperationCompleted(object arg) {
			if ((this.getAllDocumentsCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.getAllDocumentsCompleted(this, new CodingService.getAllDocumentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: System.Xml.Serialization.XmlElementAttribute("getDocumentsReturn")]
		public CdsDocument[] getDocuments(ObjectId chartId, [System.Xml.Serialization.XmlElementAttribute("documentIds")] ObjectId[] documentIds) {
			object[] results = this.Invoke("getDocuments", new object[] {
						chartId,
						documentIds});
			return ((CdsDocument[])(results[0]));
		}
		
		public System.IAsyncResult BegingetDocuments(ObjectId chartId, ObjectId[] documentIds, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("getDocuments", new object[] {
						chartId,
						documentIds}, callback, asyncState);
		}
		
		public CdsDocument[] EndgetDocuments(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((CdsDocument[])(results[0]));
		}
		
		public void getDocumentsAsync(ObjectId chartId, ObjectId[] documentIds) {
			this.getDocumentsAsync(chartId, documentIds, null);
		}
		
		public void getDocumentsAsync(ObjectId chartId, ObjectId[] documentIds, object userState) {
			if ((this.getDocumentsOperationCompleted == null)) {
				this.getDocumentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDocumentsOperationCompleted);
			}
			this.InvokeAsync("getDocuments", new object[] {
						chartId,
						documentIds}, this.getDocumentsOperationCompleted, userState);
		}
		
		private void OngetDocumentsOperationCompleted(object arg) {
			if ((this.getDocumentsCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.getDocumentsCompleted(this, new CodingService.getDocumentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: System.Xml.Serialization.XmlElementAttribute("openChartReturn")]
		public ObjectId openChart(ObjectId serviceObjectOid, string chartId, string resourceId, PatientInfo pInfo) {
			object[] results = this.Invoke("openChart", new object[] {
						serviceObjectOid,
						chartId,
						resourceId,
						pInfo});
			return ((ObjectId)(results[0]));
		}
		
		public System.IAsyncResult BeginopenChart(ObjectId serviceObjectOid, string chartId, string resourceId, PatientInfo pInfo, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("openChart", new object[] {
						serviceObjectOid,
						chartId,
						resourceId,
						pInfo}, callback, asyncState);
		}
		
		public ObjectId EndopenChart(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((ObjectId)(results[0]));
		}
		
		public void openChartAsync(ObjectId serviceObjectOid, string chartId, string resourceId, PatientInfo pInfo) {
			this.openChartAsync(serviceObjectOid, chartId, resourceId, pInfo, null);
		}
		
		public void openChartAsync(ObjectId serviceObjectOid, string chartId, string resourceId, PatientInfo pInfo, object userState) {
			if ((this.openChartOperationCompleted == null)) {
				this.openChartOperationCompleted = new System.Threading.SendOrPostCallback(this.OnopenChartOperationCompleted);
			}
			this.InvokeAsync("openChart", new object[] {
						serviceObjectOid,
						chartId,
						resourceId,
						pInfo}, this.openChartOperationCompleted, userState);
		}
		
		private void OnopenChartOperationCompleted(object arg) {
			if ((this.openChartCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.openChartCompleted(this, new CodingService.openChartCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: System.Xml.Serialization.XmlElementAttribute("getPatientInfoReturn")]
		public PatientInfo getPatientInfo(ObjectId chartId) {
			object[] results = this.Invoke("getPatientInfo", new object[] {
						chartId});
			return ((PatientInfo)(results[0]));
		}
		
		public System.IAsyncResult BegingetPatientInfo(ObjectId chartId, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("getPatientInfo", new object[] {
						chartId}, callback, asyncState);
		}
		
		public PatientInfo EndgetPatientInfo(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((PatientInfo)(results[0]));
		}
		
		public void getPatientInfoAsync(ObjectId chartId) {
			this.getPatientInfoAsync(chartId, null);
		}
		
		public void getPatientInfoAsync(ObjectId chartId, object userState) {
			if ((this.getPatientInfoOperationCompleted == null)) {
				this.getPatientInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPatientInfoOperationCompleted);
			}
			this.InvokeAsync("getPatientInfo", new object[] {
						chartId}, this.getPatientInfoOperationCompleted, userState);
		}
		
		private void OngetPatientInfoOperationCompleted(object arg) {
			if ((this.getPatientInfoCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.getPatientInfoCompleted(this, new CodingService.getPatientInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void retractDocument(ObjectId chartId, ObjectId docId) {
			this.Invoke("retractDocument", new object[] {
						chartId,
						docId});
		}
		
		public System.IAsyncResult BeginretractDocument(ObjectId chartId, ObjectId docId, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("retractDocument", new object[] {
						chartId,
						docId}, callback, asyncState);
		}
		
		public void EndretractDocument(System.IAsyncResult asyncResult) {
			this.EndInvoke(asyncResult);
		}
		
		public void retractDocumentAsync(ObjectId chartId, ObjectId docId) {
			this.retractDocumentAsync(chartId, docId, null);
		}
		
		public void retractDocumentAsync(ObjectId chartId, ObjectId docId, object userState) {
			if ((this.retractDocumentOperationCompleted == null)) {
				this.retractDocumentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnretractDocumentOperationCompleted);
			}
			this.InvokeAsync("retractDocument", new object[] {
						chartId,
						docId}, this.retractDocumentOperationCompleted, userState);
		}
		
		private void OnretractDocumentOperationCompleted(object arg) {
			if ((this.retractDocumentCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.retractDocumentCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: System.Xml.Serialization.XmlElementAttribute("getDocumentIdsReturn")]
		public ObjectId[] getDocumentIds(ObjectId chartId) {
			object[] results = this.Invoke("getDocumentIds", new object[] {
						chartId});
			return ((ObjectId[])(results[0]));
		}
		
		public System.IAsyncResult BegingetDocumentIds(ObjectId chartId, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("getDocumentIds", new object[] {
						chartId}, callback, asyncState);
		}
		
		public ObjectId[] EndgetDocumentIds(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((ObjectId[])(results[0]));
		}
		
		public void getDocumentIdsAsync(ObjectId chartId) {
			this.getDocumentIdsAsync(chartId, null);
		}
		
		public void getDocumentIdsAsync(ObjectId chartId, object userState) {
			if ((this.getDocumentIdsOperationCompleted == null)) {
				this.getDocumentIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDocumentIdsOperationCompleted);
			}
			this.InvokeAsync("getDocumentIds", new object[] {
						chartId}, this.getDocumentIdsOperationCompleted, userState);
		}
		
		private void OngetDocumentIdsOperationCompleted(object arg) {
			if ((this.getDocumentIdsCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.getDocumentIdsCompleted(this, new CodingService.getDocumentIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: System.Xml.Serialization.XmlElementAttribute("processChartReturn")]
		public ChartStatus processChart(ObjectId chartId) {
			object[] results = this.Invoke("processChart", new object[] {
						chartId});
			return ((ChartStatus)(results[0]));
		}
		
		public System.IAsyncResult BeginprocessChart(ObjectId chartId, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("processChart", new object[] {
						chartId}, callback, asyncState);
		}
		
		public ChartStatus EndprocessChart(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((ChartStatus)(results[0]));
		}
		
		public void processChartAsync(ObjectId chartId) {
			this.processChartAsync(chartId, null);
		}
		
		public void processChartAsync(ObjectId chartId, object userState) {
			if ((this.processChartOperationCompleted == null)) {
				this.processChartOperationCompleted = new System.Threading.SendOrPostCallback(this.OnprocessChartOperationCompleted);
			}
			this.InvokeAsync("processChart", new object[] {
						chartId}, this.processChartOperationCompleted, userState);
		}
		
		private void OnprocessChartOperationCompleted(object arg) {
			if ((this.processChartCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.processChartCompleted(this, new CodingService.processChartCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void closeChart(ObjectId chartId) {
			this.Invoke("closeChart", new object[] {
						chartId});
		}
		
		public System.IAsyncResult BegincloseChart(ObjectId chartId, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("closeChart", new object[] {
						chartId}, callback, asyncState);
		}
		
		public void EndcloseChart(System.IAsyncResult asyncResult) {
			this.EndInvoke(asyncResult);
		}
		
		public void closeChartAsync(ObjectId chartId) {
			this.closeChartAsync(chartId, null);
		}
		
		public void closeChartAsync(ObjectId chartId, object userState) {
			if ((this.closeChartOperationCompleted == null)) {
				this.closeChartOperationCompleted = new System.Threading.SendOrPostCallback(this.OncloseChartOperationCompleted);
			}
			this.InvokeAsync("closeChart", new object[] {
						chartId}, this.closeChartOperationCompleted, userState);
		}
		
		private void OncloseChartOperationCompleted(object arg) {
			if ((this.closeChartCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.closeChartCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: System.Xml.Serialization.XmlElementAttribute("getChartStatusReturn")]
		public ChartStatus getChartStatus(ObjectId chartId) {
			object[] results = this.Invoke("getChartStatus", new object[] {
						chartId});
			return ((ChartStatus)(results[0]));
		}
		
		public System.IAsyncResult BegingetChartStatus(ObjectId chartId, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("getChartStatus", new object[] {
						chartId}, callback, asyncState);
		}
		
		public ChartStatus EndgetChartStatus(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((ChartStatus)(results[0]));
		}
		
		public void getChartStatusAsync(ObjectId chartId) {
			this.getChartStatusAsync(chartId, null);
		}
		
		public void getChartStatusAsync(ObjectId chartId, object userState) {
			if ((this.getChartStatusOperationCompleted == null)) {
				this.getChartStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetChartStatusOperationCompleted);
			}
			this.InvokeAsync("getChartStatus", new object[] {
						chartId}, this.getChartStatusOperationCompleted, userState);
		}
		
		private void OngetChartStatusOperationCompleted(object arg) {
			if ((this.getChartStatusCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.getChartStatusCompleted(this, new CodingService.getChartStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: System.Xml.Serialization.XmlElementAttribute("getChartResultReturn")]
		public CdsDocument getChartResult(ObjectId chartId) {
			object[] results = this.Invoke("getChartResult", new object[] {
						chartId});
			return ((CdsDocument)(results[0]));
		}
		
		public System.IAsyncResult BegingetChartResult(ObjectId chartId, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("getChartResult", new object[] {
						chartId}, callback, asyncState);
		}
		
		public CdsDocument EndgetChartResult(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((CdsDocument)(results[0]));
		}
		
		public void getChartResultAsync(ObjectId chartId) {
			this.getChartResultAsync(chartId, null);
		}
		
		public void getChartResultAsync(ObjectId chartId, object userState) {
			if ((this.getChartResultOperationCompleted == null)) {
				this.getChartResultOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetChartResultOperationCompleted);
			}
			this.InvokeAsync("getChartResult", new object[] {
						chartId}, this.getChartResultOperationCompleted, userState);
		}
		
		private void OngetChartResultOperationCompleted(object arg) {
			if ((this.getChartResultCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.getChartResultCompleted(this, new CodingService.getChartResultCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: System.Xml.Serialization.XmlElementAttribute("getWelreVanIdReturn")]
		public ObjectId getWelreVanId(string chartId) {
			object[] results = this.Invoke("getWelreVanId", new object[] {
						chartId});
			return ((ObjectId)(results[0]));
		}
		
		public System.IAsyncResult BegingetWelreVanId(string chartId, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("getWelreVanId", new object[] {
						chartId}, callback, asyncState);
		}
		
		public ObjectId EndgetWelreVanId(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((ObjectId)(results[0]));
		}
		
		public void getWelreVanIdAsync(string chartId) {
			this.getWelreVanIdAsync(chartId, null);
		}
		
		public void getWelreVanIdAsync(string chartId, object userState) {
			if ((this.getWelreVanIdOperationCompleted == null)) {
				this.getWelreVanIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetWelreVanIdOperationCompleted);
			}
			this.InvokeAsync("getWelreVanId", new object[] {
						chartId}, this.getWelreVanIdOperationCompleted, userState);
		}
		
		private void OngetWelreVanIdOperationCompleted(object arg) {
			if ((this.getWelreVanIdCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.getWelreVanIdCompleted(this, new CodingService.getWelreVanIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: System.Xml.Serialization.XmlElementAttribute("listChartsReturn")]
		public ChartStatus[] listCharts(TimeInterval timePeriod, [System.Xml.Serialization.XmlElementAttribute("states")] int[] states, int page, int pageSize, int order) {
			object[] results = this.Invoke("listCharts", new object[] {
						timePeriod,
						states,
						page,
						pageSize,
						order});
			return ((ChartStatus[])(results[0]));
		}
		
		public System.IAsyncResult BeginlistCharts(TimeInterval timePeriod, int[] states, int page, int pageSize, int order, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("listCharts", new object[] {
						timePeriod,
						states,
						page,
						pageSize,
						order}, callback, asyncState);
		}
		
		public ChartStatus[] EndlistCharts(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((ChartStatus[])(results[0]));
		}
		
		public void listChartsAsync(TimeInterval timePeriod, int[] states, int page, int pageSize, int order) {
			this.listChartsAsync(timePeriod, states, page, pageSize, order, null);
		}
		
		public void listChartsAsync(TimeInterval timePeriod, int[] states, int page, int pageSize, int order, object userState) {
			if ((this.listChartsOperationCompleted == null)) {
				this.listChartsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistChartsOperationCompleted);
			}
			this.InvokeAsync("listCharts", new object[] {
						timePeriod,
						states,
						page,
						pageSize,
						order}, this.listChartsOperationCompleted, userState);
		}
		
		private void OnlistChartsOperationCompleted(object arg) {
			if ((this.listChartsCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.listChartsCompleted(this, new CodingService.listChartsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
				this.getServiceVersionCompleted(this, new CodingService.getServiceVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		public new void CancelAsync(object userState) {
			base.CancelAsync(userState);
		}
        private bool IsLocalFileSystemWebService(string url) 
        {
            if (((url == null) || (url == string.Empty)))
            {
                return false;
            }
	        System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0)))
            {
	            return true;
	        }
            return false;
	    }
    }
}
