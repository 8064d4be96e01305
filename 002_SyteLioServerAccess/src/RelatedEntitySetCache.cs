/*
 * Wraps a remote related-entity service proxy so that each get, save, delete, list and bundle call
 * is logged with its object id and elapsed time. The constructor sets up the proxy with network
 * credentials, pre-authentication and a configured timeout. Every method first logs the call, then
 * forwards it, then logs the milliseconds taken. Failures are reported silently and, in most
 * methods, shown to the user, after which the method returns null; deleteObject rethrows instead.
 * No results are kept between calls, so each call goes to the service.
 */
using System;

using EvnoRex.ConfigurationManager;

namespace SyteLio.ServerAccess
{
	public class RelatedEntitySetCache
	{
		/// <summary>
		/// Stays null if the proxy constructor throws; later calls then fail inside their own try
		/// blocks and follow the same error path as a failed service call.
		/// </summary>
		private WSRelatedEntitySetImplService relatedEntitySet_;

		public RelatedEntitySetCache(string url,
			string userId, string userPwd)
		{
			try
			{
				relatedEntitySet_ = new WSRelatedEntitySetImplService(url);

				relatedEntitySet_.Credentials = new System.Net.NetworkCredential(userId, userPwd);
				relatedEntitySet_.PreAuthenticate = true;
				// The setting arrives as a string, with "30000" as the fallback. A non-numeric
				// value makes Convert.ToInt32 throw, which is caught below after Credentials and
				// PreAuthenticate are already set.
				relatedEntitySet_.Timeout = Convert.ToInt32(ConfigReader.GetValue("Timeout", "30000"));
			}
			catch (Exception e)
			{
				ErrorReporting.ErrorUtil.ReportSilentException(e);
				EvnoRex.Controls.Util.ShowWarningOnInternetException(e, false);
			}
		}

        public RelatedEntity getObject(ObjectId oid)
        {
            
            // The id is formatted inside its own try so that a logging failure cannot block the
            // service call; the closing timing message has no such guard.
            try
            {
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>RelatedEntitySetCache.getObject " + ObjectIdTools.toString(oid));
            }
            catch (Exception) { }
            // Wall-clock time brackets the call, e.g. 10:00:00.100 to 10:00:00.350 logs "250ms".
            // Clock adjustments during the call skew the figure.
            System.DateTime now1 = System.DateTime.Now;


            RelatedEntity entity = null;

            try
            {
                // Any exception, including one from a null proxy, is caught here, so entity stays
                // null.
                entity = relatedEntitySet_.getObject(oid);
            }
            catch (Exception t)
            {
                EvnoRex.Controls.Util.ShowWarningOnInternetException(t, true);
                ErrorReporting.ErrorUtil.ReportSilentException(t);
            }

            System.DateTime now2 = System.DateTime.Now;
            TimeSpan diff = now2 - now1;
            ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>RelatedEntitySetCache.getObject: " + diff.TotalMilliseconds + "ms");

            // Null means either a failed call or a null result from the service, and callers
            // cannot tell which.
            return entity;    
        }

		/// <summary>
		/// Returns the id the service hands back, or null when the save throws.
		/// </summary>
		public ObjectId saveObject(ObjectId oid, RelatedEntity entity)
		{
            try
            {
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>RelatedEntitySetCache.saveObject " + ObjectIdTools.toString(oid));
            }
            catch (Exception) { }
            System.DateTime now1 = System.DateTime.Now;
            
			ObjectId retOid = null;

			try
			{
				retOid = relatedEntitySet_.saveObject(oid, entity);
			}
			catch (Exception e)
			{
				ErrorReporting.ErrorUtil.ReportSilentException(e);
				// Unlike the read methods, a save failure always shows this fixed message rather
				// than going through the internet-exception helper.
				EvnoRex.Controls.TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);
			}

            System.DateTime now2 = System.DateTime.Now;
            TimeSpan diff = now2 - now1;
            ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>RelatedEntitySetCache.saveObject: " + diff.TotalMilliseconds + "ms");

            return retOid;
		}

		/// <summary>
		/// The only method that lets service errors reach the caller, so callers must catch them.
		/// </summary>
		public void deleteObject(ObjectId oid)
		{
            try
            {
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>RelatedEntitySetCache.deleteObject " + ObjectIdTools.toString(oid));
            }
            catch (Exception) { }
            System.DateTime now1 = System.DateTime.Now;

			try
			{
				relatedEntitySet_.deleteObject(oid);
			}
			catch(Exception e)
			{
				ErrorReporting.ErrorUtil.ReportSilentException(e);
				throw e;
			}
			finally
			{
                // Runs in finally, so the elapsed time is logged whether the delete succeeds or
                // throws.
                System.DateTime now2 = System.DateTime.Now;
                TimeSpan diff = now2 - now1;
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>RelatedEntitySetCache.deleteObject: " + diff.TotalMilliseconds + "ms");
            }
		}
        
		public ContentDescriptor[] listContent(ObjectId oid)
		{
            try
            {
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>RelatedEntitySetCache.listContent " + ObjectIdTools.toString(oid));
            }
            catch (Exception) { }
            System.DateTime now1 = System.DateTime.Now;
            
            ContentDescriptor[] items = null;

            try
            {
                items = relatedEntitySet_.listContent(oid);
            }
            catch (Exception t)
            {
                EvnoRex.Controls.Util.ShowWarningOnInternetException(t, true);
                ErrorReporting.ErrorUtil.ReportSilentException(t);
            }

            System.DateTime now2 = System.DateTime.Now;
            TimeSpan diff = now2 - now1;
            ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>RelatedEntitySetCache.listContent: " + diff.TotalMilliseconds + "ms");

            // A null result prints "no items returned", while an empty array prints "0 items
            // returned", so the console output separates a failure from an empty listing.
            if (items == null)
            {
                Console.WriteLine("no items returned");
            }
            else
            {
                Console.WriteLine(items.Length + " items returned");
            }
            return items;
        }
        
		/// <summary>
		/// Follows the same pattern as listContent, returning null after a caught failure.
		/// </summary>
		public BundleDescriptor[] listBundles(ObjectId oid)
		{
            try
            {
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>RelatedEntitySetCache.listBundles " + ObjectIdTools.toString(oid));
            }
            catch (Exception) { }
            System.DateTime now1 = System.DateTime.Now;
            
            BundleDescriptor[] items = null;
            
            try
            {
                items = relatedEntitySet_.listBundles(oid);
            }
            catch (Exception t)
            {
                EvnoRex.Controls.Util.ShowWarningOnInternetException(t, true);
                ErrorReporting.ErrorUtil.ReportSilentException(t);
            }

            System.DateTime now2 = System.DateTime.Now;
            TimeSpan diff = now2 - now1;
            ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>RelatedEntitySetCache.listBundles: " + diff.TotalMilliseconds + "ms");

            if (items == null)
            {
                Console.WriteLine("no items returned");
            }
            else
            {
                Console.WriteLine(items.Length + " items returned");
            }
            return items;
		}

		/// <summary>
		/// On failure it reports and warns in the same way as the constructor and then returns
		/// null.
		/// </summary>
		public BundleDescriptor buildBundle(ObjectId oid)
		{
            try
            {
                ErrorReporting.ErrorUtil.ReportSilentMsg(">>>RelatedEntitySetCache.buildBundle " + ObjectIdTools.toString(oid));
            }
            catch (Exception) { }
            System.DateTime now1 = System.DateTime.Now;
            
            BundleDescriptor item = null;

            try
            {
                item = relatedEntitySet_.buildBundle(oid);
            }
            catch (Exception e)
            {
                ErrorReporting.ErrorUtil.ReportSilentException(e);
                EvnoRex.Controls.Util.ShowWarningOnInternetException(e, false);
            }

            System.DateTime now2 = System.DateTime.Now;
            TimeSpan diff = now2 - now1;
            ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>RelatedEntitySetCache.buildBundle: " + diff.TotalMilliseconds + "ms");

            return item;
		}
	}
}
