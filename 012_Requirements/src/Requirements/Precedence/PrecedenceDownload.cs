using System;
using System.ComponentModel;
using System.Threading;
using Requirements.Repository;

namespace Requirements.Precedence
{
	/// <summary>
	/// Downloads the chain of documents a document inherits from: the document of the same id in
	/// each parent organization that has one, nearest first, read from the repository that the
	/// program opened (Repository).
	/// </summary>
	public class PrecedenceDownload
	{
		public class DownloadCompleteArgs : EventArgs
		{
			public Exception exception;
			public InheritedDocument organizationDocument;
		}

		/// <summary>The repository the documents are read from; the program sets it when it opens one.</summary>
		public static Requirements.Repository.Repository Repository { get; set; }

		public event EventHandler<DownloadCompleteArgs> DownloadComplete;

		/// <summary>
		/// The copies of the document in the organization's parents, nearest first; null when no
		/// parent has one. NameDoesNotExistException when the repository has no such organization.
		/// </summary>
		public InheritedDocument downloadInheritedDocument(string docId, string orgName)
		{
			if (Repository == null)
				throw new InvalidOperationException("No repository to download the documents inherited by '" + docId + "' from.");
			Organization organization = Repository.GetOrganization(orgName);
			if (organization == null)
				throw new NameDoesNotExistException(orgName, null);
			return InheritedDocument.CreateParents(docId, organization);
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
