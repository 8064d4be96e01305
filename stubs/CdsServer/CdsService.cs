// Stand-in for the CDS server (see CdsServer.cs): the base of each service. A service maps its
// operation names to handlers that take the request element (<op xmlns="urn:cds">args</op>) and
// give the result: null (no return element), a string/number/bool, an XElement (its content becomes the
// one <opReturn>), an IEnumerable<XElement> (one <opReturn> each), or Void for void operations.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace CdsServer
{
    public abstract class CdsService
    {
        public static readonly XNamespace Cds = "urn:cds";
        public static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        public static readonly object Void = new object();

        protected readonly Dictionary<string, Func<XElement, object>> Operations = new Dictionary<string, Func<XElement, object>>();

        public abstract string Name { get; }
        public CdsServer Server { get; internal set; }
        protected CdsStore Store { get { return Server.Store; } }

        /// <summary>The request being answered (set for the handler's thread).</summary>
        [ThreadStatic] protected static HttpListenerContext Context;

        protected CdsService()
        {
            Operations["getServiceVersion"] = request => Server.Version;
        }

        internal XElement Invoke(XElement call, HttpListenerContext context)
        {
            string operation = call.Name.LocalName;
            Func<XElement, object> handler;
            if (!Operations.TryGetValue(operation, out handler)) {
                throw new SoapFault("soapenv:Client", Name + " has no operation " + operation);
            }
            Context = context;
            object result = handler(call);
            XElement response = new XElement(Cds + (operation + "Response"));
            if (result == Void) {
                return response;
            }
            XName returnName = Cds + (operation + "Return");
            if (result == null) {
                // The clients' return elements are not nillable: no value is no element.
            } else if (result is XElement) {
                response.Add(new XElement(returnName, ((XElement)result).Attributes(), ((XElement)result).Nodes()));
            } else if (result is IEnumerable<XElement>) {
                foreach (XElement item in (IEnumerable<XElement>)result) {
                    response.Add(new XElement(returnName, item.Attributes(), item.Nodes()));
                }
            } else if (result is bool) {
                response.Add(new XElement(returnName, (bool)result ? "true" : "false"));
            } else {
                response.Add(new XElement(returnName, Convert.ToString(result, CultureInfo.InvariantCulture)));
            }
            return response;
        }

        /// <summary>The argument element of that name; null when absent or xsi:nil.</summary>
        public static XElement Arg(XElement request, string name)
        {
            return Args(request, name).FirstOrDefault();
        }

        /// <summary>Every argument element of that name (repeated elements form an array).</summary>
        public static IEnumerable<XElement> Args(XElement request, string name)
        {
            return request.Elements().Where(e => e.Name.LocalName == name && (string)e.Attribute(Xsi + "nil") != "true");
        }

        public static string Text(XElement request, string name)
        {
            XElement arg = Arg(request, name);
            return arg == null ? null : arg.Value;
        }

        public static int Int(XElement request, string name)
        {
            return int.Parse(Text(request, name) ?? "0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Whether the time falls in a TimeInterval argument: its interval is HL7 TS bounds "low;high"
        /// (yyyyMMdd[HH[mm[ss]]], either may be left out, brackets allowed; one value is both), each
        /// taken in at its precision. No interval takes in every time.
        /// </summary>
        protected static bool Within(XElement period, DateTime time)
        {
            string[] bounds = ((period == null ? null : Text(period, "interval")) ?? "").Trim('[', ']').Split(';');
            string ts = time.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            Func<string, int> compare = bound => string.CompareOrdinal(ts.Substring(0, Math.Min(bound.Length, ts.Length)), bound);
            return (bounds[0].Length == 0 || compare(bounds[0]) >= 0) && (bounds[bounds.Length - 1].Length == 0 || compare(bounds[bounds.Length - 1]) <= 0);
        }

        /// <summary>The child of that name, null when absent or xsi:nil.</summary>
        public static XElement Field(XElement data, string name)
        {
            XElement field = data == null ? null : data.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            return field == null || (string)field.Attribute(Xsi + "nil") == "true" ? null : field;
        }

        /// <summary>An element of urn:cds with the given children (null children are left out).</summary>
        public static XElement Element(string name, params object[] content)
        {
            return new XElement(Cds + name, content);
        }

        /// <summary>A copy of an argument under another element name.</summary>
        public static XElement Rename(XElement element, string name)
        {
            if (element == null) {
                return null;
            }
            // The prefixes in scope go along, since xsi:type values inside name types by prefix.
            Dictionary<XName, XAttribute> declarations = new Dictionary<XName, XAttribute>();
            foreach (XElement scope in element.AncestorsAndSelf()) {
                foreach (XAttribute a in scope.Attributes().Where(a => a.IsNamespaceDeclaration && !declarations.ContainsKey(a.Name))) {
                    declarations[a.Name] = new XAttribute(a);
                }
            }
            return new XElement(Cds + name, declarations.Values, element.Attributes().Where(a => !a.IsNamespaceDeclaration), element.Nodes());
        }
    }
}
