// Stand-in for the CDS server (see CdsServer.cs): the CodingService. A chart is opened with its
// patient info, documents are added to and retracted from it, processChart marks it processed
// (its result is the last document added) and closeChart closes it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace CdsServer
{
    public class CodingService : CdsService
    {
        public const int OPEN = 1, PROCESSED = 2, CLOSED = 3;

        public override string Name { get { return "CodingService"; } }

        private Dictionary<string, StoredItem> Charts { get { return Store.Kind("chart"); } }

        public CodingService()
        {
            Operations["openChart"] = request => {
                XElement service = Arg(request, "serviceObjectOid");
                StoredItem chart = new StoredItem();
                chart.Service = CdsStore.Key(service);
                chart.Id = Store.NewId(service == null ? null : CdsStore.Key(service).Split(':')[0], "chart");
                chart.Data = Rename(Arg(request, "pInfo"), "patientInfo") ?? Element("patientInfo");
                chart.Values["chartId"] = Text(request, "chartId");
                chart.Values["resourceId"] = Text(request, "resourceId");
                Touch(chart, OPEN);
                lock (Store) { Charts[CdsStore.Key(chart.Id)] = chart; }
                return chart.Id;
            };
            Operations["getPatientInfo"] = request => Chart(request).Data;
            Operations["getWelreVanId"] = request => Charts.Values.Where(c => (string)c.Values["chartId"] == Text(request, "chartId")).Select(c => c.Id).FirstOrDefault();
            Operations["addDocument"] = request => {
                StoredItem chart = Chart(request);
                XElement id = Store.NewId(CdsStore.Key(chart.Id).Split(':')[0], "document");
                lock (chart) { chart.Children.Add(Element("document", Rename(id, "id"), Rename(Arg(request, "document"), "cdsDocument"))); }
                Touch(chart, OPEN);
                return id;
            };
            Operations["retractDocument"] = request => {
                StoredItem chart = Chart(request);
                string docId = CdsStore.Key(Arg(request, "docId"));
                lock (chart) { chart.Children.RemoveAll(d => CdsStore.Key(d.Elements().First()) == docId); }
                Touch(chart, chart.Values["state"]);
                return Void;
            };
            Operations["getDocumentIds"] = request => Documents(Chart(request)).Select(d => d.Elements().First()).ToList();
            Operations["getAllDocuments"] = request => Documents(Chart(request)).Select(d => d.Elements().Last()).ToList();
            Operations["getDocuments"] = request => {
                HashSet<string> ids = new HashSet<string>(Args(request, "documentIds").Select(CdsStore.Key));
                return Documents(Chart(request)).Where(d => ids.Contains(CdsStore.Key(d.Elements().First()))).Select(d => d.Elements().Last()).ToList();
            };
            Operations["processChart"] = request => Status(Touch(Chart(request), PROCESSED));
            Operations["getChartStatus"] = request => Status(Chart(request));
            Operations["getChartResult"] = request => {
                StoredItem chart = Chart(request);
                if ((int)chart.Values["state"] != PROCESSED) {
                    throw new SoapFault("soapenv:Server", "Chart " + CdsStore.Key(chart.Id) + " is not processed");
                }
                return Documents(chart).Select(d => d.Elements().Last()).LastOrDefault();
            };
            Operations["closeChart"] = request => { Touch(Chart(request), CLOSED); return Void; };
            Operations["listCharts"] = request => {
                // The charts in the listed states last updated in the time period.
                HashSet<int> states = new HashSet<int>(Args(request, "states").Select(s => int.Parse(s.Value)));
                int page = Int(request, "page"), pageSize = Int(request, "pageSize");
                IEnumerable<StoredItem> charts = Charts.Values.Where(c => (states.Count == 0 || states.Contains((int)c.Values["state"]))
                    && Within(Arg(request, "timePeriod"), (DateTime)c.Values["updated"]));
                charts = Int(request, "order") == 0 ? charts.OrderBy(c => c.Values["updated"]) : charts.OrderByDescending(c => c.Values["updated"]);
                if (pageSize > 0) {
                    charts = charts.Skip(page * pageSize).Take(pageSize);
                }
                return charts.Select(Status).ToList();
            };
        }

        private StoredItem Chart(XElement request)
        {
            StoredItem chart;
            string key = CdsStore.Key(Arg(request, "chartId"));
            if (key == null || !Charts.TryGetValue(key, out chart)) {
                throw new SoapFault("soapenv:Server", "No chart " + key);
            }
            return chart;
        }

        private static List<XElement> Documents(StoredItem chart)
        {
            lock (chart) { return chart.Children.ToList(); }
        }

        private static StoredItem Touch(StoredItem chart, object state)
        {
            lock (chart) {
                chart.Values["state"] = state;
                chart.Values["version"] = chart.Values.ContainsKey("version") ? (int)chart.Values["version"] + 1 : 1;
                chart.Values["updated"] = DateTime.Now;
            }
            return chart;
        }

        private static XElement Status(StoredItem chart)
        {
            lock (chart) {
                return Element("status", Rename(chart.Id, "chartId"),
                    Element("chartLastUpdateTime", XmlConvert.ToString((DateTime)chart.Values["updated"], XmlDateTimeSerializationMode.RoundtripKind)),
                    Element("chartVersion", chart.Values["version"]), Element("errorMessage", new XAttribute(Xsi + "nil", "true")),
                    Element("state", chart.Values["state"]));
            }
        }
    }
}
