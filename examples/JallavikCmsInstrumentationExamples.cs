/*
 * Each method writes one entry, taking args[0] as the text when given and a fixed sample
 * otherwise. The methods differ in how they write it: the static Log facade, an ILogWriter
 * instance, a level with a category list, or a category with extra named values.
 */
using System;
using System.Collections.Generic;
using Jallavik.Cms.Instrumentation;

namespace Examples
{
    // Each entry goes to the listeners of the "Logging" source in examples/App.config: the console
    // and the MariaDB database (started as in .ci/run).
    public static class JallavikCmsInstrumentationExamples
    {
        public static void CmsLogMessage(string[] args)
        {
            Log.WriteInfo(args.Length > 0 ? args[0] : "Page published");
        }

        public static void CmsLogException(string[] args)
        {
            Log.WriteError(new InvalidOperationException(args.Length > 0 ? args[0] : "Page not found"));
        }

        public static void CmsLogWarning(string[] args)
        {
            // Goes through the interface rather than the static Log class.
            ILogWriter writer = new LogWriter();
            writer.WriteWarning(args.Length > 0 ? args[0] : "Cache is nearly full");
        }

        public static void CmsLogCategories(string[] args)
        {
            Log.WriteMessage(args.Length > 0 ? args[0] : "Order shipped", LogLevel.Information, new[] { "Orders", "Shipping" });
        }

        public static void CmsLogOrder(string[] args)
        {
            // "Orders" is passed as the category, and the dictionary carries extra named values,
            // with the ids stored as long.
            Log.WriteMessage(args.Length > 0 ? args[0] : "Order placed", "Orders",
                new Dictionary<string, object> { { "UserId", 7L }, { "IPAddress", "192.0.2.5" }, { "OrderId", 1234L } });
        }
    }
}
