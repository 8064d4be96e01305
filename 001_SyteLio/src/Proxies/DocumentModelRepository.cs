// The Completed delegates and EventArgs of the WSDocumentModelRepositoryImplService client's asynchronous calls.

namespace SyteLio.DocumentModelRepository {

    /// <summary>
    /// Handler signature for saveModel's completion; the args expose the ObjectId the service
    /// answered with.
    /// </summary>
    public delegate void saveModelCompletedEventHandler(object sender, saveModelCompletedEventArgs e);

    /// <summary>
    /// The two attributes affect only tooling: the debugger steps over the getter, and the designer
    /// treats the class as plain code.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class saveModelCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Response values from the completed call, kept as the client handed them over; Result
        /// reads element 0.
        /// </summary>
        private object[] results;

        /// <summary>
        /// The client calls this when the call ends, passing the response, any exception, the
        /// cancel flag and the caller's userState.
        /// </summary>
        internal saveModelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObjectId Result {
            get {
                // Checks Cancelled and Error before touching results, so reading Result after a
                // failed save rethrows the failure wrapped in a TargetInvocationException.
                this.RaiseExceptionIfNecessary();
                // A saved model is answered with its ObjectId; the cast fails with
                // InvalidCastException if element 0 holds another type.
                return ((ObjectId)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// persistModel also yields an ObjectId, so its args mirror saveModel's except for the names.
    /// </summary>
    public delegate void persistModelCompletedEventHandler(object sender, persistModelCompletedEventArgs e);

    /// <summary>
    /// Holds the response until a handler reads Result; nothing is validated on construction.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class persistModelCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal persistModelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ObjectId Result {
            get {
                // Like every Result getter here, the check runs on each read, so a handler that
                // reads Result twice after a failure throws again.
                this.RaiseExceptionIfNecessary();
                return ((ObjectId)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler for selectModel, which, like saveModel and persistModel, returns an ObjectId rather
    /// than the model itself.
    /// </summary>
    public delegate void selectModelCompletedEventHandler(object sender, selectModelCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class selectModelCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// Unlike RaiseExceptionIfNecessary, this constructor does not throw; an error passed in is
        /// only stored.
        /// </summary>
        internal selectModelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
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

    /// <summary>
    /// getMatchingModel completes with a whole DocumentModel, content and metadata, rather than an
    /// id.
    /// </summary>
    public delegate void getMatchingModelCompletedEventHandler(object sender, getMatchingModelCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getMatchingModelCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getMatchingModelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public DocumentModel Result {
            get {
                this.RaiseExceptionIfNecessary();
                // A null element 0 casts to a null DocumentModel without error, so handlers must
                // test the model before reading its fields.
                return ((DocumentModel)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// getModel also completes with a DocumentModel, but it has its own handler type, so its
    /// subscriptions stay separate from those of the matching calls.
    /// </summary>
    public delegate void getModelCompletedEventHandler(object sender, getModelCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getModelCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        /// <summary>
        /// The response array is kept by reference, so the element read later is whatever the
        /// client stored here.
        /// </summary>
        internal getModelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public DocumentModel Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DocumentModel)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler for getMatchingCompleteModel, another lookup that returns a DocumentModel.
    /// </summary>
    public delegate void getMatchingCompleteModelCompletedEventHandler(object sender, getMatchingCompleteModelCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getMatchingCompleteModelCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getMatchingCompleteModelCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public DocumentModel Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DocumentModel)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// The Parent variant's args are a separate type with the same DocumentModel Result.
    /// </summary>
    public delegate void getMatchingCompleteModelParentCompletedEventHandler(object sender, getMatchingCompleteModelParentCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getMatchingCompleteModelParentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getMatchingCompleteModelParentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// getMatchingCompleteModelParent completes with a DocumentModel too, and Result never
        /// returns it for a cancelled or failed call.
        /// </summary>
        public DocumentModel Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DocumentModel)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// getChangeLogHistory returns its history as one string, not as structured entries.
    /// </summary>
    public delegate void getChangeLogHistoryCompletedEventHandler(object sender, getChangeLogHistoryCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getChangeLogHistoryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getChangeLogHistoryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                // When the call was cancelled this throws InvalidOperationException, not
                // TargetInvocationException, so a handler that catches only one type misses the
                // other.
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// fetchAbbreviationMap also answers with a single string.
    /// </summary>
    public delegate void fetchAbbreviationMapCompletedEventHandler(object sender, fetchAbbreviationMapCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class fetchAbbreviationMapCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal fetchAbbreviationMapCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                // A string cast of a null element gives null, so a null element 0 reaches the
                // handler as null rather than as an exception.
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Same delegate name as in SyteLio.CodingService; code that imports both namespaces must
    /// qualify it.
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

    /// <summary>
    /// listMergedContent completes with an array of TemplateDescriptor.
    /// </summary>
    public delegate void listMergedContentCompletedEventHandler(object sender, listMergedContentCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class listMergedContentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal listMergedContentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public TemplateDescriptor[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Result returns the array stored at index 0 directly, so changes a handler makes
                // to it show up on any later read of Result.
                return ((TemplateDescriptor[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// The four operations listWorktypes, listAvailableWorktypes, listKnownWorktypes and
    /// listSpecialties all complete with CodedValue arrays and share this args layout.
    /// </summary>
    public delegate void listWorktypesCompletedEventHandler(object sender, listWorktypesCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class listWorktypesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal listWorktypesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public CodedValue[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CodedValue[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Separate handler for listAvailableWorktypes, though its result type is the same as
    /// listWorktypes'.
    /// </summary>
    public delegate void listAvailableWorktypesCompletedEventHandler(object sender, listAvailableWorktypesCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class listAvailableWorktypesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal listAvailableWorktypesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public CodedValue[] Result {
            get {
                // For listAvailableWorktypes too, reading Result on a failed call throws a
                // TargetInvocationException whose InnerException is the original error.
                this.RaiseExceptionIfNecessary();
                return ((CodedValue[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// listKnownWorktypes has the same CodedValue array result, with its own delegate and args
    /// type.
    /// </summary>
    public delegate void listKnownWorktypesCompletedEventHandler(object sender, listKnownWorktypesCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class listKnownWorktypesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal listKnownWorktypesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public CodedValue[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CodedValue[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Handler for listSpecialties; its CodedValue entries can be turned into
    /// code^displayName^codeSystem text by CodedValueTools.ToString.
    /// </summary>
    public delegate void listSpecialtiesCompletedEventHandler(object sender, listSpecialtiesCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class listSpecialtiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal listSpecialtiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// An empty CodedValue array and a null one reach the handler differently: the first has
        /// Length 0, and the second must be null-checked.
        /// </summary>
        public CodedValue[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CodedValue[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// getCheckSum is the only call here with a value-type result, an int.
    /// </summary>
    public delegate void getCheckSumCompletedEventHandler(object sender, getCheckSumCompletedEventArgs e);

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getCheckSumCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal getCheckSumCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Unboxes element 0: a null there throws NullReferenceException, and any type
                // other than a boxed int throws InvalidCastException, unlike the reference-type
                // casts above, which pass null through.
                return ((int)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// deleteModel returns no value, so completion uses the base AsyncCompletedEventArgs, and only
    /// Error and Cancelled tell success from failure.
    /// </summary>
    public delegate void deleteModelCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

    /// <summary>
    /// deleteModels likewise completes with no result to read; a failure shows only in e.Error.
    /// </summary>
    public delegate void deleteModelsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

}
