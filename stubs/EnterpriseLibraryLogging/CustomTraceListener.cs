// Stand-in for the Enterprise Library types 004_JallavikCmsInstrumentation's DatabaseTraceListener
// is built on: CustomTraceListener (a TraceListener with a formatter), ILogFormatter, and the
// configuration attribute and data type it is marked with.
using System;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Formatters
{
    public interface ILogFormatter
    {
        string Format(LogEntry log);
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners
{
    using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

    public abstract class CustomTraceListener : TraceListener
    {
        public ILogFormatter Formatter { get; set; }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration
{
    // Names a listener as a custom one in the configuration; the stand-in reads nothing from it.
    public class CustomTraceListenerData
    {
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = false)]
    public sealed class ConfigurationElementTypeAttribute : Attribute
    {
        public ConfigurationElementTypeAttribute(Type configurationType)
        {
        }
    }
}
