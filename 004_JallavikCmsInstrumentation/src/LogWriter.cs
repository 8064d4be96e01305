namespace Jallavik.Cms.Instrumentation
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Practices.EnterpriseLibrary.Logging;

    /// <summary>
    /// LogWriter base class
    /// </summary>
    public class LogWriter : ILogWriter
    {
        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="level">The level.</param>
        public void WriteMessage(string message, LogLevel level)
        {
            // Every member forwards to the static Log. This class holds no state, so all instances
            // share one switch, one writer and one set of method stacks, while callers can depend
            // on ILogWriter.
            Log.WriteMessage(message, level);
        }

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="ex">The ex.</param>
        /// <param name="level">The level.</param>
        public void WriteMessage(Exception ex, LogLevel level)
        {
            Log.WriteMessage(ex, level);
        }
  
        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="level">The level.</param>
        /// <param name="categories">The categories.</param>
        public void WriteMessage(string message, LogLevel level, IEnumerable<string> categories)
        {
            Log.WriteMessage(message, level, categories);
        }

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        public void WriteMessage(string message, string category)
        {
            // A null or empty category is dropped inside Log without writing anything.
            Log.WriteMessage(message, category);
        }

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        /// <param name="extendedProperties">The extended properties.</param>
        public void WriteMessage(string message, string category, Dictionary<string, object> extendedProperties)
        {
            Log.WriteMessage(message, category, extendedProperties);
        }

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="categories">The categories.</param>
        public void WriteMessage(string message, IEnumerable<string> categories)
        {
            Log.WriteMessage(message, categories);
        }

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="categories">The categories.</param>
        /// <param name="extendedProperties">The extended properties.</param>
        public void WriteMessage(string message, IEnumerable<string> categories, Dictionary<string, object> extendedProperties)
        {
            // This path never checks the TraceSwitch and always writes at Verbose severity.
            Log.WriteMessage(message, categories, extendedProperties);
        }

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="entry">The entry.</param>
        public void WriteMessage(Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry entry)
        {
            // The entry is written as given, with no level check.
            Log.WriteMessage(entry);
        }

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="level">The level.</param>
        public void WriteMessage(Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry entry, LogLevel level)
        {
            
            // The level only decides whether the entry is written. The entry itself is not
            // changed.
            Log.WriteMessage(entry, level);      
        }

        /// <summary>
        /// Writes the error.
        /// </summary>
        /// <param name="message">The message.</param>
        public void WriteError(string message)
        {
            Log.WriteError(message);      
        }

        /// <summary>
        /// Writes the error.
        /// </summary>
        /// <param name="ex">The ex.</param>
        public void WriteError(Exception ex)
        {
            Log.WriteError(ex);
        }

        /// <summary>
        /// Writes the warning.
        /// </summary>
        /// <param name="message">The message.</param>
        public void WriteWarning(string message)
        {
            Log.WriteWarning(message);
        }

        /// <summary>
        /// Writes the info.
        /// </summary>
        /// <param name="message">The message.</param>
        public void WriteInfo(string message)
        {
            Log.WriteInfo(message);
        }

        /// <summary>
        /// Writes the verbose.
        /// </summary>
        /// <param name="message">The message.</param>
        public void WriteVerbose(string message)
        {
            Log.WriteVerbose(message);
        }

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="level">The level.</param>
        /// <param name="categories">The categories.</param>
        public void WriteMessage(Exception ex, LogLevel level, IEnumerable<string> categories)
        {
            Log.WriteMessage(ex, level, categories);
        }

        /// <summary>
        /// Write an Enter method on the Stack
        /// </summary>
        public void WriteStartMethod()
        {
            // This has an effect only when the switch is at Verbose. Each call should be matched
            // by WriteEndMethod in the same method on the same thread.
            Log.WriteStartMethod();
        }

        /// <summary>
        /// Write an Exit method and calculate the StopWatch time 
        /// </summary>
        public void WriteEndMethod()
        {
            // The exit is paired with the last start on the calling thread. A mismatch is logged
            // as having no timer info rather than throwing.
            Log.WriteEndMethod();
        }
    }
}
