// The Completed delegates and EventArgs of the WSSystemInfoImplService client's asynchronous calls.

namespace SyteLio.SystemInfo {

    /// <summary>
    /// Hands the results of the system-info client's asynchronous calls to their Completed
    /// handlers. Each typed EventArgs stores the raw Invoke result array, and its Result property
    /// rethrows a recorded error or cancellation before casting element 0. The last two delegates
    /// take the plain AsyncCompletedEventArgs because those operations have no return value to
    /// unpack, so their handlers learn the outcome only from Error and Cancelled.
    /// </summary>
    public delegate void getSystemVersionCompletedEventHandler(object sender, getSystemVersionCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getSystemVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Only element 0 is read; it holds the returned string.
        /// </summary>
        private object[] results;

        internal getSystemVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                // Throws TargetInvocationException wrapping Error, or InvalidOperationException
                // when cancelled, before any cast.
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// This is not the same type as SyteLio.ServiceCatalog.getServiceVersionCompletedEventArgs
    /// despite the shared name; the namespace decides which one a handler binds to.
    /// </summary>
    public delegate void getServiceVersionCompletedEventHandler(object sender, getServiceVersionCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getServiceVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getServiceVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    public delegate void whoamiCompletedEventHandler(object sender, whoamiCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class whoamiCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal whoamiCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Follows the same rules: a failure throws here, and a null element yields null.
        /// </summary>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    public delegate void getCurrentEndPointCompletedEventHandler(object sender, getCurrentEndPointCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getCurrentEndPointCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getCurrentEndPointCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// A single CdsEndpoint cast from element 0; an element of another type throws
        /// InvalidCastException.
        /// </summary>
        public CdsEndpoint Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CdsEndpoint)(this.results[0]));
            }
        }
    }

    public delegate void listAllEndPointsCompletedEventHandler(object sender, listAllEndPointsCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class listAllEndPointsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal listAllEndPointsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Array of endpoints: a null element gives a null array rather than an empty one, so
        /// callers iterating it check for null.
        /// </summary>
        public CdsEndpoint[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CdsEndpoint[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// No Result property exists for this delegate's arguments, so a handler detects failure only
    /// through e.Error and cancellation only through e.Cancelled; nothing is thrown on its behalf.
    /// </summary>
    public delegate void throwBackCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

    /// <summary>
    /// Same outcome-only contract as throwBack: completion carries no value.
    /// </summary>
    public delegate void sleepCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

}
