// Stand-in for the CDS server (see CdsServer.cs): the Vocabulary service. Entries are kept per
// service id and code system (saving an entry replaces the one with its code); a service also sees
// the entries of the services above it (getCodedValues, getVocabularyEntry), while getContent and
// getCodedValuesLocal give its own.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace CdsServer
{
    public class VocabularyService : ItemSetService
    {
        public VocabularyService() : base("Vocabulary")
        {
            Operations["saveVocabularyEntries"] = request => {
                string service = CdsStore.Key(Arg(request, "serviceObjectOid")), codeSystem = Text(request, "codeSystem");
                lock (Store) {
                    foreach (XElement entry in Args(request, "entries")) {
                        StoredItem kept = Entries(service, codeSystem, false).FirstOrDefault(e => (string)Field(e.Data, "code") == (string)Field(entry, "code"));
                        if (kept == null) {
                            kept = new StoredItem { Id = Store.NewId(null, "entry"), Service = service };
                            kept.Values["codeSystem"] = codeSystem;
                            Store.Kind(Name)[CdsStore.Key(kept.Id)] = kept;
                        }
                        kept.Data = Rename(entry, "entry");
                    }
                }
                return Void;
            };
            Operations["getContent"] = request => Entries(request, false).Select(e => e.Data).ToList();
            Operations["getCodedValuesLocal"] = request => Entries(request, false).Select(CodedValue).ToList();
            Operations["getCodedValues"] = request => Entries(request, true).Select(CodedValue).ToList();
            Operations["getVocabularyEntry"] = request => {
                XElement code = Arg(request, "code");
                return Entries(CdsStore.Key(Arg(request, "serviceObjectOid")), (string)Field(code, "codeSystem"), true)
                    .Where(e => (string)Field(e.Data, "code") == (string)Field(code, "code"))
                    .OrderByDescending(e => e.Service.Length).Select(e => e.Data).FirstOrDefault();
            };
        }

        private IEnumerable<StoredItem> Entries(XElement request, bool above)
        {
            return Entries(CdsStore.Key(Arg(request, "serviceObjectOid")), Text(request, "codeSystem"), above);
        }

        /// <summary>The entries of the code system at the service (above: or at a service above it).</summary>
        private IEnumerable<StoredItem> Entries(string service, string codeSystem, bool above)
        {
            lock (Store) {
                return Store.Kind(Name).Values.Where(e => (string)e.Values["codeSystem"] == codeSystem
                    && (above ? CdsStore.IsAtOrBelow(service, e.Service) : e.Service == service)).ToList();
            }
        }

        private static XElement CodedValue(StoredItem entry)
        {
            return Element("codedValue", Element("code", (string)Field(entry.Data, "code")), Element("codeSystem", entry.Values["codeSystem"]),
                Element("displayName", (string)Field(entry.Data, "displayName")));
        }
    }
}
