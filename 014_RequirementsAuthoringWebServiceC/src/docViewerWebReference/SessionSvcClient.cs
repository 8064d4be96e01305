namespace RequirementsAuthoringWebServiceClient.docViewerWebReference {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SessionSvcClient : System.ServiceModel.ClientBase<RequirementsAuthoringWebServiceClient.docViewerWebReference.ISessionSvc>, RequirementsAuthoringWebServiceClient.docViewerWebReference.ISessionSvc {
        
        public SessionSvcClient() {
        }
        
        public SessionSvcClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SessionSvcClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SessionSvcClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SessionSvcClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public CalreNex.Osprey.DocViewerInterface.Contracts.Data.BeginSessionResult BeginSession(string txn, CalreNex.Osprey.DocViewerInterface.Contracts.Data.Document[] docs, CalreNex.Osprey.DocViewerInterface.Contracts.Data.Package[] packages, string redirectOnCompletionUrl) {
            return base.Channel.BeginSession(txn, docs, packages, redirectOnCompletionUrl);
        }

        public CalreNex.Osprey.DocViewerInterface.Contracts.Data.BeginSessionResult BeginSessionWithREQ(string reqData, string txn, string overrideDictionary, string dataExtension, bool emitDebugInfo, string redirectOnCompletionUrl) {
            return base.Channel.BeginSessionWithREQ(reqData, txn, overrideDictionary, dataExtension, emitDebugInfo, redirectOnCompletionUrl);
        }
        
        public CalreNex.Osprey.DocViewerInterface.Contracts.Data.EndSessionResult EndSession(string sessionId) {
            return base.Channel.EndSession(sessionId);
        }
    }
}
