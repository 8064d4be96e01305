// Stand-in for the CDS server (see CdsServer.cs): the JobControl service. A saved job starts NEW,
// startJob makes it WORKING, finalizeJob COMPLETED and cancelJob CANCELLED; the listings give the
// jobs in the states and of the authors asked for, last saved or changed in the time period, in the
// order they were saved, at most maxDocument of them (0: all). The source document of saveJobEnriched and the edited documents
// are kept with ids of their own (the DocumentRepository's documents).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace CdsServer
{
    public class JobControlService : ItemSetService
    {
        public const int NEW = 0, WORKING = 1, COMPLETED = 2, CANCELLED = 3;

        public JobControlService() : base("JobControl")
        {
            Operations["saveJob"] = request => Status(SaveJob(request, null));
            Operations["saveJobEnriched"] = request => Status(SaveJob(request, Arg(request, "sourceDocument")));
            Operations["getJob"] = request => Find("job", request, true).Data;
            Operations["getStatus"] = request => Status(Find("job", request, true));
            Operations["startJob"] = request => SetState(request, WORKING);
            Operations["finalizeJob"] = request => SetState(request, COMPLETED);
            Operations["cancelJob"] = request => SetState(request, CANCELLED);
            Operations["getJobsMultipleStates"] = request => Select(request).Select(job => job.Data).ToList();
            Operations["listJobsMultipleStates"] = request => Select(request).Select(Status).ToList();
            Operations["getEditingDocument"] = request => {
                StoredItem job = Find("job", request, true);
                return Element("documentSet", new[] { "sourceDocument", "editedDocument" }
                    .Select(field => job.Values.ContainsKey(field) ? Rename(Store.Kind("document")[(string)job.Values[field]].Data, "documents") : null),
                    Rename(job.Id, "jobId"));
            };
            Operations["saveEditedDocument"] = request => {
                StoredItem job = Find("job", request, true);
                job.Values["editedDocument"] = KeepDocument(Arg(request, "document"));
                return Void;
            };
        }

        private StoredItem SaveJob(XElement request, XElement sourceDocument)
        {
            XElement data = Rename(Arg(request, "job"), "job");
            StoredItem job;
            lock (Store) {
                string key = CdsStore.Key(Field(data, "objectId"));
                if (key == null || !Store.Kind("job").TryGetValue(key, out job)) {
                    job = new StoredItem();
                    job.Id = Store.NewId(null, "job");
                    job.Values["state"] = NEW;
                    job.Values["saved"] = Store.Kind("job").Count;
                    Store.Kind("job")[CdsStore.Key(job.Id)] = job;
                }
            }
            job.Values["updated"] = DateTime.Now;
            Put(data, Rename(job.Id, "objectId"));
            if (sourceDocument != null) {
                string document = KeepDocument(sourceDocument);
                job.Values["sourceDocument"] = document;
                Put(data, Rename(Store.Kind("document")[document].Id, "sourceDocument"));
            }
            job.Data = data;
            return job;
        }

        /// <summary>Keeps a document under a new id; gives the id's text.</summary>
        private string KeepDocument(XElement document)
        {
            StoredItem kept = new StoredItem();
            kept.Id = Store.NewId(null, "document");
            kept.Data = Rename(document, "document");
            lock (Store) {
                Store.Kind("document")[CdsStore.Key(kept.Id)] = kept;
            }
            return CdsStore.Key(kept.Id);
        }

        private object SetState(XElement request, int state)
        {
            StoredItem job = Find("job", request, true);
            job.Values["state"] = state;
            job.Values["updated"] = DateTime.Now;
            return Void;
        }

        private IEnumerable<StoredItem> Select(XElement request)
        {
            HashSet<int> states = new HashSet<int>(Args(request, "states").Select(s => int.Parse(s.Value)));
            HashSet<string> authors = new HashSet<string>(Args(request, "authors").Select(CdsStore.Key));
            int max = Int(request, "maxDocument");
            lock (Store) {
                return Store.Kind("job").Values
                    .Where(job => (states.Count == 0 || states.Contains((int)job.Values["state"]))
                        && (authors.Count == 0 || authors.Contains(CdsStore.Key(Field(job.Data, "author"))))
                        && Within(Arg(request, "timePeriod"), (DateTime)job.Values["updated"]))
                    .OrderBy(job => (int)job.Values["saved"]).Take(max > 0 ? max : int.MaxValue).ToList();
            }
        }

        private static XElement Status(StoredItem job)
        {
            return Element("status", Rename(job.Id, "objectId"), Element("state", job.Values["state"]));
        }
    }
}
