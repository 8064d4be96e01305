/*
 * Analyzes the text of a PTR rule against a schema for an editor, and rewrites such text into a
 * normalized layout. Analyze gives the text, cursor position and context nodes to a SchemaAnalysis
 * for XPath targets, XPath completions and errors. It then adds grammar-driven completions from an
 * AutoCompletionList built at the word under the cursor, and collects the errors of a second
 * AutoCompletionList run over the whole text. The last inputs are cached, and an identical call
 * returns at once, leaving the shared Errors, AutoCompleteOptions and XPathContexts collections as
 * the earlier run left them. AutoCorrect runs AddEndIf, FixCase, FixFormatting and
 * InsertStringFunctions in that order; FixCase and FixFormatting return their input when their
 * output differs from it beyond spaces, tabs, line breaks and letter case, and
 * InsertStringFunctions does so when the text fails to parse before or after its edit.
 * GetPTRMessages and GetXPathContexts run Analyze with no cursor and read its results.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using ResourcesLib;
using SchemaInterface;
using RequirementsAuthoringUIHelper;

namespace Requirements.Parsing.Analysis
{
    public class RuleAnalysis
    {
        /******************************** public ********************************/
        public Schema Schema
        {
            set
            {
                mSchemaAnalysis.Schema = value;
                // Results found with the old schema are not reused by the next Analyze.
                mLastPtr = null;
            }
            get
            {
                return mSchemaAnalysis.Schema;
            }
        }

        /// <summary>
        /// Supplies the literal keyword texts that Analyze compares the word under the cursor
        /// against, and is passed to every AutoCompletionList this class builds; the default
        /// constructor leaves it unset.
        /// </summary>
        public ptrLexerRule.Collection LexerRules
        {
            get;
            set;
        }

        /// <summary>
        /// Grammar lookahead tables keyed by rule name; IsFunction, IsOutputFormat and IsAxis read
        /// the "functionList", "outputFormat" and "axisList" entries, and every AutoCompletionList
        /// receives the whole dictionary.
        /// </summary>
        public Dictionary<string, ptrParserLookaheadDFA> LookaheadDFAs
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the same list instance on every call; an Analyze that is not answered from the
        /// cache clears it, then appends the schema errors followed by the whole-text parse errors.
        /// </summary>
        public List<TokenError> Errors
        {
            get
            {
                return mErrors;
            }
        }

        // Make sure to call Analyze() before using this, to ensure it is up to date!
        public HashSet<object> AutoCompleteOptions
        {
            // The set is shared with the caller and rebuilt in place, so a reference held across
            // calls sees the next run's options; an option found by both the schema pass and the
            // token pass appears once.
            get
            {
                return mAutoCompleteOptions;
            }
        }

        // Make sure to call Analyze() before using this, to ensure it is up to date!
        public List<string> XPathContexts
        {
            // Cleared and refilled by each Analyze that runs, with one xpath per node in the order
            // SchemaAnalysis returns its target nodes.
            get
            {
                return mXPathContexts;
            }
        }

        /// <summary>
        /// Reports the token SchemaAnalysis settled on during its most recent run, so it only has
        /// meaning after Analyze.
        /// </summary>
        public CommonToken ContextToken
        {
            get
            {
                return mSchemaAnalysis.ContextToken;
            }
        }

        /******************************** private ********************************/
        private const int kWhitespaceTokenType = ptrLexer.WS;

        /// <summary>
        /// Characters that bound the word under the cursor: for "a/bc d" with the cursor at 4, the
        /// word runs from just past the '/' at 1 up to the space at 4, giving "bc".
        /// </summary>
        private readonly char[] kWordDelimeterChars = { ' ', '\r', '\n', '/', '(', ')', ':', '[', ']', '$' };

        private List<TokenError> mErrors = new List<TokenError>();

        private HashSet<object> mAutoCompleteOptions = new HashSet<object>();
        
        private List<string> mXPathContexts = new List<string>();

        /// <summary>
        /// Inputs of the last analysis that ran, compared by SameAsLastRun. The contexts are stored
        /// as a copy, so later changes to the caller's list cannot make a changed request look
        /// identical. mLastPtr starts as null, and since Analyze turns a null text into "", the
        /// first call never matches it. The one-argument GetPTRMessages and GetXPathContexts reuse
        /// mLastContexts, which starts empty.
        /// </summary>
        private List<string> mLastContexts = new List<string>();
        private string mLastPtr;
        private int mLastContextPos;


        /******************************** private ********************************/
        private SchemaAnalysis mSchemaAnalysis;


        /******************************** public ********************************/
        public RuleAnalysis()
        {
            // Builds the analysis without a schema; LookaheadDFAs and LexerRules stay unset until
            // assigned through their properties.
            mSchemaAnalysis = new SchemaAnalysis(null);
        }

        public RuleAnalysis(Schema s, ptrParserLookaheadDFA.Collection dfas, ptrLexerRule.Collection lexerRules)
        {
            LookaheadDFAs = dfas;
            LexerRules = lexerRules;
            mSchemaAnalysis = new SchemaAnalysis(s);
        }
        public void Analyze(string ptr, int contextPos, List<string> contexts)
        {
            string currentWord;
            int currentWordIndex;
            Analyze(ptr, contextPos, contexts, out currentWord, out currentWordIndex);
        }

        /// <summary>
        /// Returns the word under the cursor and its start index. The word is "" and the index -1
        /// when contextPos is negative or the call is answered from the cache; a word that matches
        /// a lexer rule's text comes back as "" with its index kept. contextPos must be at most
        /// ptr.Length, and contexts must not be null.
        /// </summary>
        public void Analyze(string ptr, int contextPos, List<string> contexts, out string currentWord, out int currentWordIndex)
        {
            // A null text is analyzed, and cached, as the empty string.
            if (ptr == null)
            {
                ptr = "";
            }
            currentWord = "";
            currentWordIndex = -1;

            // A repeated identical request costs only the comparison; the result collections keep
            // the earlier run's contents.
            if (SameAsLastRun(ptr, contextPos, contexts))
            {
                return;
            }
            mLastPtr = ptr;
            mLastContextPos = contextPos;
            mLastContexts = new List<string>(contexts);

            mErrors.Clear();

            mAutoCompleteOptions.Clear();

            mXPathContexts.Clear();

            // These flags let the token completions run although the word is blank: the first
            // after a '/' or '[', the second right after PRINTFORMAT and one separator.
            bool checkForFunctionAutoCompletions = false;
			bool checkForOutputFormatAutoCompletions = false;

            // The position handed to AutoCompletionList: the cursor by default, the word's start
            // when a word is found, and the cursor again when that word is a keyword.
            int tokenPosition = contextPos;
            // Find the current word at the cursor position.
            if (contextPos >= 0)
            {
                int startIndex;
                if (contextPos == 0)
                {
                    // At position 0 the backward search would have to start at contextPos - 1,
                    // which is -1, so the word simply starts at 0.
                    startIndex = 0;
                }
                else if ((startIndex = ptr.LastIndexOfAny(kWordDelimeterChars, contextPos - 1)) != -1)
                {
                    // The word starts just past the delimiter that was found.
                    startIndex++;
                }
                else
                {
                    startIndex = 0;
                }

                int stopIndex;
                // The forward search starts at the cursor itself; with no delimiter ahead the word
                // runs to the end of the text. A contextPos past ptr.Length makes IndexOfAny
                // throw.
                if ((stopIndex = ptr.IndexOfAny(kWordDelimeterChars, contextPos)) == -1)
                {
                    stopIndex = ptr.Length;
                }

                currentWordIndex = startIndex;
                // Trim removes whitespace such as tabs, which are not delimiters and could
                // otherwise remain at the word's edges.
                currentWord = (ptr.Substring(startIndex, stopIndex - startIndex)).Trim();

                tokenPosition = currentWordIndex;
                // Is the current word a keyword, operator, or constant?
                if (currentWord != "")
                {
                    // Don't spam autocompletion for things that are keywords, strings or numbers
                    foreach (ptrLexerRule lr in LexerRules.Values)
                    {
                        // Exact, case-sensitive match against the literal text of any lexer rule,
                        // such as a keyword typed in full; the word is then dropped and completion
                        // falls back to the cursor position.
                        if (lr.Text == currentWord)
                        {
                            currentWord = "";
                            tokenPosition = contextPos;
                            break;
                        }
                    }
                }
                else
                {
                    // if the current word is blank, the last token might have been an axis operator
                    if (startIndex > 0 && (ptr[startIndex - 1] == '/' || ptr[startIndex - 1] == '['))
                    {
                        // A blank word directly after a '/' or '[' still asks AutoCompletionList
                        // for completions at this position.
                        checkForFunctionAutoCompletions = true;
                    }
                    else if (ptr.LastIndexOf("PRINTFORMAT") == startIndex - 12)
                    {
                        // "PRINTFORMAT" has 11 characters, so a last occurrence starting at
                        // startIndex - 12 leaves exactly one delimiter before the blank word: for
                        // "PRINTFORMAT " with the cursor at 12, startIndex is 12 and the keyword
                        // is found at 0. The search is case-sensitive and only the last occurrence
                        // counts.
                        checkForOutputFormatAutoCompletions = true;
                    }
                }
            } 

            // Analyze XML parts of the ptr
            List<Node> validXPathTargets = mSchemaAnalysis.Analyze(ptr, contexts, contextPos);
            // One xpath string per node in the order given; duplicates are not removed here.
            foreach (Node n in validXPathTargets)
            {
                mXPathContexts.Add(n.xpath);
            }

            // Gather autcompletions for XPath nodes and var($x) variables.
            foreach (object o in mSchemaAnalysis.XPathOptions)
            {
                mAutoCompleteOptions.Add(o);
            }

            // Gather autocompletions.

            if (contextPos > 0 && !mSchemaAnalysis.InVarToken /* Don't want autocompletions in req ID's */)
            {
				// Token completions need a cursor past position 0 and either a non-keyword word or
				// one of the flags set above; a cursor at 0 or inside a variable token gets only
				// the schema options gathered above.
				if (currentWord != "" || checkForFunctionAutoCompletions || checkForOutputFormatAutoCompletions)
				{
					// Gather autocompletions for PTR tokens.(XML Autocompletions)
					AutoCompletionList autoCompletionList = new AutoCompletionList(ptr, tokenPosition, LookaheadDFAs, LexerRules);
					foreach (object o in autoCompletionList.Items)
					{
						// Null items and items whose text reads "null" are left out of the
						// options.
						if (o != null && o.ToString() != "null")
						{
							mAutoCompleteOptions.Add(o);
						}
					}
				}
            }

            // Schema errors come first in Errors, followed by the parse errors from the whole-text
            // pass below.
            mErrors.AddRange(mSchemaAnalysis.GetErrors());

            // Gather parameter sensitive autocompletions.
            AutoCompletionList autoCompletionList2 = new AutoCompletionList(ptr, -1, LookaheadDFAs, LexerRules);

            // Gather errors
            mErrors.AddRange(autoCompletionList2.Errors);
        }

        /// <summary>
        /// True only when text, cursor and every context string equal the cached ones, compared
        /// ordinally and in order, so a reordered context list counts as a change. The contexts
        /// must not be null, since this comparison and the copy in Analyze both read them.
        /// </summary>
        private bool SameAsLastRun(string ptr, int contextPos, List<string> contextNodes)
        {
            if (ptr != mLastPtr)
            {
                return(false);
            }
            if (contextPos != mLastContextPos)
            {
                return(false);
            }
            if (contextNodes.Count != mLastContexts.Count)
            {
                return(false);
            }
            for (int i = 0; i < contextNodes.Count; i++)
            {
                if (contextNodes[i] != mLastContexts[i])
                {
                    return(false);
                }
            }
            return(true);
        }
        /// <summary>
        /// True when the text exactly and case-sensitively equals the text of one of the tokens the
        /// "functionList" lookahead table accepts; false when no such table exists.
        /// </summary>
        public bool IsFunction(string text)
        {
            ptrParserLookaheadDFA functionListDFA;
            if (!LookaheadDFAs.TryGetValue("functionList", out functionListDFA))
            {
                return(false);
            }

            foreach (ptrLexerRule lexerRule in functionListDFA.ValidTokens)
            {
                if (lexerRule.Text == text)
                {
                    return(true);
                }
            }
            return(false);
        }
		
		/// <summary>
		/// Same test as IsFunction, against the tokens of the "outputFormat" table.
		/// </summary>
		public bool IsOutputFormat(string text)
		{
		    ptrParserLookaheadDFA outputFormatDFA;

		    if (!LookaheadDFAs.TryGetValue("outputFormat", out outputFormatDFA))
		    {
		        return(false);
		    }
		
		    foreach (ptrLexerRule lexerRule in outputFormatDFA.ValidTokens)
		    {
		        if (lexerRule.Text == text)
		        {
		            return(true);
		        }
		    }
		    return(false);     
		}
        /// <summary>
        /// Same test as IsFunction, against the tokens of the "axisList" table.
        /// </summary>
        public bool IsAxis(string text)
        {
            ptrParserLookaheadDFA axisListDFA;
            if (!LookaheadDFAs.TryGetValue("axisList", out axisListDFA))
            {
                return(false);
            }

            foreach (ptrLexerRule lexerRule in axisListDFA.ValidTokens)
            {
                if (lexerRule.Text == text)
                {
                    return(true);
                }
            }
            return(false);
        }

        /// <summary>
        /// Looks up the token stream SchemaAnalysis built on its last run, so the position refers
        /// to the text given to the last Analyze that ran.
        /// </summary>
        public IToken GetTokenAt(int textPos)
        {
            return(TokenStreamHelper.GetTokenAt(mSchemaAnalysis.TokenStream, textPos));
        }

        /// <summary>
        /// Uses the same stream as GetTokenAt and steps over whitespace tokens.
        /// </summary>
        public IToken GetNextNonWSToken(IToken t)
        {
            return(TokenStreamHelper.GetNextNonWSToken(mSchemaAnalysis.TokenStream, t));
        }

        /// <summary>
        /// AddEndIf runs first so an added ENDIF gets its own line in FixFormatting;
        /// InsertStringFunctions runs last and reparses the laid-out text, so its insertion offsets
        /// are offsets into that final text. TrimEnd drops the trailing line break and indentation
        /// the layout can leave.
        /// </summary>
        public string AutoCorrect(string ptr)
        {
            ptr = AddEndIf(ptr);

            // NOTE: fixCase MUST occur before fixFormatting, because fixFormatting has to 
            // determine if tokens are part of PTR sentences based on their case.
            ptr = FixCase(ptr);
            ptr = FixFormatting(ptr);
            ptr = InsertStringFunctions(ptr);
            return (ptr.TrimEnd());
        }

        /// <summary>
        /// The test runs on the text with whitespace removed and lowercased. A text starting with
        /// "if" gets " ENDIF" unless it already contains "endif" or has the inline form, which
        /// starts with "if(" and contains ")then" and "else". For example, "IF x THEN y" normalizes
        /// to "ifxtheny" and gains " ENDIF", while "if(a)then b else c" is left as is.
        /// </summary>
        private string AddEndIf(string ptr)
        {
            string normalizedPTR = normalizePTR(ptr);
            if (normalizedPTR.StartsWith("if"))
            {
                if (!normalizedPTR.StartsWith("if(") || !normalizedPTR.Contains(")then") || !normalizedPTR.Contains("else"))
                {
                    if (!normalizedPTR.Contains("endif"))
                    {
                        ptr += " ENDIF"; // Auto-add ENDIF to IF Statements if the user hasn't done so yet
                    }
                }
            }
            return ptr;
        }

        /// <summary>
        /// Lexes the text and rebuilds it token by token, upper-casing statement keywords but
        /// leaving the if and then of the inline form, and keyword-like step names after a path
        /// separator, as typed. Each token's text is held in res and appended at the start of the
        /// next iteration or after the loop, so every continue below still emits the possibly
        /// changed text.
        /// </summary>
        private string FixCase(string ptr)
        {
            ptrLexer lex = new ptrLexer(new ANTLRStringStream(ptr));
		    CommonTokenStream tokens = new CommonTokenStream(lex);
			tokens.Fill();
            StringBuilder builder = new StringBuilder();

			string res = null;
            // The buffer's last token is EOF, so k stops the loop before it; an empty text yields
            // an empty result.
            for (int k = (tokens.Count - 1) /* the buffer ends with EOF */, i = 0; i < k; i++)
			{
				if (res != null)
				{
					builder.Append(res);
				}
                CommonToken token = (CommonToken)tokens.Get(i);
				res = token.Text;
				if (token.Type == ptrLexer.IDENTIFIER || token.Type == ptrLexer.IF_UPPER || token.Type == ptrLexer.IF_LOWER)
				{
					if (String.Equals("if", res, StringComparison.OrdinalIgnoreCase))
					{
                        CommonToken t = (CommonToken)TokenStreamHelper.GetNextNonWSToken(tokens, i);
						// An "if" at the end of the text, or one followed by an LPAREN token when
						// "else" appears anywhere in the text, keeps its original case.
						if (t == null || (t.Type == ptrLexer.LPAREN && ptr.IndexOf("else", StringComparison.OrdinalIgnoreCase) != -1))
						{
							continue;
						}
						// Every other "if" becomes "IF", such as the one in "if x" or an "if(" in
						// a text with no "else".
						res = "IF";
						continue;
					}
				}
				if (token.Type == ptrLexer.IDENTIFIER || token.Type == ptrLexer.THEN_UPPER || token.Type == ptrLexer.THEN_LOWER)
				{
					if (String.Equals("then", res, StringComparison.OrdinalIgnoreCase))
					{
                        // A "then" right after a ')' belongs to the inline form and, like one
                        // opening the text, keeps its case; any other becomes "THEN".
                        CommonToken t = (CommonToken)TokenStreamHelper.GetPreviousNonWSToken(tokens, i);
						if (t == null || t.Type == ptrLexer.RPAREN)
						{
							continue;
						}
						res = "THEN";
						continue;
					}
				}
				if (token.Type == ptrLexer.IDENTIFIER || token.Type == ptrLexer.ELSE_UPPER || token.Type == ptrLexer.ELSE_LOWER)
				{
					if (String.Equals("else", res, StringComparison.OrdinalIgnoreCase))
					{
						// The choice rests on the text already rebuilt. Only "THEN" earlier gives
						// "ELSE"; no lowercase "then", or "THEN" alongside one, keeps the case as
						// typed; only lowercase "then" gives "else". For "if(a)then b Else c" the
						// "then" stays lowercase after the ')', so "Else" becomes "else".
						string s = builder.ToString();
						int lowerThen = s.LastIndexOf("then");
						int capThen = s.LastIndexOf("THEN");
						if (lowerThen == -1 && capThen != -1)
						{
							res = "ELSE";
							continue;
						}
						if (lowerThen == (-1) || capThen != (-1))
						{
							continue;
						}
						res = "else";
						continue;
					}
				}
				// The remaining keywords are checked only on IDENTIFIER tokens, matched ignoring
				// case, and upper-cased unless they follow a path separator: an identifier "print"
				// becomes "PRINT", but in "a/print" it stays a step name.
				if (token.Type == ptrLexer.IDENTIFIER)
				{
					if (String.Equals("elseif", res, StringComparison.OrdinalIgnoreCase))
					{
						if (TokenIsNotAStep(tokens, i))
						{
							res = "ELSEIF";
						}
					}
					else
					{
						if (String.Equals("endif", res, StringComparison.OrdinalIgnoreCase))
						{
							if (TokenIsNotAStep(tokens, i))
							{
								res = "ENDIF";
							}
						}
						else
						{
							if (String.Equals("iterate", res, StringComparison.OrdinalIgnoreCase))
							{
								if (TokenIsNotAStep(tokens, i))
								{
									res = "ITERATE";
								}
							}
							else
							{
								if (String.Equals("enditerate", res, StringComparison.OrdinalIgnoreCase))
								{
									if (TokenIsNotAStep(tokens, i))
									{
										res = "ENDITERATE";
									}
								}
								else
								{
									if (String.Equals("print", res, StringComparison.OrdinalIgnoreCase))
									{
										if (TokenIsNotAStep(tokens, i))
										{
											res = "PRINT";
										}
									}
									else
									{
										if (String.Equals("printformat", res, StringComparison.OrdinalIgnoreCase))
										{
											if (TokenIsNotAStep(tokens, i))
											{
												res = "PRINTFORMAT";
											}
										}
										else
										{
										    if (String.Equals("PRINTMETADATA", res, StringComparison.OrdinalIgnoreCase))
										    {
										        if (TokenIsNotAStep(tokens, i))
										        {
										            res = "PRINTMETADATA";
										        }
										    }
										    else
											{
											   if (String.Equals("INCLUDE", res, StringComparison.OrdinalIgnoreCase))
											   {
										          if (TokenIsNotAStep(tokens, i))
										          {
										             res = "INCLUDE";
										          }
											   }
											   else
											   {
   											      if (String.Equals("CHECKBOX", res, StringComparison.OrdinalIgnoreCase))
											      {
										              if (TokenIsNotAStep(tokens, i))
										              {
										                  res = "CHECKBOX";
										              }
											      }
										          else
										          {
										          if (String.Equals("SELECT", res, StringComparison.OrdinalIgnoreCase))
										              {
										                  if (TokenIsNotAStep(tokens, i))
										                  {
										                      res = "SELECT";
										                  }
										              }
										          }
											   }
										    }	
										}
									}
								}
							}
						}
					}
				}
			}
			if (res != null)
			{
				builder.Append(res);
			}
			
			string newString = builder.ToString();
			// normalizePTR lowercases, so a rewrite that only changes case compares equal; any
			// other difference returns the input unchanged.
			if (normalizePTR(newString) != normalizePTR(ptr))
			{
				return ptr;
			}
			
			return newString;
        }
        
        /// <summary>
        /// A keyword is treated as a step name when it directly follows a SLASHSLASH, SLASH or
        /// DOUBLE_COLON token, ignoring whitespace. A token at the start of the text counts as not a step.
        /// </summary>
        private bool TokenIsNotAStep(CommonTokenStream tokenStream, int tokenIndex)
        {
            CommonToken t = (CommonToken)TokenStreamHelper.GetPreviousNonWSToken(tokenStream, tokenIndex);
            if (t == null || (t.Type != ptrLexer.SLASH && t.Type != ptrLexer.SLASHSLASH && t.Type != ptrLexer.DOUBLE_COLON))
            {
                return true;
            }
            return false;
        }

        

        
        /// <summary>
        /// Rebuilds the text so statement keywords start their own lines, indented four spaces per
        /// nesting level, replacing each input line's own indentation with the computed one.
        /// Whitespace other than line breaks is buffered in currentTokenBuffer and written before
        /// the next token only when that token stays on the same line.
        /// </summary>
        private string FixFormatting(string ptr)
        {
        	// Lex the string
        	ptrLexer lex = new ptrLexer(new ANTLRStringStream(ptr));
		    CommonTokenStream tokens = new CommonTokenStream(lex);
			tokens.Fill();

            // Set up some variables
            StringBuilder builder = new StringBuilder();
            // Current nesting depth; each level is four spaces written after every line break.
            int indentLevel = 0;
            int numTokens = (tokens.Count - 1) /* the buffer ends with EOF */;
            string currentTokenBuffer = "";
            // Set after PRINT, PRINTMETADATA or PRINTFORMAT raised the level; these have no
            // closing keyword, so the next statement keyword, or a closer on a following line,
            // takes that extra level back.
            Boolean indentFlag = false;
            // Requests a line break before the next non-whitespace token.
            Boolean addReturn = false;
            // Set when a line break already lowered the level for an upcoming ELSEIF, ELSE, ENDIF
            // or ENDITERATE, so that keyword does not lower it again.
            Boolean argumentListFlag = false;
            
            for (int i = 0; i < numTokens; i++)
            {
                CommonToken t = (CommonToken)tokens.Get(i);
                bool increaseIndent = false;
                bool addThisToken = true;
                bool startNewLine = false;
                
                switch (t.Type)
                {
                    case ptrLexer.ITERATE:
                    case ptrLexer.ENDITERATE:
                    case ptrLexer.IF_UPPER:
                    case ptrLexer.ENDIF:
                    case ptrLexer.ELSE_UPPER:
                    case ptrLexer.ELSEIF:
                    case ptrLexer.PRINT:
	                case ptrLexer.PRINTMETADATA:
	                case ptrLexer.PRINTFORMAT:
                        if (indentFlag)          // if indentFlag is true, then indentLevel was inappropriately incremented before this
                        {
                            indentFlag = false;
                            // With no line break before the keyword, one is requested; if the
                            // input already broke the line, that line was indented at the raised
                            // level, so its last four spaces are cut. Either way the provisional
                            // level is dropped.
                            if (precedingReturnCount(tokens, i) < 1) 
                            {
                                addReturn = true;
                            }
                            else if (indentLevel > 0)
                            {
                                builder.Length -= 4;
                            }
                            indentLevel--;
                        }
                        else if (!addReturn && builder.Length > 0 && precedingReturnCount(tokens, i) == 0)
                        {
                            // A statement keyword that is neither at the start of an input line
                            // nor the first output is moved to a new line.
                            addReturn = true;
                        }
                        break;
                }
                // The second switch adjusts the nesting level. Openers (ITERATE, IF_UPPER, PRINT,
                // PRINTMETADATA, PRINTFORMAT) raise it and closers (ENDITERATE, ENDIF, ELSE_UPPER,
                // ELSEIF) lower it. When the token starts a fresh line,
                // the raise is deferred through increaseIndent so the opener itself is not
                // indented.
                switch (t.Type)
                {
                    case ptrLexer.ITERATE:
                    case ptrLexer.IF_UPPER:
                        // With a line break pending or already in the input, the raise waits until
                        // the keyword is written so the keyword sits at the outer level;
                        // otherwise, as for a keyword opening the text, the level goes up at once.
                        if (addReturn || precedingReturnCount(tokens, i) > 0)
                        {
                            increaseIndent = true;
                        }
                        else
                        {
                            indentLevel++;
                        }
                        if (indentFlag)          // if indentFlag is true, then indentLevel was inappropriately incremented before this
                        {
                           indentFlag = false;
                           indentLevel--;
                        }
                        break;

                    case ptrLexer.ELSE_UPPER:
                    case ptrLexer.ELSEIF:
                        // ELSE and ELSEIF close one branch and open the next: the level drops for
                        // the keyword's own line, unless the line break before it already did so,
                        // and comes back up after it.
                        if (!argumentListFlag)
                        {
                           indentLevel--;
                        }
                        increaseIndent = true;
                        argumentListFlag = false;
                        break;
                        
                    case ptrLexer.ENDITERATE:
	                case ptrLexer.ENDIF:
                        // Closers only lower the level, with the same exception for a drop already
                        // made at the line break.
                        if (!argumentListFlag)
                        {
                           indentLevel--;
                        }
                        argumentListFlag = false;
                        break;

                    case ptrLexer.PRINT:
                    case ptrLexer.PRINTMETADATA:
                    case ptrLexer.PRINTFORMAT:
                        // PRINT-type keywords raise the level like an opener, deferred when a line
                        // break is pending, and mark that raise as provisional.
                        if (addReturn)
                        {
                            increaseIndent = true;
                        }
                        else
                        {
                            indentLevel++;
                        }
                        indentFlag = true;
                        break;
                      
                    case kWhitespaceTokenType:
                        // letting all other whitespace characters work for us as crude seperators.
                        addThisToken = false;
                        // A lone "\r", a "\n", or "\r" followed by "\n" gives one line break; when
                        // "\r\n" arrives as two whitespace tokens the "\n" is skipped here.
                        if (t.Text == "\r")
                        {
                            startNewLine = true;
                            
                           if (i + 1 < numTokens)
                           {
                              CommonToken next = (CommonToken)tokens.Get(i + 1);
                              if (next.Text == "\n")
                              {
                                i++;
                              }
                           }
                        }
                        else if (t.Text == "\n")
                        {
                            startNewLine = true;
                        }
                        if (!startNewLine)
                        {
                               // Other whitespace, such as spaces and tabs, is kept for use on the
                               // same line.
                               currentTokenBuffer += t.Text;
                        }
                        break;
                }

                // A requested break is made before this token, and the buffered spaces are
                // discarded because they would only end the previous line.
                if (addThisToken && addReturn)
                {
                    addReturn = false;
                    startNewLine = true;
                    currentTokenBuffer = "";
                }
                
                // Seperate everything which wasn't seperated by the above whitespace
                if (currentTokenBuffer.Length > 0 && t.Type != kWhitespaceTokenType && addReturn == false)
                {
                    builder.Append(currentTokenBuffer);
                    currentTokenBuffer = "";
                }
                
                if (startNewLine)
                {
                    addReturn = false;
                    // Looking past the break: when the next real token closes a block, the level
                    // drops now so the closer's line gets the outer indentation, and
                    // argumentListFlag keeps the closer from dropping it again; a provisional
                    // PRINT level is dropped too.
                    if (t.Type == kWhitespaceTokenType && !argumentListFlag)
                    {
                        CommonToken next = TokenStreamHelper.GetNextNonWSToken(tokens, i) as CommonToken;
                        if (next != null)
                        {
                            if (next.Type == ptrLexer.ELSEIF || next.Type == ptrLexer.ELSE_UPPER || next.Type == ptrLexer.ENDIF || next.Type == ptrLexer.ENDITERATE)
                            {
                                argumentListFlag = true;
                                indentLevel--;
                                if (indentFlag)
                                {
                                    indentLevel--;
                                    indentFlag = false;
                                }
                            }
                        }
                    }
                    // Breaks are written as Environment.NewLine, so "\r\n", "\r" and "\n" in the
                    // input all come out alike.
                    builder.Append(System.Environment.NewLine);
                    if (indentLevel > 0)
                    {
                        builder.Append(new String(' ', indentLevel * 4));
                    }
                    currentTokenBuffer = "";
                    // Whitespace after the break in the input is skipped up to the next token or
                    // line break, discarding the old indentation; i ends one short because the for
                    // loop increments it, so for "\n    PRINT" the outer loop resumes on PRINT.
                    if (t.Type == kWhitespaceTokenType)
                    {
                       i++;
                       for (; i < numTokens; i++)
                       {
                           CommonToken next = (CommonToken)tokens.Get(i);
                           if (next.Type != kWhitespaceTokenType || next.Text == "\r" || next.Text == "\n")
                           {
                               break;
                           }
                       }
                       i--;
                    }
                }

                if (addThisToken)
                {
                    builder.Append(t.Text);
                }
                
                // After these keywords the next token goes on a new line; IF and ELSEIF are not
                // listed, so their conditions stay on the keyword's line.
                switch (t.Type)
                {
                case ptrLexer.INCLUDE:
                case ptrLexer.CHECKBOX:
                case ptrLexer.SELECT:
                case ptrLexer.ENDITERATE:
                case ptrLexer.ENDIF:
                case ptrLexer.THEN_UPPER:
                case ptrLexer.ELSE_UPPER:
                    addReturn = true;
                    break;
                }

                // A deferred raise takes effect from the next line on.
                if (increaseIndent)
                {
                    indentLevel++;
                }
            }  
            
            string newString = builder.ToString();
			if (normalizePTR(newString) != normalizePTR(ptr))
			{
				// It's possible our function isn't bulletproof.
				// In this case, just return the original string.
				return ptr;
			}
            return (newString);
        }
        
        /// <summary>
        /// Counts "\n" tokens in the unbroken run of whitespace just before the token, scanning
        /// backwards; a lone "\r" is not counted. For the tokens x, "\r", "\n", " ", PRINT the
        /// count at PRINT is 1.
        /// </summary>
        private int precedingReturnCount(CommonTokenStream tokenStream, int tokenIndex)
        {
            int returnCount = 0;
            
            for (tokenIndex -= 1; tokenIndex >= 0; tokenIndex--)
            {
                CommonToken t = (CommonToken)tokenStream.Get(tokenIndex);
                if (t.Type != kWhitespaceTokenType)
                {
                    break;
                }
                if (t.Text == "\n")
                {
                    returnCount++;
                }
            }
            
            return(returnCount);
        }

        /// <summary>
        /// Drops tabs, CR, LF and spaces and lowercases, so texts differing only in layout or
        /// letter case compare equal; AddEndIf tests this form, and FixCase and FixFormatting
        /// compare output to input with it.
        /// </summary>
        private string normalizePTR(string ptr)
        {
            return ptr.Replace("\t", "").Replace("\r", "").Replace("\n", "").Replace(" ", "").ToLower();
        }

        /// <summary>
        /// Wraps in string() a non-literal operand of an EQUAL comparison against an empty string
        /// literal, or of a NOTEQUAL comparison against a non-empty one. Text that fails to parse
        /// is returned unchanged, and the edited text is parsed again and discarded if that parse
        /// reports errors.
        /// </summary>
        private string InsertStringFunctions(string ptr)
        {
            AutoCompletionList tempAutoCompletionList = new AutoCompletionList(ptr, -1, LookaheadDFAs, LexerRules, false);
            if (tempAutoCompletionList.Errors.Count > 0)
            {
                return ptr;
            }

            string result = ptr;
            SortedList<int, string> insertions = new SortedList<int,string>();

            FindStringFuncInsertions((CommonTree)tempAutoCompletionList.PtrReturn.Tree, insertions);

            // If we insert in reverse order, we won't invalidate the insertion index positions
            for (int i=insertions.Count-1; i>=0; --i)
            {
                // With insertions at 5 and 9, putting ")" at 9 first leaves offset 5 valid; the
                // other order would push the 9 seven characters right, the length of "string(".
                result = result.Insert(insertions.Keys[i], insertions.Values[i]);
            }

            // The edit is kept only when the changed text still parses without errors.
            tempAutoCompletionList = new AutoCompletionList(result, -1, LookaheadDFAs, LexerRules, false);
            if (tempAutoCompletionList.Errors.Count > 0)
            {
                return ptr;
            }

            return result;
        }

        /// <summary>
        /// Walks the parse tree depth-first and records, keyed by character offset, where "string("
        /// and ")" go.
        /// </summary>
        private void FindStringFuncInsertions(CommonTree tree, SortedList<int, string> insertions)
        {
            if (tree.Children == null)
            {
                return;
            }

            bool foundEQorNEQ = false;
            bool foundIEQorNIEQ = false;
            bool needString = false;
            bool haveString = false;
            int startIndex = -1;
            int stopIndex = -1;
            if (tree.Token != null)
            {
                // EQUAL sets foundEQorNEQ and NOTEQUAL sets foundIEQorNIEQ. A non-literal operand
                // gets wrapped for EQUAL when some literal operand is empty, and for NOTEQUAL when
                // some literal operand is non-empty.
                if (tree.Token.Type == ptrLexer.EQUAL) 
                {
                    foundEQorNEQ = true;
                }
                else if (tree.Token.Type == ptrLexer.NOTEQUAL)
                {
                    foundIEQorNIEQ = true;
                }

                if (foundEQorNEQ || foundIEQorNIEQ) 
                {
                    foreach (CommonTree child in tree.Children)
                    {
                        if (child.Token.Type == ptrLexer.VALUE_EXPR)
                        {
                            bool hasString = false;
                            // A VALUE_EXPR whose single child is a STRING is a literal; the
                            // surrounding quote characters are stripped, so "" gives an empty
                            // value, and a text shorter than two characters is kept as is.
                            if (child.ChildCount == 1)
                            {
                                CommonTree firstChild = child.GetChild(0) as CommonTree;
                                if (firstChild.Type == ptrLexer.STRING)
                                {
                                    string value = firstChild.Text;
                                    if (value.Length >= 2)
                                    {
                                        value = value.Substring(1, value.Length - 2);
                                    }
                                    hasString = true;
                                    if (value.Length > 0)
                                    {
                                        haveString = true;
                                    }
                                    else
                                    {
                                        needString = true;
                                    }
                                }
                            }
                            if (!hasString)
                            {
                                // For any other operand the offsets of its first and last real
                                // tokens are kept; with several such operands, later ones
                                // overwrite the earlier offsets.
                                CommonToken t = FindStartToken(child);
                                if (t != null)
                                {
                                    startIndex = t.StartIndex;
                                }
                                t = FindStopToken(child);
                                if (t != null)
                                {
                                    stopIndex = t.StopIndex;
                                }
                            }
                        }
                    }
                    if ((foundEQorNEQ && needString) || (foundIEQorNIEQ && haveString))
                    {
                        // Both offsets must be known. StopIndex is the last character's index, so
                        // for a = "" the operand a gives "string(" at 0 and ")" at 1.
                        if (startIndex != -1 && stopIndex != -1)
                        {
                            insertions.Add(startIndex, "string(");
                            insertions.Add(stopIndex + 1, ")");
                        }
                    }
                }
            }

            // Children are visited below a comparison too, so nested comparisons get their own
            // insertions.
            foreach (CommonTree child in tree.Children)
            {
                FindStringFuncInsertions(child, insertions);
            }
        }

        private CommonToken FindStartToken(CommonTree tree)
        {
            bool abort;
            // Only the token matters here; the abort flag is dropped.
            return FindStartToken(tree, out abort);
        }

        private CommonToken FindStartToken(CommonTree tree, out bool abort)
        {
            abort = false;
            // XPATH_EXPR, VALUE_EXPR and imaginary tokens (TokenIndex -1) carry no text span, so the
            // search goes down into their children instead. The first real token ends the search.
            // A STRING_FUNC token ends it with no result, which leaves the operand unwrapped.
            if (tree.Type != ptrLexer.XPATH_EXPR && tree.Type != ptrLexer.VALUE_EXPR && tree.Token.TokenIndex != -1)
            {
                if (tree.Token.Type == ptrLexer.STRING_FUNC)
                {
                    abort = true;
                    return null;
                }
                abort = true;
                return (CommonToken)tree.Token;
            }
            if (tree.Children == null)
            {
                return null;
            }
            foreach (CommonTree child in tree.Children)
            {
                CommonToken t = FindStartToken(child, out abort);
                if (abort)
                {
                    return (t);
                }
            }
            return null;
        }

        /// <summary>
        /// Mirrors FindStartToken from the right: children are searched last to first, and the
        /// first real token found is the operand's last one.
        /// </summary>
        private CommonToken FindStopToken(CommonTree tree)
        {
            if (tree.Type != ptrLexer.XPATH_EXPR && tree.Type != ptrLexer.VALUE_EXPR && tree.Token.TokenIndex != -1)
            {
                return (CommonToken)tree.Token;
            }
            if (tree.Children == null)
            {
                return null;
            }
            for (int i = tree.ChildCount - 1; i >= 0; --i)
            {
                IToken tok = FindStopToken((CommonTree)tree.GetChild(i));
                if(tok != null)
                {
                    return (CommonToken)tok;
                }
            }
            return null;
        }

        /********************** INTERFACE FUNCTIONS ********************************/

        public List<PTRMessage> GetPTRMessages(string ptr)
        {
            // Reuses the contexts of the last Analyze that ran, an empty list when none has.
            return GetPTRMessages(ptr, mLastContexts);  
        }

        public List<PTRMessage> GetPTRMessages(string ptr, List<string> contexts)
        {
            // Position -1 skips word detection and cursor completions; when text and contexts
            // equal the last run made with -1, the cached errors are returned without reanalysis.
            Analyze(ptr, -1, contexts);

            List<PTRMessage> retVal = new List<PTRMessage>();
            foreach (TokenError err in Errors)
            {
                // Each error becomes a message with its text and start and stop indices.
                retVal.Add(new PTRMessage(err.Message, err.StartIndex, err.StopIndex));
            }
            return retVal;
        }

        public List<string> GetXPathContexts(string ptr)
        {
            // Reuses the contexts of the last Analyze that ran, as GetPTRMessages does.
            return GetXPathContexts(ptr, mLastContexts);  
        }

        public List<string> GetXPathContexts(string ptr, List<string> contexts)
        {
            Analyze(ptr, -1, contexts);
            // Returns the shared list itself, which the next Analyze that runs clears and refills.
            return mXPathContexts;
        }
    }
}
