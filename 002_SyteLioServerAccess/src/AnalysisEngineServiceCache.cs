/*
 * Wraps a remote analysis-engine client so that each call to process is logged before it starts,
 * timed, and logged again with its result. The constructor does all the connection setup, which
 * means a failure there goes straight to the caller.
 */
#region references
using System;
using System.Net;
using System.Web.Services.Protocols;

using EvnoRex.ConfigurationManager;


using SyteLio.ErrorReporting;  
#endregion

namespace SyteLio.ServerAccess
{
	/// <summary>
	/// This is the client interface to a remote AnalysisEngine and 
	/// AnalysisEngineService.
	/// </summary>
	public class AnalysisEngineServiceCache 
	{
		private WSAnalysisEngineServiceImplService analysisService_ = null;

		public AnalysisEngineServiceCache(string url, string userId, string userPwd)
		{
			analysisService_ = new WSAnalysisEngineServiceImplService(url);
			analysisService_.Credentials = new NetworkCredential(userId,userPwd);
			analysisService_.PreAuthenticate = true;
			// The "Timeout" setting defaults to "30000". It is parsed with Convert.ToInt32, so a
			// non-numeric value throws out of this constructor, because nothing here catches it.
			analysisService_.Timeout = System.Convert.ToInt32(ConfigReader.GetValue("Timeout","30000"));
		}
				
		/** process data and return labels. */
		public string process(ObjectId oid, string data)
		{ 

			ErrorUtil.ReportSilentMsg("WSAnalysisEngineServiceImplService.process(" + 
				ObjectIdTools.toString(oid) + ",\"" + data + "\")");
			// If the remote call throws, the exception propagates and neither the elapsed time nor
			// the result is logged.
			DateTime startTime = DateTime.Now;
			string result = analysisService_.process(oid, data);							
			DateTime endTime = DateTime.Now;
			TimeSpan difftime = endTime - startTime;							
                        ErrorUtil.ReportSilentMsg(">>>>process.getObject: " + difftime.TotalMilliseconds + "ms");
			ErrorUtil.ReportSilentMsg("result is \"" + result + "\"");
			return result;
		} 
	 
	}
}
