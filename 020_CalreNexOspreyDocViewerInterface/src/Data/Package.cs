using System;
using System.Runtime.Serialization;

namespace CalreNex.Osprey.DocViewerInterface.Contracts.Data
{
    /// <summary>
    /// A Package from Osprey
    /// </summary>
    [Serializable]
    [DataContract(Namespace = Namespace.Uri)]
    public class Package
    {
        /// <summary>
        /// Package Id
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// Package Name
        /// </summary>
        [DataMember]
        public string Name { get; set; }

    }
}
