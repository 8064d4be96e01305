// Client of the CDS JobControl service, with the operations
// 002_SyteLioServerAccess calls.
namespace SyteLio {
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// This class is bound to JobControlSoapBinding, and each operation below uses urn:cds for both
    /// its request and its response.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="JobControlSoapBinding", Namespace="urn:cds")]
    public class WSJobControlImplService : CdsClientProtocol {

        public WSJobControlImplService(string url) : base(url) {
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getServiceVersionReturn")]
        public string getServiceVersion() {
            // getServiceVersion takes no parameters, so an empty argument array is passed.
            object[] results = this.Invoke("getServiceVersion", new object[0]);
            // The version comes back as a string, and a null value passes the cast unchanged.
            return ((string)(results[0]));
        }

        /// <summary>
        /// Because states and authors carry XmlElement, each array entry is written as its own
        /// repeated element with no wrapping array element. For example, states {1, 3} goes out as
        /// two sibling states elements.
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getJobsMultipleStatesReturn")]
        public Job[] getJobsMultipleStates(TimeInterval timePeriod, [XmlElement("states")] int[] states, [XmlElement("authors")] ObjectId[] authors, int maxDocument) {
            // The four arguments are passed in declaration order. getJobsMultipleStates and
            // listJobsMultipleStates take the same arguments and differ only in returning full Job
            // objects or JobStatus entries.
            object[] results = this.Invoke("getJobsMultipleStates", new object[] {
                        timePeriod,
                        states,
                        authors,
                        maxDocument});
            return ((Job[])(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("listJobsMultipleStatesReturn")]
        public JobStatus[] listJobsMultipleStates(TimeInterval timePeriod, [XmlElement("states")] int[] states, [XmlElement("authors")] ObjectId[] authors, int maxDocument) {
            object[] results = this.Invoke("listJobsMultipleStates", new object[] {
                        timePeriod,
                        states,
                        authors,
                        maxDocument});
            return ((JobStatus[])(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getJobReturn")]
        public Job getJob(ObjectId jobId) {
            // getJob and getStatus both take only the job id. One returns the full Job and the
            // other returns just its JobStatus.
            object[] results = this.Invoke("getJob", new object[] {
                        jobId});
            return ((Job)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getStatusReturn")]
        public JobStatus getStatus(ObjectId jobId) {
            object[] results = this.Invoke("getStatus", new object[] {
                        jobId});
            return ((JobStatus)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void cancelJob(ObjectId jobId) {
            // cancelJob, startJob and finalizeJob each send only the job id and read no result, so
            // the caller learns of success only because the call returns.
            this.Invoke("cancelJob", new object[] {
                        jobId});
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void startJob(ObjectId jobId) {
            this.Invoke("startJob", new object[] {
                        jobId});
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("saveJobReturn")]
        public JobStatus saveJob(Job job) {
            // saveJob returns a JobStatus rather than an ObjectId, unlike the save operations of
            // the other clients, so the caller gets the job's state from the save itself.
            object[] results = this.Invoke("saveJob", new object[] {
                        job});
            return ((JobStatus)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("saveJobEnrichedReturn")]
        public JobStatus saveJobEnriched(Job job, CdsDocument sourceDocument) {
            // saveJobEnriched sends the job first and then the source CdsDocument, both in one
            // request.
            object[] results = this.Invoke("saveJobEnriched", new object[] {
                        job,
                        sourceDocument});
            return ((JobStatus)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getEditingDocumentReturn")]
        public CdsDocumentSet getEditingDocument(ObjectId jobId, ObjectId getFor) {
            // getEditingDocument takes two ObjectIds, the job and getFor, in that order. It
            // returns a CdsDocumentSet rather than a single CdsDocument.
            object[] results = this.Invoke("getEditingDocument", new object[] {
                        jobId,
                        getFor});
            return ((CdsDocumentSet)(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void finalizeJob(ObjectId jobId) {
            this.Invoke("finalizeJob", new object[] {
                        jobId});
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void saveEditedDocument(ObjectId jobId, CdsDocument document) {
            // saveEditedDocument sends the job id first and then the document, and it reads
            // nothing back.
            this.Invoke("saveEditedDocument", new object[] {
                        jobId,
                        document});
        }
    }
}
