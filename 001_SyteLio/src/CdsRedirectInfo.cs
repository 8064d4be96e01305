/*
 * Holds a parsed redirect reply: an optional proxy and its endpoint entries.
 */
using System.Collections.Generic;

namespace SyteLio
{
    public class CdsRedirectInfo
    {
        public string Proxy { get; set; }
        public List<EndPoint> EndPoints = new List<EndPoint>();
    }
}
