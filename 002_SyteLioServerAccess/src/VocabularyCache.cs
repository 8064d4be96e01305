/*
 * Passes vocabulary requests through to a web-service proxy without caching, logging each call
 * with its elapsed time. Every method catches service failures. The reads call
 * Util.ShowWarningOnInternetException, report silently and return null, while
 * saveVocabularyEntries reports and shows a message box asking the user to try again. Unlike in
 * CatalogServiceCache and CustomerSetCache, the entry log is not guarded, so an exception while
 * building it reaches the caller.
 */
using System;
using SyteLio.ErrorReporting;

namespace SyteLio.ServerAccess
{
	public class VocabularyCache
	{
		public VocabularyCache(string url, string userId, string userPwd)
		{
			try
			{
				// No Timeout is set on this proxy. If the proxy fails to construct, the field
				// stays null, and later calls fail inside their try blocks and return null.
				vocabularyService_ = new WSVocabularyImplService(url);
				vocabularyService_.Credentials = new System.Net.NetworkCredential(userId, userPwd);
				vocabularyService_.PreAuthenticate = true;
			}
			catch (Exception e) 
			{
				ErrorReporting.ErrorUtil.ReportSilentException(e);
				EvnoRex.Controls.Util.ShowWarningOnInternetException(e, false);
			}
		}

		#region getCodedValues
		public SyteLio.CodedValue[] getCodedValues(SyteLio.ObjectId serviceOid, string codeSystem)
		{
			// The codeSystem is appended in quotes directly after the oid string, with no
			// separator.
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>VocabularyCache.getCodedValues "+SyteLio.ObjectIdTools.toString(serviceOid)+"'"+codeSystem+"'");
			DateTime	t0 = DateTime.Now;
			SyteLio.CodedValue[] result = null;
			try
			{
				result = vocabularyService_.getCodedValues(serviceOid, codeSystem);
			}
			catch ( Exception e)
			{
				EvnoRex.Controls.Util.ShowWarningOnInternetException(e, true);
				ErrorUtil.ReportSilentException(e);
			}
			DateTime	t1 = DateTime.Now;
			TimeSpan	ts = t1 - t0;
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>VocabularyCache.getCodedValues: "+ts.TotalMilliseconds+"ms");
			return result;
		}
		#endregion

		#region getVocabularyEntry and saveVocabularyEntries
		public SyteLio.VocabularyEntry getVocabularyEntry(SyteLio.ObjectId serviceOid, SyteLio.SimpleCode code)
		{
			// code.code is read while building the message and outside any try, so a null code
			// throws here before the service is called.
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>VocabularyCache.getVocabularyEntry "+SyteLio.ObjectIdTools.toString(serviceOid)+"'"+code.code+"'");
			DateTime	t0 = DateTime.Now;
			SyteLio.VocabularyEntry result = null;
			try
			{
				// A null result may mean a failure or a null from the service; the caller cannot
				// tell them apart from the value.
				result = vocabularyService_.getVocabularyEntry(serviceOid, code);
			}
			catch ( Exception e )
			{
				EvnoRex.Controls.Util.ShowWarningOnInternetException(e, true);
				ErrorUtil.ReportSilentException(e);
			}
			DateTime	t1 = DateTime.Now;
			TimeSpan	ts = t1 - t0;
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>VocabularyCache.getVocabularyEntry: "+ts.TotalMilliseconds+"ms");
			return result;
		}
		public void saveVocabularyEntries(SyteLio.ObjectId serviceOid, string codeSystem, SyteLio.VocabularyEntry[] entries)
		{
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>VocabularyCache.saveVocabularyEntries "+SyteLio.ObjectIdTools.toString(serviceOid)+"'"+codeSystem+"'");
			DateTime	t0 = DateTime.Now;
			try
			{
				// Returns nothing, so a failed save shows only through the message box the user
				// sees, not through a return value or exception.
				vocabularyService_.saveVocabularyEntries(serviceOid, codeSystem, entries);
			}
			catch( Exception e)
			{
				ErrorReporting.ErrorUtil.ReportSilentException(e);
				EvnoRex.Controls.TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);			
			}
			DateTime	t1 = DateTime.Now;
			TimeSpan	ts = t1 - t0;
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>VocabularyCache.saveVocabularyEntries: "+ts.TotalMilliseconds+"ms");
		}
		#endregion

		#region getCodedValuesLocal
		public SyteLio.CodedValue[] getCodedValuesLocal(SyteLio.ObjectId serviceOid, string codeSystem)
		{
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>VocabularyCache.getCodedValuesLocal "+SyteLio.ObjectIdTools.toString(serviceOid)+"'"+codeSystem+"'");
			DateTime	t0 = DateTime.Now;
			SyteLio.CodedValue[] result = null;
			try
			{
				// Same arguments and failure handling as getCodedValues, but it calls the
				// service's getCodedValuesLocal.
				result = vocabularyService_.getCodedValuesLocal(serviceOid, codeSystem);
			}
			catch ( Exception e)
			{
				EvnoRex.Controls.Util.ShowWarningOnInternetException(e, true);
				ErrorUtil.ReportSilentException(e);
			}
			DateTime	t1 = DateTime.Now;
			TimeSpan	ts = t1 - t0;
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>VocabularyCache.getCodedValuesLocal: "+ts.TotalMilliseconds+"ms");
			return result;
		}
		#endregion

		#region getContent
		public SyteLio.VocabularyEntry[] getContent(SyteLio.ObjectId serviceOid, string codeSystem)
		{
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>VocabularyCache.getContent "+SyteLio.ObjectIdTools.toString(serviceOid)+"'"+codeSystem+"'");
			DateTime	t0 = DateTime.Now;
			SyteLio.VocabularyEntry[] result = null;
			try
			{
				// Returns whole entries rather than coded values; on failure it returns null, as
				// the other reads do.
				result = vocabularyService_.getContent(serviceOid, codeSystem);
			}
			catch ( Exception e )
			{
				EvnoRex.Controls.Util.ShowWarningOnInternetException(e, true);
				ErrorUtil.ReportSilentException(e);
			}
			DateTime	t1 = DateTime.Now;
			TimeSpan	ts = t1 - t0;
			ErrorReporting.ErrorUtil.ReportSilentMsg(">>>>VocabularyCache.getContent: "+ts.TotalMilliseconds+"ms");
			return result;
		}
		#endregion
		
		#region variables
		private WSVocabularyImplService	vocabularyService_;
		#endregion
	}
}
