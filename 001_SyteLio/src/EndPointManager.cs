/*
 * Works out which URL a service client should call, and through which proxy, by asking the
 * configured server's /CdsRedirect page. The static resolve checks the configured endpoint and
 * passes it to an instance's resolve_. resolve_ cuts the URL down to scheme, host and port,
 * appends /CdsRedirect, downloads that page with HttpClient.get, and parses its lines into a
 * CdsRedirectInfo. A "proxy=" line gives the proxy base, and an "OID=URL" entry whose OID is "*"
 * gives the new destination base. Each base is joined to the path of the configured URL; with no
 * usable wildcard entry, the configured endpoint is returned unchanged.
 */
using System;
using System.Web.Services.Protocols;

namespace SyteLio
{
    public class EndPointManagerResult
    {
        public string DestinationEndPoint { get; set; }
        public string ProxyServer { get; set; }
    }

    public class EndPointManager
    {
        /// <summary>
        /// Throws on a null or empty endpoint, so resolve_ always gets some text; every later step,
        /// including the download, runs on each call.
        /// </summary>
        public static EndPointManagerResult resolve(SoapHttpClientProtocol client, string clientConfiguredEndpoint)
        {
            //  example configured endpoint format, note https changed to http for this example...
            //  http://cds-host.example:8885/cds-gsx/services/crmservice_v2

            if (clientConfiguredEndpoint == null || clientConfiguredEndpoint.Length == 0)
            {
                throw new Exception("At least one client configured endpoint must be supplied");
            }

            EndPointManager em = new EndPointManager();
            EndPointManagerResult emr = em.resolve_(clientConfiguredEndpoint);

            return emr;
        }

        private static bool isNewStyleUrl(ref string url)
        {
            bool newStyle = false;

            int pos = url.IndexOf("//");

            if (pos == -1)
            {
                throw new Exception("Invalid url: " + url);
            }

            pos += 2;

            string rest = url.Substring(pos, url.Length - pos);
            string[] items = rest.Split('/');

            foreach (string item in items)
            {
                if (item.Equals("cds", StringComparison.OrdinalIgnoreCase))
                {
                    newStyle = true;
                    break;
                }
            }

            return newStyle;
        }

        private string buildBaseEndpoint(string uri)
        {
            //  example:  "http://cds-host.example:8885/cds-gsx/services/crmservice_v2";
            //  result: "http://cds-host.example:8885"

            if (isNotNull(ref uri))
            {
                int uriLength = uri.Length;

                int first = uri.IndexOf(":");

                if (first > 0 && uriLength > first + 2)
                {
                    int second = uri.IndexOf("/", first + 3);

                    if (second > 0)
                    {
                        return uri.Substring(0, second);
                    }
                }
            }

            return uri;
        }

        private string buildCompleteEndpointFromRedirectEndpoint(ref string clientConfiguredEndPoint, ref string newBaseEndpoint)
        {
            // example.
            // input:
            //      clientConfiguredEndPoint:   http://cds-host.example:8885/cds-gsx/services/crmservice_v2/getCustomersByTN
            //      newBaseEndpoint: http://redirect-host.example:8885
            // output:
            //      http://redirect-host.example:8885/cds-gsx/services/crmservice_v2/getCustomersByTN

            int pos = clientConfiguredEndPoint.IndexOf("//");

            if (pos == -1)
            {
                throw new Exception("Invalid url: " + clientConfiguredEndPoint);
            }

            // Skip past "//" so the next slash found is the one that starts the path rather than
            // one inside the scheme.
            pos += 2;
            int pos2 = clientConfiguredEndPoint.IndexOf("/", pos);
            // The suffix keeps its leading slash, so the new base must not end in one; cleanCrlf
            // drops a single trailing slash from parsed values, which keeps the join from doubling
            // it.
            string suffix = clientConfiguredEndPoint.Substring(pos2, clientConfiguredEndPoint.Length - pos2);

            string result = newBaseEndpoint + suffix;

            return result;
        }

        private string buildRedirectEndpoint(string clientConfiguredEndPoint)
        {
            //  example:  "http://cds-host.example:8885/cds-gsx/services/crmservice_v2"
            //  result: http://cds-host.example:8885/CdsRedirect

            string baseEp = buildBaseEndpoint(clientConfiguredEndPoint);
            string redirectEp = "";

            // A blank base gives an empty redirect address rather than "/CdsRedirect" alone.
            if (isNotNull(ref baseEp))
            {
                redirectEp = baseEp + "/CdsRedirect";
            }

            return redirectEp;
        }

        private EndPointManagerResult resolve_(string applicationConfiguredEndPoint)
        {
            string redirectEndpoint = buildRedirectEndpoint(applicationConfiguredEndPoint);
            string endpoints = downloadEndpointConfiguration(ref redirectEndpoint);

            CdsRedirectInfo cdsRedirectInfo = readEndpointConfiguration(ref endpoints);

            EndPointManagerResult result = new EndPointManagerResult();

            string proxyEndpoint = "";

            // ProxyServer is set only when the reply names a proxy; otherwise it stays null.
            if (cdsRedirectInfo.Proxy != null && cdsRedirectInfo.Proxy.Length > 0)
            {
                proxyEndpoint = cdsRedirectInfo.Proxy;
                result.ProxyServer = buildCompleteEndpointFromRedirectEndpoint(ref applicationConfiguredEndPoint, ref proxyEndpoint);
            }

            string newEndpoint = "";
            string destinationEndpoint = "";

            //  When GVP, or the ACP or CDS Upgrade Agent sets a redirect URL in their configurations, 
            //  the client MUST use the configured redirect URL for cds.
            //  Hence our search for a "*" wildcard in the endpoint configuration returned by this CDSRedirect.jsp.

            if (cdsRedirectInfo.EndPoints.Count == 0)
            {
                destinationEndpoint = applicationConfiguredEndPoint;
            }
            else
            {
                // The loop does not stop at a match, so the last "*" entry in the reply wins.
                foreach (EndPoint ep in cdsRedirectInfo.EndPoints)
                {
                    if (ep.OID == "*")
                    {
                        newEndpoint = ep.URL;
                    }
                }

                // Entries that exist but hold no "*", or a "*" with a blank URL, also fall back to
                // the configured endpoint.
                destinationEndpoint = isNotNull(ref newEndpoint) ? buildCompleteEndpointFromRedirectEndpoint(ref applicationConfiguredEndPoint, ref newEndpoint) : applicationConfiguredEndPoint;
            }

            result.DestinationEndPoint = destinationEndpoint;

            return result;
        }

        /// <summary>
        /// False for null, empty or whitespace-only text, so callers treat "   " as missing.
        /// </summary>
        private bool isNotNull(ref string s)
        {
            bool result = false;

            if (s != null && s.Trim().Length > 0)
            {
                result = true;
            }

            return result;
        }

        private string downloadEndpointConfiguration(ref string httpAddress)
        {
            string result = "";
            
            try
            {
                HttpClient http = new HttpClient();
                http.TimeOut = 5000;    //  5 seconds is way longer than necessary... docs say timeout should be ( network delay + database query  ) x 2
                http.URL = httpAddress;
                result = http.get();
            }
            catch (Exception e)
            {
                throw e;
            }

            return result;
        }

        private string cleanCrlf(ref string data)
        {
            if (isNotNull(ref data))
            {
                string result = "";

                if (isNotNull(ref data))
                {
                    for (int i = 0; i < data.Length; i++)
                    {
                        char c = data[i];

                        switch (c)
                        {
                            case '\n':
                                continue;

                            case '\r':
                                continue;
                        }

                        result += c;
                    }
                }

                // special for cpc farm
                if (result.EndsWith("/"))
                {
                    result = result.Substring(0, result.Length - 1);
                }

                return result.Trim();
            }

            return (data);
        }

        private CdsRedirectInfo readEndpointConfiguration(ref string config)
        {
            //  split up the lines

            CdsRedirectInfo cdsRedirectInfo = new CdsRedirectInfo();

            // Splitting on '\n' leaves a '\r' at the end of CRLF lines, which cleanCrlf strips
            // from each value.
            string [] lines = config.Split('\n');

            string newEndpoint = "";
            string proxyEndpoint = "";
            string oid = "";

            EndPoint ep;
            //  if the response looks like this
            //  203.0.113.37:8888/cds-gsx/services/crmservice_v2/getCustomersByTN=http://203.0.113.32:8888/cds-gsx/services/crmservice_v2/getCustomersByTN

            for (int i = 0; i < lines.Length; i++)
            {
                // Only a '#' in the first column marks a comment.
                if (lines[i].StartsWith("#"))
                {
                    //  just a comment, move on
                    continue;
                }

                // Checked before the general '=' split so the proxy line is not also stored as an
                // endpoint; the prefix is case-sensitive, and a later proxy line replaces an
                // earlier one.
                if (lines[i].StartsWith("proxy="))
                {
                    // 6 is the length of "proxy=".
                    proxyEndpoint = lines[i].Substring(6, lines[i].Length - 6);
                    proxyEndpoint = cleanCrlf(ref proxyEndpoint);
                    cdsRedirectInfo.Proxy = proxyEndpoint;
                    //  on to the next line
                    continue;
                }

                // The split is at the first '=', so the URL part may itself contain '='. Lines
                // without '=', blank ones included, are skipped.
                int pos = lines[i].IndexOf('=');

                if (pos > -1)
                {
                    // The OID is kept untrimmed, so " * =..." does not match the "*" test in
                    // resolve_.
                    oid = lines[i].Substring(0, pos);
                    newEndpoint = lines[i].Substring(pos + 1, lines[i].Length - (pos + 1));
                    newEndpoint = cleanCrlf(ref newEndpoint);
                    ep = new EndPoint();
                    ep.URL = newEndpoint;
                    ep.OID = oid;
                    cdsRedirectInfo.EndPoints.Add(ep);
                }
            }

            return cdsRedirectInfo;
        }
    }
}
