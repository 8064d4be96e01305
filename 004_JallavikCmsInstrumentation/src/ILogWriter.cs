namespace Jallavik.Cms.Instrumentation
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Practices.EnterpriseLibrary.Logging;

    /// <summary>
    /// This Enum describes the log level
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// Error
        /// </summary>
        Error = 1,

        /// <summary>
        /// Warning
        /// </summary>
        Warning,

        /// <summary>
        /// Information
        /// </summary>
        Information,

        /// <summary>
        /// Verbose
        /// </summary>
        Verbose,
    }

    /// <summary>
    /// Logger interface
    /// </summary>
    public interface ILogWriter
    {
        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="level">The level.</param>
        void WriteMessage(string message, LogLevel level);

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="ex">The ex.</param>
        /// <param name="level">The level.</param>
        void WriteMessage(Exception ex, LogLevel level);

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="level">The level.</param>
        /// <param name="categories">The categories.</param>
        void WriteMessage(string message, LogLevel level, IEnumerable<string> categories);

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        void WriteMessage(string message, string category);
                          
        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        /// <param name="extendedProperties">The extended properties.</param>
        void WriteMessage(string message, string category, Dictionary<string, object> extendedProperties);
                          
        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="categories">The categories.</param>
        void WriteMessage(string message, IEnumerable<string> categories);
                          
        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="categories">The categories.</param>
        /// <param name="extendedProperties">The extended properties.</param>
        void WriteMessage(string message, IEnumerable<string> categories, Dictionary<string, object> extendedProperties);
                          
        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="entry">The entry.</param>
        void WriteMessage(LogEntry entry);
                          
        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="level">The level.</param>
        void WriteMessage(LogEntry entry, LogLevel level);
                          
        /// <summary>
        /// Writes the error.
        /// </summary>
        /// <param name="message">The message.</param>
        void WriteError(string message);

        /// <summary>
        /// Writes the error.
        /// </summary>
        /// <param name="ex">The ex.</param>
        void WriteError(Exception ex);

        /// <summary>
        /// Writes the warning.
        /// </summary>
        /// <param name="message">The message.</param>
        void WriteWarning(string message);

        /// <summary>
        /// Writes the info.
        /// </summary>
        /// <param name="message">The message.</param>
        void WriteInfo(string message);

        /// <summary>
        /// Writes the verbose.
        /// </summary>
        /// <param name="message">The message.</param>
        void WriteVerbose(string message);

        /// <summary>
        /// Writes the message.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="level">The level.</param>
        /// <param name="categories">The categories.</param>
        void WriteMessage(Exception ex, LogLevel level, IEnumerable<string> categories);

        /// <summary>
        /// Write an Enter method on the Stack
        /// </summary>
        void WriteStartMethod();

        /// <summary>
        /// Write an Exit method and calculate the StopWatch time 
        /// </summary>
        void WriteEndMethod();
    }
}
