// The client contract of the DocViewer session service (service reference docViewerWebReference). The server
// side is 020's Contracts.Operation.ISessionSvc (lists there, arrays here).
namespace RequirementsAuthoringWebServiceClient.docViewerWebReference {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.calrenex.com/Osprey/DocViewerInterface", ConfigurationName="docViewerWebReference.ISessionSvc")]
    public interface ISessionSvc {

        [System.ServiceModel.OperationContractAttribute(Action="http://www.calrenex.com/Osprey/DocViewerInterface/ISessionSvc/BeginSession", ReplyAction="http://www.calrenex.com/Osprey/DocViewerInterface/ISessionSvc/BeginSessionResponse")]
        CalreNex.Osprey.DocViewerInterface.Contracts.Data.BeginSessionResult BeginSession(string txn, CalreNex.Osprey.DocViewerInterface.Contracts.Data.Document[] docs, CalreNex.Osprey.DocViewerInterface.Contracts.Data.Package[] packages, string redirectOnCompletionUrl);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.calrenex.com/Osprey/DocViewerInterface/ISessionSvc/BeginSessionWithREQ", ReplyAction="http://www.calrenex.com/Osprey/DocViewerInterface/ISessionSvc/BeginSessionWithREQResponse")]
        CalreNex.Osprey.DocViewerInterface.Contracts.Data.BeginSessionResult BeginSessionWithREQ(string reqData, string txn, string overrideDictionary, string dataExtension, bool emitDebugInfo, string redirectOnCompletionUrl);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.calrenex.com/Osprey/DocViewerInterface/ISessionSvc/EndSession", ReplyAction="http://www.calrenex.com/Osprey/DocViewerInterface/ISessionSvc/EndSessionResponse")]
        CalreNex.Osprey.DocViewerInterface.Contracts.Data.EndSessionResult EndSession(string sessionId);
    }
}
