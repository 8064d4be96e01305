// Stand-in for the CDS server (see CdsServer.cs): a service that keeps one kind of item per service
// id (the serviceObjectOid argument): save (a new id, or the item's own when it is kept already),
// get, delete and list, and optionally external ids and bundles. An item's external id is the one
// last given with updateExternalId, else its id's text (root:extension). buildBundle keeps a bundle
// of the service (its id and the service's), which listBundles lists.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace CdsServer
{
    public class ItemSetService : CdsService
    {
        private readonly string name_;

        public override string Name { get { return name_; } }

        protected ItemSetService(string name)
        {
            name_ = name;
        }

        /// <summary>get/save/delete + item, and listContent, over the items of the kind named like the service.</summary>
        public ItemSetService(string name, string item) : this(name)
        {
            Operations["get" + item] = request => Find(name, request, false)?.Data;
            Operations["save" + item] = request => Save(name, request).Id;
            Operations["delete" + item] = request => { Delete(name, request); return Void; };
            Operations["listContent"] = request => OfService(name, request).Select(Descriptor).ToList();
        }

        /// <summary>Adds the lookup by external id and, where the service has it, updateExternalId.</summary>
        public ItemSetService WithExternalIds(string lookupOperation, bool update)
        {
            Operations[lookupOperation] = request => OfService(Name, request).FirstOrDefault(i => ExternalId(i) == Text(request, "externalId"))?.Data;
            if (update) {
                Operations["updateExternalId"] = request => {
                    StoredItem item = OfService(Name, request).FirstOrDefault(i => ExternalId(i) == Text(request, "currentId"));
                    if (item == null) {
                        throw new SoapFault("soapenv:Server", "No item with external id " + Text(request, "currentId"));
                    }
                    item.Values["externalId"] = Text(request, "newId");
                    return item.Id;
                };
            }
            return this;
        }

        /// <summary>Adds buildBundle and, where the service has it, listBundles.</summary>
        public ItemSetService WithBundles(bool listed)
        {
            Operations["buildBundle"] = request => {
                StoredItem bundle = new StoredItem();
                bundle.Service = CdsStore.Key(Arg(request, "serviceObjectOid"));
                bundle.Id = Store.NewId(bundle.Service?.Split(':')[0], "bundle");
                bundle.Data = Element("bundle", Rename(Arg(request, "serviceObjectOid"), "serviceId"), Rename(bundle.Id, "objectId"));
                lock (Store) {
                    Store.Kind(Name + ".bundle")[CdsStore.Key(bundle.Id)] = bundle;
                }
                return bundle.Data;
            };
            if (listed) {
                Operations["listBundles"] = request => OfService(Name + ".bundle", request).Select(b => b.Data).ToList();
            }
            return this;
        }

        /// <summary>The item of the kind whose id is the first argument; null or a fault when there is none.</summary>
        protected StoredItem Find(string kind, XElement request, bool required)
        {
            string key = CdsStore.Key(request.Elements().FirstOrDefault()) ?? "";
            StoredItem item;
            lock (Store) {
                if (Store.Kind(kind).TryGetValue(key, out item) || !required) {
                    return item;
                }
            }
            throw new SoapFault("soapenv:Server", "No " + kind + " item " + key);
        }

        /// <summary>Keeps the last argument as an item of the service named by serviceObjectOid, with its objectId set.</summary>
        protected StoredItem Save(string kind, XElement request)
        {
            string service = CdsStore.Key(Arg(request, "serviceObjectOid"));
            XElement data = Rename(request.Elements().Last(), "item");
            string own = CdsStore.Key(Field(data, "objectId"));
            lock (Store) {
                StoredItem item;
                if (own == null || !Store.Kind(kind).TryGetValue(own, out item)) {
                    item = new StoredItem();
                    item.Id = Store.NewId(service?.Split(':')[0], kind);
                    item.Service = service;
                    Store.Kind(kind)[CdsStore.Key(item.Id)] = item;
                }
                Put(data, Rename(item.Id, "objectId"));
                item.Data = data;
                return item;
            }
        }

        protected void Delete(string kind, XElement request)
        {
            StoredItem item = Find(kind, request, true);
            lock (Store) {
                Store.Kind(kind).Remove(CdsStore.Key(item.Id));
            }
        }

        protected IEnumerable<StoredItem> OfService(string kind, XElement request)
        {
            string service = CdsStore.Key(Arg(request, "serviceObjectOid"));
            lock (Store) {
                return Store.Kind(kind).Values.Where(i => i.Service == service).ToList();
            }
        }

        protected static string ExternalId(StoredItem item)
        {
            object id;
            return item.Values.TryGetValue("externalId", out id) ? (string)id : CdsStore.Key(item.Id);
        }

        /// <summary>A ContentDescriptor: the item's description, else its name or login, its external id and id.</summary>
        protected static XElement Descriptor(StoredItem item)
        {
            XElement text = new[] { "description", "name", "login" }.Select(f => Field(item.Data, f)).FirstOrDefault(f => f != null);
            object externalId;
            item.Values.TryGetValue("externalId", out externalId);
            return Element("item", text == null ? null : Element("description", text.Value),
                externalId == null ? null : Element("externalId", externalId), Rename(item.Id, "objectId"));
        }

        /// <summary>Puts the value in place of the child of its name, or last when there is none.</summary>
        protected static void Put(XElement data, XElement value)
        {
            XElement old = data.Elements().FirstOrDefault(e => e.Name.LocalName == value.Name.LocalName);
            if (old != null) {
                old.ReplaceWith(value);
            } else {
                data.Add(value);
            }
        }
    }
}
