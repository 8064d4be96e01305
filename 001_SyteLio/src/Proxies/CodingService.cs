// The Completed delegates and EventArgs of the WSCodingServiceImplService client's asynchronous calls.

namespace SyteLio.CodingService {

    /// <summary>
    /// Signature of the handler the client raises when an asynchronous addDocument call finishes;
    /// the args carry the returned ObjectId or the failure.
    /// </summary>
    public delegate void addDocumentCompletedEventHandler(object sender, addDocumentCompletedEventArgs e);

    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these members, and the designer category
    /// makes the class open as code rather than on a design surface.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class addDocumentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Holds the call's return values as the SOAP layer delivered them; only element 0 is read.
        /// </summary>
        private object[] results;

        /// <summary>
        /// Internal, so only code in this assembly builds it; the error, cancel flag and caller
        /// state go to the base class, which exposes them as Error, Cancelled and UserState.
        /// </summary>
        internal addDocumentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObjectId Result {
            get {
                // Throws before the result is read, InvalidOperationException if the call was
                // cancelled or TargetInvocationException wrapping Error if it failed, so a failed
                // or cancelled call cannot be read as if it had returned.
                this.RaiseExceptionIfNecessary();
                // The single return value sits at index 0 and is cast to the operation's return
                // type.
                return ((ObjectId)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Raised when getAllDocuments completes; e.Result holds the CdsDocument array.
    /// </summary>
    public delegate void getAllDocumentsCompletedEventHandler(object sender, getAllDocumentsCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getAllDocumentsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getAllDocumentsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public CdsDocument[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                // An array result: a null entry at index 0 casts to a null array without error.
                return ((CdsDocument[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// getDocuments returns the same CdsDocument array type as getAllDocuments, yet it keeps its
    /// own delegate and args type.
    /// </summary>
    public delegate void getDocumentsCompletedEventHandler(object sender, getDocumentsCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getDocumentsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getDocumentsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public CdsDocument[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CdsDocument[])(this.results[0]));
            }
        }
    }

    public delegate void openChartCompletedEventHandler(object sender, openChartCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class openChartCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// Each args class here repeats this constructor; only the Result type changes between
        /// them.
        /// </summary>
        internal openChartCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObjectId Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObjectId)(this.results[0]));
            }
        }
    }

    public delegate void getPatientInfoCompletedEventHandler(object sender, getPatientInfoCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getPatientInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// Whenever an error is passed, Result throws before indexing results, so their content
        /// then does not matter.
        /// </summary>
        internal getPatientInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public PatientInfo Result {
            get {
                // Reading Result on a cancelled call throws instead of returning null, so check
                // Cancelled first when cancellation is expected.
                this.RaiseExceptionIfNecessary();
                return ((PatientInfo)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// processChart and getChartStatus both answer with a ChartStatus, so their args differ only in
    /// type name and handler.
    /// </summary>
    public delegate void processChartCompletedEventHandler(object sender, processChartCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class processChartCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal processChartCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ChartStatus Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ChartStatus)(this.results[0]));
            }
        }
    }

    public delegate void getChartStatusCompletedEventHandler(object sender, getChartStatusCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getChartStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// Stores the response as given; nothing is read or checked until Result is accessed.
        /// </summary>
        internal getChartStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Same cast as processChart's Result; a wrong element type would surface here as
        /// InvalidCastException, inside the handler.
        /// </summary>
        public ChartStatus Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ChartStatus)(this.results[0]));
            }
        }
    }

    public delegate void getChartResultCompletedEventHandler(object sender, getChartResultCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getChartResultCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getChartResultCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public CdsDocument Result {
            get {
                this.RaiseExceptionIfNecessary();
                // getChartResult returns one CdsDocument, unlike getDocuments and getAllDocuments,
                // which return arrays.
                return ((CdsDocument)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// getDocumentIds returns ids only, as an ObjectId array, rather than document contents.
    /// </summary>
    public delegate void getDocumentIdsCompletedEventHandler(object sender, getDocumentIdsCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getDocumentIdsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getDocumentIdsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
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

    /// <summary>
    /// Handler for getWelreVanId; its result is an ObjectId, like the results of addDocument and
    /// openChart.
    /// </summary>
    public delegate void getWelreVanIdCompletedEventHandler(object sender, getWelreVanIdCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getWelreVanIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getWelreVanIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObjectId Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ObjectId)(this.results[0]));
            }
        }
    }

    public delegate void listChartsCompletedEventHandler(object sender, listChartsCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class listChartsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal listChartsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// listCharts answers with a ChartStatus array rather than the single status that
        /// getChartStatus gives.
        /// </summary>
        public ChartStatus[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ChartStatus[])(this.results[0]));
            }
        }
    }

    public delegate void getServiceVersionCompletedEventHandler(object sender, getServiceVersionCompletedEventArgs e);

    /// <summary>
    /// Args for getServiceVersion; a type of the same name exists in the DocumentModelRepository
    /// namespace, and the two namespaces keep them apart.
    /// </summary>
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
                // The service version comes back as a string; a non-string entry at index 0 would
                // throw InvalidCastException here.
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// retractDocument returns nothing, so its handler takes the plain AsyncCompletedEventArgs and
    /// callers learn of failure only from Error or Cancelled.
    /// </summary>
    public delegate void retractDocumentCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

    /// <summary>
    /// closeChart likewise has no result; check e.Error, since there is no Result property to raise
    /// the failure.
    /// </summary>
    public delegate void closeChartCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

}
