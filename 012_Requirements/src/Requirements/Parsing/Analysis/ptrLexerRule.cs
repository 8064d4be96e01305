/*
 * Builds named lexer rules from an XML string and caches each result under its exact XML text.
 * ReadFromXml holds a static lock, returns the cached Collection for a repeated string, and
 * otherwise reads every /Literals/Rule element, fills a rule from its child elements, and keys it
 * by its Name child.
 */
namespace Requirements.Parsing.Analysis
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public class ptrLexerRule
    {
        public string Name { get; private set; }

        public string Text { get; private set; }

        public class Collection : Dictionary<string, ptrLexerRule>
        {
            public static Collection ReadFromXml(string xml)
            {
                lock (mXmlMap)
                {
                    Collection lCollection;
                    if (mXmlMap.TryGetValue(xml, out lCollection))
                    {
                        return lCollection;
                    }

                    XmlDocument lDoc = new XmlDocument();
                    // External resources referenced by the XML are not resolved.
                    lDoc.XmlResolver = null;
                    lDoc.LoadXml(xml);
                    lCollection = new Collection();

                    foreach (XmlNode lNode in lDoc.SelectNodes("/Literals/Rule"))
                    {
                        var lRule = new ptrLexerRule();
                        var lName = lNode.SelectSingleNode("Name");

                        if (lName == null)
                            throw new Exception("Couldn't find the rule name for a lexer rule.");

                        var lRuleName = lName.InnerText;

                        foreach (XmlNode lRuleXml in lNode.ChildNodes)
                        {
                            // Each child element name must match a property; otherwise lProperty
                            // is null and the next call throws.
                            var lProperty = lRule.GetType().GetProperty(lRuleXml.Name);
                            lProperty.SetValue(lRule, lRuleXml.InnerText, null);
                        }

                        // A duplicate rule name makes Add throw, so that XML is never cached.
                        lCollection.Add(lRuleName, lRule);
                    }

                    // Reached only after every rule parsed, so failed input is retried on each
                    // call.
                    mXmlMap.Add(xml, lCollection);
                    return lCollection;
                }
            }

            static Dictionary<string, Collection> mXmlMap = new Dictionary<string, Collection>();
        }
    }
}
