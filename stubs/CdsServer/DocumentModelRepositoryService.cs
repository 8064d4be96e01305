// Stand-in for the CDS server (see CdsServer.cs): the DocumentModelRepository service. Models are
// kept per service, worktype and speciality; persistModel also writes the change log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace CdsServer
{
    public class DocumentModelRepositoryService : CdsService
    {
        public override string Name { get { return "DocumentModelRepository"; } }

        private Dictionary<string, StoredItem> Models { get { return Store.Kind("documentModel"); } }

        public DocumentModelRepositoryService()
        {
            Operations["saveModel"] = request => Save(request, null);
            Operations["persistModel"] = request => Save(request, Text(request, "author") + ": " + Text(request, "reasonForChange"));
            Operations["selectModel"] = request => Matching(request).Select(m => m.Id).FirstOrDefault();
            Operations["getMatchingModel"] = request => Matching(request).Select(m => m.Data).FirstOrDefault();
            Operations["getModel"] = request => {
                StoredItem model;
                return Models.TryGetValue(CdsStore.Key(Arg(request, "id")) ?? "", out model) ? model.Data : null;
            };
            // The complete model is the model of the speciality, else that of the worktype alone;
            // its parent is the model of the worktype alone.
            Operations["getMatchingCompleteModel"] = request => (Matching(request).FirstOrDefault() ?? Parent(request).FirstOrDefault())?.Data;
            Operations["getMatchingCompleteModelParent"] = request => Parent(request).Select(m => m.Data).FirstOrDefault();
            Operations["deleteModel"] = request => { lock (Store) { Models.Remove(CdsStore.Key(Arg(request, "oid")) ?? ""); } return Void; };
            Operations["deleteModels"] = request => {
                lock (Store) {
                    foreach (StoredItem model in Matching(request, "speciality", true)) {
                        Models.Remove(CdsStore.Key(model.Id));
                    }
                }
                return Void;
            };
            Operations["getChangeLogHistory"] = request => string.Join("\n", Matching(request).SelectMany(m => m.Children).Select(c => c.Value));
            Operations["fetchAbbreviationMap"] = request => new XElement("abbreviationMap", OfService(request)
                .Select(m => (string)Field(m.Data, "content")).Where(c => !string.IsNullOrEmpty(c))
                .SelectMany(c => XDocument.Parse(c).Descendants("abbreviationSpecs").Elements("rules").Elements())).ToString();
            Operations["getContent"] = request => OfService(request).Where(m => Within(Arg(request, "created"), (DateTime)m.Values["created"])).Select(m => m.Data).ToList();
            Operations["listContent"] = request => OfService(request).Select(Descriptor).ToList();
            Operations["listMergedContent"] = request => OfService(request).Select(Descriptor).ToList();
            Operations["listWorktypes"] = request => Distinct(OfService(request), "worktype");
            Operations["listAvailableWorktypes"] = request => Distinct(OfService(request), "worktype");
            Operations["listKnownWorktypes"] = request => Distinct(OfService(request), "worktype");
            Operations["listSpecialties"] = request => Distinct(OfService(request), "authorSpeciality");
            Operations["getCheckSum"] = request => OfService(request).OrderBy(m => CdsStore.Key(m.Id))
                .Aggregate(17, (sum, m) => unchecked(sum * 31 + ((string)Field(m.Data, "content") ?? "").Aggregate(0, (h, c) => unchecked(h * 31 + c))));
        }

        private XElement Save(XElement request, string changeLog)
        {
            XElement model = Rename(Arg(request, "model"), "model");
            string service = CdsStore.Key(Arg(request, "serviceObjectOid"));
            lock (Store) {
                StoredItem stored = Models.Values.FirstOrDefault(m => CdsStore.Key(m.Id) == CdsStore.Key(Field(model, "objectId")))
                    ?? Models.Values.FirstOrDefault(m => m.Service == service && SameCode(Field(m.Data, "worktype"), Field(model, "worktype"))
                        && SameCode(Field(m.Data, "authorSpeciality"), Field(model, "authorSpeciality")));
                if (stored == null) {
                    stored = new StoredItem();
                    stored.Id = Store.NewId(service == null ? null : service.Split(':')[0], "model");
                    stored.Service = service;
                    stored.Values["created"] = DateTime.Now;
                    Models[CdsStore.Key(stored.Id)] = stored;
                }
                model.Elements().Where(e => e.Name.LocalName == "objectId").Remove();
                model.AddFirst(Rename(stored.Id, "objectId"));
                if (changeLog != null) {
                    SetField(model, "author", Text(request, "author"));
                    SetField(model, "reasonForChange", Text(request, "reasonForChange"));
                    stored.Children.Add(new XElement("change", DateTime.Now.ToString("s") + " " + changeLog));
                }
                stored.Data = model;
                return stored.Id;
            }
        }

        private IEnumerable<StoredItem> OfService(XElement request)
        {
            string service = CdsStore.Key(Arg(request, "serviceObjectOid"));
            return Models.Values.Where(m => m.Service == service).ToList();
        }

        /// <summary>The models of the request's service, worktype and speciality (anyIfAbsent: a missing code matches every model).</summary>
        private IEnumerable<StoredItem> Matching(XElement request, string specialityArg = "speciality", bool anyIfAbsent = false)
        {
            XElement worktype = Arg(request, "worktype"), speciality = Arg(request, specialityArg);
            return OfService(request).Where(m => (anyIfAbsent && worktype == null || SameCode(Field(m.Data, "worktype"), worktype))
                && (anyIfAbsent && speciality == null || SameCode(Field(m.Data, "authorSpeciality"), speciality))).ToList();
        }

        private IEnumerable<StoredItem> Parent(XElement request)
        {
            return Matching(request, "noSpeciality");
        }

        private static XElement Descriptor(StoredItem model)
        {
            return Element("item", Rename(model.Id, "objectId"), Rename(Field(model.Data, "description"), "description"),
                Rename(Field(model.Data, "worktype"), "worktype"), Rename(Field(model.Data, "authorSpeciality"), "authorSpeciality"));
        }

        private static IEnumerable<XElement> Distinct(IEnumerable<StoredItem> models, string field)
        {
            return models.Select(m => Field(m.Data, field)).Where(c => c != null).GroupBy(c => Code(c)).Select(g => g.First()).ToList();
        }

        private static void SetField(XElement data, string name, string value)
        {
            XElement field = data.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            if (field != null) {
                field.Remove();
            }
            data.Add(Element(name, value));
        }

        private static string Code(XElement code)
        {
            return code == null ? "" : (string)Field(code, "code") + "^" + (string)Field(code, "codeSystem");
        }

        private static bool SameCode(XElement a, XElement b)
        {
            return Code(a) == Code(b);
        }
    }
}
