namespace Requirements.Parsing.Analysis
{
    /// <summary>An XPath found in a rule and whether it names nodes of the schema.</summary>
    public class XPathInfo
    {
        public string xpath { get; set; }

        public bool valid { get; set; }

        /// <summary>What the XPath was found in, for a report (e.g. the rule name).</summary>
        public object tag { get; set; }
    }
}
