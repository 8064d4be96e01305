using System.Collections.Generic;
using System.ServiceModel;
using CalreNex.Osprey.DocViewerInterface.Contracts.Data;

namespace CalreNex.Osprey.DocViewerInterface.Contracts.Operation
{
    /// <summary>
    /// Allow clients to interact with Osprey
    /// </summary>
    [ServiceContract(Namespace = Namespace.Uri)]
    public interface ISessionSvc
    {

        /// <summary>
        /// Npt used with Osprey.  Should probably be deprecated
        /// </summary>
        /// <param name="txn">Transaction Id</param>
        /// <param name="docs">List of documents that need to be completed</param>
        /// <param name="packages">List of package results</param>
        /// <param name="redirectOnCompletionUrl"></param>
        /// <returns></returns>
        [OperationContract]
        BeginSessionResult BeginSession(string txn, List<CalreNex.Osprey.DocViewerInterface.Contracts.Data.Document> docs, List<Package> packages, string redirectOnCompletionUrl);

        /// <summary>
        /// Starts a session from REQ data instead of document and package lists. Check Error and
        /// ErrorId on the result before using SessionId. Call EndSession with that SessionId to
        /// collect the results.
        /// </summary>
        [OperationContract]
        BeginSessionResult BeginSessionWithREQ(string reqData, string txn, string overrideDictionary, string dataExtension, bool emitDebugInfo, string redirectOnCompletionUrl);

        /// <summary>
        /// End a specific session.  Call to retreive results
        /// </summary>
        /// <param name="sessionId">Session Id</param>
        /// <returns></returns>
        [OperationContract]
        EndSessionResult EndSession(string sessionId);
    }
}
