using System;
using System.ServiceModel;
using Requirements;
using CalreNex.Osprey.DocViewerInterface.Contracts.Data;

namespace CalreNex.Osprey.DocViewerInterface.Contracts.Operation
{
    /// <summary>
    /// Object Interact with sessions that already exists on server
    /// </summary>
    [ServiceContract(Namespace = Namespace.Uri)]
    public interface ISessionStoreSvc
    {
        /// <summary>
        /// Get the current state of a session
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [OperationContract]
        Session GetSession(string id);

        /// <summary>
        /// Overwrite a session. A SessionId must match one that is on the server
        /// </summary>
        /// <param name="session"></param>
        [OperationContract]
        void SetSession(Session session);

        /// <summary>
        /// Takes the REQ data as a raw string and no session id.
        /// </summary>
        [OperationContract]
        void SetREQDocument(string reqData);

        /// <summary>
        /// Returns a RequirementsDocument, so WCF must be able to serialize that type.
        /// </summary>
        [OperationContract]
        RequirementsDocument GetREQDocument();

        /// <summary>
        /// The override dictionary is passed as a single string.
        /// </summary>
        [OperationContract]
        void SetOverrideDictionary(string dictData);

        /// <summary>
        /// Paired with GetEmitDebugInfo, which reads back this flag.
        /// </summary>
        [OperationContract]
        void SetEmitDebugInfo(bool debugMode);

        [OperationContract]
        bool GetEmitDebugInfo();
    }
}
