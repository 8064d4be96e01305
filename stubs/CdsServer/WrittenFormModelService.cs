// Stand-in for the CDS server (see CdsServer.cs): the WrittenFormModelService. It keeps the written
// form model installed at each service id and gives it back, alone or with those of the services
// above it (from the top down, one per line). The engine that turns spoken sentences into written
// form is not rebuilt: apply gives the sentences back unchanged, one per line.
using System.Linq;
using System.Xml.Linq;

namespace CdsServer
{
    public class WrittenFormModelService : ItemSetService
    {
        public WrittenFormModelService() : base("WrittenFormModelService")
        {
            Operations["installWrittenFormModel"] = request => {
                StoredItem model = new StoredItem { Id = Arg(request, "serviceObjectOid"), Data = new XElement("model", Text(request, "model")) };
                lock (Store) {
                    Store.Kind(Name)[CdsStore.Key(model.Id)] = model;
                }
                return Void;
            };
            Operations["retrieveWrittenFormModel"] = request => Find(Name, request, false)?.Data.Value;
            Operations["retrieveHierarchicalWrittenFormModel"] = request => {
                string service = CdsStore.Key(Arg(request, "serviceObjectOid"));
                lock (Store) {
                    return string.Join("\n", Store.Kind(Name).Where(m => CdsStore.IsAtOrBelow(service, m.Key)).OrderBy(m => m.Key.Length).Select(m => m.Value.Data.Value));
                }
            };
            Operations["apply"] = request => string.Join("\n", Args(request, "sentences").Select(s => s.Value));
        }
    }
}
