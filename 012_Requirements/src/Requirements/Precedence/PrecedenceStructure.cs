using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace Requirements.Precedence
{
    /// <summary>
    /// Class represents the service that downloads the precedence structure and all of its
    /// documents and metadata from the repository. As well, it holds the cached file.
    /// </summary>
    public class PrecedenceStructure
    {
        /// <summary>
        /// Result of a download of the organizations structure, passed to
        /// PrecedenceStructureDownloaded.
        /// </summary>
        public class PrecedenceStructureDownloadedArgs : EventArgs
        {
            private string mXml;
            /// <summary>
            /// Don't intend to do anythign with download that returns null.
            /// Handler will need to read the file.
            /// </summary>
            public string xml
            {
                get
                {
                    return mXml;
                }
            }

            private bool mDifferentFromFile;
            /// <summary>
            /// True when the downloaded structure differs from the copy in the cache, or when no
            /// cached copy was loaded.
            /// </summary>
            public bool differentFromFile
            {
                get
                {
                    return mDifferentFromFile;
                }
            }

            private Exception mException;
            /// <summary>
            /// Will return an exception only if we didn't have a cached
            /// copy to deploy.
            /// </summary>
            public Exception exception
            {
                get
                {
                    return mException;
                }
            }

            public PrecedenceStructureDownloadedArgs
                (string _xml, bool _differentFromFile, Exception _exception)
            {
                mXml = _xml;
                mDifferentFromFile = _differentFromFile;
                mException = _exception;
            }

        }

        public event EventHandler<PrecedenceStructureDownloadedArgs>
            PrecedenceStructureDownloaded;

        string mFilePath;        
        string mFileXml;
        Control mInvokeControl;

        /// <summary>
        /// A null folder turns caching off: nothing is read from disk or written to it.
        /// </summary>
        public PrecedenceStructure(string cacheFolderPath)
        {
            // For ease of use, cacheFolderPath is the directory where we save
            // the organizations file. Normalize the path to end in a directory
            // slash, and append the file name.
            if (cacheFolderPath != null)
            {
                mFilePath = cacheFolderPath;
                if (!mFilePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    mFilePath += Path.DirectorySeparatorChar;
                // Note I'm using the same name as a public web service method.
                // In fact, if I download the organizations file with the documents,
                // I'll save it with the same name.
                mFilePath += "organizations.xml";
            }

        }

        /// <summary>
        /// Returns the cached structure at once (or null when there is none) and starts a refresh
        /// from the web service; the result arrives through PrecedenceStructureDownloaded.
        /// </summary>
        public string getStructureAsync(bool includeDocuments, Control invokeControl)
        {
            // cache the invoke control, so that the asynchronous calls will use
            // it to invoke our delegate on the correct thread. Null invokeControl
            // will give a synchronous result.
            mInvokeControl = invokeControl;

            // Default result in the event we can't download the organizations file.
            mFileXml = null;

            // First, try to deploy the cached file.
            if (mFilePath != null && File.Exists(mFilePath))
            {
                // Read before the download starts, so the completion handler compares the new
                // response with this text and not with the file it just overwrote.
                mFileXml = File.ReadAllText(mFilePath);
            }

            // Kick off the download of the organizations.
            downloadStructure(includeDocuments);

            // {mFileXml} will be null if we couldn't load and deploy the locally cached
            // copy of the organizations file. In that case, we'll return null
            // synchronously, but before that we're kicking off a webservice request
            // which will then invoke the PrecedenceStructureDownloaded event.
            if (mFileXml != null) return mFileXml;
            return null;
        }

        private void downloadStructure(bool includeDocuments)
        {
            // Without a subscriber, no request is made, since nothing would receive the result.
            if (PrecedenceStructureDownloaded == null) return;

            RequirementsAuthoringWebServiceClient.WebServiceWrapper ws
                = RequirementsAuthoringWebServiceClient.WebServiceWrapper.getInstance();

            RequirementsAuthoringWebServiceClient.StringResponseContainer
                <RequirementsAuthoringWebServiceClient.requirementsWebService.getAllOrganizationsCompletedEventHandler> container
                = new RequirementsAuthoringWebServiceClient.StringResponseContainer
                    <RequirementsAuthoringWebServiceClient.requirementsWebService.getAllOrganizationsCompletedEventHandler>();

            container.responseDelegate
                = new RequirementsAuthoringWebServiceClient.requirementsWebService.getAllOrganizationsCompletedEventHandler(ws_getAllOrganizationsCompleted);
            // One handler is added for each request and removed in the completion handler, so
            // repeated calls do not pile up handlers on the shared wrapper.
            ws.getAllOrganizationsCompleted += container.responseDelegate;
            ws.getAllOrganizationsAsync(includeDocuments, container);
        }

        private void ws_getAllOrganizationsCompleted(
            object sender,   RequirementsAuthoringWebServiceClient.requirementsWebService.getAllOrganizationsCompletedEventArgs e)
        {
            // If we get an exception, we still want to attempt to save the response,
            // passing it to our own event argument. Declare {xml} outside the try-catch
            // block so that we can save it to our event args even if we got an exception.
            string xml = null;
            try
            {
                // The container travels as the user state so that the completion handler can
                // unsubscribe the same delegate instance.
                RequirementsAuthoringWebServiceClient.StringResponseContainer
                <RequirementsAuthoringWebServiceClient.requirementsWebService.getAllOrganizationsCompletedEventHandler> container =
                (RequirementsAuthoringWebServiceClient.StringResponseContainer
                <RequirementsAuthoringWebServiceClient.requirementsWebService.getAllOrganizationsCompletedEventHandler>)e.UserState;

                RequirementsAuthoringWebServiceClient.WebServiceWrapper ws = RequirementsAuthoringWebServiceClient.WebServiceWrapper.getInstance();
                if (ws != null)
                {
                    ws.getAllOrganizationsCompleted -= container.responseDelegate;
                }

                if (e.Error != null)
                    throw e.Error;

                if (e.Result.error != null)
                    throw new Exception(e.Result.error);

                if (string.IsNullOrEmpty(e.Result.response))
                    throw new Exception("Incomplete response from the server.");

                xml = e.Result.response;

                // Cache the response.
                if (mFilePath != null)
                {
                    if (!Directory.Exists(Path.GetDirectoryName(mFilePath)))
                        Directory.CreateDirectory(Path.GetDirectoryName(mFilePath));
                    // The cache is overwritten before the comparison, so a later call reads the
                    // new copy.
                    File.WriteAllText(mFilePath, xml);
                }

                // Determine whether we actually changed the cached doc.
                bool differentFromFile = false;
                if (mFileXml == null)
                    // We did not have a cached copy of the organizations file.
                    differentFromFile = true;
                else
                {
                    XmlDocument downloaded = new XmlDocument();
                    downloaded.LoadXml(xml);
                    XmlDocument cached = new XmlDocument();
                    cached.LoadXml(mFileXml);
                    // Whitespace and "document" elements are ignored, so a change that only
                    // affects documents still counts as unchanged.
                    differentFromFile = XmlCompare.diffNodes(
                        downloaded.DocumentElement,
                        cached.DocumentElement,
                        // I don't see how we need to compare whitespace in an organizations file.
                        true, true, null, new string[] { "document" }, null, null);
                }
                invokeDownloaded(new PrecedenceStructureDownloadedArgs(xml, differentFromFile, null));
            }
            catch (Exception exception)
            {
                // When we pass an exception, we're not including the results of a
                // successful call, if there was one.
                invokeDownloaded(new PrecedenceStructureDownloadedArgs(xml, false, exception));
            }
        }

        /// <summary>
        /// Invoke the PrecedenceStructureDownloadedd delegate, either asynchronously on the thread
        /// of the caller (if there was an invokeControl) or synchronously for the message hook thread (if not).
        /// </summary>
        /// <param name="args"></param>
        private void invokeDownloaded(PrecedenceStructureDownloadedArgs args)
        {
            // Marshals to the control's UI thread; if Invoke fails (e.g. the control has been
            // disposed), the event is raised directly on the current thread.
            if (mInvokeControl != null)
            {
                bool invoked = false;
                try
                {
                    mInvokeControl.Invoke(new MethodInvoker(delegate
                    {
                        invoked = true;
                        PrecedenceStructureDownloaded(this, args);
                    }));
                    return;
                }
                catch
                {
                    if (invoked)
                        throw;
                }
            }
            // A hook in the library must call synchronously.
            PrecedenceStructureDownloaded(this, args);
        }

    }
}
