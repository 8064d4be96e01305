using System.Runtime.Serialization;

namespace CalreNex.Osprey.DocViewerInterface.Contracts.Data
{
    /// <summary>
    /// Data returned from calling SessionSvc.BeginSession() or SessionSvc.BeginSessionWithDocument()
    /// </summary>
    [DataContract(Namespace=Namespace.Uri)]
    public class BeginSessionResult
    {
        /// <summary>
        /// Contains Error Message
        /// </summary>
        [DataMember]
        public string Error { get; set; }

        /// <summary>
        /// Contains Error Id.  Use this to lookup your error code in the provided Error Code reference.
        /// </summary>
        [DataMember]
        public string ErrorId { get; set; }

        /// <summary>
        /// A session Id used to interact with Osprey.  Call SessionSvc.EndSession() to get results from osprey
        /// </summary>
        [DataMember]
        public string SessionId { get; set; }

        /// <summary>
        /// Url that the user will be redirected to when a session is completed
        /// </summary>
        [DataMember]
        public string RedirectUrl { get; set; }
    }
}
