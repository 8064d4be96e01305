using System;
using System.Linq;
using System.Reflection;

namespace Examples
{
    // Runs the example named by the first argument: a public static method of a class in this
    // namespace, given the remaining arguments.
    static class Program
    {
        static int Main(string[] args)
        {
            var all = typeof(Program).Assembly.GetTypes()
                .Where(t => t.Namespace == "Examples" && t != typeof(Program))
                .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
                .ToList();
            var method = args.Length > 0 ? all.FirstOrDefault(m => m.Name.Equals(args[0], StringComparison.OrdinalIgnoreCase)) : null;
            if (method == null)
            {
                Console.WriteLine("usage: Examples.exe <name> [args]; names: " + string.Join(", ", all.Select(m => m.Name).OrderBy(n => n)));
                return 1;
            }
            method.Invoke(null, new object[] { args.Skip(1).ToArray() });
            return 0;
        }
    }
}
