// Stand-in for the CDS server (see CdsServer.cs): the Catalog service, which answers as the
// ServiceCatalog does (listAllServicesBelow as listServicesBelow); the DocumentRepository, which
// gives the documents JobControl keeps; and the AnalysisEngineService, whose engine is not rebuilt:
// process labels the text with its distinct words, lower-case, one per line.
using System;
using System.Linq;

namespace CdsServer
{
    public class CatalogService : ServiceCatalogService
    {
        public override string Name { get { return "Catalog"; } }

        public CatalogService()
        {
            Operations["listAllServicesBelow"] = Operations["listServicesBelow"];
        }
    }

    public class DocumentRepositoryService : ItemSetService
    {
        public DocumentRepositoryService() : base("DocumentRepository")
        {
            Operations["getDocument"] = request => Find("document", request, false)?.Data;
        }
    }

    public class AnalysisEngineService : ItemSetService
    {
        public AnalysisEngineService() : base("AnalysisEngineService")
        {
            Operations["process"] = request => string.Join("\n", (Text(request, "data") ?? "").ToLowerInvariant()
                .Split(new[] { ' ', '\t', '\r', '\n', '.', ',', ';', ':', '!', '?' }, StringSplitOptions.RemoveEmptyEntries).Distinct());
        }
    }
}
