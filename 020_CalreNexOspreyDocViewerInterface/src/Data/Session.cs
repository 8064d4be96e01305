using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace CalreNex.Osprey.DocViewerInterface.Contracts.Data
{
    /// <summary>
    /// A Session in Osprey.  
    /// Documents, Documents Results, and Selected Packages may be null until the session is completed
    /// </summary>
    [Serializable]
    [DataContract(Namespace = Namespace.Uri)]
    public class Session
    {
        /// <summary>
        /// Session Id
        /// </summary>
        [DataMember]
        public virtual string Id { get; set; }

        /// <summary>
        /// Transaction Id used in PC Stage
        /// </summary>
        [DataMember]
        public virtual string Txn { get; set; }

        /// <summary>
        /// REQ XML that was sent to PC Stage
        /// </summary>
        [DataMember]
        public virtual string REQ { get; set; }

        /// <summary>
        /// Extension to send with call to PC Stage that is outside of normal REQ output
        /// </summary>
        [DataMember]
        public virtual string Extension { get; set; }

        /// <summary>
        /// List of Documents in this session from a call to SessionSvc.BeginSessionWithDocument()
        /// </summary>
        [DataMember]
        public virtual List<Document> Documents { get; set; }

        /// <summary>
        /// Results of processing in Osprey that map back to the documents you submitted from a call to SessionSvc.BeginSessionWithDocument()
        /// </summary>
        [DataMember]
        public virtual List<DocumentResult> DocumentResults { get; set; }

        /// <summary>
        /// List of known packages from a call to SessionSvc.BeginSession()
        /// </summary>
        [DataMember]
        public virtual List<Package> Packages { get; set; }

        /// <summary>
        /// Selected Package, may be a subset of packages in a call to SessionSvc.BeginSession()
        /// </summary>
        [DataMember]
        public virtual Package SelectedPackage { get; set; }

        /// <summary>
        /// Status of the session. In Progress or Complete
        /// </summary>
        [DataMember]
        public virtual StatusEnum Status { get; set; }

        /// <summary>
        /// Url that the user will be redirected to when a session is completed
        /// </summary>
        [DataMember]
        public virtual string RedirectOnCompletionUrl { get; set; }
    }
}
