using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Antlr.Runtime;
using Antlr.Runtime.Tree;

namespace Requirements.Parsing.Analysis
{
    /// <summary>
    /// The result of parsing a PTR string for auto-complete list construction
    /// </summary>
    public class AutoCompletionList
    {
        /// <summary>
        /// Store the position of the context item
        /// </summary>
        private int mContextPos;
        private CommonTokenStream mTokenStream;

        /// <summary>
        /// The string containing detailed error information
        /// </summary>
        public string ErrorString { get; private set; }
        public string StackString { get; private set; }
        public string FollowsString { get; private set; }
        public string LookaheadString { get; private set; }

        /// <summary>
        /// The container for the various parser responses
        /// </summary>
        public ptrParser.ptr_return PtrReturn { get; private set; }
        /// <summary>
        /// The return object from the exception handler, indicating where
        /// auto-complete list needs to be built
        /// </summary>
        public RecognitionException Exception { get; private set; }
        private Dictionary<String, ptrParserLookaheadDFA> mLookadheadDfas;
        private Dictionary<String, ptrLexerRule> mLexerRules;

        /// <summary>
        /// Attempt to create the auto-complete item list
        /// </summary>
        /// <param name="ptr">The string containing the assessing expression</param>
        /// <param name="contextPos">The cursor position around which to assess</param>
        /// <param name="lookaheadDfas"></param>
        /// <param name="lexerRules"></param>
        public AutoCompletionList(String ptr, int contextPos,
            Dictionary<String,ptrParserLookaheadDFA> lookaheadDfas, 
            Dictionary<String, ptrLexerRule> lexerRules)
            : this(ptr, contextPos, lookaheadDfas, lexerRules, true)
        { }

        /// <summary>
        /// The set keeps one copy of a text offered by several errors or rules.
        /// </summary>
        public HashSet<object> Items { get; private set; }

        /// <summary>
        /// The characters at which the input is cut before parsing.
        /// </summary>
        private readonly char[] kWhiteSpaceChars = new char[] { ' ', '\t', '\r', '\n' };

        /// <summary>
        /// Attempt to create the auto-complete item list
        /// </summary>
        /// <param name="ptr">The string containing the assessing expression</param>
        /// <param name="contextPos">The cursor position around which to assess</param>
        /// <param name="lookaheadDfas"></param>
        /// <param name="lexerRules"></param>
        public AutoCompletionList(String ptr, int contextPos,
            Dictionary<String, ptrParserLookaheadDFA> lookaheadDfas,
            Dictionary<String, ptrLexerRule> lexerRules,
            bool hideWhitespace)
        {
            // we want to add some extra chars to the end, to ensure
            // that the autocomplete for the next position after the current
            // one is shown
            ptr += " ";
            Items = new HashSet<object>();

            mContextPos = contextPos;
            mLookadheadDfas = lookaheadDfas;
            mLexerRules = lexerRules;

            ptrParser parser = null;

            try
            {
                // A negative position skips trimming, so the whole padded text is parsed.
                if (contextPos >= 0)
                {
                    // trim the string back to the last whitespace before the contextPos
                    int nextWhitespace = -1;
                    // Both branches cut the text before the word the cursor is in, so the parser
                    // fails where that word starts and reports what may go there. With "IF x"
                    // padded to "IF x " and contextPos 3, the backward search from index 3 finds
                    // the space at 2 and parses "IF". With contextPos 4 it finds the added space
                    // and parses "IF x".
                    if (contextPos < ptr.Length)
                    {
                        nextWhitespace = ptr.LastIndexOfAny(kWhiteSpaceChars, contextPos);
                    }
                    else
                    {
                        // A cursor at or past the end searches the whole string. The added
                        // trailing space means a match is always found here.
                        nextWhitespace = ptr.LastIndexOfAny(kWhiteSpaceChars);
                    }
                    if (nextWhitespace != -1)
                    {
                        ptr = ptr.Substring(0, nextWhitespace);
                    }
                    else
                    {
                        // Reached only when no whitespace lies at or before the cursor and
                        // contextPos is below the length, so the cut keeps the characters before
                        // the cursor.
                        ptr = ptr.Substring(0, contextPos);
                    }
                }

                ptrLexer lexer = new ptrLexer(new ANTLRStringStream(ptr));
                // The lexer and the parser report into one handler, so Items, Errors and the
                // strings gather errors from both.
                lexer.ParseError += new ptrParser.ErrorHandler(lexer_ParseError);
                mTokenStream = new CommonTokenStream(lexer);
                parser = new ptrParser(mTokenStream);
                parser.ParseError += new ptrParser.ErrorHandler(lexer_ParseError);

                PtrReturn = parser.ptr();
            }
            catch (StopParsingException) { }
            // Construction fails unless the parser produced a tree.
            ITree tree = PtrReturn.Tree as ITree;
            if (tree == null)
            {
                throw new Exception("No parser response.");
            }
        }

        /// <summary>
        /// The constructor catches this type and carries on to the tree check.
        /// </summary>
        class StopParsingException : Exception
        {
            public StopParsingException()
                : base()
            { }
        }

        /// <summary>
        /// Kept in the order reported, with one entry per error whose token is a CommonToken.
        /// </summary>
        private List<TokenError> mErrors = new List<TokenError>();

        /// <summary>
        /// Runs once per reported error. Items and Errors accumulate over calls, while ErrorString
        /// and StackString keep only the latest error. FollowsString and LookaheadString are reset
        /// only when tokenNames is given.
        /// </summary>
        void lexer_ParseError(string err, string[] tokenNames, RecognitionException recEx, int[] follows, Antlr.Runtime.Collections.StackList ruleStack)
        {
            // maintain a list of string indexes to highlight if parsing fails
            String errStr = err + "\r\n" +
                "Location: " + recEx.Line + ":" + recEx.CharPositionInLine + "\r\n" +
                "Message: " + recEx.Message + "\r\n" +
                "Type: " + recEx.GetType().ToString();
            ErrorString = errStr;
            int expectingType = -1;
            if (recEx.Token is CommonToken)
            {
                mErrors.Add(new TokenError((CommonToken)recEx.Token, err));
            }

            // Without token names no completion items are added; only the error text, the stack
            // and the token error are recorded.
            if (tokenNames != null)
            {
                if (recEx is MismatchedTokenException && ((MismatchedTokenException)recEx).Expecting >= 0)
                {
                    string expecting = tokenNames[((MismatchedTokenException)recEx).Expecting];
                    if (mLexerRules.ContainsKey(expecting))
                    {
                        Items.Add(mLexerRules[expecting].Text);
                    }
                    expectingType = ((MismatchedTokenException)recEx).Expecting;
                }
                else if (recEx is MismatchedSetException)
                {
                    // A null Expecting adds a null entry, which the set holds once.
                    Items.Add(((MismatchedSetException)recEx).Expecting?.ToString(tokenNames)); // 3.5 parsers leave Expecting null
                }

                // examine the previous non-ws token in the stream
                // to see if it's on a white space
                IToken prevToken = TokenStreamHelper.GetPreviousNonWSToken(mTokenStream,
                    (recEx.Token.TokenIndex != -1) ?
                        recEx.Token.TokenIndex : mTokenStream.Count
                );
                // A token index of -1 makes the search start from the end of the stream. Right
                // after THEN or ELSE, every follow token that has a lexer rule is offered.
                if (prevToken != null)
                {
                    if (prevToken.Type == ptrLexer.THEN_UPPER || prevToken.Type == ptrLexer.ELSE_UPPER)
                    {
                        foreach (int followIdx in follows)
                        {
                            string followType = tokenNames[followIdx];
                            if (mLexerRules.ContainsKey(followType))
                            {
                                Items.Add(mLexerRules[followType].Text);
                            }
                        }
                    }
                }

                FollowsString = "";
                if (follows != null)
                {
                    foreach (int curFollow in follows)
                    {
                        FollowsString += tokenNames[curFollow] + Environment.NewLine;
                    }
                }
                LookaheadString = "";
                if (ruleStack != null && ruleStack.Count > 0)
                {
                    // The rule on top of the stack selects the lookahead table.
                    string ruleName = ruleStack.Peek().ToString();
                    if (expectingType == ptrLexer.THEN_UPPER)
                    {
                        // Hack: use the next rule as the lookahead key
                        ruleName = "exprSingle";
                    }
                    if (mLookadheadDfas.ContainsKey(ruleName))
                    {
                        ptrParserLookaheadDFA lookahead = mLookadheadDfas[ruleName];
                        foreach (ptrLexerRule valid in lookahead.ValidTokens)
                        {
                            // Tokens whose text is blank are neither listed nor offered.
                            if (valid.Text.Trim() != "")
                            {
                                LookaheadString += valid.Text + Environment.NewLine;
                                Items.Add(valid.Text);
                            }
                        }
                    }
                }
            }
            StackString = "";
            if (ruleStack != null)
            {
                foreach (string curRule in ruleStack)
                {
                    StackString += curRule + "\r\n";
                }
            }
        }

        public List<TokenError> Errors
        {
            get { return mErrors; }
        }

        public CommonTokenStream TokenStream
        {
            get { return mTokenStream; }
        }
    }
}
