using System;
using System.Runtime.Serialization;

namespace CalreNex.Osprey.DocViewerInterface.Contracts.Data
{
    /// <summary>
    /// Result from Osprey of a previously requested document in a call to SessionSvc.BeginSessionWithDocument()
    /// </summary>
    [Serializable]
    [DataContract(Namespace = Namespace.Uri)]
    public class DocumentResult
    {
        /// <summary>
        /// Id of the document in Osprey
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// Name of the document in Osprey
        /// </summary>
        [DataMember]
        public string InstanceDisplayName { get; set; }

        /// <summary>
        /// Did the user complete this document
        /// </summary>
        [DataMember]
        public bool IsCompleted { get; set; }

        /// <summary>
        /// User's request to process this document
        /// </summary>
        [DataMember]
        public bool Assemble { get; set; }
    }
}
