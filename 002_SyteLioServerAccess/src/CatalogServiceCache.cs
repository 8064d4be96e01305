/*
 * Wraps a catalog web-service proxy, logging each call with its elapsed time and caching two kinds
 * of result in Hashtables shared by every call on an instance. listDataPartitionsAt keeps results
 * per oid string with a fetch time and refetches them through updateListDataPartitionsAtCache once
 * they are older than Cache.OutdateMin minutes. listServicesBelow keeps results per oid and name
 * with no expiry. The other calls go to the service every time, and all three service-listing
 * calls return null for an oid whose extension is "8~Transcriptionist".
 */
using System;
using System.Collections;

namespace SyteLio.ServerAccess
{
	public class CatalogServiceCache
	{
		public CatalogServiceCache(string url, string userId, string userPwd)
		{
			// The "Timeout" setting falls back to "30000" and is parsed with Convert.ToInt32,
			// which throws on a non-numeric value; the constructor does not catch this.
			serviceCat_ = new WSCatalogImplService(url);
			serviceCat_.Credentials = new System.Net.NetworkCredential(userId, userPwd);
			serviceCat_.PreAuthenticate = true;
			serviceCat_.Timeout = System.Convert.ToInt32(EvnoRex.ConfigurationManager.ConfigReader.GetValue("Timeout","30000"));
		}

		public SyteLio.ContentDescriptor[] getDataPartitionContentBelow(SyteLio.ObjectId root)
		{
			try 
			{
				// An exception while building or writing the entry log is swallowed, so the call
				// still goes ahead; every public method here opens this way.
				ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.getDataPartitionContentBelow "+SyteLio.ObjectIdTools.toString(root));
			}
			catch (Exception) {}

			DateTime	t0 = DateTime.Now;
			// Not cached or guarded: a service exception reaches the caller and the timing log is
			// skipped.
			SyteLio.ContentDescriptor[] result = serviceCat_.getDataPartitionContentBelow(root);
			DateTime	t1 = DateTime.Now;
			TimeSpan	ts = t1 - t0;
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>CatalogServiceCache.getDataPartitionContentBelow: "+ts.TotalMilliseconds+"ms");
			return result;
		}
		public SyteLio.ObjectId[] listServicesAt(string name, SyteLio.ObjectId oid)
		{
			try 
			{
				if (name == null)
				{
					ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.listServicesAt "+SyteLio.ObjectIdTools.toString(oid));
				}
				else
				{
					ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.listServicesAt "+name+" "+SyteLio.ObjectIdTools.toString(oid));
				}
			}
			catch (Exception) {}

			DateTime	t0 = DateTime.Now;
			// Checked before any request, so such an oid gets null with no service call and no
			// timing log.
			if (oid.extension == "8~Transcriptionist")
			{
				return null;
			}
			SyteLio.ObjectId[] result = serviceCat_.listServicesAt(name, oid);
			DateTime	t1 = DateTime.Now;
			TimeSpan	ts = t1 - t0;
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>CatalogServiceCache.listServicesAt: "+ts.TotalMilliseconds+"ms");
			return result;
		}

		public SyteLio.ObjectId[] listAllServicesBelow(string name, SyteLio.ObjectId oid)
		{
			try 
			{
				if (name == null)
				{
					ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.listAllServicesBelow "+SyteLio.ObjectIdTools.toString(oid));
				}
				else
				{
					ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.listAllServicesBelow "+name+" "+SyteLio.ObjectIdTools.toString(oid));
				}
			}
			catch (Exception) {}

			DateTime	t0 = DateTime.Now;
			if (oid.extension == "8~Transcriptionist")
			{
				return null;
			}
			SyteLio.ObjectId[] result = serviceCat_.listAllServicesBelow(name, oid);
			DateTime	t1 = DateTime.Now;
			TimeSpan	ts = t1 - t0;
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>CatalogServiceCache.listAllServicesBelow: "+ts.TotalMilliseconds+"ms");
			return result;
		}
		public SyteLio.ObjectId[] listServicesBelow(string name, SyteLio.ObjectId oid)
		{
			try 
			{
				if (name == null)
				{
					ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.listServicesBelow "+SyteLio.ObjectIdTools.toString(oid));
				}
				else
				{
					ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.listServicesBelow "+name+" "+SyteLio.ObjectIdTools.toString(oid));
				}
			}
			catch (Exception) {}

			DateTime	t0 = DateTime.Now;

			try
			{
				if (oid.extension == "8~Transcriptionist")
				{
					return null;
				}
				// Null and empty names share the "" key and so share one cache entry, while the
				// service still receives the original name.
				string key1 = name;
				if (key1 == null)
				{
					key1 = "";
				}
				SyteLio.ObjectId[] result = null;
				Hashtable h;
				// The outer table is keyed by the ObjectId itself, so hits depend on how ObjectId
				// compares, and the inner table is keyed by name. The inner table is added the
				// first time an oid is seen and is filled below.
				if (listServiceBelowHash.ContainsKey(oid))
				{
					h = (Hashtable)listServiceBelowHash[oid];
					if (h.ContainsKey(key1))
					{
						result = (SyteLio.ObjectId[])h[key1];
					}
				}
				else
				{
					listServiceBelowHash.Add(oid, new Hashtable());
				}
				// A stored null counts as a miss, so a service that returns null is asked again on
				// every call.
				if (result == null)
				{
					result = serviceCat_.listServicesBelow(name, oid);
					h = (Hashtable)listServiceBelowHash[oid];
					h[key1] = result;
				}
				DateTime	t1 = DateTime.Now;
				TimeSpan	ts = t1 - t0;
				ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>CatalogServiceCache.listServicesBelow: "+ts.TotalMilliseconds+"ms");
				return result;
			}
			catch (Exception ee)
			{
				ErrorReporting.ErrorUtil.ReportException(ee);
				// Any failure becomes an empty array rather than null. An inner table added before
				// the failure stays empty, and the next call retries.
				return new SyteLio.ObjectId[0];
			}
		}
		public SyteLio.ObjectId[] listDataPartitionsAt(SyteLio.ObjectId oid)
		{
			try 
			{
				ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.listDataPartitionAt "+SyteLio.ObjectIdTools.toString(oid));
			}
			catch (Exception) {}

			DateTime	t0 = DateTime.Now;

			#region key
			string key = SyteLio.ObjectIdTools.toString(oid);
			DateTime	now = DateTime.Now;
			// The entry is refetched only when strictly older than Cache.OutdateMin
			// minutes. With 10, an entry 10 minutes old is reused and one 10.5 minutes old is
			// refetched.
			if (listDataPartitionsAtTime_.ContainsKey(key))
			{
				DateTime dt = (DateTime) listDataPartitionsAtTime_[key];
				TimeSpan diff = now.Subtract(dt);
				if (diff.TotalMinutes > Cache.OutdateMin)
				{
					updateListDataPartitionsAtCache(oid);
				}
			}
			else
			{
				updateListDataPartitionsAtCache(oid);
			}
			// A missing key reads as null, so a failed first fetch yields null. A failed refresh
			// returns the older content, which stays stale and is retried on the next call.
			SyteLio.ObjectId[] content = (SyteLio.ObjectId[]) listDataPartitionsAtMap_[key];
			#endregion

			DateTime	t1 = DateTime.Now;
			TimeSpan	ts = t1 - t0;
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>CatalogServiceCache.listDataPartitionsAt: "+ts.TotalMilliseconds+"ms");
			return content;
		}

		#region updateListDataPartitionsAtCache
		/// <summary>
		/// Fetches before touching either table, so a failure leaves the time and content entries
		/// as they were. Remove comes before Add because Hashtable.Add throws on an existing key.
		/// </summary>
		private void updateListDataPartitionsAtCache(SyteLio.ObjectId oid)
		{
			try 
			{
				string key = SyteLio.ObjectIdTools.toString(oid);
				DateTime now = DateTime.Now;
				SyteLio.ObjectId[] content = serviceCat_.listDataPartitionsAt(oid);
				if (listDataPartitionsAtTime_.ContainsKey(key))
				{
					listDataPartitionsAtTime_.Remove(key);
				}
				listDataPartitionsAtTime_.Add(key, now);
				if (listDataPartitionsAtMap_.ContainsKey(key))
				{
					listDataPartitionsAtMap_.Remove(key);
				}
				listDataPartitionsAtMap_.Add(key, content);
			}
			catch (Exception e)
			{
				ErrorReporting.ErrorUtil.ReportException(e);
			}
		}

		#endregion



		#region variables
		private WSCatalogImplService		serviceCat_;
		private Hashtable					listDataPartitionsAtTime_ = new Hashtable();
		private Hashtable					listDataPartitionsAtMap_ = new Hashtable();
		private Hashtable					listServiceBelowHash = new Hashtable();
		#endregion
	}
}
