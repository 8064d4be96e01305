// Stand-in for the CDS server (see CdsServer.cs): the ServiceCatalog service. It finds the
// services created with createServiceAt; each service's id is also its data partition, whose
// content is the items kept for that service.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace CdsServer
{
    public class ServiceCatalogService : CdsService
    {
        public override string Name { get { return "ServiceCatalog"; } }

        public ServiceCatalogService()
        {
            Operations["getCompanyObjectId"] = request => CdsStore.ObjectId(Store.IdRoot, null);
            Operations["getServiceFor"] = request => ServiceFor(Text(request, "name"), CdsStore.Key(Arg(request, "object")));
            Operations["listServicesAt"] = request => Find(Args(request, "name"), Arg(request, "root"), false);
            Operations["listMultipleServicesAt"] = request => Find(Args(request, "name"), Arg(request, "root"), false);
            Operations["listServicesBelow"] = request => Find(Args(request, "name"), Arg(request, "root"), true);
            Operations["listMultipleServicesBelow"] = request => Find(Args(request, "name"), Arg(request, "root"), true);
            Operations["listDataPartitionsAt"] = request => Find(null, Arg(request, "root"), false);
            Operations["getDataPartitionContentAt"] = request => Content(Arg(request, "root"), false);
            Operations["getDataPartitionContentBelow"] = request => Content(Arg(request, "root"), true);
        }

        /// <summary>The named service at the object, or at the nearest id above it.</summary>
        private XElement ServiceFor(string name, string id)
        {
            while (id != null) {
                XElement service = Store.ServiceAt(name, id);
                if (service != null) {
                    return service;
                }
                int pos = Math.Max(id.LastIndexOf('.'), id.LastIndexOf(':'));
                id = pos > 0 ? id.Substring(0, pos) : null;
            }
            return null;
        }

        private IEnumerable<XElement> Find(IEnumerable<XElement> names, XElement root, bool below)
        {
            string rootKey = CdsStore.Key(root);
            // No name (a null name is no element) asks for the services of every name.
            HashSet<string> wanted = names == null || !names.Any() ? null : new HashSet<string>(names.Select(n => n.Value));
            return Store.Services
                .Where(s => (wanted == null || wanted.Contains(s.Item1)) && (below ? CdsStore.IsAtOrBelow(s.Item2, rootKey) : s.Item2 == rootKey))
                .Select(s => s.Item3).ToList();
        }

        private IEnumerable<XElement> Content(XElement root, bool below)
        {
            HashSet<string> partitions = new HashSet<string>(Find(null, root, below).Select(CdsStore.Key));
            return Store.Items.Values.SelectMany(kind => kind.Values)
                .Where(item => partitions.Contains(item.Service))
                .Select(item => Element("item", Element("description", (string)item.Data.Elements().FirstOrDefault(e => e.Name.LocalName == "description")),
                    Element("externalId", null), Rename(item.Id, "objectId"))).ToList();
        }
    }
}
