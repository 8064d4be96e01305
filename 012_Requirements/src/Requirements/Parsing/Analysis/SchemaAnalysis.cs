/*
 * Lexes a ptr expression with the ANTLR ptrLexer and walks its tokens against a Schema. It tracks
 * which schema nodes each path step can refer to, collecting completion choices for the token at a
 * cursor offset and an error text per token. Analyze resets the per-run results and calls
 * AnalyzeInternal. AnalyzeInternal calls itself for each bracket, clause or statement block; all
 * levels share one token index, and each nested call returns the nodes its span resolves to. Path
 * steps are resolved through the children, descendant, sibling and ancestor helpers, whose lists
 * are cached by node xpath in one dictionary, guarded by a lock and emptied when the Schema is
 * replaced. After Analyze, callers read XPaths, XPathOptions, ContextToken, InVarToken,
 * RepeatableXPathsInStringFunctions and GetErrors.
 */
namespace Requirements.Parsing.Analysis
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Xml.Schema;
    using Antlr.Runtime;
    using Requirements;
    using Requirements.Parsing;
    using SchemaInterface;

    /// <summary>
    /// Analyzes the schema context nodes from a ptr string.
    /// </summary>
    public class SchemaAnalysis
    {
        private Schema mSchema;
        /// <summary>
        /// Token buffer of the last lexed ptr string; it is kept between Analyze calls and replaced
        /// only when the text changes.
        /// </summary>
        private CommonTokenStream mTokenStream;
        /// <summary>
        /// Shared position in mTokenStream for every nested AnalyzeInternal call. A nested call
        /// leaves it on the token where its span ended, and the caller continues from there.
        /// </summary>
        private int mTokenIndex;
        /// <summary>
        /// Count of real tokens without the closing EOF; only indexes 0 to mNumTokens - 1 are
        /// visited.
        /// </summary>
        private int mNumTokens;
        private string mPtr;
        /// <summary>
        /// Error text per visited token. A null value marks a token that was visited without an
        /// error, and GetErrors skips those. A token can be visited twice when a nested span steps
        /// back; the merge at the end of the AnalyzeInternal loop decides which text stays.
        /// </summary>
        private Dictionary<IToken, string> mTokenError = new Dictionary<IToken, string>();
        /// <summary>
        /// Character offset of each token in mPtr: the sum of the lengths of the tokens before it.
        /// For 'a/b' the three tokens start at 0, 1 and 2.
        /// </summary>
        private Dictionary<IToken, int> mTokenStartIndex = new Dictionary<IToken, int>();
        /// <summary>
        /// Variables in scope, by name, with the nodes bound to them. A name is added at a '$'
        /// after for, some, every or a comma, filled by the 'in' clause, and removed once its
        /// return or satisfies clause has been walked.
        /// </summary>
        private Dictionary<string, List<Node>> mVariableContexts = new Dictionary<string, List<Node>>();
        /// <summary>
        /// Every node a name or '*' step matched, in visiting order, each marked valid; same-named
        /// matches each get an entry.
        /// </summary>
        private List<XPathInfo> mXPaths = new List<XPathInfo>();
        /// <summary>
        /// Completion choices for the cursor token. The list holds Node objects, variable names as
        /// strings and Enumeration objects, so readers must check each element's type.
        /// </summary>
        private List<object> mXPathOptions = new List<object>();
        /// <summary>
        /// Names of nodes already put into mXPathOptions in this run, so two nodes with the same
        /// name are offered once. Variable names and enumerations do not pass through this set.
        /// </summary>
        private HashSet<string> mItemsAdded = new HashSet<string>();
        /// <summary>
        /// Cache shared by getNodeChildrenAndAttributes (keyed by node xpath) and
        /// getNodeDescendants (keyed with a 'descendant::' or 'descendant-or-self::' prefix). It
        /// outlives Analyze calls, is cleared only when Schema changes, and is always used under a
        /// lock on itself.
        /// </summary>
        private Dictionary<string, IList<Node>> mNodeChildren = new Dictionary<string, IList<Node>>();
        /// <summary>
        /// One list per open string-function call: the xpaths of repeatable nodes matched inside
        /// it, minus those indexed by a literal '[n]'.
        /// </summary>
        private Stack<List<string>> mRepeatableItemsStack = new Stack<List<string>>();
        /// <summary>
        /// Xpaths moved here from mRepeatableItemsStack as each string-function call closes;
        /// cleared by every Analyze.
        /// </summary>
        private List<string> mRepeatableItems = new List<string>();

        /// <summary>
        /// Initializes a new instance of the SchemaAnalysis class.
        /// </summary>
        /// <param name="schema">The schema to refer to when analyzing a ptr string.</param>
        public SchemaAnalysis(Schema schema)
        {
            this.mSchema = schema;
        }

        /// <summary>
        /// Gets or sets the schema to parse and use as context.
        /// </summary>
        public Schema Schema
        {
            get { return this.mSchema; }
            set
            {
                // Cache keys are node xpaths only, so entries built from another schema would be
                // returned for matching paths; a new schema therefore empties the cache. Assigning
                // the same instance keeps it.
                if (this.mSchema != value)
                {
                    // Same lock as the cache readers, so a clear cannot interleave with a lookup
                    // and insert.
                    lock (this.mNodeChildren)
                    {
                        this.mNodeChildren.Clear();
                    }
                }

                this.mSchema = value;
            }
        }

        /// <summary>
        /// Gets the tokens.
        /// </summary>
        public CommonTokenStream TokenStream
        {
            get { return this.mTokenStream; }
        }
        
        /// <summary>
        /// Gets the token that the text context is at or within.
        /// </summary>
        public CommonToken ContextToken
        {
            // Set whenever a visited token covers the cursor offset; Analyze resets it to null,
            // and it stays null if no visited token covers the offset.
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether the text context is at a variable reference.
        /// </summary>
        public bool InVarToken
        {
            // True only after the cursor was found on the name that follows a '$'; Analyze resets
            // it.
            get;
            private set;
        }

        /// <summary>
        /// Gets the xpaths from the parse tree.
        /// </summary>
        public List<XPathInfo> XPaths
        {
            get { return this.mXPaths; }
        }

        /// <summary>
        /// Gets the xpath options (all the choices for what the next xpath can be).
        /// </summary>
        public List<object> XPathOptions
        {
            get { return this.mXPathOptions; }
        }

        /// <summary>
        /// Gets the xpaths of repeatable items used within string functions.
        /// </summary>
        public List<string> RepeatableXPathsInStringFunctions
        {
            get { return this.mRepeatableItems; }
        }

        /// <summary>
        /// Analyzes the ptr string given the schema and context node information.
        /// </summary>
        /// <param name="ptr">The ptr string.</param>
        /// <param name="originalContextNodes">The ids of original context nodes.</param>
        /// <param name="textContextIndex">The index of the cursor in the ptr text.</param>
        /// <returns>List of context nodes from the analysis.</returns>
        public List<Node> Analyze(string ptr, List<string> originalContextNodes, int textContextIndex)
        {
            List<Node> originalContextNodeObjects = new List<Node>();
            // Maps each id to its schema node in order, then runs the node-based overload on that
            // list.
            foreach (string nodeId in originalContextNodes)
            {
                originalContextNodeObjects.Add(this.mSchema.getDataNode(nodeId));
            }

            return this.Analyze(ptr, originalContextNodeObjects, textContextIndex);
        }

        /// <summary>
        /// Analyzes the ptr string given the schema and context node information.
        /// </summary>
        /// <param name="ptr">The ptr string.</param>
        /// <param name="originalContextNodes">The original context nodes.</param>
        /// <param name="textContextIndex">The index of the cursor in the ptr text.</param>
        /// <returns>List of context nodes from the analysis.</returns>
        public List<Node> Analyze(string ptr, List<Node> originalContextNodes, int textContextIndex)
        {
            // Lexing and the offset table are rebuilt only when the text differs from the previous
            // call, so repeated calls on one text with a moving cursor reuse the tokens.
            if (ptr != this.mPtr)
            {
                ptrLexer lexer = new ptrLexer(new ANTLRStringStream(ptr));
                this.mTokenStream = new CommonTokenStream(lexer);
                this.mTokenStartIndex.Clear();

                int startIndex = 0;
                // Fill reads the whole input, so GetTokens and Count cover every token, including
                // the closing EOF.
                this.mTokenStream.Fill();
                foreach (var token in this.mTokenStream.GetTokens())
                {
                    // Offsets add up token text lengths, so they match positions in ptr as long as
                    // the lexer's tokens, whitespace included, cover the text without gaps.
                    this.mTokenStartIndex.Add(token, startIndex);
                    startIndex += token.Text.Length;
                }

                this.mNumTokens = this.mTokenStream.Count - 1; // the buffer ends with EOF
                this.mPtr = ptr;
            }

            // Results of the previous run are dropped here even when the tokens are reused.
            this.mTokenError.Clear();
            this.mVariableContexts.Clear();
            this.mXPaths.Clear();
            this.mXPathOptions.Clear();
            this.mItemsAdded.Clear();
            this.mRepeatableItems.Clear();
            this.ContextToken = null;
            this.InVarToken = false;

            // AnalyzeInternal increments before reading, so -1 starts the walk at token 0; -1 as
            // its first argument marks the outermost span.
            this.mTokenIndex = -1;
            return this.AnalyzeInternal(-1, originalContextNodes, textContextIndex);
        }

        /// <summary>
        /// Gets all errors in the ptr.
        /// </summary>
        /// <returns>An array of tokens with associated error messages.</returns>
        public List<TokenError> GetErrors()
        {
            // Builds a new list on each call from the entries that carry error text.
            List<TokenError> errorList = new List<TokenError>();
            foreach (IToken token in this.mTokenError.Keys)
            {
                // Make sure that the token type is a CommonToken and not a CommonErrorNode instance.
                // ANTLR parser error tokens instances are of type CommonErrorNode.
                if (!(token is CommonToken))
                {
                    continue;
                }

                string errorText = this.mTokenError[token];
                if (errorText != null)
                {
                    errorList.Add(new TokenError((CommonToken)token, errorText));
                }
            }

            return errorList;
        }

        /// <summary>
        /// Walks the tokens after mTokenIndex inside the span that startingTokenType opened (-1 for
        /// the outermost). It returns the nodes the span's last operand resolved to, plus the nodes
        /// of operands before 'and' or 'or'. originalContextNodes is the context at the start of
        /// the span; many tokens reset to it because a new operand starts from there again. The
        /// span ends at the end of input or when complete is set. If the closing token belongs to
        /// an outer span, mTokenIndex is stepped back so the caller's increment lands on that token
        /// and the caller handles it.
        /// </summary>
        private List<Node> AnalyzeInternal(int startingTokenType, List<Node> originalContextNodes, int textContextIndex)
        {
            // A null context is treated as an empty one.
            if (originalContextNodes == null)
            {
                originalContextNodes = new List<Node>();
            }

            // contextNodes is the working set for the current path; originalContextNodes is never
            // changed here and is the reset point for each new operand.
            List<Node> contextNodes = new List<Node>();
            contextNodes.AddRange(originalContextNodes);

            // Without a schema nothing is resolved: the given context comes back as is and no
            // token is visited, so no errors or options are produced.
            if (this.mSchema == null)
            {
                return contextNodes;
            }

            List<Node> returnNodes;
            // Nodes of operands left of 'and'/'or'; they are appended to the result when the span
            // ends.
            List<Node> filterNodes = new List<Node>();
            // Nodes left of a comparison ('=', '!=', '<', '>'), so a following string, number or
            // cursor position can be checked against their enumerations.
            List<Node> enumerationCacheNodes = new List<Node>();
            // Variable declared in this span by a '$name' after for, some, every or a comma; the
            // 'in' case binds it and clears it.
            string varName = null;
            bool complete = false;
            bool considerIgnoringContext = true; // must be ignoring first context (document node)
            // True while the next name step matches the schema's root element itself instead of
            // the children of contextNodes; set by the document node and by a wildcard at the
            // start of a path.
            bool atDocumentNode = false;

            // The caller left mTokenIndex on the token that opened this span, so the span starts
            // after it.
            this.mTokenIndex++;
            while (this.mTokenIndex < this.mNumTokens)
            {
                IToken token = this.mTokenStream.Get(this.mTokenIndex);
                string errorText = null;
                int tokenStartIndex = this.mTokenStartIndex[token];
                // The cursor is on a token if it lies after the token's first character and at
                // most just past its last one. A token of length 2 starting at 5 takes cursor
                // values 6 and 7, so a cursor right after a token belongs to that token.
                bool tokenUnderContextIndex = textContextIndex >= tokenStartIndex + 1 && textContextIndex <= tokenStartIndex + token.Text.Length;

                if (tokenUnderContextIndex)
                {
                    this.ContextToken = (CommonToken)token;
                }

                // After '@' a name is an attribute's name, also one the lexer takes for a function
                // or a keyword (@id, @name).
                int tokenType = token.Type;
                IToken beforeToken = this.PreviousNonWSToken;
                if (beforeToken != null && beforeToken.Type == ptrLexer.AT && System.Xml.XmlReader.IsName(token.Text))
                {
                    tokenType = ptrLexer.IDENTIFIER;
                }

                // tokenType can differ from token.Type after '@'; the checks inside the cases
                // below read token.Type.
                switch (tokenType)
                {
                    case ptrLexer.AS:
                    case ptrLexer.OF:
                        // The type name after 'cast as', 'castable as', 'treat as' or 'instance of'
                        // is no path step: the cursor moves past it.
                        if (beforeToken != null && (beforeToken.Type == ptrLexer.CAST || beforeToken.Type == ptrLexer.CASTABLE || beforeToken.Type == ptrLexer.TREAT || beforeToken.Type == ptrLexer.INSTANCE))
                        {
                            this.SkipTypeName();
                        }

                        break;
                    case ptrLexer.IF_LOWER:
                    case ptrLexer.WHERE:
                    case ptrLexer.ORDER:
                    case ptrLexer.GROUP:
                    case ptrLexer.STABLE:
                    case ptrLexer.COUNT:
                    case ptrLexer.WINDOW:
                    case ptrLexer.TYPESWITCH:
                        // Inside a let binding or a return clause these keywords start a new
                        // clause, so the span steps back and ends, and the caller handles the
                        // keyword. Elsewhere they only start a new operand from the original
                        // context.
                        if (startingTokenType == ptrLexer.LET || startingTokenType == ptrLexer.RETURN_LOWER)
                        {
                            this.mTokenIndex--;
                            complete = true;
                        }
                        else
                        {
                            enumerationCacheNodes.Clear();
                            contextNodes.Clear();
                            contextNodes.AddRange(originalContextNodes);
                            considerIgnoringContext = true;
                        }
                        
                        break;
                    case ptrLexer.IF_UPPER:
                    case ptrLexer.THEN_UPPER:
                    case ptrLexer.ELSE_UPPER:
                    case ptrLexer.ELSEIF:
                    case ptrLexer.ENDIF:
                    case ptrLexer.PRINT:
                    case ptrLexer.PRINTFORMAT:
                    case ptrLexer.PRINTMETADATA:
                    case ptrLexer.ITERATE:
                    case ptrLexer.ENDITERATE:
                    case ptrLexer.CHECKBOX:
                    case ptrLexer.SELECT:
                    case ptrLexer.INCLUDE:
                    case ptrLexer.RETURN_UPPER:
                    case ptrLexer.DOCSEQUENCE:
                    case ptrLexer.DOCSEQUENCETOTAL:
                        // A statement keyword ends the xpath before it. A nested span hands it back
                        // to the top level or to the ITERATE body (up to ENDITERATE) that holds it.
                        if (startingTokenType != -1 && startingTokenType != ptrLexer.ENDITERATE)
                        {
                            this.mTokenIndex--;
                            complete = true;
                            break;
                        }

                        // ENDITERATE closes the body span without stepping back, so the caller of
                        // that body span resumes after it.
                        if (token.Type == ptrLexer.ENDITERATE && startingTokenType == ptrLexer.ENDITERATE)
                        {
                            complete = true;
                            break;
                        }

                        // The nodes of the iterated xpath are the context of the ITERATE body.
                        if (token.Type == ptrLexer.ITERATE)
                        {
                            // The ITERATE span runs over the iterated xpath up to the next
                            // statement keyword, which it hands back. The body span then starts on
                            // that keyword with the returned nodes as its original context and
                            // runs until ENDITERATE.
                            returnNodes = this.AnalyzeInternal(ptrLexer.ITERATE, this.CopyContextList(originalContextNodes), textContextIndex);
                            this.AnalyzeInternal(ptrLexer.ENDITERATE, returnNodes, textContextIndex);
                        }

                        // After the keyword, or after a whole ITERATE to ENDITERATE block, the
                        // next operand resolves from the original context.
                        enumerationCacheNodes.Clear();
                        contextNodes.Clear();
                        contextNodes.AddRange(originalContextNodes);
                        considerIgnoringContext = true;
                        break;
                    case ptrLexer.STRING:
                        // A string is checked only right after '=' or '!=' whose left side
                        // resolved to nodes; for status = 'open' the cache holds the status nodes.
                        if (enumerationCacheNodes.Count > 0)
                        {
                            IToken prevNonWSToken = this.PreviousNonWSToken;
                            if (prevNonWSToken != null)
                            {
                                if (prevNonWSToken.Type == ptrLexer.EQUAL || prevNonWSToken.Type == ptrLexer.NOTEQUAL)
                                {
                                    if (tokenUnderContextIndex)
                                    {
                                        // With the cursor in the string, every allowed value of
                                        // the left side is offered.
                                        this.AddEnumerations(enumerationCacheNodes);
                                    }

                                    if (!this.IsEnumerationValid(token, enumerationCacheNodes))
                                    {
                                        errorText = token.Text + " is not a valid enumeration.";
                                    }
                                }
                            }
                        }

                        // A literal ends the path, so the next name resolves from the original
                        // context again.
                        contextNodes.Clear();
                        contextNodes.AddRange(originalContextNodes);
                        considerIgnoringContext = true;
                        break;
                    case ptrLexer.LET:
                        // A second let inside a let binding or a return clause ends that clause;
                        // the span steps back so the outer span sees the new let.
                        if (startingTokenType == ptrLexer.LET || startingTokenType == ptrLexer.RETURN_LOWER)
                        {
                            this.mTokenIndex--;
                            complete = true;
                        }
                        else
                        {
                            enumerationCacheNodes.Clear();
                            contextNodes.Clear();
                            contextNodes.AddRange(originalContextNodes);
                            considerIgnoringContext = true;
                            // The binding is walked as a LET span. The nodes it returns become the
                            // original context of a following span that runs with the outermost
                            // span's rules.
                            returnNodes = this.AnalyzeInternal(ptrLexer.LET, this.CopyContextList(contextNodes), textContextIndex);
                            this.AnalyzeInternal(-1, returnNodes, textContextIndex);
                        }

                        break;
                    case ptrLexer.SEMICOLON:
                        // This span visits nothing after ';'. At the outermost span that ends the
                        // analysis; a nested span leaves mTokenIndex on the ';', and its caller
                        // resumes after it.
                        complete = true;
                        break;
                    case ptrLexer.COMMA:
                    case ptrLexer.PLUS:
                    case ptrLexer.MINUS:
                    case ptrLexer.DIV:
                    case ptrLexer.IDIV:
                    case ptrLexer.MOD:
                    case ptrLexer.CONCAT:
                    case ptrLexer.ABS_PATH:
                    case ptrLexer.ALT_ABS_PATH:
                    case ptrLexer.GTE:
                    case ptrLexer.LTE:
                    case ptrLexer.EQ:
                    case ptrLexer.NE:
                    case ptrLexer.LT:
                    case ptrLexer.GT:
                    case ptrLexer.GE:
                    case ptrLexer.LE:
                    case ptrLexer.IS:
                    case ptrLexer.PRECEDES:
                    case ptrLexer.FOLLOWS:
                    case ptrLexer.TO:
                    case ptrLexer.INTERSECT:
                    case ptrLexer.EXCEPT:
                    case ptrLexer.RAW_LITERAL:
                    case ptrLexer.TEXT_STRING:
                        // Operators, literals and absolute-path tokens start a new operand, which
                        // resolves from the original context; the comparison cache is dropped.
                        enumerationCacheNodes.Clear();
                        contextNodes.Clear();
                        contextNodes.AddRange(originalContextNodes);
                        considerIgnoringContext = true;
                        break;
                    case ptrLexer.EQUAL:
                    case ptrLexer.NOTEQUAL:
                    case ptrLexer.LTHAN:
                    case ptrLexer.GTHAN:
                        enumerationCacheNodes.Clear();
                        // The left operand's nodes become the comparison cache before the context
                        // resets for the right operand. In status = 'open', the cache holds the
                        // status nodes when 'open' is checked.
                        enumerationCacheNodes.AddRange(contextNodes);
                        contextNodes.Clear();
                        contextNodes.AddRange(originalContextNodes);
                        considerIgnoringContext = true;
                        break;
                    case ptrLexer.FOR:
                        // The FOR span covers the variable declaration, the 'in' clause and its
                        // return clause, which the 'in' case ends. Its nodes become the context
                        // after the expression.
                        returnNodes = this.AnalyzeInternal(ptrLexer.FOR, this.CopyContextList(contextNodes), textContextIndex);
                        enumerationCacheNodes.Clear();
                        contextNodes.Clear();
                        contextNodes.AddRange(returnNodes);
                        break;
                    case ptrLexer.LPAREN:
                        IToken prevToken = this.PreviousNonWSToken;
                        bool stack = false;
                        // The parentheses of a string function get their own list for the
                        // repeatable items matched inside them.
                        if (prevToken != null && prevToken.Type == ptrLexer.STRING_FUNC)
                        {
                            stack = true;
                            this.mRepeatableItemsStack.Push(new List<string>());
                        }

                        // The span runs to the matching ')' and stops with mTokenIndex on it; the
                        // loop's increment then steps past.
                        returnNodes = this.AnalyzeInternal(ptrLexer.LPAREN, this.CopyContextList(contextNodes), textContextIndex);
                        // This is read after the call returns, so the previous non-whitespace
                        // token is taken relative to where the inner span stopped, not to the '('.
                        // When it is not a FUNCTION token, the inner result replaces the context.
                        if (this.PreviousNonWSToken == null || this.PreviousNonWSToken.Type != ptrLexer.FUNCTION)
                        {
                            contextNodes.Clear();
                            contextNodes.AddRange(returnNodes);
                        }

                        if (stack)
                        {
                            // The closed call's list moves to the run's result. Items from a
                            // nested string function go there directly, not into the enclosing
                            // call's list.
                            this.mRepeatableItems.AddRange(this.mRepeatableItemsStack.Pop());
                        }

                        break;
                    case ptrLexer.RPAREN:
                        // A ')' that closes this span is kept: mTokenIndex stays on it and the
                        // caller steps past. Any other span steps back so the ')' is handled again
                        // one level up. Only the outermost span, with nothing open, reports it as
                        // mismatched.
                        if (startingTokenType == ptrLexer.LPAREN)
                        {
                            complete = true;
                        }
                        else
                        {
                            if (startingTokenType == -1)
                            {
                                errorText = "Mismatched ')'.";
                            }

                            this.mTokenIndex--;
                            complete = true;
                        }

                        break;
                    case ptrLexer.LBRACKET:
                        // The predicate is walked with a copy of the context and its result is
                        // dropped, so the step before '[' is still the context after ']'.
                        this.AnalyzeInternal(ptrLexer.LBRACKET, this.CopyContextList(contextNodes), textContextIndex);
                        break;
                    case ptrLexer.RBRACKET:
                        // Same closing rule as for ')'.
                        if (startingTokenType == ptrLexer.LBRACKET)
                        {
                            complete = true;
                        }
                        else
                        {
                            if (startingTokenType == -1)
                            {
                                errorText = "Mismatched ']'.";
                            }

                            this.mTokenIndex--;
                            complete = true;
                        }

                        break;
                    case ptrLexer.DOLLAR:
                        // A '$' after for, some, every or a comma declares a variable; anywhere
                        // else it references one.
                        IToken prevToken1 = this.PreviousNonWSToken;
                        if (prevToken1 == null)
                        {
                            break;
                        }

                        if (prevToken1.Type == ptrLexer.FOR || prevToken1.Type == ptrLexer.SOME || prevToken1.Type == ptrLexer.EVERY || prevToken1.Type == ptrLexer.COMMA)
                        {
                            // A '$' as the last token stops quietly.
                            if (this.mTokenIndex + 1 >= this.mNumTokens)
                            {
                                break;
                            }

                            // The name must be the very next token; a whitespace token between '$'
                            // and the name fails the IDENTIFIER check.
                            IToken nextToken = this.mTokenStream.Get(this.mTokenIndex + 1);
                            if (nextToken.Type != ptrLexer.IDENTIFIER)
                            {
                                errorText = "Invalid variable name.";
                                break;
                            }
                            else
                            {
                                // A name still in scope cannot be declared again; its scope ends
                                // when the 'in' case removes it.
                                if (this.mVariableContexts.ContainsKey(nextToken.Text))
                                {
                                    errorText = "Duplicate variable '" + nextToken.Text + "' declared.";
                                    break;
                                }

                                varName = nextToken.Text;
                                // The list starts empty and receives the nodes of the 'in' clause.
                                this.mVariableContexts.Add(varName, new List<Node>());
                            }
                        }
                        else
                        {
                            if (this.mTokenIndex + 1 >= this.mNumTokens)
                            {
                                break;
                            }

                            // Only the token directly after '$' is read; if it is not a name, the
                            // context stays as it is and no error is set.
                            IToken nextNonWSToken = this.mTokenStream.Get(this.mTokenIndex + 1);
                            if (nextNonWSToken.Type != ptrLexer.IDENTIFIER)
                            {
                                break;
                            }
                            else
                            {
                                if (!this.mVariableContexts.ContainsKey(nextNonWSToken.Text))
                                {
                                    errorText = "Undefined variable reference to '" + nextNonWSToken.Text + "'.";
                                    break;
                                }

                                // The variable's bound nodes become the context, so in $x/child,
                                // child resolves under them. The name token that follows takes the
                                // variable branch of the IDENTIFIER case and leaves this context
                                // alone.
                                contextNodes.Clear();
                                contextNodes.AddRange(this.mVariableContexts[nextNonWSToken.Text]);
                                considerIgnoringContext = false;
                            }
                        }

                        break;
                    case ptrLexer.IN:
                        // The 'in' span returns the nodes of the bound sequence and stops on
                        // 'return' or 'satisfies' with mTokenIndex left on that keyword.
                        returnNodes = this.AnalyzeInternal(ptrLexer.IN, this.CopyContextList(contextNodes), textContextIndex);
                        if (varName == null)
                        {
                            errorText = "No variable defined.";
                            break;
                        }

                        if (!this.mVariableContexts.ContainsKey(varName))
                        {
                            errorText = "Undefined variable '" + this.PreviousNonWSToken.Text + "'.";
                            break;
                        }

                        // Binds the sequence's nodes to the variable before the clause that uses
                        // it is walked.
                        this.mVariableContexts[varName].AddRange(returnNodes);
                        // The input ended inside the 'in' clause, so no clause after it is walked.
                        if (this.mTokenIndex >= this.mNumTokens)
                        {
                            break;
                        }

                        // This is the keyword the 'in' span stopped on; its type becomes the
                        // starting type of the clause span, which begins after it.
                        IToken nextNonWSToken1 = this.mTokenStream.Get(this.mTokenIndex);
                        returnNodes = this.AnalyzeInternal(nextNonWSToken1.Type, this.CopyContextList(contextNodes), textContextIndex);
                        // Only a return clause supplies the result; after 'satisfies',
                        // contextNodes is kept as it was.
                        if (nextNonWSToken1.Type == ptrLexer.RETURN_LOWER)
                        {
                            contextNodes = returnNodes;
                        }

                        // The variable goes out of scope once its clause has been walked, so the
                        // same name can be declared again later.
                        this.mVariableContexts.Remove(varName);
                        varName = null;
                        // Inside '(' or '[' the span goes on after the expression; in any other
                        // span, such as the FOR span, the expression ends it.
                        switch (startingTokenType)
                        {
                            case ptrLexer.LPAREN:
                                break;
                            case ptrLexer.LBRACKET:
                                break;
                            default:
                                complete = true;
                                break;
                        }

                        break;
                    case ptrLexer.RETURN_LOWER:
                    case ptrLexer.SATISFIES:
                        // An 'in' span ends here and leaves mTokenIndex on the keyword for the
                        // 'in' case to read. A return or satisfies clause that meets another one
                        // steps back and ends, handing it to the caller.
                        if (startingTokenType == ptrLexer.IN)
                        {
                            complete = true;
                        }
                        else if (startingTokenType == ptrLexer.RETURN_LOWER || startingTokenType == ptrLexer.SATISFIES)
                        {
                            this.mTokenIndex--;
                            complete = true;
                        }
                        else
                        {
                            errorText = "Invalid syntax. Missing leading 'in' keyword.";
                        }

                        break;
                    case ptrLexer.THEN_LOWER:
                        // Walks the 'then' branch; an 'else' ends that span with mTokenIndex left
                        // on it.
                        returnNodes = this.AnalyzeInternal(ptrLexer.THEN_LOWER, this.CopyContextList(contextNodes), textContextIndex);
                        if (this.mTokenIndex >= this.mNumTokens)
                        {
                            break;
                        }

                        IToken nextNonWSToken2 = this.mTokenStream.Get(this.mTokenIndex);
                        // Without an 'else', the then-branch's nodes are dropped and the context
                        // stays as it was before 'then'.
                        if (nextNonWSToken2.Type != ptrLexer.ELSE_LOWER)
                        {
                            break;
                        }

                        // The context after if-then-else is the union of both branches, and this
                        // span ends. For if (...) then a else b it holds the a nodes followed by
                        // the b nodes.
                        returnNodes.AddRange(this.AnalyzeInternal(ptrLexer.ELSE_LOWER, this.CopyContextList(contextNodes), textContextIndex));
                        contextNodes.Clear();
                        contextNodes.AddRange(returnNodes);
                        complete = true;
                        break;
                    case ptrLexer.ELSE_LOWER:
                        if (startingTokenType == ptrLexer.THEN_LOWER)
                        {
                            complete = true;
                            break;
                        }

                        errorText = "Invalid syntax 'else' is missing preceding 'then'.";
                        break;
                    case ptrLexer.AND:
                    case ptrLexer.OR:
                        // The left operand's nodes are set aside, and the next operand resolves
                        // from the original context. They are added to the result when the span
                        // ends, so 'a and b' returns the nodes of both.
                        filterNodes.AddRange(contextNodes);
                        contextNodes.Clear();
                        contextNodes.AddRange(originalContextNodes);
                        considerIgnoringContext = true;
                        break;
                    case ptrLexer.ANY_ELEMENT:
                        IList<Node> anyChildren;

                        // blind optimistic context strategy:
                        if (considerIgnoringContext)
                        {
                            atDocumentNode = true;
                        }
                        else
                        {
                            atDocumentNode = false;
                        }

                        // any element [fold into the rest of the xpath circumspect analysis]
                        if (tokenUnderContextIndex)
                        {
                            // With no established context the wildcard is offered the root
                            // element; otherwise it is offered the children and attributes of the
                            // current context nodes.
                            if (atDocumentNode)
                            {
                                anyChildren = new NodeList();
                                anyChildren.Add(this.mSchema.rootElement);
                            }
                            else
                            {
                                anyChildren = this.getNodeChildrenAndAttributes(contextNodes);
                            }

                            foreach (Node anyChild in anyChildren)
                            {
                                // Offers are de-duplicated by name across the whole run.
                                if (!this.mItemsAdded.Contains(anyChild.name))
                                {
                                    this.XPathOptions.Add(anyChild);
                                    this.mItemsAdded.Add(anyChild.name);
                                }
                            }
                        }

                        // The wildcard leaves contextNodes unchanged; it only marks that the path
                        // has begun, so a later wildcard or axis step no longer starts from the
                        // root.
                        considerIgnoringContext = false;
                        break;
                    case ptrLexer.SLASH:
                        // Right after a '/', the next step is one of the children of the context.
                        if (tokenUnderContextIndex)
                        {
                            foreach (Node childNode in this.getNodeChildrenAndAttributes(contextNodes))
                            {
                                // HashSet.Add returns false for a name already offered, so each
                                // name is offered once per run.
                                if (this.mItemsAdded.Add(childNode.name))
                                {
                                    this.XPathOptions.Add(childNode);
                                }
                            }
                        }

                        // contextNodes is left as is; the name step after '/' looks among the
                        // children of these nodes.
                        break;
                    case ptrLexer.DOC_NODE:
                        enumerationCacheNodes.Clear();
                        contextNodes.Clear();
                        // The root element becomes the context, and the next name step is matched
                        // against the root element itself rather than its children.
                        contextNodes.Add(this.mSchema.rootElement);
                        atDocumentNode = true;
                        considerIgnoringContext = false;
                        break;
                    case ptrLexer.DOT:
                        // Only checks that a context exists; '.' keeps contextNodes unchanged.
                        if (contextNodes.Count == 0)
                        {
                            errorText = "The context node must be established to use '.'";
                        }

                        considerIgnoringContext = false;
                        break;
                    case ptrLexer.DOTDOT:
                        if (contextNodes.Count == 0)
                        {
                            errorText = "The context node must be established to use '..'";
                        }

                        // Parents are looked up by cutting each node's xpath at its last '/'.
                        // Nodes whose parent is not found are dropped, so the context can become
                        // empty.
                        this.TraverseToParent(this.mSchema, contextNodes);
                        considerIgnoringContext = false;
                        break;
                    case ptrLexer.STAR:
                    case ptrLexer.IDENTIFIER:
                        IList<Node> elements;
                        IToken nonWSToken1 = this.PreviousNonWSToken;
                        if (token.Type == ptrLexer.STAR)
                        {
                            IToken prevToken2 = this.PreviousToken;
                            if (prevToken2 != null && prevToken2.Type == ptrLexer.WS)
                            {
                                IToken nextToken = this.NextToken;
                                if (nextToken != null && nextToken.Type == ptrLexer.WS)
                                {
                                    // multiply operand
                                    contextNodes.Clear();
                                    contextNodes.AddRange(originalContextNodes);
                                    considerIgnoringContext = true;
                                    break;
                                }
                            }
                        }

                        // variable reference
                        if (nonWSToken1 != null && nonWSToken1.Type == ptrLexer.DOLLAR)
                        {
                            if (tokenUnderContextIndex)
                            {
                                this.InVarToken = true;

                                // add variable names
                                foreach (string varToken in this.mVariableContexts.Keys)
                                {
                                    this.XPathOptions.Add(varToken);
                                }
                            }

                            // check existing variables
                            if (this.mVariableContexts.ContainsKey(token.Text))
                            {
                                break;
                            }

                            errorText = "Undefined variable reference to '" + token.Text + "'.";
                            break;
                        }

                        // resolve names
                        elements = null;
                        if (nonWSToken1 != null && nonWSToken1.Type == ptrLexer.DOUBLE_COLON)
                        {
                            // The axis keyword is the non-whitespace token before '::', as in
                            // descendant::item.
                            IToken axisToken = TokenStreamHelper.GetPreviousNonWSToken(this.mTokenStream, nonWSToken1.TokenIndex);
                            // The root-start flag passed on is true only when there is no context
                            // and the path is at its start or after the document node.
                            elements = this.resolveAsix(axisToken, contextNodes, ((contextNodes.Count == 0) && (atDocumentNode || considerIgnoringContext)));
                        }

                        // optimistic context assumption strategy
                        if (contextNodes.Count == 0 && !atDocumentNode && elements == null)
                        {
                            errorText = this.GetErrorMessageForInvalidNode(token.Text) + " The context node has not been established.";
                        }

                        if (elements == null)
                        {
                            // At the document node the step is matched against the root element;
                            // otherwise against the children and attributes of every context node.
                            if (atDocumentNode)
                            {
                                elements = new NodeList();
                                elements.Add(this.mSchema.rootElement);
                            }
                            else
                            {
                                elements = this.getNodeChildrenAndAttributes(contextNodes);
                            }
                        }

                        // gather child nodes of context node as options for xpath for star token
                        if (tokenUnderContextIndex)
                        {
                            foreach (Node childNode in elements)
                            {
                                if (!this.mItemsAdded.Contains(childNode.name))
                                {
                                    this.XPathOptions.Add(childNode);
                                    this.mItemsAdded.Add(childNode.name);
                                }
                            }

                            // With the cursor on a name typed right after '=' or '!=', the left
                            // side's enumeration values are offered as well.
                            IToken nonWSToken = this.PreviousNonWSToken;
                            if (nonWSToken != null)
                            {
                                if (nonWSToken.Type == ptrLexer.EQUAL || nonWSToken.Type == ptrLexer.NOTEQUAL)
                                {
                                    this.AddEnumerations(enumerationCacheNodes);
                                }
                            }
                        }

                        // The nodes matched by this step replace the context.
                        contextNodes.Clear();

                        // look to see if this current elem is in the set of child nodes
                        // children of context nodes may also have multiple nodes with the same name
                        foreach (Node node in elements)
                        {
                            // if star, use node that context provides (previous node)
                            if (token.Type == ptrLexer.STAR || node.name == token.Text)
                            {
                                // Inside a string-function call, repeatable matches are recorded
                                // so that a later literal index can take them off.
                                if (this.mRepeatableItemsStack.Count > 0 && node.repeatable)
                                {
                                    this.mRepeatableItemsStack.Peek().Add(node.xpath);
                                }

                                contextNodes.Add(node);
                                // Each match is recorded with its full xpath, so a step matching
                                // two same-named nodes adds two entries.
                                this.XPaths.Add(new XPathInfo { xpath = node.xpath, valid = true });
                            }
                        }

                        // No candidate has this name. The context is now empty, so following name
                        // steps in the same path also report errors until an operand resets it.
                        if (contextNodes.Count == 0)
                        {
                            errorText = this.GetErrorMessageForInvalidNode(token.Text);
                        }

                        // Later name steps resolve from the matched nodes, not from the root.
                        considerIgnoringContext = false;
                        atDocumentNode = false;
                        break;
                    case ptrLexer.INTEGER:
                        // With the cursor on a number typed after '=' or '!=', the left side's
                        // enumeration values are offered.
                        if (tokenUnderContextIndex)
                        {
                            IToken nonWSToken = this.PreviousNonWSToken;
                            if (nonWSToken != null)
                            {
                                if (nonWSToken.Type == ptrLexer.EQUAL || nonWSToken.Type == ptrLexer.NOTEQUAL)
                                {
                                    this.AddEnumerations(enumerationCacheNodes);
                                }
                            }
                        }
                        
                        // handle the node detection
                        if (this.mRepeatableItemsStack.Count > 0)
                        {
                            IToken prevToken2 = this.PreviousNonWSToken;
                            if (prevToken2 != null && prevToken2.Type == ptrLexer.LBRACKET)
                            {
                                IToken nextNonWSToken = this.NextNonWSToken;
                                if (nextNonWSToken != null && nextNonWSToken.Type == ptrLexer.RBRACKET)
                                {
                                    foreach (var node in contextNodes)
                                    {
                                        this.mRepeatableItemsStack.Peek().Remove(node.xpath);
                                    }
                                }
                            }
                        }

                        break;
                    case ptrLexer.WS:
                        // A cursor in whitespace after '=' or '!=' also gets the enumeration
                        // values, as with the cursor just after status = .
                        if (tokenUnderContextIndex && enumerationCacheNodes.Count > 0)
                        {
                            IToken prevNonWSToken2 = this.PreviousNonWSToken;
                            if (prevNonWSToken2 != null && (prevNonWSToken2.Type == ptrLexer.EQUAL || prevNonWSToken2.Type == ptrLexer.NOTEQUAL))
                            {
                                this.AddEnumerations(enumerationCacheNodes);
                            }
                        }

                        break;
                    case ptrLexer.FUNCTION:
                    case ptrLexer.STRING_FUNC:
                    case ptrLexer.SOME:
                    case ptrLexer.EVERY:
                    case ptrLexer.DOUBLE_COLON:
                    case ptrLexer.CHILD:
                    case ptrLexer.DESCENDANT:
                    case ptrLexer.SELF:
                    case ptrLexer.DESCENDANT_OR_SELF:
                    case ptrLexer.FOLLOWING_SIBLING:
                    case ptrLexer.FOLLOWING:
                    case ptrLexer.PARENT:
                    case ptrLexer.ANCESTOR:
                    case ptrLexer.PRECEDING_SIBLING:
                    case ptrLexer.PRECEDING:
                    case ptrLexer.ANCESTOR_OR_SELF:
                    // Function names, quantifiers, '::' and axis names change nothing by
                    // themselves; the tokens after them do the work.
                    default:
                        break;
                }

                // The first visit to a token records its result, null included. A revisit replaces
                // it only if the stored text is null or the new text is an error, so a clean
                // revisit never clears an error found once.
                if (!this.mTokenError.ContainsKey(token))
                {
                    this.mTokenError.Add(token, errorText);
                }
                else if (this.mTokenError[token] == null || errorText != null)
                {
                    this.mTokenError.Remove(token);
                    this.mTokenError.Add(token, errorText);
                }

                // On completion mTokenIndex stays on the current token, or on the one before it
                // after a step back, so the caller's increment lands where it should.
                if (complete)
                {
                    break;
                }

                this.mTokenIndex++;
            }

            // Operands before 'and'/'or' join the result after the last operand's nodes.
            contextNodes.AddRange(filterNodes);

            return contextNodes;
        }

        /// <summary>
        /// Moves the cursor onto the last token of the type name after the current token: a name,
        /// or a prefix, ':' and a name, with the occurrence indicator ('?', '*' or '+') that may
        /// follow it.
        /// </summary>
        private void SkipTypeName()
        {
            // Taken relative to the AS or OF token the loop is on.
            IToken name = this.NextNonWSToken;
            if (name == null || name.Type == CharStreamConstants.EndOfFile)
            {
                return;
            }

            // mTokenIndex moves onto the name, so the loop's increment steps past whatever this
            // method skips. The skipped tokens get no error entry and are not checked against the
            // cursor.
            this.mTokenIndex = name.TokenIndex;
            IToken next = this.NextToken;
            if (next != null && next.Type == ptrLexer.COLON)
            {
                // For xs:integer the index moves from 'xs' over ':' to 'integer'. The cap at
                // mNumTokens - 1 keeps it off the EOF token when the input ends after the ':'.
                this.mTokenIndex = Math.Min(this.mTokenIndex + 2, this.mNumTokens - 1);
                next = this.NextToken;
            }

            if (next != null && (next.Type == ptrLexer.QUESTIONMARK || next.Type == ptrLexer.STAR || next.Type == ptrLexer.PLUS))
            {
                // For cast as xs:integer? the index ends on '?', and the loop resumes at the token
                // after it.
                this.mTokenIndex++;
            }
        }

        private string GetErrorMessageForInvalidNode(string name)
        {
            return "'" + name + "' is invalid at this location.";
        }

        /// <summary>
        /// These four helpers look around the current mTokenIndex, so after a nested
        /// AnalyzeInternal call they look around where that call stopped.
        /// </summary>
        private IToken PreviousNonWSToken
        {
            get { return TokenStreamHelper.GetPreviousNonWSToken(this.mTokenStream, this.mTokenIndex); }
        }

        private IToken NextNonWSToken
        {
            get { return TokenStreamHelper.GetNextNonWSToken(this.mTokenStream, this.mTokenIndex); }
        }

        private IToken PreviousToken
        {
            get { return TokenStreamHelper.GetPreviousToken(this.mTokenStream, this.mTokenIndex); }
        }

        private IToken NextToken
        {
            get { return TokenStreamHelper.GetNextToken(this.mTokenStream, this.mTokenIndex); }
        }

        /// <summary>
        /// Gives each nested span its own list as its original context.
        /// </summary>
        private List<Node> CopyContextList(List<Node> list)
        {
            List<Node> contextNodes = new List<Node>();
            contextNodes.AddRange(list);

            return contextNodes;
        }

        /// <summary>
        /// Replaces the contents of contextNodes in place with the parent of each node, found by
        /// cutting the xpath at its last '/'. For '/a/b' the parent is the node with xpath '/a'.
        /// Two children of one parent give that parent twice.
        /// </summary>
        private void TraverseToParent(Schema schema, List<Node> contextNodes)
        {
            List<Node> parentList = new List<Node>();

            foreach (Node node in contextNodes)
            {
                string nodeId = node.xpath;
                int slashPos;
                if ((slashPos = nodeId.LastIndexOf("/")) != -1)
                {
                    Node parent = schema.getDataNode(nodeId.Substring(0, slashPos));
                    if (parent != null)
                    {
                        parentList.Add(parent);
                    }
                }
            }

            contextNodes.Clear();
            contextNodes.AddRange(parentList);
        }

        /// <summary>
        /// Offers every enumeration value of every node. Values shared by several nodes appear more
        /// than once, since mItemsAdded is not used here.
        /// </summary>
        private void AddEnumerations(List<Node> contextNodes)
        {
            foreach (Node contextNode in contextNodes)
            {
                if (contextNode.enumerations != null)
                {
                    foreach (Enumeration enumeration in contextNode.enumerations)
                    {
                        this.XPathOptions.Add(enumeration);
                    }
                }
            }
        }

        /// <summary>
        /// Drops the first and last characters of the token text and compares the rest with each
        /// enumeration value of the nodes. If nothing matches, the value is invalid only if some
        /// node has a non-empty enumeration list, so nodes without enumerations accept any string.
        /// A token of two characters or fewer is never compared, so it is invalid against
        /// enumerated nodes.
        /// </summary>
        private bool IsEnumerationValid(IToken token, List<Node> enumerationContexts)
        {
            string enumValue;
            bool enumValid;
            if (token.Text.Length > 2)
            {
                enumValue = token.Text.Substring(1, token.Text.Length - 2);
                foreach (Node contextNode in enumerationContexts)
                {
                    if (contextNode.enumerations != null)
                    {
                        foreach (Enumeration enumeration in contextNode.enumerations)
                        {
                            if (enumValue == enumeration.value)
                            {
                                enumValid = true;
                                return enumValid;
                            }
                        }
                    }
                }
            }

            foreach (Node contextNode in enumerationContexts)
            {
                if (contextNode.enumerations != null && contextNode.enumerations.Count > 0)
                {
                    enumValid = false;
                    return enumValid;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the candidate nodes for the name after 'axis::', and the caller filters them by
        /// that name. It returns null when the axis is not handled, or has no meaning at the start
        /// of a path. The caller then falls back to the root element or to the children of the
        /// context.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Ignore internal API")]
        private IList<Node> resolveAsix(IToken axisToken, List<Node> contextNodes, bool atDocumentNode)
        {
            IList<Node> elements;
            bool orSelf;
            switch (axisToken.Type)
            {
                case ptrLexer.DESCENDANT:
                case ptrLexer.DESCENDANT_OR_SELF:
                    orSelf = axisToken.Type == ptrLexer.DESCENDANT_OR_SELF;
                    // At the start of a path the search runs from the root element and always
                    // includes it, so the root element's own name also matches.
                    if (atDocumentNode)
                    {
                        contextNodes = new List<Node>();
                        contextNodes.Add(this.mSchema.rootElement);
                        orSelf = true;
                    }

                    return this.getNodeDescendants(this.mSchema, contextNodes, orSelf);
                case ptrLexer.FOLLOWING_SIBLING:
                case ptrLexer.PRECEDING_SIBLING:
                    if (atDocumentNode)
                    {
                        return null;
                    }
                    // Both sibling axes return all element siblings, the node itself included, in
                    // the parent's child order and without regard to direction.
                    return this.getNodeSiblings(contextNodes);
                case ptrLexer.ANCESTOR:
                case ptrLexer.ANCESTOR_OR_SELF:
                    if (atDocumentNode)
                    {
                        return null;
                    }
                    // Returns each node's ancestors, nearest first, with the node itself first for
                    // ancestor-or-self.
                    return this.getNodeAncestors(contextNodes, axisToken.Type == ptrLexer.ANCESTOR_OR_SELF);
                case ptrLexer.PARENT:
                    if (atDocumentNode)
                    {
                        return null;
                    }
                    // Returns the children and attributes of each node's parent, which the caller
                    // then filters by the name typed.
                    return this.getNodeParentChildren(contextNodes);
                case ptrLexer.FOLLOWING:
                case ptrLexer.PRECEDING:
                    if (atDocumentNode)
                    {
                        return null;
                    }
                    // Both axes return the root element and every element below it, without regard
                    // to the context's position.
                    return this.getNodeDescendants(this.mSchema, this.mSchema.rootElement, true); // all nodes
                case ptrLexer.CHILD:
                    if (atDocumentNode)
                    {
                        // At the start of a path the only child is the root element.
                        elements = new NodeList();
                        elements.Add(this.mSchema.rootElement);
                        return elements;
                    }
                    return this.getNodeChildrenAndAttributes(contextNodes);
                case ptrLexer.SELF:
                    if (atDocumentNode)
                    {
                        return null;
                    }

                    // The self axis offers the context nodes themselves to the name filter.
                    elements = new NodeList();
                    foreach (var contextNode in contextNodes)
                    {
                        elements.Add(contextNode);
                    }

                    return elements;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Concatenates the cached descendant lists of each node; a node reachable from two context
        /// nodes appears twice.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Ignore internal API")]
        private IList<Node> getNodeDescendants(Schema schema, List<Node> contextNodes, bool includeSelf)
        {
            List<Node> descendantNodes = new List<Node>();

            // find descendants for each of the context nodes
            foreach (Node node in contextNodes)
            {
                descendantNodes.AddRange(this.getNodeDescendants(schema, node, includeSelf));
            }

            return descendantNodes;
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Ignore internal API")]
        private IList<Node> getNodeDescendants(Schema schema, Node contextNode, bool includeSelf)
        {
            // Same lock as getNodeChildrenAndAttributes and the Schema setter. The walk below
            // takes that lock again through getNodeChildrenAndAttributes, which a C# lock allows
            // on the same thread.
            lock (this.mNodeChildren)
            {
                // The prefixes keep descendant entries apart from the plain children entries that
                // share mNodeChildren.
                string key = string.Empty;
                if (includeSelf)
                {
                    key += "descendant-or-self::";
                }
                else
                {
                    key += "descendant::";
                }

                key += this.getSchemaNodeKey(contextNode);

                IList<Node> descendants;
                this.mNodeChildren.TryGetValue(key, out descendants);
                if (descendants == null)
                {
                    descendants = new NodeList();
                    if (includeSelf)
                    {
                        descendants.Add(contextNode);
                    }

                    // avoid recursion
                    HashSet<string> xpathSteps = new HashSet<string>();
                    // The names along the node's own xpath seed the guard, so a child named like
                    // one of its ancestors is not entered: from '/doc/section', a child named
                    // section is skipped.
                    string[] xPathSteps = contextNode.xpath.Split('/');
                    if (xPathSteps != null)
                    {
                        foreach (string xpathStep in xPathSteps)
                        {
                            if (xpathStep != null)
                            {
                                xpathSteps.Add(xpathStep);
                            }
                        }
                    }

                    this.getNodeDescendantsRecurse(descendants, contextNode, xpathSteps);

                    // The descendant list is stored and returned as is, not wrapped read-only like
                    // the children lists.
                    this.mNodeChildren.Add(key, descendants);
                }

                return descendants;
            }
        }

        /// <summary>
        /// Depth-first walk that adds element children below each parent, in the parent's child
        /// order; attributes are read but neither added nor entered. xpathSteps holds the names on
        /// the current path. A name is added before descending and removed after, so only an
        /// ancestor's name blocks a child, and one name can appear in separate branches.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Ignore internal API")]
        private void getNodeDescendantsRecurse(IList<Node> descendants, Node schemaNode, HashSet<string> xpathSteps)
        {
            IList<Node> children = this.getNodeChildrenAndAttributes(schemaNode);
            if (children != null)
            {
                foreach (Node childNode in children)
                {
                    // check if child already in descendant xpath
                    if (!xpathSteps.Contains(childNode.name))
                    {
                        if (childNode.SchemaObject == null)
                        {
                            // Every child needs a schema object so attributes can be told apart
                            // from elements.
                            throw new Exception("Unkown schema object type.");
                        }
                        if (!(childNode.SchemaObject is XmlSchemaAttribute))
                        {
                            xpathSteps.Add(childNode.name);

                            descendants.Add(childNode);

                            // traverse next child level
                            this.getNodeDescendantsRecurse(descendants, childNode, xpathSteps);

                            // remove this node xpath since we have gone back up the sib chain
                            xpathSteps.Remove(childNode.name);
                        }
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Ignore internal API")]
        private NodeList getNodeSiblings(List<Node> contextNodes)
        {
            NodeList siblings = new NodeList();
            foreach (Node siblingNode in contextNodes)
            {
                siblings.AddRange(this.getNodeSiblings(siblingNode));
            }

            return siblings;
        }

        /// <summary>
        /// Finds the parent through the xpath before the last '/' and returns its element children;
        /// when no parent is found the list is empty.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Ignore internal API")]
        private NodeList getNodeSiblings(Node schemaNode)
        {
            string xpath = schemaNode.xpath;
            int slashPos;
            Node parentNode = null;
            NodeList siblings = null;

            if ((slashPos = xpath.LastIndexOf("/")) != -1)
            {
                parentNode = schemaNode.schema.getDataNode(xpath.Substring(0, slashPos));
            }

            if (parentNode == null)
            {
                siblings = new NodeList();
                return siblings;
            }

            var children = this.getNodeChildrenAndAttributes(parentNode);
            if (children != null)
            {
                siblings = new NodeList();
                foreach (Node childNode in children)
                {
                    if (childNode.SchemaObject == null)
                    {
                        throw new Exception("Unkown schema object type.");
                    }
                    if (!(childNode.SchemaObject is XmlSchemaAttribute))
                    {
                        siblings.Add(childNode);
                    }
                }
            }

            return siblings;
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Ignore internal API")]
        private NodeList getNodeAncestors(List<Node> contextNodes, bool includeSelf)
        {
            NodeList ancestors = new NodeList();

            // find ancestors for each of the context nodes
            foreach (Node ancestorNode in contextNodes)
            {
                ancestors.AddRange(this.getNodeAncestors(ancestorNode, includeSelf));
            }

            return ancestors;
        }

        /// <summary>
        /// Walks the xpath upward, nearest ancestor first, cutting at the last '/' while that '/'
        /// is not the leading one. '/a/b/c' looks up '/a/b', then '/a', and stops. Prefixes with no
        /// schema node are skipped.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Ignore internal API")]
        private NodeList getNodeAncestors(Node schemaNode, bool includeSelf)
        {
            string xpath = schemaNode.xpath;
            int slashPos;
            Node ancestorNode;
            NodeList ancestors = new NodeList();
            if (includeSelf)
            {
                ancestors.Add(schemaNode);
            }

            while ((slashPos = xpath.LastIndexOf("/")) > 0)
            {
                xpath = xpath.Substring(0, slashPos);
                ancestorNode = schemaNode.schema.getDataNode(xpath);
                if (ancestorNode != null)
                {
                    ancestors.Add(ancestorNode);
                }
            }

            return ancestors;
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Ignore internal API")]
        private NodeList getNodeParentChildren(List<Node> contextNodes)
        {
            NodeList parentChildren = new NodeList();
            foreach (Node node in contextNodes)
            {
                parentChildren.AddRange(this.getNodeParentChildren(node));
            }

            return parentChildren;
        }

        /// <summary>
        /// A node with no '/' in its xpath, or whose parent is not found, gives an empty list;
        /// otherwise it gets the parent's cached children and attributes.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Ignore internal API")]
        private IList<Node> getNodeParentChildren(Node schemaNode)
        {
            int slashPos;
            Node parentNode;
            IList<Node> parentChildren = new List<Node>();

            if ((slashPos = schemaNode.xpath.LastIndexOf("/")) != -1)
            {
                parentNode = schemaNode.schema.getDataNode(schemaNode.xpath.Substring(0, slashPos));
                if (parentNode != null)
                {
                    parentChildren = this.getNodeChildrenAndAttributes(parentNode);
                }
            }

            return parentChildren;
        }

        /// <summary>
        /// Concatenates the cached children of each context node into a new list, so an empty
        /// context gives an empty result.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Ignore internal API")]
        internal NodeList getNodeChildrenAndAttributes(List<Node> contextNodes)
        {
            NodeList children = new NodeList();
            foreach (Node node in contextNodes)
            {
                children.AddRange(this.getNodeChildrenAndAttributes(node));
            }

            return children;
        }

        /// <summary>
        /// Child elements first, then attributes, computed once per xpath key and cached as a
        /// read-only collection, so callers cannot change what later lookups return.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Ignore internal API")]
        internal IList<Node> getNodeChildrenAndAttributes(Node schemaNode)
        {
            lock (this.mNodeChildren)
            {
                string key = this.getSchemaNodeKey(schemaNode);
                IList<Node> children;
                this.mNodeChildren.TryGetValue(key, out children);
                if (children == null)
                {
                    children = new NodeList();
                    IList<Node> childList;
                    if ((childList = schemaNode.getChildren()) != null)
                    {
                        ((NodeList)children).AddRange(childList);
                    }

                    if ((childList = schemaNode.getAttributes(true)) != null)
                    {
                        ((NodeList)children).AddRange(childList);
                    }

                    // make into readonly list
                    children = new ReadOnlyCollection<Node>(children);

                    this.mNodeChildren.Add(key, children);
                }

                return children;
            }
        }

        /// <summary>
        /// A null node maps to '/' and any other node to its xpath, so nodes with equal xpaths
        /// share one cache entry.
        /// </summary>
        private string getSchemaNodeKey(Node schemaNode)
        {
            if (schemaNode == null)
            {
                return "/";
            }

            return schemaNode.xpath;
        }
    }
}
