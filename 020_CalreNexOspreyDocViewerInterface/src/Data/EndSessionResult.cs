using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace CalreNex.Osprey.DocViewerInterface.Contracts.Data
{
    /// <summary>
    /// Result of calling SessionSvc.EndSession()
    /// </summary>
    [ServiceContract(Namespace=Namespace.Uri)]
    public class EndSessionResult
    {
        /// <summary>
        /// Error Message
        /// </summary>
        [DataMember]
        public string Error { get; set; }

        /// <summary>
        /// Error Id
        /// </summary>
        [DataMember]
        public string ErrorId { get; set; }

        /// <summary>
        /// Transaction Id
        /// </summary>
        [DataMember]
        public string Txn { get; set; }

        /// <summary>
        /// Results of processing in Osprey that map back to the documents you submitted from a call to SessionSvc.BeginSessionWithDocument()
        /// All items in this document may not be complete.  You may use this result to pick up from a potential previous session, or your user
        /// may choose to cancel the session with items still pending.
        /// </summary>
        [DataMember]
        public List<DocumentResult> Documents { get; set; }
        
        /// <summary>
        /// Seleceted Package, may be null.
        /// A package is only ever selected when SessionSvc.BeginSessionWithPackages() is called.  All other calls in SessionSvc
        /// the package result is always null. 
        /// </summary>
        [DataMember]
        public Package SelectedPackage { get; set; }

        /// <summary>
        /// Status of the session. In Progress or Complete
        /// 3/12/2012 - Deprecated in existing silent merge.  Default to Complete.
        /// </summary>
        [DataMember]
        public StatusEnum Status { get; set; }
    }
}
