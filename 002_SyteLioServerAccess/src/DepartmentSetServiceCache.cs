/*
 * Wraps a department web-service proxy built with the given credentials and timeout, logs the
 * start and the elapsed milliseconds of each call, and turns failures into a silent report
 * (sometimes with a warning box) and a null result. Content lists from listContent are cached per
 * object id string. listContentTime_ holds when each list was fetched and listContentMap_ holds
 * the array. saveDepartment and deleteDepartment mark a cached list stale through
 * outdateListContentCache before they call the server, so the next listContent for that key
 * fetches it again.
 */
using System;
using System.Net;
using System.Collections;
using SyteLio.ErrorReporting;

namespace SyteLio.ServerAccess
{
	/// <summary>
	/// Summary description for DepartmentSetServiceCache.
	/// </summary>
	public class DepartmentSetServiceCache
	{
		/// <summary>
		/// Stays null if the constructor failed before assigning it; every call on it sits inside a
		/// try block, so the resulting exception is reported like a server failure.
		/// </summary>
		WSDepartmentSetImplService departmentService_;
		
		/// <summary>
		/// Keyed by ObjectIdTools.toString of the listed object; the value is the fetch time, or
		/// DateTime.MinValue once the entry is marked stale. Only presence and MinValue are
		/// checked, so an entry never ages out by time.
		/// </summary>
		private Hashtable listContentTime_ = new Hashtable();
		private Hashtable listContentMap_ = new Hashtable();

		
		/// <summary>
		/// Creates an object to access the department service.
		/// </summary>
		public DepartmentSetServiceCache(string url, string userId, string userPwd)
		{
			try
			{
				this.departmentService_ = new WSDepartmentSetImplService(url);
				this.departmentService_.Credentials = new NetworkCredential(userId,userPwd);
				this.departmentService_.PreAuthenticate = true;
				// The timeout, in milliseconds, comes from the "Timeout" setting with "30000"
				// passed as the fallback; a non-numeric value makes Convert.ToInt32 throw, and the
				// catch below leaves the proxy without that timeout.
				this.departmentService_.Timeout = Convert.ToInt32(EvnoRex.ConfigurationManager.ConfigReader.GetValue("Timeout","30000"));
			}
			catch (Exception e)
			{
				ErrorUtil.ReportSilentException(e);
				EvnoRex.Controls.Util.ShowWarningOnInternetException(e,false);
			}
		}
		/// <summary>
		/// See description in JobControl.idl
		/// </summary>
		public Department getDepartment(ObjectId oid)
		{
			// Logging is wrapped so that a failure while building the message, for example in
			// ObjectIdTools.toString, does not block the server call.
			try
			{
				ErrorUtil.ReportSilentMsg(">>>DepartmentSetServiceCache.getDepartment "+ObjectIdTools.toString(oid));
			}
			catch (Exception)
			{}
			DateTime tstart = DateTime.Now;
			Department department = null;
			try
			{
				// On any failure the method still logs the time and returns null.
				department = this.departmentService_.getDepartment(oid);
			}
			catch (Exception e)
			{
				EvnoRex.Controls.Util.ShowWarningOnInternetException(e,true);
				ErrorUtil.ReportSilentException(e);
			}
			DateTime tend = DateTime.Now;
			TimeSpan t = tend-tstart;
			ErrorUtil.ReportSilentMsg(">>>>DepartmentSetServiceCache.getDepartment: "+t.TotalMilliseconds+"ms");
			return(department);
		}

		/// <summary>
		/// See description in JobControl.idl
		/// </summary>
		public ObjectId updateExternalId(ObjectId serviceObjectOid, string currentId, string newId)
		{
			try
			{
				ErrorUtil.ReportSilentMsg(">>>DepartmentSetServiceCache.updateExternalId ("+currentId+") to ("+newId+")");
			}
			catch (Exception)
			{}
			ObjectId id = null;
			DateTime tstart = DateTime.Now;
			try
			{
				id = this.departmentService_.updateExternalId(serviceObjectOid, currentId, newId);
			}
			catch (Exception e)
			{
				ErrorUtil.ReportSilentException(e);
				EvnoRex.Controls.TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);
			}
			DateTime tend = DateTime.Now;
			TimeSpan t = tend-tstart;
			ErrorUtil.ReportSilentMsg(">>>>DepartmentSetServiceCache.updateExternalId: "+t.TotalMilliseconds+"ms");
			return(id);
		}

		public ObjectId saveDepartment(ObjectId oid, Department department)
		{
			try
			{
				ErrorUtil.ReportSilentMsg(">>>DepartmentSetServiceCache.saveDepartment "+ObjectIdTools.toString(oid));
			}
			catch (Exception)
			{}
			DateTime tstart = DateTime.Now;
			// The cached list is marked stale before the save is tried, so it is fetched again on
			// the next listContent even if the save fails.
			this.outdateListContentCache(ObjectIdTools.toString(oid));
			ObjectId did = null;
			try
			{
				did = this.departmentService_.saveDepartment(oid, department);
			}
			catch (Exception e)
			{
				ErrorUtil.ReportSilentException(e);
				EvnoRex.Controls.TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);
			}
			DateTime tend = DateTime.Now;
			TimeSpan t = tend-tstart;
			ErrorUtil.ReportSilentMsg(">>>>DepartmentSetServiceCache.saveDepartment  "+t.TotalMilliseconds+"ms");
			return(did);
		}

		public void deleteDepartment(ObjectId oid)
		{
			try
			{
				ErrorUtil.ReportSilentMsg(">>>DepartmentSetServiceCache.deleteDepartment "+ObjectIdTools.toString(oid));
			}
			catch (Exception)
			{}
			DateTime tstart = DateTime.Now;
			this.outdateListContentCache(ObjectIdTools.toString(oid));
			try
			{
				this.departmentService_.deleteDepartment(oid);
			}
			catch (Exception e)
			{
				ErrorUtil.ReportSilentException(e);
				EvnoRex.Controls.TopMostOkMessageBox.Show("Warning", "Could not delete data from the server.  Please try again.", true);
			}
			DateTime tend = DateTime.Now;
			TimeSpan t = tend-tstart;
			ErrorUtil.ReportSilentMsg(">>>>DepartmentSetServiceCache.deleteDepartment  "+t.TotalMilliseconds+"ms");
		}

		public Department getDepartmentForExternalId(ObjectId serviceObjectOid, string id)
		{
			try
			{
				ErrorUtil.ReportSilentMsg(">>>DepartmentSetServiceCache.getDepartmentForExternalId "+ObjectIdTools.toString(serviceObjectOid)+" , "+id);
			}
			catch (Exception)
			{}
			DateTime tstart = DateTime.Now;
			Department department = null;
			try
			{
				// Unlike the other calls, a failure here is only reported silently, with no
				// warning shown.
				department = this.departmentService_.getDepartmentForExternalId(serviceObjectOid,id);
			}
			catch (Exception e)
			{
				ErrorUtil.ReportSilentException(e);
			}
			DateTime tend = DateTime.Now;
			TimeSpan t = tend-tstart;
			ErrorUtil.ReportSilentMsg(">>>>DepartmentSetServiceCache.getDepartmentForExternalId  "+t.TotalMilliseconds+"ms");
			return(department);
		}


		public ContentDescriptor [] listContent(ObjectId oid)
		{
			try
			{
				ErrorUtil.ReportSilentMsg(">>>DepartmentSetServiceCache.listContent "+ObjectIdTools.toString(oid));
			}
			catch (Exception)
			{}
			DateTime tstart = DateTime.Now;
			string key = ObjectIdTools.toString(oid);

            // A list is fetched when its key was never loaded or was marked stale with
            // DateTime.MinValue; otherwise the cached array is returned with no server call.
            if (!listContentTime_.Contains(key) || (DateTime)listContentTime_[key] == DateTime.MinValue)
            {
                this.updateListContentCache(oid);
            }
            // If the fetch failed, this is the earlier array for a stale key, or null, which the
            // Hashtable indexer gives for a key never loaded.
            ContentDescriptor[] cds = (ContentDescriptor[])listContentMap_[key];
            DateTime tend = System.DateTime.Now;
			TimeSpan t = tend-tstart;
			ErrorUtil.ReportSilentMsg(">>>>DepartmentSetServiceCache.listContent: "+t.TotalMilliseconds+"ms");
			return(cds);
		}
		/// <summary>
		/// Fetches the list and replaces both entries for the key; each Remove comes before its Add
		/// because Hashtable.Add throws on an existing key. The time is taken before the call, and
		/// neither table changes if the call throws.
		/// </summary>
		private void updateListContentCache(ObjectId oid)
		{
			string key = ObjectIdTools.toString(oid);
			try
			{
				DateTime now = DateTime.Now;
				ContentDescriptor [] cds = this.departmentService_.listContent(oid);
				if (this.listContentTime_.ContainsKey(key))
				{
					this.listContentTime_.Remove(key);
				}
				this.listContentTime_.Add(key, now);

				if (this.listContentMap_.ContainsKey(key))
				{
					this.listContentMap_.Remove(key);
				}
				this.listContentMap_.Add(key, cds);
			}
			catch (Exception e)
			{
				ErrorUtil.ReportSilentException(e);
				EvnoRex.Controls.TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);
			}
		}

		/// <summary>
		/// Takes either the key of a cached list or the id of an object listed inside one. A direct
		/// key is marked stale at once; otherwise the first cached list holding a descriptor with
		/// that object id is marked stale. A key found in neither way changes nothing.
		/// </summary>
		public void outdateListContentCache(string key)
		{
			if (this.listContentTime_.Contains(key))
			{
				this.listContentTime_.Remove(key);
				this.listContentTime_.Add(key, DateTime.MinValue);
			}
			else
			{
				foreach (string k in listContentTime_.Keys)
				{
					ContentDescriptor [] cds = (ContentDescriptor [])this.listContentMap_[k];
					// A stored list may be null if the server returned null. Such an entry is
					// skipped.
					if (cds == null)
					{
						continue;
					}
					foreach (ContentDescriptor cd in cds)
					{
						if (ObjectIdTools.toString(cd.objectId) == key)
						{
							this.listContentTime_.Remove(k);
							this.listContentTime_.Add(k, DateTime.MinValue);
							// Returning right away ends the search at the first matching list, and
							// it also keeps the foreach from advancing over listContentTime_ after
							// the table was changed, which a Hashtable enumerator rejects.
							return;
						}
					}
				}
			}
		}
	}
}
