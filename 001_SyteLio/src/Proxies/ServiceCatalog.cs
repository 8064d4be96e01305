// The Completed delegates and EventArgs of the WSServiceCatalogImplService client's asynchronous calls.

namespace SyteLio.ServiceCatalog {

    /// <summary>
    /// Carries the outcome of each asynchronous service-catalog call to its Completed handler.
    /// Every EventArgs type here keeps the raw object array that the proxy's Invoke produced. Its
    /// Result property first rethrows any failure or cancellation recorded in the base
    /// AsyncCompletedEventArgs, and only then casts element 0 to the call's return type. Each
    /// delegate is paired with the EventArgs type of the same name, so a handler registered for one
    /// operation receives that operation's typed result. Constructors are internal, so these
    /// objects are built only inside this assembly. Handlers either check Error or Cancelled before
    /// reading Result, or catch what Result throws.
    /// </summary>
    public delegate void getServiceForCompletedEventHandler(object sender, getServiceForCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getServiceForCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Raw response values in the order the operation returned them; only element 0 is ever
        /// read, and it holds the call's single return value.
        /// </summary>
        private object[] results;

        /// <summary>
        /// Internal, so only code in this assembly constructs it; exception and cancelled go
        /// straight to the base class, which Result consults before touching results.
        /// </summary>
        internal getServiceForCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObjectId Result {
            get {
                // Throws InvalidOperationException if the call was cancelled, or
                // TargetInvocationException wrapping Error if it failed, so the cast below runs
                // only for calls that completed without error or cancellation.
                this.RaiseExceptionIfNecessary();
                // A null element yields a null ObjectId; an element of another type throws
                // InvalidCastException.
                return ((ObjectId)(this.results[0]));
            }
        }
    }

    public delegate void getCompanyObjectIdCompletedEventHandler(object sender, getCompanyObjectIdCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getCompanyObjectIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getCompanyObjectIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Same pattern as getServiceForCompletedEventArgs: reading Result on a failed call throws
        /// rather than returning null, so handlers that branch on failure check e.Error first.
        /// </summary>
        public ObjectId Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObjectId)(this.results[0]));
            }
        }
    }

    public delegate void listServicesBelowCompletedEventHandler(object sender, listServicesBelowCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class listServicesBelowCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal listServicesBelowCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Array result: when element 0 is null the handler gets a null array rather than an empty
        /// one, so code iterating Result needs a null check.
        /// </summary>
        public ObjectId[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObjectId[])(this.results[0]));
            }
        }
    }

    public delegate void listMultipleServicesBelowCompletedEventHandler(object sender, listMultipleServicesBelowCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class listMultipleServicesBelowCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal listMultipleServicesBelowCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObjectId[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObjectId[])(this.results[0]));
            }
        }
    }

    public delegate void listServicesAtCompletedEventHandler(object sender, listServicesAtCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class listServicesAtCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal listServicesAtCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObjectId[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObjectId[])(this.results[0]));
            }
        }
    }

    public delegate void listMultipleServicesAtCompletedEventHandler(object sender, listMultipleServicesAtCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class listMultipleServicesAtCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal listMultipleServicesAtCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Multiple-service variant of listServicesAt, with the same cast and failure rules;
        /// element 0 must itself be an ObjectId[].
        /// </summary>
        public ObjectId[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObjectId[])(this.results[0]));
            }
        }
    }

    public delegate void listDataPartitionsAtCompletedEventHandler(object sender, listDataPartitionsAtCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class listDataPartitionsAtCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal listDataPartitionsAtCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObjectId[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObjectId[])(this.results[0]));
            }
        }
    }

    public delegate void getDataPartitionContentBelowCompletedEventHandler(object sender, getDataPartitionContentBelowCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getDataPartitionContentBelowCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getDataPartitionContentBelowCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// The array is handed out as stored, so changes one handler makes to it are seen by every
        /// other handler reading Result from the same event object.
        /// </summary>
        public ContentDescriptor[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ContentDescriptor[])(this.results[0]));
            }
        }
    }

    public delegate void getDataPartitionContentAtCompletedEventHandler(object sender, getDataPartitionContentAtCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getDataPartitionContentAtCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getDataPartitionContentAtCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Mirrors getDataPartitionContentBelowCompletedEventArgs; only the delegate and class
        /// names tell the two operations apart at compile time.
        /// </summary>
        public ContentDescriptor[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ContentDescriptor[])(this.results[0]));
            }
        }
    }

    public delegate void getServiceVersionCompletedEventHandler(object sender, getServiceVersionCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getServiceVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getServiceVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// This type is distinct from the same-named one in SyteLio.SystemInfo, so a handler must
        /// use the type from the namespace of the client that raised the event.
        /// </summary>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                // A null element gives a null string, not an empty one.
                return ((string)(this.results[0]));
            }
        }
    }

}
