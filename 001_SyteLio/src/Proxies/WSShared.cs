// The Completed delegates and EventArgs of the WSCodingServiceImplService and WSDocumentModelRepositoryImplService (operations both name unqualified) client's asynchronous calls.

namespace SyteLio {

    /// <summary>
    /// Handlers of this delegate receive the args below, and they get the service name only through
    /// its Result property.
    /// </summary>
    public delegate void getServiceNameCompletedEventHandler(object sender, getServiceNameCompletedEventArgs e);

    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these members. DesignerCategory("code")
    /// opens the class in the code editor instead of a designer.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getServiceNameCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// This holds the raw response values, and only index zero is ever read.
        /// </summary>
        private object[] results;

        /// <summary>
        /// The constructor is internal, so only code in this assembly can create these args. The
        /// exception, the cancelled flag and the user state go to AsyncCompletedEventArgs.
        /// </summary>
        internal getServiceNameCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                // RaiseExceptionIfNecessary throws InvalidOperationException if the call was
                // cancelled, or a TargetInvocationException wrapping the error if it failed. So
                // the cast below runs only after a normal completion.
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handlers of this delegate receive the ObjectId produced by the getObjectId call.
    /// </summary>
    public delegate void getObjectIdCompletedEventHandler(object sender, getObjectIdCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getObjectIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getObjectIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObjectId Result {
            get {
                // Reading Result after a failed or cancelled call throws here, before results is
                // touched.
                this.RaiseExceptionIfNecessary();
                return ((ObjectId)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handlers of this delegate receive the bool outcome of createServiceAt.
    /// </summary>
    public delegate void createServiceAtCompletedEventHandler(object sender, createServiceAtCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class createServiceAtCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal createServiceAtCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Unboxing to bool throws NullReferenceException if the first value is null,
                // unlike the string cast in getServiceName's Result.
                return ((bool)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handlers of this delegate receive the DocumentModel array produced by getContent.
    /// </summary>
    public delegate void getContentCompletedEventHandler(object sender, getContentCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getContentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getContentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public DocumentModel[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The cast returns the same array object that is stored in results. A change one
                // handler makes to it is seen by any later reader of Result.
                return ((DocumentModel[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handlers of this delegate receive the TemplateDescriptor array produced by listContent.
    /// </summary>
    public delegate void listContentCompletedEventHandler(object sender, listContentCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class listContentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal listContentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public TemplateDescriptor[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The cast succeeds only when the first value is a TemplateDescriptor array, an
                // array of a type derived from it, or null.
                return ((TemplateDescriptor[])(this.results[0]));
            }
        }
    }

}
