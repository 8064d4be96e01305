/*
 * Turns the XML text of lookahead DFAs into a dictionary of the parser rule names, each with the
 * lexer rules of the token names its DFA lists. The result is cached in a static map keyed by the
 * whole XML string and shared by every caller, so each distinct text is parsed once. A later call
 * with the same XML gets the collection built with the lexerRules of the first call.
 */
namespace Requirements.Parsing.Analysis
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// The tokens that may start a parser rule (the resource ptrParserLookaheadDFAs, made from
    /// grammar/ptr.g): /LookaheadDFAs/DFA with a Name and the space-separated token names in Tokens.
    /// </summary>
    public class ptrParserLookaheadDFA
    {
        public string Name { get; private set; }

        public IEnumerable<ptrLexerRule> ValidTokens
        {
            get { return mValidTokens; }
        }

        private List<ptrLexerRule> mValidTokens = new List<ptrLexerRule>();

        public class Collection : Dictionary<string, ptrParserLookaheadDFA>
        {
            public static Collection ReadFromXml(string xml, ptrLexerRule.Collection lexerRules)
            {
                // Holding the lock through the whole parse keeps two threads from parsing the same
                // text and adding it twice.
                lock (mXmlMap)
                {
                    Collection lCollection;
                    if (mXmlMap.TryGetValue(xml, out lCollection))
                    {
                        return lCollection;
                    }

                    XmlDocument lDoc = new XmlDocument();
                    // With no resolver, loading does not fetch external resources such as DTDs.
                    lDoc.XmlResolver = null;
                    lDoc.LoadXml(xml);
                    lCollection = new Collection();

                    foreach (XmlNode lNode in lDoc.SelectNodes("/LookaheadDFAs/DFA"))
                    {
                        var lName = lNode.SelectSingleNode("Name");
                        if (lName == null)
                            throw new Exception("Couldn't find the rule name for a lookahead DFA.");

                        var lDfa = new ptrParserLookaheadDFA();
                        lDfa.Name = lName.InnerText;
                        var lTokens = lNode.SelectSingleNode("Tokens");
                        // A missing Tokens element gives an empty ValidTokens; RemoveEmptyEntries
                        // drops the empty parts left by repeated spaces.
                        foreach (string lToken in (lTokens == null ? "" : lTokens.InnerText).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            ptrLexerRule lRule;
                            // Tokens without a literal text (names, numbers, strings) offer nothing to complete.
                            if (lexerRules.TryGetValue(lToken, out lRule))
                            {
                                lDfa.mValidTokens.Add(lRule);
                            }
                        }
                        // A second DFA with the same Name makes Add throw, and nothing is cached.
                        lCollection.Add(lDfa.Name, lDfa);
                    }

                    // A collection is cached only after every DFA has been read without error.
                    mXmlMap.Add(xml, lCollection);
                    return lCollection;
                }
            }

            static Dictionary<string, Collection> mXmlMap = new Dictionary<string, Collection>();
        }
    }
}
