using System;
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
	public class JobControlCache
	{
		private WSJobControlImplService jobControl_;

		public JobControlCache (string url, string userId, string userPwd)
		{
			try
			{
				// As with the facility service, a failure here leaves jobControl_ null and each
				// method then reports its own exception.
				jobControl_ = new WSJobControlImplService(url);
				jobControl_.Credentials = new NetworkCredential(userId, userPwd);
				jobControl_.PreAuthenticate = true;
				jobControl_.Timeout = Convert.ToInt32(ConfigReader.GetValue("Timeout", "30000"));
			}
			catch (System.Exception e)
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
				Util.ShowWarningOnInternetException(e, false);
			}
		}//end of constructor JobControlCache

		/// <summary>
		/// Return the version number of this web service formatted as a string.
		/// </summary>
		public string getServiceVersion()
		{
			try
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>JobControlCache.getVersionNumber ");
			}
			catch (Exception){}

			DateTime before = DateTime.Now;

			string result = null;
			try 
			{
				// Returns null when the call fails, after an internet warning has been shown.
				result = jobControl_.getServiceVersion();
			}
			catch (System.Exception e)
			{
				Util.ShowWarningOnInternetException(e, true);
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
			} 

			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>JobControlCache.getServiceVersion: " + diff.TotalMilliseconds + "ms");

			return result;
		}//end of function getServiceVersion

		/// <summary>
		/// Return a list of Job objects from the server for which either the creation time 
		/// (and activation time) or completion time of the job falls within the specified time interval 
		/// (see TimeInterval). If a job falls, the whole job is retrieved. Job filter (see JobStatus)
		/// are specified by an array of integer values. A job is retrieved, only if its status is
		/// in the filter set. The jobs must belong to one of the users whose object ids are specified
		/// in the author array. Job objects are sorted, with the last job retrieved occurring in the
		/// array with the greatest index. The job processing history for each Job object is shortened suitably,
		/// including only those log entries in the history that occured since the beginning of the 
		/// specified time interval. However, if a parent job falls within the time interval, the
		/// complete history of all of its children with log entries within the specified interval is retrieved
		/// as well (see TimeInterval.start). If maxDocument is greater than 0, then only the first 
		/// maxDocument CdsDocument objects are retrieved from a job. If this value is 0, no CdsDocument objects are
		/// retrieved with the Job objects. The content documents contained within the Job objects has the 
		/// extension documents of each fragment ignored. 
		/// </summary>
		public Job[] getJobsMultipleStates (
			TimeInterval ti, int[] jobFilter, ObjectId[] authors, int maxDocument)
		{
			try
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>JobControlCache.getJobsMultipleState ");
			}
			catch (Exception){}

			DateTime before = DateTime.Now;
			Job[] jobs = null;
			
			try
			{
				// jobs stays null on failure; callers cannot tell this apart from a server that
				// returned null.
				jobs = jobControl_.getJobsMultipleStates(ti, jobFilter, authors, maxDocument);
			}
			catch (System.Exception e)
			{				
				Util.ShowWarningOnInternetException(e, true);
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
			}

			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>JobControlCache.getJobsMultipleStates: " + diff.TotalMilliseconds + "ms");

			return jobs;
		}//end of function getJobsMultipleStates

		/// <summary>
		/// Return a list of JobStatus objects that specify the job status for all jobs that occurred
		/// within the specified time interval and were created by one of the specified authors. 
		/// (See ti and author). The jobs returned are those whose state is in the set of requested states
		/// (see jobFilter for state of job). The array of JobStatus objects returned from this function are
		/// sorted by increasing job creation time. 
		/// </summary>
		/// <param name="ti">TimeInterval: job creation or completion time interval for Jobs to retrieve</param>
		/// <param name="jobFilter">JobStatus: filter for state of job (can be NEW, WORKING, COMPLETED, CANCELLED)</param>
		/// <param name="authors">
		/// ObjectId[]: list of object ids of User objects to which jobs must belong;
		///		if this value is null, all jobs are retrieved
		/// </param>
		/// <param name="maxDocument">not used</param>
		/// <returns>JobStatus[]: The list of jobs (NOT CdsDocument) found satisfying the query above</returns>
		public JobStatus[] listJobsMultipleStates (
			TimeInterval ti, int[] jobFilter, ObjectId[] authors, int maxDocument)
		{
			try
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>JobControlCache.listJobsMultipleStates ");
			}
			catch (Exception){}

			DateTime before = DateTime.Now;
			JobStatus[] jobStatuses = null;

			try
			{
				// maxDocument is passed on unchanged even though the summary above calls it
				// unused.
				jobStatuses = jobControl_.listJobsMultipleStates(ti, jobFilter, authors, maxDocument);
			}
			catch (System.Exception e)
			{
				Util.ShowWarningOnInternetException(e, true);
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
			}

			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>JobControlCache.listJobsMultipleStates: " + diff.TotalMilliseconds + "ms");

			return jobStatuses;
		}//end of function listJobsMultipleStates

		/// <summary>
		/// Return the job corresponding to the specified object id.
		/// Return null if the job could not be retrieved.
		/// </summary>
		public Job getJob(ObjectId oid)
		{
			try
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>JobControlCache.getJob " 
					+ ObjectIdTools.toString(oid));
			}
			catch (Exception){}
			
			DateTime before = DateTime.Now;
			Job job = null;

			try
			{
				job = jobControl_.getJob(oid);
			}
			catch (System.Exception e)
			{
				Util.ShowWarningOnInternetException(e, true);
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
			}


			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>JobControlCache.getJob: " + diff.TotalMilliseconds + "ms");

			return job;
		}//end of function getJob

		/// <summary>
		/// Return a JobStatus object that stores the state information for the specified job.
		/// </summary>
		public JobStatus getStatus(ObjectId oid)
		{
			try
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>JobControlCache.getStatus " 
					+ ObjectIdTools.toString(oid));
			}
			catch (Exception){}

			DateTime before = DateTime.Now;
			JobStatus jobStatus = null;
			try
			{	
				// Null on failure; nothing about job status is cached between calls.
				jobStatus = jobControl_.getStatus(oid);
			}
			catch (System.Exception e)
			{
				Util.ShowWarningOnInternetException(e, true);
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
			}

			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>JobControlCache.getStatus: " + diff.TotalMilliseconds + "ms");

			return jobStatus;
		}//end of function getStatus

		/// <summary>
		/// Cancel the job specified by the specified object id.
		/// </summary>
		public void cancelJob(ObjectId oid)
		{
			try
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>JobControlCache.cancelJob " 
					+ ObjectIdTools.toString(oid));
			}
			catch (Exception){}

			DateTime before = DateTime.Now;

			try
			{
				// Actions with no return value give the caller no sign of failure beyond the
				// warning shown to the user.
				jobControl_.cancelJob(oid);
			}
			catch (System.Exception e)
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
				// The second argument is false here, while read calls pass true; the two paths
				// therefore differ in how the warning is shown.
				Util.ShowWarningOnInternetException(e, false);
			} 

			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>JobControlCache.cancelJob: " + diff.TotalMilliseconds + "ms");
		}//end of function cancelJob

		/// <summary>
		/// Start the job specified by the specified object id.
		/// </summary>
		public void startJob(ObjectId oid)
		{
			try
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>JobControlCache.startJob " 
					+ ObjectIdTools.toString(oid));
			}
			catch (Exception){}

			DateTime before = DateTime.Now;

			try
			{
				jobControl_.startJob(oid);
			}
			catch (System.Exception e)
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
				Util.ShowWarningOnInternetException(e, false);
			}

			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>JobControlCache.startJob: " + diff.TotalMilliseconds + "ms");
		}//end of function startJob

		/// <summary>
		/// Save the specified job to the service site.
		/// Return the created JobStatus on success.
		/// </summary>
		public JobStatus saveJob(Job job)
		{
			try
			{
				// job.objectId is read inside the logging try, so a null job is only caught there
				// and then fails again at the server call below.
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>JobControlCache.saveJob " 
					+ ObjectIdTools.toString(job.objectId));
			}
			catch (Exception){}

			DateTime before = DateTime.Now;
			JobStatus result = null;

			try
			{
				result = jobControl_.saveJob(job);
			}
			catch (System.Exception e)
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
				// Save failures always show this modal box rather than the internet warning used
				// by the read calls.
				TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);
			}

			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>JobControlCache.saveJob: " + diff.TotalMilliseconds + "ms");

			return result;
		}//end of function saveJob

		/// <summary>
		/// Save the specified job together with its source document.
		/// Return the created JobStatus on success.
		/// </summary>
		public JobStatus saveJobEnriched (
			Job job, CdsDocument sourceDocument)
		{
			try
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>JobControlCache.saveJobEnriched " 
					+ ObjectIdTools.toString(job.objectId));
			}
			catch (Exception){}

			DateTime before = DateTime.Now;
			JobStatus result = null;

			try
			{
				// The job and its source document travel in a single call, so the server either
				// receives both or the caller gets null.
				result = jobControl_.saveJobEnriched(job, sourceDocument);
			}
			catch (System.Exception e)
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
				TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);
			}

			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>JobControlCache.saveJobEnriched: " + diff.TotalMilliseconds + "ms");

			return result;
		}//end of function saveJobEnriched
	
		/// <summary>
		/// Return the cds document pair associated with a job for which the specified user can
		/// edit a document.
		/// </summary>
		public CdsDocumentSet getEditingDocument(ObjectId oid, ObjectId getFor)
		{
			try
			{
				// The log text does not name this method, so search the timing line below to find
				// these calls.
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>JobControlCache.xxx " 
					+ ObjectIdTools.toString(oid) + " " + ObjectIdTools.toString(getFor));
			}
			catch (Exception){}

			DateTime before = DateTime.Now;

			CdsDocumentSet result = null;
			try 
			{
				// oid names the job and getFor the user the editable document is requested for.
				result = jobControl_.getEditingDocument(oid, getFor);
			}
			catch (System.Exception e)
			{
				Util.ShowWarningOnInternetException(e, true);
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
			}

			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>JobControlCache.getEditingDocument: " + diff.TotalMilliseconds + "ms");

			return result;
		}//end of function getEditingDocument

		/// <summary>
		/// Finalize the job specified by the specified object id.
		/// </summary>
		public void finalizeJob (ObjectId oid)
		{
			try
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>JobControlCache.finalizeJob " 
					+ ObjectIdTools.toString(oid));
			}
			catch (Exception){}

			DateTime before = DateTime.Now;

			try
			{
				jobControl_.finalizeJob(oid);
			}
			catch (System.Exception e)
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
				Util.ShowWarningOnInternetException(e, false);
			}

			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>JobControlCache.finalizeJob: " + diff.TotalMilliseconds + "ms");
		}//end of function finalizeJob

		/// <summary>
		/// Let the client save an edited version of a job.
		/// </summary>
		public void saveEditedDocument (ObjectId oid, CdsDocument doc)
		{
			try
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(">>>JobControlCache.saveEditedDocument " 
					+ ObjectIdTools.toString(oid));
			}
			catch (Exception){}

			DateTime before = DateTime.Now;

			try
			{	
				// On failure the edited document is not kept here; the caller has to offer it
				// again.
				jobControl_.saveEditedDocument(oid, doc);
			}
			catch (System.Exception e)
			{
				SyteLio.ErrorReporting.ErrorUtil.ReportSilentException(e);
				TopMostOkMessageBox.Show("Warning", "Could not save data to the server.  Please try again.", true);
			}

			DateTime after = DateTime.Now;
			TimeSpan diff = after - before;

			SyteLio.ErrorReporting.ErrorUtil.ReportSilentMsg(
				">>>>JobControlCache.saveEditedDocument: " + diff.TotalMilliseconds + "ms");
		}//end of function saveEditedDocument
	}//end class JobControlCache
}//namespace SyteLio.ServerAccess
