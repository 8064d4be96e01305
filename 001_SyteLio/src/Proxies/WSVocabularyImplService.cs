// Client of the CDS Vocabulary service, with the operations
// 002_SyteLioServerAccess calls.
namespace SyteLio {
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// This class is bound to VocabularySoapBinding, and each operation below uses urn:cds for both
    /// its request and its response.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="VocabularySoapBinding", Namespace="urn:cds")]
    public class WSVocabularyImplService : CdsClientProtocol {

        /// <summary>
        /// The url goes straight to the CdsClientProtocol constructor, and nothing here checks it.
        /// </summary>
        public WSVocabularyImplService(string url) : base(url) {
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getCodedValuesReturn")]
        public CodedValue[] getCodedValues(ObjectId serviceObjectOid, string codeSystem) {
            // The service object oid and the code system string are sent in that order, and the
            // result is a CodedValue array.
            object[] results = this.Invoke("getCodedValues", new object[] {
                        serviceObjectOid,
                        codeSystem});
            return ((CodedValue[])(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getVocabularyEntryReturn")]
        public VocabularyEntry getVocabularyEntry(ObjectId serviceObjectOid, SimpleCode code) {
            // getVocabularyEntry picks one entry by a SimpleCode instead of by code system string,
            // and it returns a single VocabularyEntry.
            object[] results = this.Invoke("getVocabularyEntry", new object[] {
                        serviceObjectOid,
                        code});
            return ((VocabularyEntry)(results[0]));
        }

        /// <summary>
        /// Because entries carries XmlElement, each VocabularyEntry is written as its own repeated
        /// entries element with no wrapping array element. An empty array therefore sends no
        /// entries elements at all.
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void saveVocabularyEntries(ObjectId serviceObjectOid, string codeSystem, [XmlElement("entries")] VocabularyEntry[] entries) {
            // saveVocabularyEntries reads no result, so the call is made only for its effect on
            // the server.
            this.Invoke("saveVocabularyEntries", new object[] {
                        serviceObjectOid,
                        codeSystem,
                        entries});
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getCodedValuesLocalReturn")]
        public CodedValue[] getCodedValuesLocal(ObjectId serviceObjectOid, string codeSystem) {
            // getCodedValuesLocal takes the same arguments and returns the same type as
            // getCodedValues, and it differs only in the operation name it invokes.
            object[] results = this.Invoke("getCodedValuesLocal", new object[] {
                        serviceObjectOid,
                        codeSystem});
            return ((CodedValue[])(results[0]));
        }

        [SoapDocumentMethod("", RequestNamespace="urn:cds", ResponseNamespace="urn:cds", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement("getContentReturn")]
        public VocabularyEntry[] getContent(ObjectId serviceObjectOid, string codeSystem) {
            // getContent takes the same two arguments as getCodedValues but returns full
            // VocabularyEntry objects rather than CodedValue items.
            object[] results = this.Invoke("getContent", new object[] {
                        serviceObjectOid,
                        codeSystem});
            // A null first result passes the cast, so callers may get null rather than an empty
            // array.
            return ((VocabularyEntry[])(results[0]));
        }
    }
}
