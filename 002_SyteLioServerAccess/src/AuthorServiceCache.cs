/*
 * Puts client-side caches in front of two remote author services. authorHash_ keeps each fetched
 * or saved AuthorProfile under the string form of its oid and never expires it. listContentMap_
 * and listContentTime_ keep each listing together with the time it was fetched. listContent
 * refetches a listing once it is older than Cache.OutdateMin minutes, and listAuthorContent once
 * it is older than Cache.LongOutdateMin. Save, reload and delete first call
 * outdateListContentCache, which sets the affected listing's time to DateTime.MinValue so the next
 * read fetches it again. On failure some methods report and rethrow, while others report, show a
 * warning box and return null.
 */
#region references
using System;
using System.Collections;
using System.Net;
using System.Diagnostics;
using System.Collections.Generic;
using System.Web.Services.Protocols;

using EvnoRex;
using EvnoRex.Controls;
using EvnoRex.ConfigurationManager;


using SyteLio.ErrorReporting;  
#endregion

namespace SyteLio.ServerAccess
{
	/// <summary>
	/// This is the client interface to a remote AuthorSetImpl that contains
	///	AuthorProfiles while providing cacheing.
	/// </summary>
	public class AuthorServiceCache 
	{
		private WSAuthorSetImplService authorService_ = null;
		private WSAuthorControlImplService authorControl_ = null;
		/// <summary>
		/// Holds both ContentDescriptor[] and AuthorDescriptor[] values under the same string keys,
		/// so listContent and listAuthorContent on one oid overwrite each other's entry;
		/// listAuthorContent fetches again when the entry is not an AuthorDescriptor[].
		/// </summary>
		private Hashtable listContentTime_ = new Hashtable();
		/// <summary>
		/// Keyed by ObjectIdTools.toString of the oid that was listed, the same key used in
		/// listContentTime_. A listing's time only moves when a fetch succeeds or when it is
		/// outdated.
		/// </summary>
		private Hashtable listContentMap_ = new Hashtable();
		private Hashtable authorHash_ = new Hashtable();

		public AuthorServiceCache(string AuthorSetUrl, string AuthorControlUrl,string userId, string userPwd)
		{
			// A failure here is reported and a warning is shown instead of throwing, so the object
			// is still created with any client not yet assigned left null.
			try 
			{
				authorService_ = new WSAuthorSetImplService(AuthorSetUrl);
				authorService_.Credentials = new System.Net.NetworkCredential(userId,userPwd);
				authorService_.PreAuthenticate = true;
				authorService_.Timeout = Convert.ToInt32(ConfigReader.GetValue("Timeout","30000"));

				authorControl_ = new WSAuthorControlImplService(AuthorControlUrl);
				authorControl_.Credentials = new System.Net.NetworkCredential(userId,userPwd);
				authorControl_.PreAuthenticate = true;
				authorControl_.Timeout = Convert.ToInt32(ConfigReader.GetValue("Timeout","30000"));
			}
			catch ( Exception e ) {
				// this exception should not propagate to the client code
				ErrorUtil.ReportSilentException(e);
				Util.ShowWarningOnInternetException(e, false);
			}			
		}

        /// <summary>
        /// Returns the control client exactly as the constructor left it, which is null if its
        /// construction failed.
        /// </summary>
        public WSAuthorControlImplService getAuthorControl()
        {
            return authorControl_;
        }
		
		/** Updates the external id of a profile. */
		public ObjectId updateExternalId(ObjectId serviceObjectOid, 
			string currentId, string newId)
		{ 

			// The log message sits in an empty try/catch so that a logging failure never stops the
			// remote call. The same guard is used at the top of the other methods.
			try
			{
				ErrorUtil.ReportSilentMsg(">>>AuthorServiceCache.updateExternalId (" + 
					currentId + ") to (" + newId + ")");
			}
			catch (Exception)
			{
			}

			ObjectId result = null;

			// The elapsed time is logged in finally, so it is recorded even when the call throws.
			// The exception is then rethrown to the caller after being reported.
			DateTime startTime = DateTime.Now;
			try 
			{
				result = authorService_.updateExternalId(serviceObjectOid, 
					currentId, newId);
			}
			catch (Exception e) 
			{
				ErrorUtil.ReportSilentException(e);
				throw e;
			}
			finally 
			{
				DateTime endTime = DateTime.Now;
				TimeSpan difftime = endTime - startTime;				
                                ErrorUtil.ReportSilentMsg(">>>>AuthorServiceCache.updateExternalId: " + difftime.TotalMilliseconds + "ms");
			}
			return result;
		}
		
		/** save a particular profile and returns oid */
		public ObjectId saveAuthorProfile(ObjectId oid, AuthorProfile profile)
		{
            try {
                ErrorUtil.ReportSilentMsg(">>>AuthorServiceCache.saveAuthorProfile " + ObjectIdTools.toString(oid));
            }
            catch (Exception) {
            }
            // get the time
            Stopwatch sw = new Stopwatch();
            sw.Start();

			// The listing is outdated before the save, so the next listing read refetches even if
			// the save fails.
			outdateListContentCache(ObjectIdTools.toString(oid));
			ObjectId result = null; 
			try 
			{
				result = authorService_.saveAuthorProfile(oid, profile);
				// When a profile has no objectId yet, it takes the oid the server returned. The
				// cache key on the next line is then the server-assigned id.
				if (profile.objectId == null)
				{
					profile.objectId = result;
				}
				// The indexer adds or replaces the entry, whereas Add would throw on a key that is
				// already present.
				authorHash_[ObjectIdTools.toString(profile.objectId)] = profile;
			}
			catch (Exception e) 
			{
				ErrorUtil.ReportSilentException(e);
				// A failed save is not thrown: the user sees a warning, and null is returned.
				TopMostOkMessageBox.Show("Warning","Could not save the profile to the server.  Please try saving again.",true);
			}
			
			// log time
			sw.Stop();
			ErrorUtil.ReportSilentMsg(">>>>AuthorServiceCache.saveAuthorProfile: " + sw.ElapsedMilliseconds + "ms");
			
			return result;
		}

		/*
		 * Update the author profile hash with the latest values.
		 */
		public void reloadAuthorProfileInCache(ObjectId oid)
		{
            try {
                ErrorUtil.ReportSilentMsg(">>>AuthorServiceCache.updateAuthorProfileCache " + ObjectIdTools.toString(oid));
            }
            catch (Exception) {
            }
            // get the time
            Stopwatch sw = new Stopwatch();
            sw.Start();

			outdateListContentCache(ObjectIdTools.toString(oid));
			try 
			{
				// Fetches the profile again and replaces the cached one. On failure the old cached
				// profile stays.
				AuthorProfile profile = authorService_.getAuthorProfile(oid);
				authorHash_[ObjectIdTools.toString(oid)] = profile;
			}
			catch (Exception e) 
			{
				ErrorUtil.ReportSilentException(e);
				TopMostOkMessageBox.Show("Warning","Could not save the profile to the server.  Please try saving again.",true);
			}
			
			// log time
			sw.Stop();
			ErrorUtil.ReportSilentMsg(">>>>AuthorServiceCache.updateAuthorProfileCache: " + sw.ElapsedMilliseconds + "ms");
		}
		/** get particular profile */
		public AuthorProfile getAuthorProfile(ObjectId oid)
		{
            try {
                ErrorUtil.ReportSilentMsg(">>>AuthorServiceCache.getAuthorProfile " + ObjectIdTools.toString(oid));
            }
            catch (Exception) {
            }
            // get the time
            Stopwatch sw = new Stopwatch();
            sw.Start();

			AuthorProfile result = null;

			try
			{
				// On a cache hit the server is not contacted. On a miss the profile is fetched and
				// added. Add cannot hit a duplicate key here, because Contains was just false.
				if (authorHash_.Contains(ObjectIdTools.toString(oid)))
				{
					result = (AuthorProfile)authorHash_[ObjectIdTools.toString(oid)];
				}
				else
				{
					result = authorService_.getAuthorProfile(oid);
					authorHash_.Add(ObjectIdTools.toString(oid),result);
				}
			}
			catch (Exception e) 
			{
				// On failure the result stays null and nothing is cached, so the next call asks
				// the server again.
				Util.ShowWarningOnInternetException(e,true);
				ErrorUtil.ReportSilentException(e);
			}
			
			// log time
			sw.Stop();
			ErrorUtil.ReportSilentMsg(">>>>AuthorServiceCache.getAuthorProfile: " + sw.ElapsedMilliseconds + "ms");

			return result;
		}
		
		/** delete the particular profile */
		public void deleteAuthorProfile(ObjectId oid)
		{
            try {
                ErrorUtil.ReportSilentMsg(">>>AuthorServiceCache.deleteAuthorProfile " + ObjectIdTools.toString(oid));
            }
            catch (Exception) {
            }
            // make sure cache is clean
			// get the time
            DateTime startTime = DateTime.Now;
                   
			// The listing is outdated before the delete, but the profile is removed from
			// authorHash_ only after the remote delete succeeds. A failure is rethrown.
			outdateListContentCache(ObjectIdTools.toString(oid));
			try 
			{
				authorService_.deleteAuthorProfile(oid);
				if (authorHash_.Contains(ObjectIdTools.toString(oid)))
				{
					authorHash_.Remove(ObjectIdTools.toString(oid));
				}
			}
			catch (Exception e) 
			{
				ErrorUtil.ReportSilentException(e);
				throw e;				
			}
			finally 
			{	
				// get the time
                DateTime endTime = DateTime.Now;
				TimeSpan difftime = endTime - startTime;

                ErrorUtil.ReportSilentMsg(">>>>AuthorServiceCache.deleteAuthorProfile: " + difftime.TotalMilliseconds + "ms");
			}
		}
		
		public void setAuthorStatus(ObjectId serviceOid, ObjectId authorOid, int status)
		{
			try 
			{
				// After the server accepts the status, the matching descriptor in the listing
				// cached under serviceOid is changed in place, so the cached listing shows the new
				// status without a refetch or a change to its timestamp. A descriptor matches when
				// both its root and extension are equal to authorOid's, and only the first match
				// is updated. If the cached entry is missing or is a ContentDescriptor[], the
				// as-cast gives null and nothing changes.
				this.authorControl_.setAuthorStatus(authorOid, status);
				
				// update the list content cache
				AuthorDescriptor[] ads = listContentMap_[ObjectIdTools.toString(serviceOid)] as AuthorDescriptor[];
				if (ads != null)
				{
					foreach (AuthorDescriptor ad in ads)
					{
						if (ad.objectId.root.Equals(authorOid.root) && ad.objectId.extension.Equals(authorOid.extension))
						{
							ad.authorStatus = status;
							break;
						}
					}
				}
			} 
			catch (Exception e) 
			{
				ErrorUtil.ReportSilentException(e);
				throw e;					
			}
		}
		
		/** gets one possible author object id, associated with a profile.  In 
		 *	particular, only one external id can exist within a specific service, so
		 *	the service object id must be specified. */ 
		public AuthorProfile getAuthorProfileForExternalId( 
			ObjectId serviceObjectOid, string eid)
		{
			try 
			{
				// A failure is reported and also yields null, the same value a caller gets for a
				// lookup that finds nothing.
				return authorService_.getAuthorProfileForExternalId(
					serviceObjectOid, eid);
			} 
			catch (Exception e) 
			{
				ErrorUtil.ReportSilentException(e);
				return null;
			}
		}
		
		/** listContent of AuthorSetImpl configuration for a particular oid */
		public ContentDescriptor[] listContent(ObjectId oid)
		{ 
			
            try {
                ErrorUtil.ReportSilentMsg(">>>AuthorServiceCache.listContent " + ObjectIdTools.toString(oid));
            }
            catch (Exception) {
            }

            DateTime startTime = DateTime.Now;
			
			// update list content cache
			string skey = ObjectIdTools.toString(oid);
			DateTime curTime = DateTime.Now;
			// A listing with no timestamp is fetched. One whose timestamp was set to
			// DateTime.MinValue by outdateListContentCache spans so many minutes that it is always
			// refetched.
			if (listContentTime_.Contains(skey))
			{
				DateTime cachedTime = (DateTime)listContentTime_[skey];
				TimeSpan span = curTime.Subtract(cachedTime);
				if (span.TotalMinutes > Cache.OutdateMin)
				{
					updateListContentCache(oid);
				}
			}
			else
			{
				updateListContentCache(oid);
			}
			
			// If the fetch failed and no entry was ever stored, the lookup gives null and null is
			// returned.
			ContentDescriptor[] ms = (ContentDescriptor[])listContentMap_[skey];
				
			DateTime endTime = DateTime.Now;
			TimeSpan difftime = endTime - startTime;
			
                        ErrorUtil.ReportSilentMsg(">>>>AuthorServiceCache.listContent: " + difftime.TotalMilliseconds + "ms");
						
			return ms;
		} 
		
		/** listContent of AuthorSetImpl for the service object id with status
		 *	information giving more details about the authors */ 
		public AuthorDescriptor[] listAuthorContent( ObjectId oid, bool forceUpdate)
		{ 
            try {
                ErrorUtil.ReportSilentMsg(">>>AuthorServiceCache.listAuthorContent " + ObjectIdTools.toString(oid));
            }
            catch (Exception) {
            }
            DateTime startTime = DateTime.Now;
			
			// update list content cache
			string skey = ObjectIdTools.toString(oid);
			DateTime curTime = DateTime.Now;
			if (listContentTime_.Contains(skey))
			{
				DateTime cachedTime = (DateTime)listContentTime_[skey];
				TimeSpan span = curTime.Subtract(cachedTime);

				// This call is primarily for refreshing the list of 
				// authors for current client. Because this list is 
				// not very likely to change and this operation can 
				// be very slow, it is cached for a longer time.
				if (span.TotalMinutes > Cache.LongOutdateMin || forceUpdate || (listContentMap_[skey] != null && !(listContentMap_[skey] is AuthorDescriptor[])))
				{
					updateListAuthorContentCache(oid);
				}
			}
			else
			{
				updateListAuthorContentCache(oid);
			}
			
			// The as-cast gives null when the entry is missing or is still not an
			// AuthorDescriptor[], for example after a failed refetch.
			AuthorDescriptor[] ads = listContentMap_[skey] as AuthorDescriptor[];
				
			DateTime endTime = DateTime.Now;
			TimeSpan difftime = endTime - startTime;
			
                        
                        ErrorUtil.ReportSilentMsg(">>>>AuthorServiceCache.listAuthorContent: " + difftime.TotalMilliseconds + "ms");
			return ads;
		} 

		/// <summary>
		/// The timestamp and listing are replaced only after the remote call returns. On failure
		/// both keep their old values, so an outdated entry stays outdated and the next read tries
		/// again. Removing and then adding is equivalent to assigning through the indexer.
		/// </summary>
		public void updateListAuthorContentCache(ObjectId oid)
		{
			string soid = ObjectIdTools.toString(oid);
			DateTime curTime = DateTime.Now;
			AuthorDescriptor[] ads = null;
			
			try
			{
				ads = authorService_.listAuthorContent(oid);
				if (listContentTime_.ContainsKey(soid))
				{
					listContentTime_.Remove(soid);
				}
				listContentTime_.Add(soid,curTime);
				if (listContentMap_.ContainsKey(soid))
				{
					listContentMap_.Remove(soid);
				}
				listContentMap_.Add(soid,ads);
			}
			catch (Exception e)
			{
				ErrorUtil.ReportSilentException(e);
				TopMostOkMessageBox.Show("Warning","Could not save data to the server.  Please try again.",true);
			}
		}

		/// <summary>
		/// Same replace-on-success rule as updateListAuthorContentCache, but it stores
		/// ContentDescriptor[] under the same key.
		/// </summary>
		private void updateListContentCache(ObjectId oid)
		{
			string soid = ObjectIdTools.toString(oid);
			DateTime curTime = DateTime.Now;
			ContentDescriptor[] ms = null;
			try
			{
				ms = authorService_.listContent(oid);
				if (listContentTime_.ContainsKey(soid))
				{
					listContentTime_.Remove(soid);
				}
				listContentTime_.Add(soid,curTime);
				if (listContentMap_.ContainsKey(soid))
				{
					listContentMap_.Remove(soid);
				}
				listContentMap_.Add(soid,ms);
			}
			catch (Exception e)
			{
				ErrorUtil.ReportSilentException(e);
				TopMostOkMessageBox.Show("Warning","Could not save data to the server.  Please try again.",true);
			}
		}
		
		/// <summary>
		/// If key is itself a listing key, only that listing's time is reset. Otherwise every
		/// listing is searched for a descriptor with that oid, and only the first listing found is
		/// outdated.
		/// </summary>
		public void outdateListContentCache(string key)
		{
			if (listContentTime_.Contains(key))
			{
				listContentTime_.Remove(key);
				listContentTime_.Add(key,DateTime.MinValue);
			}
			else
			{
				AuthorDescriptor[] ms;
				ContentDescriptor[] ms2;
				// Each listing is tried as AuthorDescriptor[] and, if the cast fails, as
				// ContentDescriptor[]; a null entry is skipped.
				foreach (string skey in listContentTime_.Keys)
				{
					try 
					{
						ms = (AuthorDescriptor[])listContentMap_[skey];
						if (ms == null)
						{
							continue;
						}
						foreach (AuthorDescriptor m in ms)
						{
							if (ObjectIdTools.toString(m.objectId) == key)
							{
								// Returning right after changing listContentTime_ is required,
								// because continuing to enumerate its Keys after a change would
								// throw InvalidOperationException.
								listContentTime_.Remove(skey);
								listContentTime_.Add(skey,DateTime.MinValue);
								return;
							}
						}
					}
					catch (InvalidCastException)
					{
						// Reached when the stored entry is a ContentDescriptor[] rather than an
						// AuthorDescriptor[].
						ms2 = (ContentDescriptor[])listContentMap_[skey];
						foreach (ContentDescriptor m in ms2)
						{
							if (ObjectIdTools.toString(m.objectId) == key)
							{
								listContentTime_.Remove(skey);
								listContentTime_.Add(skey,DateTime.MinValue);
								return;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Drops only the cached profiles. The listing caches and their timestamps are kept.
		/// </summary>
		public void clearHash()
		{
			authorHash_ = new Hashtable();
		}

	}
}
