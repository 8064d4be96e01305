namespace Jallavik.Cms.Instrumentation
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Threading;
    using System.Diagnostics;

    /// <summary>
    /// Tracing and Logger class
    /// </summary>
    public sealed class Log
    {
        // Defines
        /// <summary>
        /// Log Level Switch.
        /// </summary>
        private const string LOG_LEVEL_SWITCH = "LogLevel";

        /// <summary>
        /// Log Level Description.
        /// </summary>
        private const string LOG_LEVEL_DESC = "Logging Level";

        /// <summary>
        /// The instance.
        /// </summary>
        private static Log _instance;

        /// <summary>
        /// Dummy object to lock the thread.
        /// </summary>
        private static object objToLockThread = new object();

        /// <summary>
        /// TraceSwitch.
        /// </summary>
        private TraceSwitch setLogLevel;

        /// <summary>
        /// method stack trace of the thread
        /// </summary>
        private Dictionary<int, Stack<StackTimerInfo>> threadSafeMethodStacks;                          


        /// <summary>
        /// initializes a new instance of the <see cref="Jallavik.Cms.Instrumentation.Log"/> class.
        /// </summary>
        private Log()
        {
            // Read from the configuration file the switch settings
            this.setLogLevel = new TraceSwitch(LOG_LEVEL_SWITCH, LOG_LEVEL_DESC);

            // create the mehtod stack trace
            this.threadSafeMethodStacks = new Dictionary<int, Stack<StackTimerInfo>>();
        }


        #region Public Static Methods

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="level">The level.</param>
        public static void WriteMessage(string message, LogLevel level)
        {
            // The level check runs before the entry is built, so a suppressed message never
            // allocates one. Reading logInstance here also creates the singleton on first use, and
            // that configures the Enterprise Library writer.
            if (logInstance.ShouldLog(level))
            {
                // The level name becomes the first category of the entry, so configuration can
                // route or filter by level through categories as well as by severity.
                logInstance.BaseWrite(logInstance.BuildLogEntry(message, level, null));
            }
        }

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="level">The level.</param>
        public static void WriteMessage(Exception ex, LogLevel level)
        {
            if (logInstance.ShouldLog(level))
            {
                // ex.ToString() keeps the exception type, message, inner exceptions and stack
                // trace in the logged text.
                logInstance.BaseWrite(logInstance.BuildLogEntry(ex.ToString(), level, null));
            }
        }

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="level">The level.</param>
        /// <param name="categories">The categories.</param>
        public static void WriteMessage(string message, LogLevel level, IEnumerable<string> categories)
        {
            if (logInstance.ShouldLog(level))
            {
                logInstance.BaseWrite(logInstance.BuildLogEntry(message, level, categories));
            }
        }

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        public static void WriteMessage(string message, string category)
        {
            // An empty dictionary rather than null is passed, so later code can call ContainsKey
            // on ExtendedProperties without a null check.
            WriteMessage(message, category, new Dictionary<string, object>());
        }

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        /// <param name="extendedProperties">The extended properties.</param>
        public static void WriteMessage(string message, string category, Dictionary<string, object> extendedProperties)
        {
            // A null or empty category drops the message silently instead of writing an
            // uncategorised entry.
            if (string.IsNullOrEmpty(category))
                return;

            WriteMessage(message, new string[] { category }, extendedProperties);
        }

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="categories">The categories.</param>
        public static void WriteMessage(string message, IEnumerable<string> categories)
        {
            WriteMessage(message, categories, new Dictionary<string, object>());
        }

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="categories">The categories.</param>
        /// <param name="extendedProperties">The extended properties.</param>
        public static void WriteMessage(string message, IEnumerable<string> categories, Dictionary<string, object> extendedProperties)
        {
            // Null categories drop the message. An empty sequence still writes, with "Verbose" as
            // its only category.
            if (categories == null)
                return;

            // These category overloads never consult the TraceSwitch. The entry is always handed
            // to the writer at Verbose severity, and any filtering is left to the Enterprise
            // Library configuration.
            logInstance.BaseWrite(logInstance.BuildLogEntry(message, LogLevel.Verbose, categories, extendedProperties));
        }

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="entry">The entry.</param>
        public static void WriteMessage(Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry entry)
        {
            // The entry is passed on as given, with no switch check and its categories and
            // severity untouched.
            logInstance.BaseWrite(entry);
        }

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="level">The level.</param>
        public static void WriteMessage(Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry entry, LogLevel level)
        {
            // The level only gates the write. It is not applied to the entry's severity or
            // categories.
            if (logInstance.ShouldLog(level))
            {
                logInstance.BaseWrite(entry);
            }
        }

        /// <summary>
        /// Writes the error.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void WriteError(string message)
        {
            if (logInstance.ShouldLog(LogLevel.Error))
            {
                logInstance.BaseWrite(logInstance.BuildLogEntry(message, LogLevel.Error, null));
            }
        }

        /// <summary>
        /// Writes the error.
        /// </summary>
        /// <param name="ex">The exception.</param>
        public static void WriteError(Exception ex)
        {
            if (logInstance.ShouldLog(LogLevel.Error))
            {
                logInstance.BaseWrite(logInstance.BuildLogEntry(ex.ToString(), LogLevel.Error, null));
            }
        }

        /// <summary>
        /// Writes the warning.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void WriteWarning(string message)
        {
            if (logInstance.ShouldLog(LogLevel.Warning))
            {
                logInstance.BaseWrite(logInstance.BuildLogEntry(message, LogLevel.Warning, null));
            }
        }

        /// <summary>
        /// Writes the info.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void WriteInfo(string message)
        {
            if (logInstance.ShouldLog(LogLevel.Information))
            {
                logInstance.BaseWrite(logInstance.BuildLogEntry(message, LogLevel.Information, null));
            }
        }

        /// <summary>
        /// Writes the verbose.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void WriteVerbose(string message)
        {
            if (logInstance.ShouldLog(LogLevel.Verbose))
            {
                logInstance.BaseWrite(logInstance.BuildLogEntry(message, LogLevel.Verbose, null));
            }
        }

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="level">The level.</param>
        /// <param name="categories">The categories.</param>
        public static void WriteMessage(Exception ex, LogLevel level, IEnumerable<string> categories)
        {
            if (logInstance.ShouldLog(level))
            {
                // This overload writes only ex.Message, so no stack trace reaches the log.
                logInstance.BaseWrite(logInstance.BuildLogEntry(ex.Message, level, categories));
            }
        }

        /// <summary>
        /// Write an Enter method on the Stack
        /// </summary>
        public static void WriteStartMethod()
        {
            // Tracing runs only when the switch is at Verbose (4). At any lower level, start and
            // end calls do nothing and no stack is kept.
            if (Log.logInstance.setLogLevel.Level >= TraceLevel.Verbose)
            {
                // The prototype is resolved before taking the lock. Walking the stack is costly
                // and touches no shared state.
                string methodProtoType = Log.logInstance.GetCallingMethodInfo();

                // Each thread gets its own stack keyed by ManagedThreadId, and the lock serialises
                // changes to the shared dictionary. Nested traced calls push in order, so
                // WriteEndMethod can pair an exit with the top entry.
                lock (Log.objToLockThread)
                {
                    // add a dictionary for the id
                    if (!Log.logInstance.threadSafeMethodStacks.ContainsKey(Thread.CurrentThread.ManagedThreadId))
                    {
                        // create the method stack
                        Stack<StackTimerInfo> stMethodStack = new Stack<StackTimerInfo>();

                        // push the method
                        stMethodStack.Push(new StackTimerInfo(methodProtoType));

                        // add the method on the stack
                        Log.logInstance.threadSafeMethodStacks.Add(Thread.CurrentThread.ManagedThreadId, stMethodStack);

                        // set the method stack null
                        stMethodStack = null;
                    }
                    else
                    {
                        // search the dictionary and push the entering method
                        Log.logInstance.threadSafeMethodStacks[Thread.CurrentThread.ManagedThreadId].Push(new StackTimerInfo(methodProtoType));
                    }
                } // lock

                // log it
                Log.logInstance.BaseWrite(
                    Log.logInstance.BuildLogEntry(
                        string.Format("Enter Method: {0}", methodProtoType),
                        LogLevel.Verbose,
                        new string[] { "Tracing" }
                    )
                );
            }
        }

        /// <summary>
        /// Write an Exit method and calculate the StopWatch time 
        /// </summary>
        public static void WriteEndMethod()
        {
            // This is the same gate as in WriteStartMethod. If the switch level changes between a
            // start and its end, the pair can come out unbalanced and is reported as having no
            // timer info.
            if (Log.logInstance.setLogLevel.Level >= TraceLevel.Verbose)
            {
                // set the formated time
                string strFormattedStopWatchTime = string.Empty;

                // method Prototype informations
                string currentMethod = Log.logInstance.GetCallingMethodInfo();

                // is there a stat corresponding on the current thread
                lock (Log.objToLockThread)
                if ((Log.logInstance.threadSafeMethodStacks.ContainsKey(Thread.CurrentThread.ManagedThreadId) &&
                     Log.logInstance.threadSafeMethodStacks[Thread.CurrentThread.ManagedThreadId].Count > 0))
                {
                    // Peek and pop run under the same lock as the pushes. The elapsed time prints
                    // unpadded parts and drops days: 1 h 2 min 3.045 s appears as "1:2:3:45".
                    lock (Log.objToLockThread)
                    {
                        // search in the dico for the based thread id the last method that
                        // start traking the time
                        StackTimerInfo stLastMethod = Log.logInstance.threadSafeMethodStacks[Thread.CurrentThread.ManagedThreadId].Peek();

                        // does the exiting method trace method correspond to the current method stack id
                        // correctly locked ?
                        if ((stLastMethod.MethodPrototype.ToLower() == currentMethod.ToLower()) &&
                            (stLastMethod.ThreadId == Thread.CurrentThread.ManagedThreadId))
                        {
                            // take the timeSpam value of the Stop Watch
                            // format : h:m:s:ms(integer)
                            strFormattedStopWatchTime = string.Format("Exit Method: {0} - Elapsed time (h:m:s:ms): {1}:{2}:{3}:{4}",
                                new object[] { currentMethod, stLastMethod.ElapsedTime.Hours, stLastMethod.ElapsedTime.Minutes, stLastMethod.ElapsedTime.Seconds, stLastMethod.ElapsedTime.Milliseconds });

                            // pop the current method from the method stack because the method is over
                            Log.logInstance.threadSafeMethodStacks[Thread.CurrentThread.ManagedThreadId].Pop();

                            // check the length of the stack trace call for this thread
                            if (Log.logInstance.threadSafeMethodStacks[Thread.CurrentThread.ManagedThreadId].Count == 0)
                                Log.logInstance.threadSafeMethodStacks.Remove(Thread.CurrentThread.ManagedThreadId);
                        }
                        // if not the case and there is exit with no enter OR a enter with no exit
                        else
                        {
                            // Reached when the top of the stack belongs to another method, for
                            // example a nested method that called start but never end. The stack
                            // is left unchanged here.
                            strFormattedStopWatchTime = string.Format("Exit Method: {0} - no timer info available method stack missing exit or enter", currentMethod);
                        }
                    }
                }
                else
                {
                    // Reached for an end call with no start on this thread, or after this thread's
                    // stack emptied and was removed.
                    strFormattedStopWatchTime = string.Format("Exit Method: {0} - no timer info available method stack empty", currentMethod);
                }

                // prepare the log to write
                Log.logInstance.BaseWrite(
                    Log.logInstance.BuildLogEntry(
                    strFormattedStopWatchTime,
                    LogLevel.Verbose, new string[] { "Tracing" }
                    )
                );
            }
        }

        #endregion // Public methods

        #region Private Methods

        /// <summary>
        /// Bases the write.
        /// </summary>
        /// <param name="logEntry">The log entry.</param>
        private void BaseWrite(global::Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry logEntry)
        {
            // The static Logger.Write uses the writer set in the logInstance getter, which has
            // always run by the time this instance exists.
            global::Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(logEntry);
        }

        /// <summary>
        /// Builds the log entry.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="level">The level.</param>
        /// <param name="categories">The categories.</param>
        /// <returns>Formatted log entry.</returns>
        private global::Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry BuildLogEntry(string message, LogLevel level, IEnumerable<string> categories)
        {
            return BuildLogEntry(message, level, categories, new Dictionary<string, object>());
        }

        /// <summary>
        /// Builds the log entry.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="level">The level.</param>
        /// <param name="categories">The categories.</param>
        /// <param name="extendedProperties">The extended properties.</param>
        /// <returns>Formatted log entry.</returns>
        private global::Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry BuildLogEntry(string message, LogLevel level, IEnumerable<string> categories, Dictionary<string, object> extendedProperties)
        {
            // A new LogEntry is used for every write. Enterprise Library fills in timestamp,
            // machine, process and thread details when it is constructed.
            Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry entry = new Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry();
            entry.Message = message;
            entry.ExtendedProperties = extendedProperties;
            // Default categories are cleared so the level name is always first. For example,
            // Warning with {"Tracing"} gives the categories "Warning", "Tracing".
            entry.Categories.Clear();
            entry.Categories.Add(level.ToString());

            if (categories != null)
            {
                foreach (string category in categories)
                {
                    entry.Categories.Add(category);
                }
            }

            // Each LogLevel maps to the matching TraceEventType. Numeric values outside the enum
            // fall through to Error.
            switch (level)
            {
                case LogLevel.Verbose:
                    entry.Severity = TraceEventType.Verbose;
                    break;

                case LogLevel.Information:
                    entry.Severity = TraceEventType.Information;
                    break;

                case LogLevel.Warning:
                    entry.Severity = TraceEventType.Warning;
                    break;

                case LogLevel.Error:
                    entry.Severity = TraceEventType.Error;
                    break;

                default:
                    entry.Severity = TraceEventType.Error;
                    break;
            }

            return entry;
        }


        /// <summary>
        /// Return the method call prototype by opening the Stack trace
        /// </summary>
        /// <returns>MethodPrototype</returns>
        private string GetCallingMethodInfo()
        {
            // Create a StringBuilder to hold the prototype.
            StringBuilder methodPrototype = new StringBuilder();

            // Create a stack trace from the current executing point.
            StackTrace stackTrace = new StackTrace();

            // Retrieve the calling stack frames into a StackFrame array.
            StackFrame[] callingFrameList = stackTrace.GetFrames();

            // Get information from stack frames
            for (int callingFrameidx = 0; callingFrameidx < callingFrameList.Length; callingFrameidx++)
            {
                // Get the MethodBase for the current StackFrame.
                System.Reflection.MethodBase currentMethod = callingFrameList[callingFrameidx].GetMethod();

                // Get the ParameterInfo array for the current MethodBase.
                System.Reflection.ParameterInfo[] currentMethodParameters = callingFrameList[callingFrameidx].GetMethod().GetParameters();

                // Filter : we do not need any information about the logger
                if (currentMethod.DeclaringType != this.GetType())
                {
                    // Add the current DeclaringType to the prototype.
                    methodPrototype.Append(currentMethod.DeclaringType.Name);
                    methodPrototype.Append("::");

                    // Add the current Name to the prototype.
                    methodPrototype.Append(currentMethod.Name);
                    methodPrototype.Append("(");

                    // Loop through each parameter and add the required strings to the prototype.
                    int MethodParams = 1;
                    foreach (System.Reflection.ParameterInfo parameter in currentMethodParameters)
                    {
                        // Add Ref / Out details.
                        methodPrototype.Append((parameter.IsRetval) ? "ref " : "");
                        methodPrototype.Append((parameter.IsOut) ? "out " : "");

                        // Add the Type Name.
                        methodPrototype.Append((parameter.ParameterType.Name));
                        methodPrototype.Append(" ");

                        // Add the Parameter Name.
                        methodPrototype.Append(parameter.Name);

                        // Punctuate properly.
                        if (currentMethodParameters.Length > MethodParams)
                            methodPrototype.Append(", ");

                        // A comma follows every parameter except the last, giving for example
                        // "Page::Load(Object sender, EventArgs e)".
                        MethodParams++;
                    }

                    // Close the prototype!
                    methodPrototype.Append(")");

                    // The loop stops at the first frame not declared by Log, which is the method
                    // that called into the logger. Start and end must resolve to the same string
                    // for pairing, and that comparison ignores case.
                    break;
                }
            }

            // Returns an empty string if every frame belongs to Log.
            return methodPrototype.ToString();
        }

        /// <summary>
        /// Determines whether log to export log trace.
        /// </summary>
        /// <param name="level">The log Level.</param>
        /// <returns>
        /// <c>true</c> if [should log] [the specified level]; otherwise, <c>false</c>.
        /// </returns>
        private bool ShouldLog(LogLevel level)
        {
            bool shouldLog = false;

            // TraceLevel values are Off=0, Error=1, Warning=2, Info=3, Verbose=4. A switch at
            // Warning (2) logs Error and Warning, but not Information (3).
            if (logInstance.setLogLevel.Level != TraceLevel.Off)
            {
                if (Convert.ToInt32(logInstance.setLogLevel.Level) >= Convert.ToInt32(logInstance.ConvertToTraceLevel(level)))
                {
                    shouldLog = true;
                }
            }

            return shouldLog;
        }

        /// <summary>
        /// Converts to trace level.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <returns>TraceLevel</returns>
        private TraceLevel ConvertToTraceLevel(LogLevel level)
        {
            TraceLevel result;

            // Values outside the enum map to Error, as in BuildLogEntry, so they are logged
            // whenever the switch is not Off.
            if (level == LogLevel.Verbose)
                result = TraceLevel.Verbose;
            else if (level == LogLevel.Information)
                result = TraceLevel.Info;
            else if (level == LogLevel.Warning)
                result = TraceLevel.Warning;
            else
                result = TraceLevel.Error;

            return result;
        }

        /// <summary>
        /// Gets the categories from level.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <returns>List of string indicating the log level setting</returns>
        private List<string> GetCategoriesFromLevel(LogLevel level)
        {
            List<string> categories = new List<string>(Convert.ToInt32(level));

            // A more severe level yields more names. Error returns all four names, and Verbose
            // returns only itself.
            if (level == LogLevel.Error)
            {
                categories.Add(LogLevel.Error.ToString());
                categories.Add(LogLevel.Warning.ToString());
                categories.Add(LogLevel.Information.ToString());
                categories.Add(LogLevel.Verbose.ToString());
            }
            else if (level == LogLevel.Warning)
            {
                categories.Add(LogLevel.Warning.ToString());
                categories.Add(LogLevel.Information.ToString());
                categories.Add(LogLevel.Verbose.ToString());
            }
            else if (level == LogLevel.Information)
            {
                categories.Add(LogLevel.Information.ToString());
                categories.Add(LogLevel.Verbose.ToString());
            }
            else if (level == LogLevel.Verbose)
            {
                categories.Add(LogLevel.Verbose.ToString());
            }

            return categories;
        }
        #endregion // Private methods

        /// <summary>
        /// Gets the log instance.
        /// </summary>
        /// <value>The log instance.</value>
        private static Log logInstance
        {
            get
            {
                // Dual lock on the instance to avoid the double instance
                if (_instance == null)
                {
                    // This is double-checked locking. The outer test avoids the lock once the
                    // instance exists, and the inner test stops two threads that both saw null
                    // from each configuring the writer and creating an instance. The same lock
                    // object also guards the method stacks.
                    lock (Log.objToLockThread)
                    {
                        if (_instance == null)
                        {
                            // Make sure the Factory has been initialized with the configuration file
                            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.SetLogWriter(new Microsoft.Practices.EnterpriseLibrary.Logging.LogWriterFactory().Create(), false);

                            _instance = new Log();
                        }
                    }
                }

                // Return the instance
                return _instance;
            }
        }
    } // Log

    /// <summary> 
    /// Data structure that hold all the information for the StackTimer
    /// </summary> 
    class StackTimerInfo
    {
        /// <summary> 
        /// is the DateTime when the class is initialized 
        /// </summary> 
        private DateTime dtStartTime;

        /// <summary> 
        /// store the method prototype for the StackTimerInfo 
        /// </summary> 
        private string sPrototype;

        /// <summary> 
        /// Corresponding thread id of the current StackTimerInfo
        /// </summary> 
        private int nThreadID;

        /// <summary> 
        /// ctor of the StackTimerInfo 
        /// </summary> 
        /// <param name="MethodPrototype">method prototype of the method of the current stTimerInfo</param> 
        internal StackTimerInfo(string MethodPrototype)
        {
            // global
            this.dtStartTime = DateTime.UtcNow;
            this.sPrototype = MethodPrototype;
            this.nThreadID = System.Threading.Thread.CurrentThread.ManagedThreadId;
        }

        /// <summary> 
        /// time elapsed since the ctor call 
        /// </summary> 
        internal TimeSpan ElapsedTime
        {
            get
            {
                // Ticks are 100 ns units. UTC is used at both ends so local clock shifts do not
                // distort the span.
                return new TimeSpan(DateTime.UtcNow.Ticks - this.dtStartTime.Ticks);
            }
        }

        /// <summary> 
        /// return the DateTime when the class was initialized 
        /// </summary> 
        internal DateTime StartTime
        {
            get { return dtStartTime; }
        }

        /// <summary> 
        /// return the method prototype string 
        /// </summary> 
        internal string MethodPrototype
        {
            get { return sPrototype; }
        }

        /// <summary> 
        /// Return the thread id of the current stTimer 
        /// </summary> 
        internal int ThreadId
        {
            get { return nThreadID; }
        }

        /// <summary> 
        /// A simple hash function 
        /// </summary> 
        /// <returns>A simple hash function.</returns> 
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary> 
        /// Equal method 
        /// </summary> 
        public override bool Equals(object obj)
        {
            // The prototype comparison ignores case, matching the comparison in WriteEndMethod.
            return ((this.dtStartTime == ((StackTimerInfo)obj).StartTime) &&
                    (this.sPrototype.ToLower() == ((StackTimerInfo)obj).MethodPrototype.ToLower()) &&
                    (this.nThreadID == ((StackTimerInfo)obj).ThreadId));
        }

        /// <summary> 
        /// == operator method 
        /// </summary> 
        public static bool operator ==(StackTimerInfo left, StackTimerInfo right)
        {
            return (left.dtStartTime == right.dtStartTime &&
                    left.sPrototype.ToLower() == right.sPrototype.ToLower() &&
                    left.nThreadID == right.nThreadID);
        }

        /// <summary> 
        /// != operator method 
        /// </summary> 
        public static bool operator !=(StackTimerInfo left, StackTimerInfo right)
        {
            return ((left.dtStartTime != right.dtStartTime) || (left.sPrototype.ToLower() != right.sPrototype.ToLower()) || (left.nThreadID != right.nThreadID));
        }
    } // StackTimerInfo
} // Jallavik.Cms.Instrumentation
