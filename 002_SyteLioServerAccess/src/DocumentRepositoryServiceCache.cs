/*
 * Holds a document-repository proxy and an in-memory document cache. getDocument serves from the
 * cache and calls updateDocumentCache on a miss or a stale entry. No timing logs are written here,
 * and the proxy gets no Timeout setting.
 */
using System;
using System.Collections;

namespace SyteLio.ServerAccess
{
	/// <summary>
	/// Caches documents by the string form of their oid and refetches one once it is older than
	/// Cache.OutdateMin minutes.
	/// </summary>
	public class DocumentRepositoryServiceCache
	{
		public DocumentRepositoryServiceCache(string url, string userId, string userPwd)
		{
			try
			{
				documentRepository_ = new WSDocumentRepositoryImplService(url);
				documentRepository_.Credentials = new System.Net.NetworkCredential(userId, userPwd);
				documentRepository_.PreAuthenticate = true;
			}
			catch (Exception e)
			{
				ErrorReporting.ErrorUtil.ReportSilentException(e);
				EvnoRex.Controls.Util.ShowWarningOnInternetException(e, false);
			}
		}

		#region getDocument
		public CdsDocument getDocument(ObjectId oid)
		{
			string key = ObjectIdTools.toString(oid);
			DateTime now = DateTime.Now;
			if (docTime_.Contains(key))
			{
				DateTime dt = (DateTime) docTime_[key];
				TimeSpan diff = now.Subtract(dt);
				if (diff.TotalMinutes > Cache.OutdateMin)
				{
					updateDocumentCache(oid);
				}
			}
			else
			{
				updateDocumentCache(oid);
			}
			// A missing key reads as null, so a failed first fetch returns null. A failed refresh
			// returns the older document, which stays stale and is retried on the next call.
			return (CdsDocument)docMap_[key];
		}
		private void updateDocumentCache(ObjectId oid)
		{
			string key = ObjectIdTools.toString(oid);
			DateTime now = DateTime.Now;
			CdsDocument doc = null;
			try
			{
				// Fetched before either table changes, so a failure leaves the existing entry as
				// it was. Remove precedes Add because Hashtable.Add throws on duplicates.
				doc = documentRepository_.getDocument(oid);
				if (docTime_.ContainsKey(key))
				{
					docTime_.Remove(key);
				}
				docTime_.Add(key, now);
				if (docMap_.ContainsKey(key))
				{
					docMap_.Remove(key);
				}
				docMap_.Add(key, doc);
			}
			catch (Exception e)
			{
				ErrorReporting.ErrorUtil.ReportSilentException(e);
				EvnoRex.Controls.Util.ShowWarningOnInternetException(e, false);
			}
		}
		#endregion


		#region variables
		private WSDocumentRepositoryImplService	documentRepository_;
		private Hashtable						docTime_ = new Hashtable();
		private Hashtable						docMap_ = new Hashtable();
		#endregion
	}
}
