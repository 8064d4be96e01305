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
	public class TranscriberSetCache
	{	
		//access to the service method, cached
		private WSTranscriberSetImplService transcriberSet_ = null;
		//keeps list of content descriptor for every transcriberset
		//for checking if retrieving list content is necessary
		private Hashtable listContentTime_ = new Hashtable();
		//caches the actual list content descriptor retrieved from the server
		private Hashtable listContentMap_ = new Hashtable();
		//string: oid
		//object: transcriberProfile object
		private Hashtable profileHash = new Hashtable();

		public TranscriberSetCache (string url, string userId, string userPwd)
		{
			try
			{
				// A failure here leaves transcriberSet_ null, and each call below is then caught
				// as an exception.
				transcriberSet_ = new WSTranscriberSetImplService(url);
				transcriberSet_.Credentials = new NetworkCredential(userId, userPwd);
				transcriberSet_.PreAuthenticate = true;
				transcriberSet_.Timeout = Convert.ToInt32(ConfigReader.GetValue("Timeout", "30000"));
			}
			catch (System.Exception e)
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
				Util.ShowWarningOnInternetException(e, false);
			}
		}//end of constructor TranscriberSetCache

		/// <summary>
		/// Return the TranscriberProfile object corresponding to the specified external id.
		/// Return null if it could not be retrieved.
		/// </summary>
		public TranscriberProfile getTranscriberByExternalId (ObjectId oid, string id)
		{
			try
			{
				// The log label names a different method; the timing line below carries the right
				// name.
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>TranscriberSetCache.listDataPartitionAt " 
					+ ObjectIdTools.toString(oid) + " " + id);
			}
			catch (Exception){}

			DateTime before = DateTime.Now;
				
			TranscriberProfile result = null;
			try
			{
				result = transcriberSet_.getTranscriberByExternalId(oid, id);
			}
			catch (System.Exception e)
			{
				
				Util.ShowWarningOnInternetException(e, true);
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
			}

			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
					">>>>TranscriberSetCache.getTranscriberByExternalId: " + diff.TotalMilliseconds + "ms");
				
			return result;	
		}//end of function getTranscriberByExternalId

		/// <summary>
		/// Returns the TranscriberProfile object corresponding to the specified object id. 
		/// Return null if no transcriber with that id exists.
		/// </summary>
		public TranscriberProfile getTranscriber(ObjectId oid)
		{
			try
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>TranscriberSetCache.getTranscriber " 
					+ ObjectIdTools.toString(oid));
			}
			catch (Exception){}

			DateTime before = DateTime.Now;

			TranscriberProfile profile = null;
			// Profiles are cached without an expiry, so changes made on the server are not seen
			// until a new TranscriberSetCache is created.
			if (profileHash.Contains(oid))
			{
				// The key is the ObjectId itself, not its string form, so a hit depends on how
				// ObjectId implements equality.
				profile = (TranscriberProfile)profileHash[oid];
			}
			else
			{
				try
				{
					profile = transcriberSet_.getTranscriber(oid);
					// Runs only after a successful fetch, so failures are not cached; a null
					// result from the server is cached, though, and returned again without a call.
					profileHash.Add(oid, profile);
				}
				catch (System.Exception e)
				{
					Util.ShowWarningOnInternetException(e, true);
					SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
				}
			}
			
			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>TranscriberSetCache.getTranscriber: " + diff.TotalMilliseconds + "ms");

			return profile;
		}//end of function getTranscriber

		/// <summary>
		/// Delete the Transcriber object corresponding to the specified object id. 
		/// </summary>
		public void deleteTranscriber(ObjectId oid)
		{
			try
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>TranscriberSetCache.deleteTranscriber " 
					+ ObjectIdTools.toString(oid));
			}
			catch (Exception){}

			DateTime before = DateTime.Now;

			//now oid is not necessarily transcriber
			outdateListContentCache(ObjectIdTools.toString(oid));

			try
			{
				transcriberSet_.deleteTranscriber(oid);
				profileHash.Remove(oid);
			}
			catch (System.Exception e)
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
				// The cached profile is kept when the delete fails.
				TopMostOkMessageBox.Show("Warning", "Could not delete data from the server.  Please try again.", true);
			}

			
			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>TranscriberSetCache.deleteTranscriber: " + diff.TotalMilliseconds + "ms");
		}//end of function deleteTranscriber

		/// <summary>
		/// Save the specified Transcriber object to the specified ObjectId in TranscriberSet. 
		/// Return the objectId of the stored Transcriber, or null if it could not be saved.
		/// </summary>
		public ObjectId saveTranscriber(ObjectId oid, TranscriberProfile tp)
		{
			try
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>TranscriberSetCache.saveTranscriber " 
					+ ObjectIdTools.toString(oid));
			}
			catch (Exception){}
			
			DateTime before = DateTime.Now;

			//oid may be null. it means it is not necessary that oid is transcriber oid.
			outdateListContentCache(ObjectIdTools.toString(oid));

			ObjectId result = null;
			try
			{
				result = transcriberSet_.saveTranscriber(oid, tp);
				if (oid != null)
				{
					profileHash.Remove(oid);
				}
			}
			catch (System.Exception e)
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
				TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);
			}

			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>TranscriberSetCache.saveTranscriber: " + diff.TotalMilliseconds + "ms");

			return result;
		}//end of function saveTranscriber

		/// <summary>
		/// List the Transcriber instances in TranscriberSet.
		/// In ContentDescriptor instances, there is no time information.
		/// </summary>
		public ContentDescriptor[] listContent(ObjectId oid)
		{
			try
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>TranscriberSetCache.listContent " 
					+ ObjectIdTools.toString(oid));
			}
			catch (Exception){}

			DateTime before = DateTime.Now;
			string oidString = ObjectIdTools.toString(oid);
				
			//if oid is not cached, update at once.
			//if oid is cached, check the cachedtime for its lifespan.
			//			(using lifespan until better identification appears)
			//		if it has expired, update.
			//		if it hasn't, use the cache.
			DateTime dtNow = DateTime.Now;
			if (listContentTime_.Contains(oidString))
			{	
				DateTime dt = (DateTime)listContentTime_[oidString];
				TimeSpan ts = dtNow.Subtract(dt);

				// With OutdateMin = 1, an entry saved at 10:00:00 is used until 10:01:00 and is
				// fetched again on the first call after that.
				if (ts.TotalMinutes > Cache.OutdateMin)
				{
					updateListContentCache(oid);	
				}
			}
			else
			{
				updateListContentCache(oid);				
			}
			
			ContentDescriptor[] contentDescriptors = 
				(ContentDescriptor[])listContentMap_[oidString];

			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>TranscriberSetCache.listContent: " + diff.TotalMilliseconds + "ms");

			return contentDescriptors;
		}//end of function listContent

		/// <summary>
		/// Getting the latest list content, call on if outdated.
		/// </summary>
		private void updateListContentCache(ObjectId oid)
		{
			DateTime before = DateTime.Now;
			//if it is inside this function, the asked content is outdated.
			//update it.  update time as well.
			string oidString = ObjectIdTools.toString(oid);
			DateTime dtNow = DateTime.Now;
			ContentDescriptor[] contentDescriptors = null;

			try
			{
				// Unlike the facility cache, the tables are updated even when this call fails, so
				// a null listing is cached under a fresh time and served for the next minute.
				contentDescriptors = transcriberSet_.listContent(oid);
			}
			catch (System.Exception e)
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
				TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);
			}
		
			//update listContentTime_
			if (listContentTime_.ContainsKey(oidString)) 
			{
				listContentTime_.Remove(oidString);
			}
			// Stores the time taken before the call, so a slow response shortens the time the
			// listing stays cached.
			listContentTime_.Add(oidString, dtNow);

			//update listContentMap_
			if (listContentMap_.ContainsKey(oidString)) 
			{
				listContentMap_.Remove(oidString);
			}
			listContentMap_.Add(oidString, contentDescriptors);

			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>TranscriberSetCache.updateListContentCache: " + diff.TotalMilliseconds + "ms");
		}//end of function updateListContentCache

		/// <summary>
		/// Since the key may not be in the list, find in the cached data if that exists.
		/// </summary>
		public void outdateListContentCache(string key)
		{
			//if in, outdate it
			if (listContentTime_.Contains(key))
			{
				//outdate the corresponding fileset
				listContentTime_.Remove(key);
				// Setting DateTime.MinValue rather than removing the key keeps the listing in
				// listContentMap_ while forcing listContent to fetch again, because the age is
				// then always larger than OutdateMin.
				listContentTime_.Add(key, DateTime.MinValue);
			}
			else
			{
				//if not in, must look inside every contentdescriptors to find occurances of the key.
				//first getting the content descriptors hashed with the key of file set object id.
				foreach (string fileSetOid in listContentTime_.Keys)
				{
					//for each content descriptors, look at the contentdescriptor if it has the key
					ContentDescriptor[] descriptors = (ContentDescriptor[])listContentMap_[fileSetOid];
					// A null entry comes from a failed fetch and is skipped.
					if (descriptors != null)
					{
						foreach (ContentDescriptor cd in descriptors)
						{
							// A key can name a listed member instead of a set, so each cached
							// listing is searched for it.
							if (ObjectIdTools.toString(cd.objectId) == key)
							{
								// Changing listContentTime_ while enumerating its Keys would make
								// the next step of the enumeration throw, so the method returns
								// straight after the first match; only that one set is marked
								// outdated.
								listContentTime_.Remove(fileSetOid);
								listContentTime_.Add(fileSetOid, DateTime.MinValue);
								return;
							}
						}
					}
				}
			}
		}//end of function outdateListContentCache
	}//class TranscriberSetCache
}//namespace SyteLio.ServerAccess
