/*
 * Wraps a remote service-catalog client with in-memory caches keyed by the string form of an
 * object id, so repeated navigation queries can skip server round trips. The constructor sets the
 * client's credentials and timeout, and each query method logs its entry, times the call and
 * reports failures through the error utilities instead of throwing, usually returning null or an
 * empty array. Partition content at a node is cached until replaced; the add and update methods
 * patch it in place, and the bypass method refetches it. Partition lists expire by age.
 * Service-below lookups are cached per node and name filter, with filtered lists derived from the
 * cached unfiltered list.
 */
using System;
using System.Collections;

namespace SyteLio.ServerAccess {
    public class ServiceCatalogServiceCache {

        /// <summary>
        /// Remote client that every lookup forwards to; it stays null if creating it in the
        /// constructor throws.
        /// </summary>
        private WSServiceCatalogImplService serviceCat_;

        /// <summary>
        /// Time of the last successful fetch for each id string; listDataPartitionsAt compares it
        /// against Cache.OutdateMin minutes to decide whether to refetch.
        /// </summary>
        private System.Collections.Hashtable listDataPartitionsAtTime_ = new System.Collections.Hashtable();
        /// <summary>
        /// Partition arrays fetched by updateListDataPartitionsAtCache, kept in step with
        /// listDataPartitionsAtTime_ under the same keys.
        /// </summary>
        private System.Collections.Hashtable listDataPartitionsAtMap_ = new System.Collections.Hashtable();

        /// <summary>
        /// Results of getDataPartitionContentBelow by id string; no method here removes or
        /// refreshes entries.
        /// </summary>
        private System.Collections.Hashtable dataPartitionContentBelow = new System.Collections.Hashtable();
        /// <summary>
        /// Results of getDataPartitionContentAt by id string; a null array returned by the server
        /// is stored too and later counts as a hit.
        /// </summary>
        private System.Collections.Hashtable dataPartitionContentAt = new System.Collections.Hashtable();

        /// <summary>
        /// Two-level cache: the id string maps to a Hashtable, which maps the name filter (with
        /// null stored as "") to an ObjectId array.
        /// </summary>
        private System.Collections.Hashtable listServiceBelowHash = new System.Collections.Hashtable();

        public ServiceCatalogServiceCache(string url, string userId, string userPwd) {

            try
            {
                serviceCat_ = new WSServiceCatalogImplService(url);
                serviceCat_.Credentials = new System.Net.NetworkCredential(userId, userPwd);
                serviceCat_.PreAuthenticate = true;
                // The "Timeout" setting falls back to "30000"; a non-numeric value makes
                // Convert.ToInt32 throw, which the catch below absorbs.
                serviceCat_.Timeout = System.Convert.ToInt32(EvnoRex.ConfigurationManager.ConfigReader.GetValue("Timeout", "30000"));
            }
            catch (Exception ex)
            {
                // Errors are reported and warned about but not rethrown, so the object is still
                // constructed when client setup fails.
                ErrorReporting.ErrorUtil.ReportSilentException(ex);
                EvnoRex.Controls.Util.ShowWarningOnInternetException(ex, false);
            }
        }

        public ContentDescriptor[] getDataPartitionContentAt(ObjectId root) {

            try {
                // The log call sits in its own try with an empty catch, so a failure to format or
                // log the id never stops the lookup.
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>ServiceCatalogServiceCache.getDataPartitionContentAt " + ObjectIdTools.toString(root));
            } catch (System.Exception e1) {
            }

            DateTime startTransaction = DateTime.Now;
            ContentDescriptor[] retVal = null;
            bool cachHit = false;

            // The cache key is the string form of the id, so two ObjectId instances with equal
            // string forms share one entry.
            if (dataPartitionContentAt.ContainsKey(ObjectIdTools.toString(root))) {
                retVal = (ContentDescriptor[])dataPartitionContentAt[ObjectIdTools.toString(root)];
                cachHit = true;
            } else {
                try {
                    retVal = serviceCat_.getDataPartitionContentAt(root);
                    // The entry is added only after the server call returns. On an exception
                    // nothing is cached, so the next call retries the server.
                    dataPartitionContentAt.Add(ObjectIdTools.toString(root), retVal);
                } catch (Exception ex) {
                    EvnoRex.Controls.Util.ShowWarningOnInternetException(ex, false);
                    ErrorReporting.ErrorUtil.ReportSilentException(ex);
                }
            }
            
            DateTime endTransaction = DateTime.Now;
            TimeSpan duration = endTransaction - startTransaction;

            String resultStr = "No";
            if (retVal != null) {
                // A null or empty result logs "No"; a three-element result logs "3".
                resultStr = retVal.Length <= 0 ? "No" : retVal.Length.ToString();
            }
            ErrorReporting.ErrorUtil.ReportSilentMsg(resultStr + " items returned in data partition content");

            ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>ServiceCatalogServiceCache.getDataPartitionContentAt: " + duration.TotalMilliseconds + "ms cachHit=" + cachHit);

            return retVal;
        }

        /// <summary>
        /// Appends cd to the cached array for parentOid by copying it into a new array one slot
        /// longer. If the parent has no cache entry, nothing is stored. Example: a cached array of
        /// 2 becomes an array of 3 with cd at index 2, and a cached null becomes a one-element
        /// array. Every exception is swallowed.
        /// </summary>
        public void addToGetDataPartitionContentAtCache(ObjectId parentOid, ContentDescriptor cd)
        {
            try
            {
                if (dataPartitionContentAt.ContainsKey(ObjectIdTools.toString(parentOid)))
                {
                    ContentDescriptor[] oldList = (ContentDescriptor[])dataPartitionContentAt[ObjectIdTools.toString(parentOid)];
                    ContentDescriptor[] newList;

                    if (oldList == null)
                    {
                        newList = new ContentDescriptor[1];
                    }
                    else
                    {
                        newList = new ContentDescriptor[oldList.Length + 1];
                        for (int i = 0; i < oldList.Length; i++)
                        {
                            newList [i] = oldList[i];
                        }
                    }
                    // The last slot is the only one not filled by the copy loop, so cd always
                    // lands at the end.
                    newList[newList.Length - 1] = cd;

                    // The key now points to a new array. Arrays already handed out by
                    // getDataPartitionContentAt keep their old contents.
                    dataPartitionContentAt[ObjectIdTools.toString(parentOid)] = newList;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces, in place, the first cached entry under parentOid whose objectId.root equals
        /// cd's. Because the array itself is changed, callers already holding it see the new entry.
        /// With no match or no cache entry nothing changes, and any exception, such as one from a
        /// null cached array, is swallowed.
        /// </summary>
        public void updateGetDataPartitionContentAtCache(ObjectId parentOid, ContentDescriptor cd)
        {
            try
            {
                if (dataPartitionContentAt.ContainsKey(ObjectIdTools.toString(parentOid)))
                {
                    ContentDescriptor[] list = (ContentDescriptor[])dataPartitionContentAt[ObjectIdTools.toString(parentOid)];
                    for (int i = 0; i < list.Length; i++)
                    {
                        // Entries match on objectId.root alone; the other id fields are not
                        // compared.
                        if (list[i].objectId.root.Equals(cd.objectId.root))
                        {
                            list[i] = cd;
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Always queries the server and, on success, stores the result under root whether or not
        /// an entry existed. On failure the previous cache entry is left as it was and null is
        /// returned.
        /// </summary>
        public ContentDescriptor[] getDataPartitionContentAtBypassCache(ObjectId root)
        {
            try
            {
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>ServiceCatalogServiceCache.getDataPartitionContentAtBypassCache " + ObjectIdTools.toString(root));
            }
            catch (System.Exception e1)
            {
            }

            DateTime startTransaction = DateTime.Now;
            ContentDescriptor[] retVal = null;

            String logString = "ByPassed/Added";
            try
            {
                retVal = serviceCat_.getDataPartitionContentAt(root);

                if (dataPartitionContentAt.ContainsKey(ObjectIdTools.toString(root)))
                {
                    logString = "ByPassed/Updated";
                    // The entry is removed before Add because Hashtable.Add throws when the key
                    // already exists.
                    dataPartitionContentAt.Remove(ObjectIdTools.toString(root));
                    dataPartitionContentAt.Add(ObjectIdTools.toString(root), retVal);
                }
                else
                {
                    dataPartitionContentAt.Add(ObjectIdTools.toString(root), retVal);
                }
            }
            catch (Exception ex)
            {
                EvnoRex.Controls.Util.ShowWarningOnInternetException(ex, false);
                ErrorReporting.ErrorUtil.ReportSilentException(ex);
            }

            DateTime endTransaction = DateTime.Now;
            TimeSpan duration = endTransaction - startTransaction;

            // The add-or-update label is logged in the slot where getDataPartitionContentAt logs
            // its hit flag.
            ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>ServiceCatalogServiceCache.getDataPartitionContentAtBypassCache: " + duration.TotalMilliseconds + "ms cachHit=" + logString);

            return retVal;
        }

        /// <summary>
        /// Follows the same cache-then-fetch pattern as getDataPartitionContentAt, but uses the
        /// separate below cache and logs no item count.
        /// </summary>
        public ContentDescriptor[] getDataPartitionContentBelow(ObjectId root) {

            try {
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>ServiceCatalogServiceCache.getDataPartitionContentBelow " + ObjectIdTools.toString(root));
            } catch (System.Exception e1) {
            }

            DateTime startTransaction = DateTime.Now;
            ContentDescriptor[] retVal = null;

            if (dataPartitionContentBelow.ContainsKey(ObjectIdTools.toString(root))) {
                retVal = (ContentDescriptor[])dataPartitionContentBelow[ObjectIdTools.toString(root)];
            } else {
                try {
                    retVal = serviceCat_.getDataPartitionContentBelow(root);
                    dataPartitionContentBelow.Add(ObjectIdTools.toString(root), retVal);
                } catch (Exception ex) {
                    EvnoRex.Controls.Util.ShowWarningOnInternetException(ex, false);
                    ErrorReporting.ErrorUtil.ReportSilentException(ex);
                }
            }
            
            DateTime endTransaction = DateTime.Now;
            TimeSpan duration = endTransaction - startTransaction;
            ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>ServiceCatalogServiceCache.getDataPartitionContentBelow: " + duration.TotalMilliseconds + "ms");

            return retVal;
        }

        /// <summary>
        /// Not cached; every call except one for the excluded node goes to the server.
        /// </summary>
        public ObjectId[] listServicesAt(string name, ObjectId oid) {

            try {
                if (name == null) {
                    ErrorReporting.ErrorUtil.ReportSilentMsg(">>>ServiceCatalogServiceCache.listServicesAt " + ObjectIdTools.toString(oid));
				} else {
                    ErrorReporting.ErrorUtil.ReportSilentMsg(">>>ServiceCatalogServiceCache.listServicesAt " + name + " " + ObjectIdTools.toString(oid));
                }
            } catch (System.Exception e1) {
            }

            DateTime startTransaction = DateTime.Now;

            // The string comparison is exact and case-sensitive, so only this precise extension
            // value is short-circuited.
            if (oid.extension == "8~Transcriptionist")
            {
                // The transcriptionist node is very complex and handled by Transcription and has
                // no CDS properties of its own.  The call to listServicesAt on this node
                // attempts to find CDS properties below and causes the navigation tree to take
                // of over 40 seconds which is not acceptable.   For client usage, it's not
                // necessary because we enter the transcription module via it's menu which populates
                // the navigation tree for the TX nodes.  So calling list services is a big waste
                // and causes trees to take eons to load if they include the TX node.

                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>ServiceCatalogServiceCache.listServicesAt: 0ms (Transcriptionist!))");
                // Returns null rather than an empty array, so callers must handle null here.
                return null;
            }


            ObjectId[] retVal = null;
            try {
                retVal = serviceCat_.listServicesAt(name, oid);
            } catch (Exception e) {
                EvnoRex.Controls.Util.ShowWarningOnInternetException(e, false);
                ErrorReporting.ErrorUtil.ReportSilentException(e);
            }

            DateTime endTransaction = DateTime.Now;
            TimeSpan duration = endTransaction - startTransaction;

            String list = "";
            if (retVal == null) {
                ErrorReporting.ErrorUtil.ReportSilentMsg("Services: no services");
            } else {
                foreach (ObjectId o in retVal) {
                    // Builds a space-separated list of extensions; extensions "A" and "B" produce
                    // "A B ".
                    list = list + o.extension + " "; 
                }
                ErrorReporting.ErrorUtil.ReportSilentMsg("Services: " + list);
                // The timing line is written only when the server returned an array.
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>ServiceCatalogServiceCache.listServicesAt: " + duration.TotalMilliseconds + "ms");
            }
            
            return retVal;

        }

        /// <summary>
        /// Uncached. Unlike listServicesAt, a failure here goes to ReportException and returns an
        /// empty array rather than null.
        /// </summary>
        public ObjectId[] listMultipleServicesAt(string[] name, ObjectId oid) {

            try {
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>ServiceCatalogServiceCache.listMultipleServicesAt " + ObjectIdTools.toString(oid));
                // A null name array throws inside this logging try and is swallowed; the server
                // call below still runs with it.
                for(int i=0;i<name .Length;i++) {
                    ErrorReporting.ErrorUtil.ReportSilentMsg("--> " + name[i]);
                }
            } catch (System.Exception e1) {
            }

            DateTime startTransaction = DateTime.Now;

            try {
                ObjectId[] retVal = serviceCat_.listMultipleServicesAt(name, oid);

                DateTime endTransaction = DateTime.Now;
                TimeSpan duration = endTransaction - startTransaction;
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>ServiceCatalogServiceCache.listMultipleServicesAt: " + duration.TotalMilliseconds + "ms");

                return retVal;
            } catch (Exception e) {
                SyteLio.ErrorReporting.ErrorUtil.ReportException(e);
                return new ObjectId[0];
            }

        }
        /// <summary>
        /// Uncached counterpart of listMultipleServicesAt for services below the node, with the
        /// same error handling and empty-array result.
        /// </summary>
        public ObjectId[] listMultipleServicesBelow(string[] name, ObjectId oid) {

            try {
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>ServiceCatalogServiceCache.listMultipleServicesBelow " + ObjectIdTools.toString(oid));
                for(int i=0;i<name .Length;i++) {
                    ErrorReporting.ErrorUtil.ReportSilentMsg("--> " + name[i]);
                }
            } catch (System.Exception e1) {
            }

            DateTime startTransaction = DateTime.Now;

            try {
                ObjectId[] retVal = serviceCat_.listMultipleServicesBelow(name, oid);

                DateTime endTransaction = DateTime.Now;
                TimeSpan duration = endTransaction - startTransaction;
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>ServiceCatalogServiceCache.listServicesBelow: " + duration.TotalMilliseconds + "ms");

                return retVal;

            } catch (Exception e) {
                SyteLio.ErrorReporting.ErrorUtil.ReportException(e);
                return new ObjectId[0];
            }

        }

        /// <summary>
        /// A null name fetches the unfiltered list from the server and caches it under "". Any
        /// other name is answered by calling this method with null and keeping the services whose
        /// extension contains the name, then caching that subset under the name. Example: name
        /// "Lab" keeps extensions "xLab1" and "Lab" and drops "Orders".
        /// </summary>
        public ObjectId[] listServicesBelow(string name, ObjectId oid) {

            try {
                if (name == null) {
                    ErrorReporting.ErrorUtil.ReportSilentMsg(">>>ServiceCatalogServiceCache.listServicesBelow " + ObjectIdTools.toString(oid));
                } else {
                    ErrorReporting.ErrorUtil.ReportSilentMsg(">>>ServiceCatalogServiceCache.listServicesBelow " + name + " " + ObjectIdTools.toString(oid));
                }
            } catch (System.Exception e1) {
            }

            DateTime startTransaction = DateTime.Now;

            try 
			{
			    // This early return happens before any cache entry is created, so the excluded
			    // node never appears in listServiceBelowHash.
			    if (oid.extension == "8~Transcriptionist")
			    {
				    ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>ServiceCatalogServiceCache.listServicesBelow: 0ms (Transcriptionist)");
				    return null;
			    }
                string cacheKey = name;
                // A null name is stored as "" so that the unfiltered list has a key both levels
                // can look up.
                if (cacheKey == null) cacheKey = "";
                ObjectId[] retVal = null;

                if (listServiceBelowHash.ContainsKey(ObjectIdTools.toString(oid)))
                {
                    Hashtable innerHash = (Hashtable)listServiceBelowHash[ObjectIdTools.toString(oid)];
                    if (innerHash.ContainsKey(cacheKey))
                    {
                        retVal = (ObjectId[])innerHash[cacheKey];
                        ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>ServiceCatalogServiceCache.listServicesBelow: 0ms (Hash)");
                        // A hit returns at once and writes no timing line.
                        return retVal;
                    }
                }
                else
                {
                    // The outer entry is created before fetching so that the later inner Add and
                    // the "" check always find a table. If the fetch then fails, the empty inner
                    // table stays and the next call retries the server.
                    listServiceBelowHash.Add(ObjectIdTools.toString(oid), new Hashtable());
                }
			    // Every path that found retVal in the cache has already returned, so this test
			    // always passes.
			    if (retVal == null)
			    {
				    if (name == null)
				    {
					    retVal = serviceCat_.listServicesBelow(name, oid);
                        Console.WriteLine("---------> count=" + retVal.Length);

				    }
				    else
				    {

					    // The recursive call stores the unfiltered list under "" on success. On
					    // failure its catch returns an empty array and caches nothing.
					    ObjectId[]	allServices = listServicesBelow(null, oid);
					    // The unfiltered list is cached only when its fetch succeeded; if it is
					    // missing, return the empty result without caching it for this name.
					    if (!((Hashtable)listServiceBelowHash[ObjectIdTools.toString(oid)]).ContainsKey(""))
					    {
						    // Returning here leaves the filtered name uncached, so a later call
						    // retries once the unfiltered list can be fetched.
						    return allServices;
					    }
					    ArrayList list = new ArrayList();

					    foreach(ObjectId s in allServices)
					    {
						    // IndexOf(string) does a culture-sensitive substring search, and a
						    // match anywhere in the extension keeps the service.
						    if (s.extension.IndexOf(name) >= 0)
						    {
							    list.Add(s);
						    }
					    }

					    retVal = new ObjectId[list.Count];
					    for(int i=0;i<list.Count;i++)
					    {
						    retVal[i] = (ObjectId)list[i];
					    }
				    }

                    Hashtable innerHash = (Hashtable)listServiceBelowHash[ObjectIdTools.toString(oid)];
                    // This Add cannot collide, because an existing key for cacheKey would already
                    // have returned above.
                    innerHash.Add(cacheKey, retVal);
			    }

			
			    DateTime endTransaction = DateTime.Now;
			    TimeSpan duration = endTransaction - startTransaction;
			    ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>ServiceCatalogServiceCache.listServicesBelow: " + duration.TotalMilliseconds + "ms");

			    return retVal;

            } catch (Exception e) {
                // Any failure, including from the server call or the filtering, yields an empty
                // array and caches nothing for this key.
                SyteLio.ErrorReporting.ErrorUtil.ReportException(e);
                return new ObjectId[0];
            }
        }

        /// <summary>
        /// Refetches when the node has no timestamp, or when its timestamp is more than
        /// Cache.OutdateMin minutes old, and then returns whatever the map holds. If the limit were
        /// 10, an entry stamped 12 minutes ago is refetched and one stamped 8 minutes ago is served
        /// as is. A failed refetch leaves the older array in place.
        /// </summary>
        public ObjectId[] listDataPartitionsAt(ObjectId oid) {

            try {
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>ServiceCatalogServiceCache.listDataPartitionAt " + ObjectIdTools.toString(oid));
            } catch (System.Exception e1) {
            }

            DateTime startTransaction = DateTime.Now;

            String cacheId = ObjectIdTools.toString(oid);
            DateTime now = System.DateTime.Now;

            if (listDataPartitionsAtTime_.ContainsKey(cacheId)) {
                DateTime last = (DateTime)listDataPartitionsAtTime_[cacheId];
                TimeSpan timeSpan = now.Subtract(last);
                // The comparison is strictly greater, so an entry exactly at the limit is still
                // served from the cache.
                if (timeSpan.TotalMinutes > Cache.OutdateMin) {
                    updateListDataPartitionsAtCache(oid);
                }
            } else {
                updateListDataPartitionsAtCache(oid);
            }
            
            // The Hashtable indexer returns null for a missing key, so a node that has never been
            // fetched successfully yields null.
            ObjectId[] retVal = (ObjectId[])listDataPartitionsAtMap_ [cacheId];

            DateTime endTransaction = DateTime.Now;
            TimeSpan duration = endTransaction - startTransaction;
            ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>ServiceCatalogServiceCache.listDataPartitionsAt: " + duration.TotalMilliseconds + "ms");

            return retVal;
        }

        /// <summary>
        /// Uncached. It passes true to the internet warning where the other methods pass false, and
        /// returns null on failure.
        /// </summary>
        public ObjectId getCompanyObjectId() {
            try {
               return serviceCat_.getCompanyObjectId();
            } catch (Exception e) {
                EvnoRex.Controls.Util.ShowWarningOnInternetException(e, true);
                ErrorReporting.ErrorUtil.ReportSilentException(e);
            }

            return null;
        }

        /// <summary>
        /// Public so callers can force a refresh. The timestamp is taken before the server call, so
        /// an entry's age counts from the start of the request.
        /// </summary>
        public void updateListDataPartitionsAtCache(ObjectId oid) {
            try {
                String oidString = ObjectIdTools.toString(oid);
                DateTime now = System.DateTime.Now;
                ObjectId[] retVal = serviceCat_.listDataPartitionsAt(oid);

                // Both tables are updated only after the fetch succeeds, using remove-then-add to
                // keep one entry per key. This keeps the timestamp and the array in step.
                if (listDataPartitionsAtTime_.ContainsKey(oidString)) {
                    listDataPartitionsAtTime_.Remove(oidString);
                }
                listDataPartitionsAtTime_.Add(oidString, now);

                if (listDataPartitionsAtMap_.ContainsKey(oidString)) {
                    listDataPartitionsAtMap_.Remove(oidString);
                }
                listDataPartitionsAtMap_.Add(oidString, retVal);

            } catch (Exception e) {
                ErrorReporting.ErrorUtil.ReportSilentException(e);
                // On failure both tables keep their previous contents and a top-most warning box
                // is shown.
                EvnoRex.Controls.TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);
            }
        }
   }
}
