/*
 * Stores Enterprise Library log entries in a database through stored procedures. Each entry gets
 * its own connection and transaction. A write-log procedure inserts the entry and returns the new
 * row id through an output parameter. The add-category procedure then runs once per category with
 * that id, and the work is committed only if every call succeeds. Plain strings are wrapped in a
 * minimal LogEntry first, and any other data object goes to the base listener. The connection
 * string and provider are read once, in the constructor.
 */
namespace Jallavik.Cms.Instrumentation.TraceListeners
{
    using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
    using Microsoft.Practices.EnterpriseLibrary.Logging;
    using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
    using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
    using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Globalization;

    /// <summary>
    /// Custom trace listener that writes log entries and their categories
    /// to the CMS database through stored procedures.
    /// </summary>
    [ConfigurationElementType(typeof(CustomTraceListenerData))]
    public class DatabaseTraceListener : CustomTraceListener
    {
        #region Private Members

        /// <summary>
        /// The provider factory.
        /// </summary>
        private DbProviderFactory _providerFactory;

        /// <summary>
        /// Ecom Stored Procedure name.
        /// </summary>
        private string ecom_writeLogStoredProcName = "ecom_WriteLog";

        /// <summary>
        /// Stored Procedure name.
        /// </summary>
        private string writeLogStoredProcName = "cms_WriteLog";


        /// <summary>
        /// Category Stored Procedure name.
        /// </summary>
        private string addCategoryStoredProcName = "cms_AddCategory";


        /// <summary>
        /// Connection.
        /// </summary>
        private string _connection = string.Empty;

        #endregion // Private Members

        /// <summary>
        /// Public constructor.
        /// </summary>
        public DatabaseTraceListener()
        {
            // Get the connectIon settings
            ConnectionStringSettings config = System.Configuration.ConfigurationManager.ConnectionStrings["Jallavik.DbConnection"];
            // If no connection string named "Jallavik.DbConnection" exists, config is null and
            // construction fails here.
            this._connection = config.ConnectionString;
            // The provider invariant name from the same connection string entry picks the factory,
            // and DbProviderFactories.GetFactory throws if that provider is not registered.
            this._providerFactory = DbProviderFactories.GetFactory(config.ProviderName);
        }

        #region Public Methods

        /// <summary>
        /// Write String method.
        /// </summary>
        /// <param name="message">Log message.</param>
        public override void Write(string message)
        {
            // This entry has no categories, event id 0, priority 0, an empty title and empty
            // extended properties. Only the log row is written: the category loop runs zero times
            // and no UserId, ClientIP or OrderId parameter is added.
            LogEntry logEntry = new LogEntry(message, new List<string>(), 0, 0, TraceEventType.Information, string.Empty, new Dictionary<string, object>());
            this.ExecuteStoredProcedure(logEntry);

            // String writes go straight to the database without passing through
            // ValidateParameters.
            return;
        }

        /// <summary>
        /// Write string method.
        /// </summary>
        /// <param name="message">Log message.</param>
        public override void WriteLine(string message)
        {
            // Both Write and WriteLine produce one separate entry per call, so WriteLine adds no
            // line separation of its own.
            Write(message);
        }

        /// <summary>
        /// Tracedata method.
        /// </summary>
        /// <param name="eventCache">Event Cache.</param>
        /// <param name="source">Source.</param>
        /// <param name="eventType">Event Type.</param>
        /// <param name="id">Id.</param>
        /// <param name="data">Data.</param>
        public override void TraceData(
            TraceEventCache eventCache
            , string source
            , TraceEventType eventType
            , int id
            , object data
            )
        {
            // Entries sent through Logger.Write, as Log.BaseWrite does, arrive here as LogEntry
            // objects.
            if (data is LogEntry)
            {
                LogEntry logEntry = data as LogEntry;

                // The check looks only at the two procedure names, not at the entry. Both names
                // start as fixed non-empty strings, so it passes unless those fields are changed.
                if (this.ValidateParameters(logEntry))
                {
                    this.ExecuteStoredProcedure(logEntry);
                }
            }
            else if (data is string)
            {
                this.Write(data as string);
            }
            else
            {
                // Any payload that is neither a LogEntry nor a string is handled by the base
                // CustomTraceListener behavior.
                base.TraceData(eventCache, source, eventType, id, data);
            }
        }

        #endregion // Public Methods

        #region Protected Methods

        /// <summary>
        /// Getsupportedattributes.
        /// </summary>
        /// <returns>Returns string array.</returns>
        protected override string[] GetSupportedAttributes()
        {
            // These are the attribute names the listener accepts on its configuration element.
            return new string[] { "formatter", "writeLogStoredProcName", "addCategoryStoredProcName", "databaseInstanceName" };
        }

        #endregion // Protected Methods

        #region Private Methods

        /// <summary>
        /// Validate parameters.
        /// </summary>
        /// <param name="logEntry">Log entry.</param>
        /// <returns>Returns boolean.</returns>
        private bool ValidateParameters(LogEntry logEntry)
        {
            bool returnValue = true;

            if (this.writeLogStoredProcName == null || this.writeLogStoredProcName.Length == 0)
            {
                return false;
            }

            if (this.addCategoryStoredProcName == null || this.addCategoryStoredProcName.Length == 0)
            {
                return false;
            }

            return returnValue;
        }

        /// <summary>
        /// Executesp.
        /// </summary>
        /// <param name="logEntry">Log entry.</param>
        private void ExecuteStoredProcedure(LogEntry logEntry)
        {
            // A new connection is opened for every entry, so heavy logging opens one connection
            // per log call.
            using (DbConnection connection = _providerFactory.CreateConnection())
            {
                connection.ConnectionString = _connection;
                connection.Open();

                try
                {
                    // One transaction covers the log row and all of its category rows, so they are
                    // stored together or not at all.
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        using (DbCommand cmd = connection.CreateCommand())
                        {
                            try
                            {
                                // Both calls share the same command object, so the category step
                                // must run after the write-log step has read its output value.
                                long logID = Convert.ToInt64(this.ExecuteWriteLogStoredProcedure(logEntry, cmd, transaction));
                                this.ExecuteAddCategoryStoredProcedure(logEntry, logID, cmd, transaction);
                                transaction.Commit();
                            }
                            catch
                            {
                                // After rollback the exception is rethrown to the caller of the
                                // listener, so a database failure surfaces through the logging
                                // call.
                                transaction.Rollback();
                                throw;
                            }
                        }
                    }
                }
                finally
                {
                    // Close runs even when opening the transaction or rethrowing fails. The using
                    // block disposes the connection afterwards.
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Executewritelogsp.
        /// </summary>
        /// <param name="logEntry">Log entry.</param>
        /// <param name="cmd">Command param.</param>
        /// <param name="transaction">Transaction.</param>
        /// <returns>Returns long value.</returns>
        private long ExecuteWriteLogStoredProcedure(LogEntry logEntry, DbCommand cmd, DbTransaction transaction)
        {
            cmd.CommandText = writeLogStoredProcName;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Transaction = transaction;

            // The parameter list is cleared here because the same command object is reused for
            // every category.
            cmd.Parameters.Clear();
            cmd.Parameters.Add(new SqlParameter("eventID", logEntry.EventId));
            cmd.Parameters.Add(new SqlParameter("priority", logEntry.Priority));
            cmd.Parameters.Add(new SqlParameter("severity", logEntry.Severity.ToString()));
            cmd.Parameters.Add(new SqlParameter("title", logEntry.Title));
            cmd.Parameters.Add(new SqlParameter("timestamp", logEntry.TimeStamp));
            cmd.Parameters.Add(new SqlParameter("machineName", logEntry.MachineName));
            cmd.Parameters.Add(new SqlParameter("AppDomainName", logEntry.AppDomainName));
            cmd.Parameters.Add(new SqlParameter("ProcessID", logEntry.ProcessId));
            cmd.Parameters.Add(new SqlParameter("ProcessName", logEntry.ProcessName));
            // The thread name is wrapped in brackets. String concatenation treats a null name as
            // empty, so an unnamed thread is stored as "[]".
            cmd.Parameters.Add(new SqlParameter("ThreadName", "[" + logEntry.ManagedThreadName + "]"));
            cmd.Parameters.Add(new SqlParameter("Win32ThreadId", logEntry.Win32ThreadId));
            cmd.Parameters.Add(new SqlParameter("message", logEntry.Message));

            // With no formatter configured, the raw message is also sent as the formatted message.
            if (this.Formatter != null)
                cmd.Parameters.Add(new SqlParameter("formattedmessage", this.Formatter.Format(logEntry)));
            else
                cmd.Parameters.Add(new SqlParameter("formattedmessage", logEntry.Message));

            // Each optional parameter is added only when its key is present in ExtendedProperties.
            if (logEntry.ExtendedProperties.ContainsKey("UserId"))
            {
                // This is an unboxing cast, so the stored value must be a boxed long. A boxed int,
                // for example, throws InvalidCastException, which rolls back the transaction.
                cmd.Parameters.Add(new SqlParameter("UserId", (long)logEntry.ExtendedProperties["UserId"]));
            }

            if (logEntry.ExtendedProperties.ContainsKey("IPAddress"))
            {
                cmd.Parameters.Add(new SqlParameter("ClientIP", logEntry.ExtendedProperties["IPAddress"]));
            }

            // ecommerce parameter
            if (logEntry.ExtendedProperties.ContainsKey("OrderId"))
            {
                cmd.Parameters.Add(new SqlParameter("OrderId", (long)logEntry.ExtendedProperties["OrderId"]));
                // The presence of an OrderId switches the call to the ecommerce procedure. It
                // receives the same parameters plus OrderId.
                cmd.CommandText = ecom_writeLogStoredProcName;
            }

            // The output parameter is added last on purpose, because the id is read back from the
            // final position in the parameter list.
            SqlParameter logIDParam = new SqlParameter("LogId", SqlDbType.BigInt);
            logIDParam.Direction = ParameterDirection.Output;
            cmd.Parameters.Add(logIDParam);


            cmd.ExecuteNonQuery();

            // This reads the value at index Count - 1, which is the LogId output parameter added
            // just above.
            long logID = System.Convert.ToInt64(cmd.Parameters[cmd.Parameters.Count - 1].Value, CultureInfo.InvariantCulture);

            return logID;

        }

        /// <summary>
        /// ExecuteAddCategoryStoredProcedure.
        /// </summary>
        /// <param name="logEntry">Log Entry.</param>
        /// <param name="logID">Log Id.</param>
        /// <param name="cmd">Command.</param>
        /// <param name="transaction">Transaction.</param>
        private void ExecuteAddCategoryStoredProcedure(LogEntry logEntry, long logID, DbCommand cmd, DbTransaction transaction)
        {
            // Only the text and type of the command are changed here. The connection and the open
            // transaction stay the same.
            cmd.CommandText = addCategoryStoredProcName;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Transaction = transaction;

            // Entries built by Log.BuildLogEntry carry the level name first, then any extra
            // categories. A method-entry trace therefore has "Verbose" and "Tracing", which gives
            // two calls with the same logID.
            foreach (string category in logEntry.Categories)
            {
                // Clearing removes the previous call's parameters, including the LogId output
                // parameter.
                cmd.Parameters.Clear();
                cmd.Parameters.Add(new SqlParameter("categoryName", category));
                cmd.Parameters.Add(new SqlParameter("logID", logID));

                cmd.ExecuteNonQuery();
            }
        }

        #endregion // Private Methods
    } // DatabaseTraceListener
} // Jallavik.Cms.Instrumentation.TraceListeners
