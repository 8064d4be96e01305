// Stand-in for the CDS server (see CdsServer.cs): the in-memory data its services share.
// Object ids are urn:cds ObjectId elements; Key gives their text form (root, or root:extension).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace CdsServer
{
    public class CdsStore
    {
        private int next_;

        /// <summary>The root of the ids the server gives out, and the company's id.</summary>
        public string IdRoot { get; } = "2.25";

        /// <summary>The services created with createServiceAt: (service name, root id, service id).</summary>
        public readonly List<Tuple<string, string, XElement>> Services = new List<Tuple<string, string, XElement>>();

        /// <summary>Any other kept items, by kind and id (charts, document models...).</summary>
        public readonly Dictionary<string, Dictionary<string, StoredItem>> Items = new Dictionary<string, Dictionary<string, StoredItem>>();

        /// <summary>The dictated audio of each job, by the job id's text (what the streaming servlet sends).</summary>
        public readonly Dictionary<string, byte[]> Audio = new Dictionary<string, byte[]>();

        public static string Key(XElement objectId)
        {
            if (objectId == null) {
                return null;
            }
            string root = (string)objectId.Elements().FirstOrDefault(e => e.Name.LocalName == "root");
            string extension = (string)objectId.Elements().FirstOrDefault(e => e.Name.LocalName == "extension");
            return string.IsNullOrEmpty(extension) ? root : root + ":" + extension;
        }

        public static XElement ObjectId(string root, string extension)
        {
            return CdsService.Element("objectId", CdsService.Element("extension", extension), CdsService.Element("root", root));
        }

        /// <summary>A new id under the given root (or IdRoot).</summary>
        public XElement NewId(string root, string kind)
        {
            lock (this) {
                return ObjectId(root ?? IdRoot, kind + "-" + (++next_));
            }
        }

        public Dictionary<string, StoredItem> Kind(string kind)
        {
            lock (this) {
                Dictionary<string, StoredItem> items;
                if (!Items.TryGetValue(kind, out items)) {
                    Items[kind] = items = new Dictionary<string, StoredItem>();
                }
                return items;
            }
        }

        public bool CreateServiceAt(string name, string rootId)
        {
            lock (this) {
                if (rootId == null || ServiceAt(name, rootId) != null) {
                    return false;
                }
                Services.Add(Tuple.Create(name, rootId, ObjectId(rootId, name)));
                return true;
            }
        }

        public XElement ServiceAt(string name, string rootId)
        {
            return Services.Where(s => s.Item1 == name && s.Item2 == rootId).Select(s => s.Item3).FirstOrDefault();
        }

        /// <summary>True when id is root itself or an id in the tree below it (root.n...).</summary>
        public static bool IsAtOrBelow(string id, string root)
        {
            return id != null && root != null && (id == root || id.StartsWith(root + ".") || id.StartsWith(root + ":"));
        }
    }

    /// <summary>A kept item: its id, the service it belongs to, its data, and any other values.</summary>
    public class StoredItem
    {
        public XElement Id;
        public string Service;
        public XElement Data;
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public readonly List<XElement> Children = new List<XElement>();
    }
}
