/*
 * Puts client-side caches in front of a remote repository of NormalText items. normalTextCache_
 * keeps each fetched or saved text under the string form of its oid with no expiry. The listing
 * cache keeps descriptor arrays with their fetch time, and soids keeps the roots of the
 * repositories below the configured customer, built on first use. Delete and save outdate the
 * affected listing first. When the "NormalLog" setting is true, the content of each text read or
 * saved is also logged.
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
	/// This is the client interface to a remote NormalTextRepositoryImpl that contains Normals
	/// while providing cacheing.
	/// </summary>
	public class NormalTextRepositoryServiceCache 
	{
		private WSNormalTextRepositoryImplService normalTextRepository_ = null;
		/// <summary>
		/// Filled on the first hasNormalTextRepository call. Nothing in this class ever resets it.
		/// </summary>
		private ArrayList soids = null;
		private Hashtable listContentTime_ = new Hashtable();
		private Hashtable listContentMap_ = new Hashtable();
		private Dictionary<string, NormalText> normalTextCache_ = new Dictionary<string,NormalText>();
 
		public NormalTextRepositoryServiceCache(string url, string userId, string userPwd)
		{
			// A failure here is reported and a warning is shown instead of throwing, so the client
			// may stay null.
			try			
			{
				normalTextRepository_ = new WSNormalTextRepositoryImplService(url);
				normalTextRepository_.Credentials = new NetworkCredential(userId,userPwd);
				normalTextRepository_.PreAuthenticate = true;
				normalTextRepository_.Timeout = Convert.ToInt32(ConfigReader.GetValue("Timeout","30000"));
			}
			catch (Exception e)
			{			
				// this exception should not propagate to the client code
				ErrorUtil.ReportSilentException(e);
				Util.ShowWarningOnInternetException(e, false);
			}
		}
             
        public void deleteNormalText(ObjectId oid) {
            try {
                ErrorUtil.ReportSilentMsg(">>>NormalTextRepositoryServiceCache.deleteNormalText " + ObjectIdTools.toString(oid));
            } catch (Exception) {
            }
            Stopwatch sw = new Stopwatch();
            sw.Start();

            string soid = ObjectIdTools.toString(oid);
            // The listing is outdated first. The cached text is removed in finally, so it is
            // dropped whether or not the remote delete succeeds, and a failure is still rethrown.
            outdateListContentCache(soid);
            try {
                normalTextRepository_.deleteNormalText(oid);
            }
            catch (Exception e) {
                ErrorUtil.ReportSilentException(e);
                throw e;
            }
            finally {
                if (normalTextCache_.ContainsKey(soid)) {
                    normalTextCache_.Remove(soid);
                }
                sw.Stop();
                ErrorUtil.ReportSilentMsg(">>>>NormalTextRepositoryServiceCache.deleteNormalText: " + sw.ElapsedMilliseconds + "ms");
            }
        }

		/** get a particular Normal */
		public NormalText getNormalText(ObjectId oid)
		{ 
            try {
                ErrorUtil.ReportSilentMsg(">>>NormalTextRepositoryServiceCache.getNormalText " + ObjectIdTools.toString(oid));
            }
            catch (Exception) {
            }
            Stopwatch sw = new Stopwatch();
            sw.Start();

            string soid = ObjectIdTools.toString(oid);

            NormalText normalText = null;
            // A cache hit returns without a server call. A failed fetch is only reported, leaving
            // normalText null with nothing cached, so the next call retries.
            if (normalTextCache_.ContainsKey(soid)) {
                normalText = normalTextCache_[soid];
            }
            else {
                try {
                    normalText = normalTextRepository_.getNormalText(oid);
                    normalTextCache_.Add(soid, normalText);
                }
                catch (Exception e) {
                    ErrorUtil.ReportSilentException(e);
                }
            }

			sw.Stop();
            ErrorUtil.ReportSilentMsg(">>>>NormalTextRepositoryServiceCache.getNormalText: " + sw.ElapsedMilliseconds + "ms");


            // The try also covers a null normalText and a non-boolean "NormalLog" value. The
            // resulting exception is only logged, and the text is still returned.
            try {
                // Logs
                if (System.Convert.ToBoolean(EvnoRex.ConfigurationManager.ConfigReader.GetValue("NormalLog", "False"))) {
                    ErrorUtil.ReportSilentMsg("****NormalLog: getNormalText content for oid + " + ObjectIdTools.toString(oid) + " =\n" +
                        normalText.content);
                }
            }
            catch (Exception e) {
                ErrorUtil.ReportSilentMsg("exception during NormalLog: " + e.Message);
            }


			return normalText;
		} 

		/** save a particular Normal and returns oid */
		public ObjectId saveNormalText(ObjectId oid, NormalText txt)
		{
            try {
                ErrorUtil.ReportSilentMsg(">>>NormalTextRepositoryServiceCache.saveNormalText " + ObjectIdTools.toString(oid));
            }
            catch (Exception) {
            }
            Stopwatch sw = new Stopwatch();
            sw.Start();

			outdateListContentCache(ObjectIdTools.toString(oid));		
			ObjectId newOid = null;

			try 
			{	
				newOid = normalTextRepository_.saveNormalText(oid,txt);
                // The text is cached under the oid the server returned, not under the oid
                // argument, so a newly created text is found by its new id.
                normalTextCache_[ObjectIdTools.toString(newOid)] = txt;
			}
			catch (Exception e) 
			{
				ErrorUtil.ReportSilentException(e);
				// The user is warned and the exception is rethrown, so the timing and NormalLog
				// lines below are skipped.
				TopMostOkMessageBox.Show("Warning","Could not save Normal \""+txt.name+"\" to the server.  Please try again.",true);
				throw e;
			}

                        sw.Stop();
                        ErrorUtil.ReportSilentMsg(">>>>NormalTextRepositoryServiceCache.saveNormalText: " + sw.ElapsedMilliseconds + "ms");

                        try {
                            // Logs
                            if (System.Convert.ToBoolean(EvnoRex.ConfigurationManager.ConfigReader.GetValue("NormalLog", "False"))) {
                                ErrorUtil.ReportSilentMsg("****NormalLog: saveNormalText content for oid + " + ObjectIdTools.toString(oid) + " =\n" +
                                    txt.content);
                            }
                        }
                        catch (Exception e) {
                            ErrorUtil.ReportSilentMsg("exception during NormalLog: " + e.Message);
                        }

			return newOid;
		}
		
		/** listContent of Normals configuration for a particular oid */
		public NormalTextDescriptor[] listContent(ObjectId oid)
		{ 
            try {
                ErrorUtil.ReportSilentMsg(">>>NormalTextRepositoryServiceCache.listContent " + ObjectIdTools.toString(oid));
            }
            catch (Exception) {
            }
			DateTime start = DateTime.Now;

			// make sure cache is clean
			outdateListContentCache(ObjectIdTools.toString(oid));
			
			// update list content cache
			string skey = ObjectIdTools.toString(oid);
			// The outdate call just above has set this key's time to DateTime.MinValue if the key
			// was present. The span is then measured from that value and exceeds Cache.OutdateMin
			// for any practical limit, so in practice each call fetches the listing from the
			// server.
			DateTime curTime = DateTime.Now;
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
			// Null when no listing was stored for this key, for example after the server returned
			// null.
			NormalTextDescriptor[] ms = (NormalTextDescriptor[])listContentMap_[skey];
			
			DateTime end = DateTime.Now;
			TimeSpan difftime = end - start;						
            ErrorUtil.ReportSilentMsg(">>>>NormalTextRepositoryServiceCache.listContent: " + difftime.TotalMilliseconds + "ms");
			return ms;
		} 

		/// <summary>
		/// Unlike the author cache, the timestamp is renewed even when the fetch fails. A failure
		/// stores an empty array, which is then served until it goes stale or is outdated. A null
		/// from the server stores only the timestamp, with no listing.
		/// </summary>
		private void updateListContentCache(ObjectId oid)
		{
			string soid = ObjectIdTools.toString(oid);
			DateTime curTime = DateTime.Now;
			NormalTextDescriptor[] ms = new NormalTextDescriptor[0];
			try
			{
				ms = normalTextRepository_.listContent(oid);
			}
			catch (Exception e)
			{
				ErrorUtil.ReportSilentException(e);
			}
			if (listContentTime_.ContainsKey(soid))
			{
				listContentTime_.Remove(soid);
			}
			listContentTime_.Add(soid,curTime);
			if (listContentMap_.ContainsKey(soid))
			{
				listContentMap_.Remove(soid);
			}
			if (ms != null)
			{
				listContentMap_.Add(soid,ms);
			}
		}
		
		/// <summary>
		/// While scanning, a listing key with no stored entry ends the whole search at once. The
		/// return after changing listContentTime_ is needed, because enumerating its Keys further
		/// after a change would throw InvalidOperationException.
		/// </summary>
		private void outdateListContentCache(string key)
		{
			if (listContentTime_.Contains(key))
			{
				listContentTime_.Remove(key);
				listContentTime_.Add(key,DateTime.MinValue);
			}
			else
			{
				foreach (string skey in listContentTime_.Keys)
				{
					NormalTextDescriptor[] ms = (NormalTextDescriptor[])listContentMap_[skey];
					if (ms == null)
					{
						return;
					}
					foreach (NormalTextDescriptor m in ms)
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
		/// <summary>
		/// On the first call, it builds the roots of all "NormalText" services below the configured
		/// customer, and later calls reuse that list. Membership is tested on oid.root only, so the
		/// extension plays no part.
		/// </summary>
		public bool hasNormalTextRepository(ObjectId oid)
		{
			if (null == soids)
			{
				ObjectId cusoid = ObjectIdTools.construct(ServerAccessConfigDialog.getSingleton().Customer);
				ObjectId[] oids = ServerAccessConfigDialog.getSingleton().getServerAccess().getServiceCatalog().listServicesBelow("NormalText",cusoid);
				soids = new ArrayList();
				foreach (ObjectId o in oids)
				{
					soids.Add(o.root);
				}
			}
			return soids.Contains(oid.root);
		}
                
                /// <summary>
                /// Not cached. A failure is reported and a warning is shown, and null is returned
                /// instead of throwing.
                /// </summary>
                public BundleDescriptor buildBundle(ObjectId oid) {
                    try {
                        ErrorUtil.ReportSilentMsg(">>>NormalTextRepositoryServiceCache.buildBundle " + ObjectIdTools.toString(oid));
                    }
                    catch (Exception) {
                    }
                    DateTime startTime = DateTime.Now;
                    BundleDescriptor res = null;
                    try {
                        res = normalTextRepository_.buildBundle(oid);
                    }
                    catch (Exception e) {
                        ErrorUtil.ReportSilentException(e);
                        Util.ShowWarningOnInternetException(e, false);
                    }
                    DateTime endTime = DateTime.Now;
                    TimeSpan difftime = endTime - startTime;
                    ErrorUtil.ReportSilentMsg(">>>>NormalTextRepositoryServiceCache.buildBundle: " + difftime.TotalMilliseconds + "ms");
                    return res;
                }

	}
}
