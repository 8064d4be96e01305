using System;
using System.ComponentModel;
using System.Threading;

namespace Requirements.Precedence
{
	/// <summary>
	/// Downloads the chain of documents a document inherits from: the same document of each parent
	/// organization, nearest first. The download needs an operation of the requirements web
	/// service that this code base does not name (see README, "Not yet in the build"), so it fails
	/// with NotSupportedException; the asynchronous form hands that failure to DownloadComplete.
	/// </summary>
	public class PrecedenceDownload
	{
		public class DownloadCompleteArgs : EventArgs
		{
			public Exception exception;
			public InheritedDocument organizationDocument;
		}

		public event EventHandler<DownloadCompleteArgs> DownloadComplete;

		public InheritedDocument downloadInheritedDocument(string docId, string orgName)
		{
			throw new NotSupportedException("Downloading the documents inherited by '" + docId + "' of '" + orgName
				+ "' needs the requirements web service.");
		}

		/// <summary>Downloads on a thread-pool thread and raises DownloadComplete through synchObject when one is given.</summary>
		public void downloadInheritedDocumentAsync(string docId, string orgName, ISynchronizeInvoke synchObject)
		{
			ThreadPool.QueueUserWorkItem(state =>
			{
				var args = new DownloadCompleteArgs();
				try
				{
					args.organizationDocument = downloadInheritedDocument(docId, orgName);
				}
				catch (Exception ex)
				{
					args.exception = ex;
				}
				if (DownloadComplete == null)
					return;
				if (synchObject != null)
					synchObject.Invoke(DownloadComplete, new object[] { this, args });
				else
					DownloadComplete(this, args);
			});
		}
	}
}
