using System;
using System.Collections;

namespace SyteLio.ServerAccess
{
	/// <summary>
	/// Wraps the catalog web service. Every call logs its start and its elapsed time. Only
	/// listServicesBelow and listDataPartitionsAt keep results in per-instance hashtables.
	/// </summary>
	public class CatalogServiceCache
	{
		public CatalogServiceCache(string url, string userId, string userPwd)
		{
			serviceCat_ = new WSCatalogImplService(url);
			serviceCat_.Credentials = new System.Net.NetworkCredential(userId, userPwd);
			serviceCat_.PreAuthenticate = true;
			// Timeout is in milliseconds; with no "Timeout" setting it is 30000, i.e. 30 seconds.
			// A non-numeric setting makes this constructor throw, because Convert.ToInt32 is not
			// guarded here.
			serviceCat_.Timeout = System.Convert.ToInt32(EvnoRex.ConfigurationManager.ConfigReader.GetValue("Timeout","30000"));
		}

		public core.ContentDescriptor[] getDataPartitionContentBelow(core.ObjectId root)
		{
			// The entry log has its own empty catch, so a failure while formatting the id never
			// stops the call itself.
			try 
			{
				ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.getDataPartitionContentBelow "+core.ObjectIdTools.toString(root));
			}
			catch (Exception) {}

			DateTime	t0 = DateTime.Now;
			// This call is not cached and not guarded. A service failure reaches the caller, and
			// the timing line is then not written.
			core.ContentDescriptor[] result = serviceCat_.getDataPartitionContentBelow(root);
			DateTime	t1 = DateTime.Now;
			TimeSpan	ts = t1 - t0;
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>CatalogServiceCache.getDataPartitionContentBelow: "+ts.TotalMilliseconds+"ms");
			return result;
		}
		public core.ObjectId[] listServicesAt(string name, core.ObjectId oid)
		{
			try 
			{
				if (name == null)
				{
					ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.listServicesAt "+core.ObjectIdTools.toString(oid));
				}
				else
				{
					ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.listServicesAt "+name+" "+core.ObjectIdTools.toString(oid));
				}
			}
			catch (Exception) {}

			DateTime	t0 = DateTime.Now;
			// An oid with extension "8~Transcriptionist" gets null without a server call, and no
			// timing is logged. Callers must handle null.
			if (oid.extension == "8~Transcriptionist")
			{
				return null;
			}
			core.ObjectId[] result = serviceCat_.listServicesAt(name, oid);
			DateTime	t1 = DateTime.Now;
			TimeSpan	ts = t1 - t0;
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>CatalogServiceCache.listServicesAt: "+ts.TotalMilliseconds+"ms");
			return result;
		}

		public core.ObjectId[] listAllServicesBelow(string name, core.ObjectId oid)
		{
			try 
			{
				if (name == null)
				{
					ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.listAllServicesBelow "+core.ObjectIdTools.toString(oid));
				}
				else
				{
					ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.listAllServicesBelow "+name+" "+core.ObjectIdTools.toString(oid));
				}
			}
			catch (Exception) {}

			DateTime	t0 = DateTime.Now;
			if (oid.extension == "8~Transcriptionist")
			{
				return null;
			}
			core.ObjectId[] result = serviceCat_.listAllServicesBelow(name, oid);
			DateTime	t1 = DateTime.Now;
			TimeSpan	ts = t1 - t0;
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>CatalogServiceCache.listAllServicesBelow: "+ts.TotalMilliseconds+"ms");
			return result;
		}
		public core.ObjectId[] listServicesBelow(string name, core.ObjectId oid)
		{
			try 
			{
				if (name == null)
				{
					ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.listServicesBelow "+core.ObjectIdTools.toString(oid));
				}
				else
				{
					ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.listServicesBelow "+name+" "+core.ObjectIdTools.toString(oid));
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
				// Hashtable rejects null keys, so a null name is stored under the empty string;
				// null and "" share one entry.
				string key1 = name;
				if (key1 == null)
				{
					key1 = "";
				}
				core.ObjectId[] result = null;
				Hashtable h;
				// Two-level cache: the oid object first, then the name. Entries here never expire,
				// unlike listDataPartitionsAt.
				if (listServiceBelowHash.ContainsKey(oid))
				{
					h = (Hashtable)listServiceBelowHash[oid];
					if (h.ContainsKey(key1))
					{
						result = (core.ObjectId[])h[key1];
					}
				}
				else
				{
					listServiceBelowHash.Add(oid, new Hashtable());
				}
				if (result == null)
				{
					result = serviceCat_.listServicesBelow(name, oid);
					h = (Hashtable)listServiceBelowHash[oid];
					h.Add(key1, result);
				}
				DateTime	t1 = DateTime.Now;
				TimeSpan	ts = t1 - t0;
				ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>CatalogServiceCache.listServicesBelow: "+ts.TotalMilliseconds+"ms");
				return result;
			}
			catch (Exception ee)
			{
				ErrorReporting.ErrorUtil.ReportException(ee);
				return new core.ObjectId[0];
			}
		}
		public core.ObjectId[] listDataPartitionsAt(core.ObjectId oid)
		{
			try 
			{
				ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.listDataPartitionAt "+core.ObjectIdTools.toString(oid));
			}
			catch (Exception) {}

			DateTime	t0 = DateTime.Now;

			#region key
			string key = core.ObjectIdTools.toString(oid);
			DateTime	now = DateTime.Now;
			// The entry is refetched only when strictly older than EvnoRex.Cache.OutdateMin
			// minutes. With 10, an entry 10 minutes old is reused and one 10.5 minutes old is
			// refetched.
			if (listDataPartitionsAtTime_.ContainsKey(key))
			{
				DateTime dt = (DateTime) listDataPartitionsAtTime_[key];
				TimeSpan diff = now.Subtract(dt);
				if (diff.TotalMinutes > EvnoRex.Cache.OutdateMin)
				{
					updateListDataPartitionsAtCache(oid);
				}
			}
			else
			{
				updateListDataPartitionsAtCache(oid);
			}
			// After a failed refresh the older content is returned. If no fetch ever succeeded,
			// this is null.
			core.ObjectId[] content = (core.ObjectId[]) listDataPartitionsAtMap_[key];
			#endregion

			DateTime	t1 = DateTime.Now;
			TimeSpan	ts = t1 - t0;
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>CatalogServiceCache.listDataPartitionsAt: "+ts.TotalMilliseconds+"ms");
			return content;
		}

		#region updateListDataPartitionsAtCache
		/// <summary>
		/// The server is asked before either table is touched, so a failure leaves the time and the
		/// content as they were. Errors are reported, not rethrown.
		/// </summary>
		private void updateListDataPartitionsAtCache(core.ObjectId oid)
		{
			try 
			{
				string key = core.ObjectIdTools.toString(oid);
				DateTime now = DateTime.Now;
				core.ObjectId[] content = serviceCat_.listDataPartitionsAt(oid);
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
