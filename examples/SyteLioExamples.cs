using System;
using SyteLio;

namespace Examples
{
    /// <summary>001_SyteLio: build and convert a CDA document; call a CDS service.</summary>
    public static class SyteLioExamples
    {
        /// <summary>Builds a blank CDA R2 for a job, then converts it to CDA R2 ballot 2.</summary>
        public static void SyteLioCda(string[] args)
        {
            Job job = new Job { author = ObjectIdTools.construct("1.2.3", "author-1") };
            job.jobInfo = new JobInfo { patientGender = "F", worktype = CodedValueTools.Construct("11488-4", "Consult note", "2.16.840.1.113883.6.1") };
            string cda = new CdaTools(CdaTools.Version.V2).generateBlankDocument(job);
            Console.WriteLine(cda);
            Console.WriteLine(new CdaTools(CdaTools.Version.V2B2).convertCdaToCda(CdaTools.stringToStream(cda)).OuterXml);
        }

        /// <summary>
        /// Opens a chart and adds a document through the CodingService client. The server is the URL
        /// given (e.g. http://127.0.0.1:8085/), else the stand-in started here (port: setting CdsServer.Port).
        /// </summary>
        public static void SyteLioService(string[] args)
        {
            CdsServer.CdsServer server = args.Length > 0 ? null : new CdsServer.CdsServer().Start();
            string baseUrl = args.Length > 0 ? args[0] : server.BaseUrl;
            try {
                if (server != null) {
                    server.Store.CreateServiceAt("CodingService", "1.2.3");
                }
                ObjectId service = new WSServiceCatalogImplService(baseUrl + "cds/services/ServiceCatalog").getServiceFor("CodingService", ObjectIdTools.construct("1.2.3", null));
                WSCodingServiceImplService coding = new WSCodingServiceImplService(baseUrl + "cds/services/CodingService");
                ObjectId chart = coding.openChart(service, "chart-1", "resource-1", new PatientInfo());
                coding.addDocument(chart, new CdsDocument { content = "<ClinicalDocument xmlns=\"urn:hl7-org:v3\"/>" });
                Console.WriteLine("chart " + ObjectIdTools.toString(chart) + ": state " + coding.processChart(chart).state
                    + ", " + coding.getDocumentIds(chart).Length + " document(s)");
            } finally {
                if (server != null) {
                    server.Dispose();
                }
            }
        }
    }
}
