using System;
using System.Collections;
using System.Net;


using EvnoRex.ConfigurationManager;
using EvnoRex.Controls;
using SyteLio.ErrorReporting;

namespace SyteLio.ServerAccess
{
	/// <summary>
	/// This is a cache class based on web reference.
	/// Each time a utilization of a web function might be costly,
	///		we cached the return of the function so 
	///		there will not have a actual call to the server on the subsequent operations.
	/// </summary>
	public class FacilitySetServiceCache
	{
		//access to the service method, cached
		private WSFacilitySetImplService facilityService_ = null;
		//keeps list of content descriptor for every facilityset
		//for checking if retrieving list content is necessary
		private Hashtable listContentTime_ = new Hashtable();
		//caches the actual list content descriptor retrieved from the server
		private Hashtable listContentMap_ = new Hashtable();

		/// <summary>
		/// A failure here is reported and warned about but not rethrown, so facilityService_ can
		/// stay null and every later call then fails inside its own catch.
		/// </summary>
		public FacilitySetServiceCache (string url, string userId, string userPwd)
		{
			try
			{
				facilityService_ = new WSFacilitySetImplService(url);
				facilityService_.Credentials = new NetworkCredential(userId, userPwd);
				// PreAuthenticate sends the credentials with each request after the first instead
				// of waiting for a challenge on every call.
				facilityService_.PreAuthenticate = true;
				// The timeout is in milliseconds and comes from configuration, with 30000 (30
				// seconds) as the default; a value that is not a number throws and is caught
				// below.
				facilityService_.Timeout = Convert.ToInt32(ConfigReader.GetValue("Timeout", "30000"));
			}
			catch (System.Exception e)
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
				Util.ShowWarningOnInternetException(e, false);
			}
		}//end of constructor FacilitySetServiceCache

		/// <summary>
		/// Return the Facility object with the specified objectId.
		/// </summary>
		public Facility getFacility(ObjectId oid)
		{
			// Logging is wrapped so that a failure in building the message cannot stop the call
			// itself.
			try
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>FacilitySetServiceCache.getFacility " 
					+ ObjectIdTools.toString(oid));
			}
			catch (Exception){}

			// Stays null when the call fails, so callers must treat null as a failure as well as
			// "not found".
			Facility result = null;
			DateTime before = DateTime.Now;

			try
			{
				result = facilityService_.getFacility(oid);
			}
			catch (System.Exception e)
			{
				Util.ShowWarningOnInternetException(e, true);

				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
			}

			// The elapsed time is logged whether or not the call succeeded, so a timeout shows up
			// as a duration near the configured limit.
			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>FacilitySetServiceCache.getFacility: " + diff.TotalMilliseconds + "ms");

			return result;
		}//end of function getFacility

		/// <summary>
		/// Delete the Facility object with the specifed objectId. Nothing is returned.
		/// </summary>
		public Facility deleteFacility(ObjectId oid)
		{
			try
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>FacilitySetServiceCache.deleteFacility " 
					+ ObjectIdTools.toString(oid));
			}
			catch (Exception){}

			// Never assigned, so this method always returns null even when the delete succeeds.
			Facility result = null;
			DateTime before = DateTime.Now;

			try
			{
				facilityService_.deleteFacility(oid);
				listContentTime_.Clear();
				listContentMap_.Clear();
			}
			catch (System.Exception e)
			{
				Util.ShowWarningOnInternetException(e, true);
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
			}

			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>FacilitySetServiceCache.deleteFacility: " + diff.TotalMilliseconds + "ms");

			// Delete errors cannot be told apart from success by the return value; only the
			// warning and the report show them.
			return result;
		}//end of function deleteFacility

		/// <summary>
		/// On the facility object with the specified objectId, replace
		///		identifying external id that is identical to the specified oldId with newId.
		/// </summary>
		public ObjectId updateExternalId(ObjectId serviceObjectOid, string currentId, string newId)
		{
			try
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>FacilitySetServiceCache.updateExternalId (" 
					+ currentId + ") to (" + newId + ")");
			}
			catch (Exception){}

			ObjectId result = null;
			DateTime before = DateTime.Now;

			try
			{
				// Returns null on failure, after the user has been shown a save warning.
				result = facilityService_.updateExternalId(serviceObjectOid, currentId, newId);
			}
			catch (System.Exception e)
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
				TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);
			}

			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>FacilitySetServiceCache.updateExternalId: " + diff.TotalMilliseconds + "ms");

			return result;
		}//end of function updateExternalId

		/// <summary>
		/// Return the Facility object with the specified external id.
		/// Return null if no such Facility object exists.
		/// </summary>
		public Facility getFacilityForExternalId(ObjectId serviceObjectOid, string id)
		{
			try
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>FacilitySetServiceCache.getFacilityForExternalId " 
					+ ObjectIdTools.toString(serviceObjectOid) + " , " + id);
			}
			catch (Exception){}

			DateTime before = DateTime.Now;
			Facility facility = null;

			try
			{
				// Failures here are reported silently with no warning to the user, so a network
				// error looks the same as "no such facility".
				facility = facilityService_.getFacilityForExternalId(serviceObjectOid, id);
			}
			catch (System.Exception e)
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
			}

			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>FacilitySetServiceCache.getFacilityForExternalId  " + diff.TotalMilliseconds + "ms");

			return facility;
		}//end of function getFacilityForExternalId

		/// <summary>
		/// Save the specified Facility object to the specified ObjectId in FacilitySet.
		/// If the specified ObjectId is null, a new Facility object is created.
		/// Return the ObjectId the saved Facility object is assigned to.
		/// </summary>
		public ObjectId saveFacility(ObjectId oid, Facility facility)
		{
			try
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>FacilitySetServiceCache.saveFacility " 
					+ ObjectIdTools.toString(oid));
			}
			catch (Exception){}

			DateTime before = DateTime.Now;
			ObjectId result = null;

			try
			{
				// A null oid asks the server to create a new facility, and the returned id is the
				// one to keep.
				result = facilityService_.saveFacility(oid, facility);
				listContentTime_.Clear();
				listContentMap_.Clear();
			}
			catch (System.Exception e)
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
				TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);
			}

			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>FacilitySetServiceCache.saveFacility  " + diff.TotalMilliseconds+ "ms");

			return result;
		}//end of function saveFacility

		/// <summary>
		/// List the Facility instances in FacilitySet.
		/// In ContentDescriptor instances, there is no time information.
		/// </summary>
		public ContentDescriptor[] listContent(ObjectId oid)
		{
			try
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>FacilitySetServiceCache.listContent " 
					+ ObjectIdTools.toString(oid));
			}
			catch (Exception){}

			DateTime before = DateTime.Now;
			string oidString = ObjectIdTools.toString(oid);

			//if oid is not cached, update at once.
			DateTime dtNow = DateTime.Now;
			
			// Unlike the transcriber cache, there is no age check: once an oid is listed, its
			// content is fetched again only after a save or delete clears the cache.
			if (!listContentTime_.Contains(oidString))
			{
				updateListContentCache(oid);
			}

			// If the fetch failed, no entry was stored and this indexer yields null.
			ContentDescriptor[] contentDescriptors = 
				(ContentDescriptor[])listContentMap_[oidString];

			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>FacilitySetServiceCache.listContent: " + diff.TotalMilliseconds + "ms");

			return contentDescriptors;
		}//end of function listContent

		/// <summary>
		/// Getting the latest list content.
		/// </summary>
		private void updateListContentCache(ObjectId oid)
		{
			string oidString = ObjectIdTools.toString(oid);
			DateTime dtNow = DateTime.Now;
			ContentDescriptor[] contentDescriptors = null;

			try
			{
				// The server call comes before either table is touched, so a failure leaves both
				// tables as they were and the next listContent tries again.
				contentDescriptors = facilityService_.listContent(oid);

				//update listContentTime_
				if (listContentTime_.ContainsKey(oidString)) 
				{
					listContentTime_.Remove(oidString);
				}
				// Remove then Add replaces the entry; Add alone would throw on a duplicate key.
				listContentTime_.Add(oidString, dtNow);

				//update listContentMap_
				if (listContentMap_.ContainsKey(oidString)) 
				{
					listContentMap_.Remove(oidString);
				}
				listContentMap_.Add(oidString, contentDescriptors);
			}
			catch (System.Exception e)
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
				// The message speaks of saving even though this path only reads a list.
				TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);
			}
		}//end of function updateListContentCache
	}//class FacilitySetServiceCache
}//namespace SyteLio.ServerAccess
