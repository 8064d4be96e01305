/*
 * Wraps a customer-set web-service proxy so each call is logged with its duration and failures are
 * reported instead of thrown. Most methods call the service directly and return null when it
 * fails, some after showing a warning. listContent alone caches: it keeps results per oid string
 * with a fetch time and refetches them through updateListContentCache once they are older than
 * Cache.OutdateMin minutes. The two cache tables are shared by all calls on an instance.
 */
using System;
using System.Collections;
using SyteLio.ErrorReporting;

namespace SyteLio.ServerAccess
{
	public class CustomerSetCache
	{
		public CustomerSetCache(string url, string userId, string userPwd)
		{
			// Unlike CatalogServiceCache, setup failures are caught here, including a bad
			// "Timeout" value. If the proxy itself fails to construct, the field stays null, and
			// every later call fails inside its own try block and takes its error path.
			try
			{
				customerService_ = new WSCustomerSetImplService(url);
				customerService_.Credentials = new System.Net.NetworkCredential(userId, userPwd);
				customerService_.PreAuthenticate = true;
				customerService_.Timeout = System.Convert.ToInt32(EvnoRex.ConfigurationManager.ConfigReader.GetValue("Timeout","30000"));
			}
			catch(Exception e)
			{
				ErrorReporting.ErrorUtil.ReportSilentException(e);
				EvnoRex.Controls.Util.ShowWarningOnInternetException(e, false);
			}
		}
		#region getCustomer
		public Customer getCustomer(ObjectId oid)
		{
			try
			{
				ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CustomerSetCache.getCustomer "+SyteLio.ObjectIdTools.toString(oid));
			}
			catch (Exception) {}

			Customer customer = null;
			DateTime	t0 = DateTime.Now;
			try
			{
				// On failure the warning helper and a silent report run and null is returned, so
				// null is the only sign of failure to the caller.
				customer = customerService_.getCustomer(oid);
			}
			catch (Exception e)
			{
				EvnoRex.Controls.Util.ShowWarningOnInternetException(e, true);
				ErrorUtil.ReportSilentException(e);
			}
			DateTime	t1 = DateTime.Now;
			TimeSpan	ts = t1 - t0;
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>CustomerSetCache.getCustomer: "+ts.TotalMilliseconds+"ms");
			return customer;
		}
		public Customer deleteCustomer(ObjectId oid)
		{
			try
			{
				ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CustomerSetCache.deleteCustomer "+SyteLio.ObjectIdTools.toString(oid));
			}
			catch (Exception) {}

			Customer customer = null;
			DateTime	t0 = DateTime.Now;
			try
			{
				// The service's reply is not kept: customer is never assigned, so this method
				// returns null whether or not the delete succeeded.
				customerService_.deleteCustomer(oid);
			}
			catch (Exception e)
			{
				EvnoRex.Controls.Util.ShowWarningOnInternetException(e, true);
				ErrorUtil.ReportSilentException(e);
			}
			DateTime	t1 = DateTime.Now;
			TimeSpan	ts = t1 - t0;
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>CustomerSetCache.deleteCustomer: "+ts.TotalMilliseconds+"ms");
			return customer;
		}

		public SyteLio.ObjectId updateExternalId(SyteLio.ObjectId serviceObjectOid, String currentId, String newId)
		{
			try 
			{
				ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CustomerSetCache.updateExternalId ("+currentId+") to ("+newId+")");
			}
			catch (Exception) {}

			SyteLio.ObjectId obj = null;
			DateTime	t0 = DateTime.Now;
			try
			{
				// A failed update shows a topmost message box asking the user to try again and
				// returns null.
				obj = customerService_.updateExternalId(serviceObjectOid, currentId, newId);
			}
			catch( Exception e)
			{
				ErrorReporting.ErrorUtil.ReportSilentException(e);
				EvnoRex.Controls.TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);			
			}
			DateTime	t1 = DateTime.Now;
			TimeSpan	ts = t1 - t0;
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>CustomerSetCache.updateExternalId: "+ts.TotalMilliseconds+"ms");
			return obj;
		}

		public SyteLio.Customer getCustomerForExternalId(SyteLio.ObjectId serviceObjectOid, string id) 
		{
			try 
			{
				ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CustomerSetCache.getCustomerForExternalId "+SyteLio.ObjectIdTools.toString(serviceObjectOid)+" , "+id);
			}
			catch (Exception) {}

			DateTime	t0 = DateTime.Now;
			SyteLio.Customer cust = null;
			try
			{
				// Failures are only reported silently, with no warning shown, and null is
				// returned.
				cust = customerService_.getCustomerForExternalId(serviceObjectOid, id);
			}
			catch (Exception e)
			{
				ErrorReporting.ErrorUtil.ReportSilentException(e);
			}
			DateTime	t1 = DateTime.Now;
			TimeSpan	ts = t1 - t0;
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>CustomerSetCache.getCustomerForExternalId  "+ts.TotalMilliseconds+"ms");
			return cust;
		}

		public SyteLio.ObjectId saveCustomer(SyteLio.ObjectId oid, SyteLio.Customer customer)
		{
			try
			{
				ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CustomerSetCache.saveCustomer "+SyteLio.ObjectIdTools.toString(oid));
			}
			catch (Exception) {}

			DateTime	t0 = DateTime.Now;
			SyteLio.ObjectId id = null;
			try
			{
				// Same failure handling as updateExternalId: a message box, then null.
				id = customerService_.saveCustomer(oid, customer);
			}
			catch( Exception e)
			{
				ErrorReporting.ErrorUtil.ReportSilentException(e);
				EvnoRex.Controls.TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);			
			}
			DateTime	t1 = DateTime.Now;
			TimeSpan	ts = t1 - t0;
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>CustomerSetCache.saveCustomer  "+ts.TotalMilliseconds+"ms");
			return id;
		}
		public SyteLio.ContentDescriptor[] listContent(ObjectId oid)
		{
			try
			{
				ErrorReporting.ErrorUtil.ReportSilentMsg(">>>CustomerSetCache.listContent "+SyteLio.ObjectIdTools.toString(oid));
			}
			catch (Exception) {}

			DateTime	t0 = DateTime.Now;

			// Keyed by the string form of the oid. The entry is refetched only when strictly older
			// than Cache.OutdateMin minutes.
			string key = SyteLio.ObjectIdTools.toString(oid);
			DateTime now = DateTime.Now;
			if (listContentTime_.Contains(key))
			{
				DateTime dt = (DateTime) listContentTime_[key];
				TimeSpan diff = now.Subtract(dt);
				if (diff.TotalMinutes > Cache.OutdateMin)
				{
					updateListContentCache(oid);
				}
			}
			else
			{
				updateListContentCache(oid);
			}
			// A missing key reads as null, so a failed first fetch returns null. If a refresh
			// fails, the older content is returned, and its old time keeps it stale, so the next
			// call tries again.
			SyteLio.ContentDescriptor[] cti = (SyteLio.ContentDescriptor[])listContentMap_[key];

			DateTime	t1 = DateTime.Now;
			TimeSpan	ts = t1 - t0;
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>CustomerSetCache.listContent: "+ts.TotalMilliseconds+"ms");
			return cti;
		}
		private void updateListContentCache(ObjectId oid)
		{
			string key = SyteLio.ObjectIdTools.toString(oid);
			DateTime now = DateTime.Now;
			try
			{
				// Fetched before either table is touched, so a failure leaves any existing entry
				// intact. A failure here shows the same save-failure message box as the save
				// methods.
				SyteLio.ContentDescriptor[] cti = customerService_.listContent(oid);
				if (listContentTime_.ContainsKey(key))
				{
					listContentTime_.Remove(key);
				}
				// Remove comes before Add because Hashtable.Add throws on a key already present.
				listContentTime_.Add(key, now);
				if (listContentMap_.ContainsKey(key))
				{
					listContentMap_.Remove(key);
				}
				listContentMap_.Add(key, cti);			
			}
			catch ( Exception e )
			{
				ErrorReporting.ErrorUtil.ReportSilentException(e);
				EvnoRex.Controls.TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);			
			}
		}
		#endregion

		private WSCustomerSetImplService	customerService_;
		/// <summary>
		/// Fetch times and content share the oid-string key and are written together only in
		/// updateListContentCache.
		/// </summary>
		private Hashtable					listContentTime_ = new Hashtable();
		private Hashtable					listContentMap_ = new Hashtable();
	}
}
