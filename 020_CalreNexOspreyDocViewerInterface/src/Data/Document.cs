using System;
using System.Runtime.Serialization;

namespace CalreNex.Osprey.DocViewerInterface.Contracts.Data
{
    /// <summary>
    /// A Document that needs to be completed
    /// </summary>
    [Serializable]
    [DataContract(Namespace = Namespace.Uri)]
    public class Document
    {
        /// <summary>
        /// An identifier for this document's requirement node in osprey
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// Human readable name of this document
        /// </summary>
        [DataMember]
        public string InstanceDisplayName { get; set; }

        /// <summary>
        /// Has a user supplied all required data points in osprey.  Might this value be true when <see cref="Document"/> is returned by SessionSvc.BeginSessionWithDocument()?  Yes, if Osprey has already proccessed the documents required datapoints data
        /// Questions usually need to be answered
        /// </summary>
        [DataMember]
        public bool Complete { get; set; }

    }
}
