/*
 * Walks a tree whose root is a PTR node and turns each node into StringTemplate instances taken
 * from templateLib, building the output one template at a time. ptr pushes a ptr_scope that holds
 * a stack of context-variable names (starting with "data"), a counter for new names and the text
 * used as the null return value. expr sends statement nodes to nonXpathXpr and path or operator
 * nodes to xpath. nonXpathXpr picks a statement rule by the root token and wraps its result in
 * "stmt". iterateExpr records the current context as its parent, pushes a fresh "contextN" name so
 * the statements inside it see that name as the current context, and pops it afterwards.
 * Recognition errors are reported through the ParseError event and then recovered from, so each
 * rule still returns its (possibly incomplete) result object.
 */
using System;

using Antlr.Runtime;
using Antlr.Runtime.Tree;

using IList 			= System.Collections.IList;
using ArrayList 		= System.Collections.ArrayList;
using Stack 			= Antlr.Runtime.Collections.StackList;

using Antlr.StringTemplate;
using Antlr.StringTemplate.Language;

public partial class 
ptrWalker : TreeParser 
{
    /// <summary>
    /// Convenience constructor that gives the walker its own new RecognizerSharedState and defers
    /// the rest of the setup to the two-argument constructor.
    /// </summary>
    public ptrWalker( ITreeNodeStream input )
		: this( input, new RecognizerSharedState() )
	{
	}
	/// <summary>
	/// Every rewrite in this walker looks up a template by name in this group: "type", "const",
	/// "iterator", "stmt", "returnIterator", "iterate", "iterateSep" and "ifStmt". Whatever group
	/// is in place when a rule rewrites must define those names. The angle-bracket lexer type sets
	/// the delimiter syntax that template bodies in the group are read with.
	/// </summary>
	protected StringTemplateGroup templateLib =
	  new StringTemplateGroup("ptrWalkerTemplates", typeof(AngleBracketTemplateLexer));

	/// <summary>
	/// Swapping the group changes the output of every later rule call, because templates are
	/// fetched by name at the moment each rule rewrites, not when the walker is built.
	/// </summary>
	public StringTemplateGroup TemplateLib 
	{
		// Hands out the live group object, so changes made through this reference affect the
		// walker directly.
		get { return templateLib; }
		set { templateLib = value; }
	}
	

	/// <summary>
	/// Builds the next context name from the counter of the innermost ptr_scope and makes it the
	/// current context. For example, with ctxCount 0 it pushes "context0" and leaves the counter at
	/// 1, so the next call pushes "context1". The counter is never lowered, so names stay unique
	/// within one ptr call even after pops. It needs a ptr_scope already on ptr_stack, which means
	/// it only works while ptr is running.
	/// </summary>
	void PushContext() 
	{
		// The counter is read before it is incremented, so the first name in a walk ends in 0.
		string ctxVar = "context" + ((ptr_scope)ptr_stack.Peek()).ctxCount;
		((ptr_scope)ptr_stack.Peek()).ctxCount++;
		((ptr_scope)ptr_stack.Peek()).xpathCtx.Push(ctxVar);
	}
	/// <summary>
	/// Drops the innermost context name so that the enclosing one becomes current again. It pairs
	/// with the PushContext call made at the start of iterateExpr.
	/// </summary>
	void PopContext() 
	{
		((ptr_scope)ptr_stack.Peek()).xpathCtx.Pop();
	}
	/// <summary>
	/// Main constructor. The shared state passed in carries the failure and backtracking flags and
	/// the follow stack that every rule below reads.
	/// </summary>
	public ptrWalker( ITreeNodeStream input, RecognizerSharedState state )
		: base( input, state ) 
	{

		InitializeCyclicDFAs();
		// Makes one memo table slot per rule index for the recognizer's rule memoization. With the
		// size 20+1, rule indexes 1 through 20 can be used directly as array positions.
		this.state.ruleMemo = new System.Collections.Generic.Dictionary<int, int>[20+1];
		 
	}
	
    /// <summary>
    /// Holds one ptr_scope for each active ptr call. Every rule below reads the top entry through
    /// Peek for the context stack, the name counter and nullRetVal, so they depend on ptr having
    /// pushed a scope first.
    /// </summary>
    protected Stack ptr_stack = new Stack();
    /// <summary>
    /// Holds one iterateExpr_scope for each nested iterateExpr call. Each scope records parentCtx,
    /// the context name that was current before that iteration pushed its own.
    /// </summary>
    protected Stack iterateExpr_stack = new Stack();
    
    public override string[] TokenNames {
    	// Returns the token-name table that error messages use to turn token types into readable
    	// names.
    	get { return tokenNames; }
    }
    public override string GrammarFileName {
    	get { return "C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g"; }
    }
    
    
    /// <summary>
    /// Receives formatted recognition errors. When nothing is subscribed it stays null.
    /// </summary>
    public event ptrParser.ErrorHandler ParseError = null;
    /// <summary>
    /// Replaces the base behaviour without calling it. When no handler is attached to ParseError,
    /// recognition errors are dropped silently instead of being printed.
    /// </summary>
    public override void DisplayRecognitionError(string[] tokenNames, RecognitionException e)
    {
    	// The null check stops the event from being invoked when nobody has subscribed to it.
    	if (ParseError != null)
    	{
	    	// The header normally gives the position of the offending node, and it is placed in
	    	// front of the message text.
	    	string hdr = GetErrorHeader(e);
	    	string msg = GetErrorMessage(e, tokenNames);
	    	// Besides the combined text, the handler receives the raw exception and the set of
	    	// token types that could legally follow in the current rule context. This gives
	    	// callers enough to offer completions or precise diagnostics. The final argument is
	    	// always null here.
	    	ParseError(hdr + " " + msg, tokenNames, e, ComputeContextSensitiveRuleFOLLOW().ToArray(), null);          
   		}
    }

	// $ANTLR start ptr
	// C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:15:1: ptr[string typeName, string inputType, string retType, string initialVal, string xpathPrefix] : ^( PTR ( expr )* ) EOF -> type(stmts=$exprtypeName=$typeNameinputType=$inputTyperetType=$retTypeinitialVal=$initialValnullRetVal=((ptr_scope)ptr_stack.Peek()).nullRetVal);
    public ptr_return ptr(string typeName, string inputType, string retType, string initialVal, string xpathPrefix) 
	{
		// Each call gets a fresh scope, so nested or repeated calls do not share context names or
		// counters. The context stack starts with "data", so top-level paths refer to "data", and
		// the counter restarts at 0, so the first iteration context is "context0". The finally
		// block pops this scope again even when recognition fails.
		ptr_stack.Push(new ptr_scope());
		// The result records its first node through Start, and ST is only filled in by the rewrite
		// at the end. On failure or during backtracking, ST stays null.
		ptr_return retval = new ptr_return();
		retval.Start = input.LT(1);
		// Stays null when the PTR node has no children. In that case the "stmts" attribute of the
		// "type" template is null rather than an empty list.
		var list_exprs = (IList)null;

		expr_return expr1 = default(expr_return);
		expr1 = default(expr_return);
		
		((ptr_scope)ptr_stack.Peek()).xpathCtx = new System.Collections.Generic.Stack<string>();
		((ptr_scope)ptr_stack.Peek()).xpathCtx.Push("data");
		((ptr_scope)ptr_stack.Peek()).ctxCount = 0;

		((ptr_scope)ptr_stack.Peek()).nullRetVal = "null";
		// Picks the text that the template uses for a null result. Only a retType equal to
		// "String" (case-sensitive) gives "''"; any other value, such as "Int", keeps "null". A
		// null retType throws NullReferenceException here, before the try block, so the scope
		// pushed above is never popped.
		if (retType.Equals("String")) 
	    {
	    	((ptr_scope)ptr_stack.Peek()).nullRetVal = "''";
	    }
		
		// Catches recognition failures from this rule and from all the rules it calls, then
		// reports them and recovers.
		try 
    	{
    	    // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:28:2: ( ^( PTR ( expr )* ) EOF -> type(stmts=$exprtypeName=$typeNameinputType=$inputTyperetType=$retTypeinitialVal=$initialValnullRetVal=((ptr_scope)ptr_stack.Peek()).nullRetVal))
    	    // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:28:5: ^( PTR ( expr )* ) EOF
    	    {
    	    	// After each Match, state.failed is only set while backtracking. In that mode the
    	    	// rule returns quietly instead of throwing, so a speculative attempt can be
    	    	// abandoned.
    	    	Match(input,PTR,FOLLOW_PTR_in_ptr66); if (state.failed) return retval;
    	    	
    	    	// The child list is optional: a PTR node with no children has no Down marker, and
    	    	// the walk moves straight on to EOF.
    	    	if ( input.LA(1) == TokenTypes.Down )
    	    	{
    	    	    Match(input, TokenTypes.Down, null); if (state.failed) return retval;
    	    	    // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:28:11: ( expr )*
    	    	    while (true) 
    	    	    {
    	    	        // alt1 becomes 1 when the next node type falls into the union of the
    	    	        // statement starters and the path or operator starters. These are the same
    	    	        // two sets that expr uses to choose its branch, so any node that expr can
    	    	        // handle keeps the loop running.
    	    	        int alt1 = 2;
    	    	        int LA1_0 = input.LA(1);
    	    	        
    	    	        if ( ((LA1_0 >= XPATH_EXPR && LA1_0 <= VALUE_EXPR) || (LA1_0 >= INCLUDE && LA1_0 <= SELECT) || LA1_0 == ITERATE || LA1_0 == IF_UPPER || LA1_0 == PRINT || (LA1_0 >= PRINTMETADATA && LA1_0 <= PRINTFORMAT) || (LA1_0 >= PLUS && LA1_0 <= MINUS) || (LA1_0 >= EQUAL && LA1_0 <= GTE) || (LA1_0 >= DIV && LA1_0 <= STAR)) )
    	    	        {
    	    	            alt1 = 1;
    	    	        }
    	    	        
    	    	        
    	    	        // Any other node type, including the Up marker, ends the zero-or-more
    	    	        // loop.
    	    	        if (alt1 == 1) 
    	    			{
    						    // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:28:11: expr
    						    	PushFollow(FOLLOW_expr_in_ptr71);
    						    	// The follow set pushed just before the call lets error
    						    	// recovery inside expr know which tokens may come after it.
    						    	expr1 = expr();
    						    	// Pops the follow set pushed before the call, keeping the
    						    	// follow stack balanced for the next sibling.
    						    	state._fsp--;
    						    	if (state.failed) return retval;
    						    	// The list is created lazily on the first expr, so it keeps
    						    	// the null meaning "no statements" described above.
    						    	if (list_exprs == null) list_exprs = new ArrayList();
    						    	// Templates are collected in tree order. That order is the
    						    	// order in which the "type" template receives them as stmts.
    						    	list_exprs.Add(((Antlr.Runtime.ITemplateRuleReturnScope)expr1).Template);
    	    			}
    	    			else
    	    			{
    	    			    break;
    	    			}
    	    	    }
    	    	    
    	    	    
    	    	    // Closes the PTR subtree. Every child must have been taken by expr, or this
    	    	    // Match fails.
    	    	    Match(input, TokenTypes.Up, null); if (state.failed) return retval;
    	    	}
    	    	// Requires the input to end right after the PTR tree. A second top-level tree or
    	    	// any trailing node fails here.
    	    	Match(input,EOF,FOLLOW_EOF_in_ptr76); if (state.failed) return retval;
    	    	// Output is only built outside backtracking, so speculative passes never create
    	    	// templates.
    	    	if ( state.backtracking == 0 )
    	    	{
    	    	  	// TEMPLATE REWRITE
    	    	  	// 29:3: -> type(stmts=$exprtypeName=$typeNameinputType=$inputTyperetType=$retTypeinitialVal=$initialValnullRetVal=((ptr_scope)ptr_stack.Peek()).nullRetVal)
    	    	  	{
    	    	  	    // Combines the collected statement templates with the caller's type
    	    	  	    // information and the chosen null text. For example, retType "String"
    	    	  	    // sends nullRetVal "''" into the "type" template.
    	    	  	    retval.ST = templateLib.GetInstanceOf("type", 
    	    	  	  new STAttrMap().Add("stmts", list_exprs).Add("typeName", typeName).Add("inputType", inputType).Add("retType", retType).Add("initialVal", initialVal)
    	    	  	  .Add("nullRetVal", ((ptr_scope)ptr_stack.Peek()).nullRetVal));
    	    	  	}
    	    	}
    	    
    	    }
    	}
        
    	catch (RecognitionException re) 
    	{
    		// ReportError routes the error through DisplayRecognitionError and therefore to
    		// ParseError.
    		ReportError(re);
    		// Recover moves the input forward so that walking can go on. The partly filled retval
    		// is still returned, with ST possibly null.
    		Recover(input,re);
        }
        finally 
    	{
        	// Runs on success, on failure and on early return alike, so nested walks always see
        	// their own scope on top.
        	ptr_stack.Pop();
        }
        return retval;
    }
    // $ANTLR end ptr

    
    

    // $ANTLR start expr
	// C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:32:1: expr : ( nonXpathXpr -> const(text=$nonXpathXpr.ST) | xpath -> iterator(ctx=((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()xpath=$xpath.ST) );
    public expr_return expr() // throws RecognitionException [1]
    {   
        // Result holder for either branch. Its ST stays null if recognition fails or if the rule
        // runs while backtracking.
        expr_return retval = new expr_return();
        retval.Start = input.LT(1);

        nonXpathXpr_return nonXpathXpr2 = default(nonXpathXpr_return);

        xpath_return xpath3 = default(xpath_return);


        try 
    	{
    	    // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:33:2: ( nonXpathXpr -> const(text=$nonXpathXpr.ST) | xpath -> iterator(ctx=((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()xpath=$xpath.ST) )
    	    int alt2 = 2;
    	    // A single node of lookahead decides the branch. The token-type ranges in the tests
    	    // depend on how the token constants are numbered.
    	    int LA2_0 = input.LA(1);
    	    
    	    // Statement roots such as IF_UPPER, PRINT, ITERATE and the INCLUDE to SELECT range go
    	    // to nonXpathXpr.
    	    if ( ((LA2_0 >= INCLUDE && LA2_0 <= SELECT) || LA2_0 == ITERATE || LA2_0 == IF_UPPER || LA2_0 == PRINT || (LA2_0 >= PRINTMETADATA && LA2_0 <= PRINTFORMAT)) )
    	    {
    	        alt2 = 1;
    	    }
    	    else if ( ((LA2_0 >= XPATH_EXPR && LA2_0 <= VALUE_EXPR) || (LA2_0 >= PLUS && LA2_0 <= MINUS) || (LA2_0 >= EQUAL && LA2_0 <= GTE) || (LA2_0 >= DIV && LA2_0 <= STAR)) )
    	    {
    	        alt2 = 2;
    	    }
    	    else 
    	    {
    	        // While backtracking, a mismatch only sets the failed flag, so the caller can try
    	        // another alternative without an exception.
    	        if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	        NoViableAltException nvae_d2s0 =
    	            new NoViableAltException("", 2, 0, input);
    	    
    	        // Thrown outside backtracking and caught at the end of this method, where it is
    	        // reported and recovered from.
    	        throw nvae_d2s0;
    	    }
    	    switch (alt2) 
    	    {
    	        case 1 :
    	            // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:33:5: nonXpathXpr
    	            {
    	            	// Before calling the sub-rule, the branch pushes the follow set for that
    	            	// call site; state._fsp-- pops it once the call returns.
    	            	PushFollow(FOLLOW_nonXpathXpr_in_expr142);
    	            	nonXpathXpr2 = nonXpathXpr();
    	            	state._fsp--;
    	            	if (state.failed) return retval;
    	            	if ( state.backtracking == 0 )
    	            	{
    	            	  	// TEMPLATE REWRITE
    	            	  	// 33:20: -> const(text=$nonXpathXpr.ST)
    	            	  	{
    	            	  	    // Wraps the statement's rendered template in "const" under the
    	            	  	    // "text" attribute. If the sub-rule failed, a null is passed
    	            	  	    // through.
    	            	  	    retval.ST = templateLib.GetInstanceOf("const", 
    	            	  	  new STAttrMap().Add("text", ((nonXpathXpr2 != null) ? nonXpathXpr2.ST : null)));
    	            	  	}
    	            	}
    	            
    	            }
    	            break;
    	        case 2 :
    	            // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:34:5: xpath
    	            {
    	            	// For a path or operator node, xpath builds the expression template used
    	            	// as the path argument below.
    	            	PushFollow(FOLLOW_xpath_in_expr161);
    	            	xpath3 = xpath();
    	            	state._fsp--;
    	            	if (state.failed) return retval;
    	            	if ( state.backtracking == 0 )
    	            	{
    	            	  	// TEMPLATE REWRITE
    	            	  	// 34:11: -> iterator(ctx=((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()xpath=$xpath.ST)
    	            	  	{
    	            	  	    // The current top of the context stack becomes ctx. When expr is
    	            	  	    // called from ptr, with no iteration open, that name is "data".
    	            	  	    // The result binds the path to the context it is evaluated
    	            	  	    // against.
    	            	  	    retval.ST = templateLib.GetInstanceOf("iterator", 
    	            	  	  new STAttrMap().Add("ctx", ((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()).Add("xpath", ((xpath3 != null) ? xpath3.ST : null)));
    	            	  	}
    	            	}
    	            
    	            }
    	            break;
    	    
    	    }
    	}
        
        catch (RecognitionException re) 
    	{
    		// Errors in either branch end up here, and the result is returned with ST possibly
    		// unset.
    		ReportError(re);
    		Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end expr

    // $ANTLR start nonXpathXpr
	// C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:37:1: nonXpathXpr : ( ifExpr -> stmt(s=$ifExpr.ST) | printExpr -> stmt(s=$printExpr.ST) | printMetadataExpr -> stmt(s=$printMetadataExpr.ST) | printFormatExpr -> stmt(s=$printFormatExpr.ST) | checkbox -> stmt(s=$checkbox.ST) | include -> stmt(s=$include.ST) | select -> stmt(s=$select.ST) | iterateExpr -> stmt(s=$iterateExpr.ST) );
    public nonXpathXpr_return nonXpathXpr() // throws RecognitionException [1]
    {   
        // Every alternative below produces a "stmt" template that wraps the template of the
        // sub-rule it called.
        nonXpathXpr_return retval = new nonXpathXpr_return();
        retval.Start = input.LT(1);

        ifExpr_return ifExpr4 = default(ifExpr_return);

        printExpr_return printExpr5 = default(printExpr_return);

        printMetadataExpr_return printMetadataExpr6 = default(printMetadataExpr_return);

        printFormatExpr_return printFormatExpr7 = default(printFormatExpr_return);

        checkbox_return checkbox8 = default(checkbox_return);

        include_return include9 = default(include_return);

        select_return select10 = default(select_return);

        iterateExpr_return iterateExpr11 = default(iterateExpr_return);


        try 
    	{
    	    // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:38:2: ( ifExpr -> stmt(s=$ifExpr.ST) | printExpr -> stmt(s=$printExpr.ST) | printMetadataExpr -> stmt(s=$printMetadataExpr.ST) | printFormatExpr -> stmt(s=$printFormatExpr.ST) | checkbox -> stmt(s=$checkbox.ST) | include -> stmt(s=$include.ST) | select -> stmt(s=$select.ST) | iterateExpr -> stmt(s=$iterateExpr.ST) )
    	    int alt3 = 8;
    	    // The choice depends only on the root token of the next subtree, and each statement
    	    // kind has its own token type.
    	    switch ( input.LA(1) ) 
    	    {
    	    // IF_UPPER roots an if statement handled by ifExpr.
    	    case IF_UPPER:
    	    	{
    	        alt3 = 1;
    	        }
    	        break;
    	    case PRINT:
    	    	{
    	        alt3 = 2;
    	        }
    	        break;
    	    case PRINTMETADATA:
    	    	{
    	        alt3 = 3;
    	        }
    	        break;
    	    case PRINTFORMAT:
    	    	{
    	        alt3 = 4;
    	        }
    	        break;
    	    // CHECKBOX is one of the eight token types this switch accepts.
    	    case CHECKBOX:
    	    	{
    	        alt3 = 5;
    	        }
    	        break;
    	    case INCLUDE:
    	    	{
    	        alt3 = 6;
    	        }
    	        break;
    	    case SELECT:
    	    	{
    	        alt3 = 7;
    	        }
    	        break;
    	    // ITERATE is handled here as well, so iterations can be nested inside other
    	    // iterations' statement lists.
    	    case ITERATE:
    	    	{
    	        alt3 = 8;
    	        }
    	        break;
    	    	default:
    	    	    // Any other root token cannot start a statement. The rule fails quietly while
    	    	    // backtracking and otherwise throws.
    	    	    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	    	    NoViableAltException nvae_d3s0 =
    	    	        new NoViableAltException("", 3, 0, input);
    	    
    	    	    throw nvae_d3s0;
    	    }
    	    
    	    switch (alt3) 
    	    {
    	        // Every case follows the same pattern: push the follow set, call the rule, pop the
    	        // follow set, stop on a backtracking failure, and then wrap the result in "stmt".
    	        case 1 :
    	            // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:38:4: ifExpr
    	            {
    	            	PushFollow(FOLLOW_ifExpr_in_nonXpathXpr193);
    	            	ifExpr4 = ifExpr();
    	            	state._fsp--;
    	            	if (state.failed) return retval;
    	            	if ( state.backtracking == 0 )
    	            	{
    	            	  	// TEMPLATE REWRITE
    	            	  	// 38:12: -> stmt(s=$ifExpr.ST)
    	            	  	{
    	            	  	    // The null check guards against a sub-rule result that is missing,
    	            	  	    // in which case "s" is null.
    	            	  	    retval.ST = templateLib.GetInstanceOf("stmt", 
    	            	  	  new STAttrMap().Add("s", ((ifExpr4 != null) ? ifExpr4.ST : null)));
    	            	  	}
    	            	}
    	            
    	            }
    	            break;
    	        case 2 :
    	            // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:39:4: printExpr
    	            {
    	            	PushFollow(FOLLOW_printExpr_in_nonXpathXpr212);
    	            	printExpr5 = printExpr();
    	            	state._fsp--;
    	            	if (state.failed) return retval;
    	            	if ( state.backtracking == 0 )
    	            	{
    	            	  	// TEMPLATE REWRITE
    	            	  	// 39:14: -> stmt(s=$printExpr.ST)
    	            	  	{
    	            	  	    retval.ST = templateLib.GetInstanceOf("stmt", 
    	            	  	  new STAttrMap().Add("s", ((printExpr5 != null) ? printExpr5.ST : null)));
    	            	  	}
    	            	}
    	            
    	            }
    	            break;
    	        case 3 :
    	            // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:40:12: printMetadataExpr
    	            {
    	            	PushFollow(FOLLOW_printMetadataExpr_in_nonXpathXpr231);
    	            	printMetadataExpr6 = printMetadataExpr();
    	            	state._fsp--;
    	            	if (state.failed) return retval;
    	            	if ( state.backtracking == 0 )
    	            	{
    	            	  	// TEMPLATE REWRITE
    	            	  	// 40:30: -> stmt(s=$printMetadataExpr.ST)
    	            	  	{
    	            	  	    retval.ST = templateLib.GetInstanceOf("stmt", 
    	            	  	  new STAttrMap().Add("s", ((printMetadataExpr6 != null) ? printMetadataExpr6.ST : null)));
    	            	  	}
    	            	}
    	            
    	            }
    	            break;
    	        case 4 :
    	            // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:41:4: printFormatExpr
    	            {
    	            	PushFollow(FOLLOW_printFormatExpr_in_nonXpathXpr250);
    	            	printFormatExpr7 = printFormatExpr();
    	            	state._fsp--;
    	            	if (state.failed) return retval;
    	            	if ( state.backtracking == 0 )
    	            	{
    	            	  	// TEMPLATE REWRITE
    	            	  	// 41:28: -> stmt(s=$printFormatExpr.ST)
    	            	  	{
    	            	  	    retval.ST = templateLib.GetInstanceOf("stmt", 
    	            	  	  new STAttrMap().Add("s", ((printFormatExpr7 != null) ? printFormatExpr7.ST : null)));
    	            	  	}
    	            	}
    	            
    	            }
    	            break;
    	        case 5 :
    	            // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:42:4: checkbox
    	            {
    	            	PushFollow(FOLLOW_checkbox_in_nonXpathXpr269);
    	            	checkbox8 = checkbox();
    	            	state._fsp--;
    	            	if (state.failed) return retval;
    	            	if ( state.backtracking == 0 )
    	            	{
    	            	  	// TEMPLATE REWRITE
    	            	  	// 42:14: -> stmt(s=$checkbox.ST)
    	            	  	{
    	            	  	    retval.ST = templateLib.GetInstanceOf("stmt", 
    	            	  	  new STAttrMap().Add("s", ((checkbox8 != null) ? checkbox8.ST : null)));
    	            	  	}
    	            	}
    	            
    	            }
    	            break;
    	        case 6 :
    	            // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:43:4: include
    	            {
    	            	PushFollow(FOLLOW_include_in_nonXpathXpr289);
    	            	include9 = include();
    	            	state._fsp--;
    	            	if (state.failed) return retval;
    	            	if ( state.backtracking == 0 )
    	            	{
    	            	  	// TEMPLATE REWRITE
    	            	  	// 43:12: -> stmt(s=$include.ST)
    	            	  	{
    	            	  	    retval.ST = templateLib.GetInstanceOf("stmt", 
    	            	  	  new STAttrMap().Add("s", ((include9 != null) ? include9.ST : null)));
    	            	  	}
    	            	}
    	            
    	            }
    	            break;
    	        case 7 :
    	            // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:44:4: select
    	            {
    	            	PushFollow(FOLLOW_select_in_nonXpathXpr308);
    	            	select10 = select();
    	            	state._fsp--;
    	            	if (state.failed) return retval;
    	            	if ( state.backtracking == 0 )
    	            	{
    	            	  	// TEMPLATE REWRITE
    	            	  	// 44:12: -> stmt(s=$select.ST)
    	            	  	{
    	            	  	    retval.ST = templateLib.GetInstanceOf("stmt", 
    	            	  	  new STAttrMap().Add("s", ((select10 != null) ? select10.ST : null)));
    	            	  	}
    	            	}
    	            
    	            }
    	            break;
    	        case 8 :
    	            // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:46:4: iterateExpr
    	            {
    	            	// Calling iterateExpr here opens a new context for the statements nested
    	            	// inside it, and that context is closed again before the call returns.
    	            	PushFollow(FOLLOW_iterateExpr_in_nonXpathXpr327);
    	            	iterateExpr11 = iterateExpr();
    	            	state._fsp--;
    	            	if (state.failed) return retval;
    	            	if ( state.backtracking == 0 )
    	            	{
    	            	  	// TEMPLATE REWRITE
    	            	  	// 46:16: -> stmt(s=$iterateExpr.ST)
    	            	  	{
    	            	  	    // The iteration template is wrapped in "stmt" like every other
    	            	  	    // statement kind, so callers do not need to tell them apart.
    	            	  	    retval.ST = templateLib.GetInstanceOf("stmt", 
    	            	  	  new STAttrMap().Add("s", ((iterateExpr11 != null) ? iterateExpr11.ST : null)));
    	            	  	}
    	            	}
    	            
    	            }
    	            break;
    	    
    	    }
    	}
        
        catch (RecognitionException re) 
    	{
    		// A failure inside any statement rule that was not handled there is caught once more
    		// here, and the partial result is returned.
    		ReportError(re);
    		Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end nonXpathXpr

	// $ANTLR start iterateExpr
	// C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:49:1: iterateExpr : ( ^( ITERATE '(' xpath ')' ) -> returnIterator(ctx=((iterateExpr_scope)iterateExpr_stack.Peek()).parentCtxxpath=$xpath.ST) | ^( ITERATE '(' ( nonXpathXpr )+ xpath ')' ) -> iterate(parentCtx=((iterateExpr_scope)iterateExpr_stack.Peek()).parentCtxnewCtx=((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()xpath=$xpath.STstmts=$nonXpathXpr) | ^( ITERATE COMMA_DELIMITED ( nonXpathXpr )+ xpath ) -> iterateSep(parentCtx=((iterateExpr_scope)iterateExpr_stack.Peek()).parentCtxnewCtx=((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()xpath=$xpath.STstmts=$nonXpathXpr.STseparator=", ") | ^( ITERATE SEMI_COLON_LIST ( nonXpathXpr )+ xpath ) -> iterateSep(parentCtx=((iterateExpr_scope)iterateExpr_stack.Peek()).parentCtxnewCtx=((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()xpath=$xpath.STstmts=$nonXpathXpr.STseparator=\"; \") );
    public iterateExpr_return iterateExpr()
    {
        // Each iteration gets its own frame. Statements nested inside it that start further
        // iterations push frames above it, and the finally block below removes this one.
        iterateExpr_stack.Push(new iterateExpr_scope());
        // Before any child is matched, the frame stores the current context as parentCtx and
        // PushContext makes a new name current. For example, at the top level parentCtx is "data"
        // and the new context is "context0"; an iteration nested inside that one gets parentCtx
        // "context0" and new context "context1".
        iterateExpr_return retval = new iterateExpr_return();
        retval.Start = input.LT(1);
        var list_stmts = (IList)null;

        xpath_return xpath12 = default(xpath_return);

        xpath_return xpath13 = default(xpath_return);

        xpath_return xpath14 = default(xpath_return);

        xpath_return xpath15 = default(xpath_return);

        nonXpathXpr_return nonXpathXpr16 = default(nonXpathXpr_return);

        nonXpathXpr_return nonXpathXpr17 = default(nonXpathXpr_return);

        nonXpathXpr_return nonXpathXpr18 = default(nonXpathXpr_return);



        
        ((iterateExpr_scope)iterateExpr_stack.Peek()).parentCtx = ((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek();
        // The push happens before the branch is chosen, so every alternative, including the one
        // that only returns an iterator, uses up a context name and counter step.
        PushContext();
        
        try 
    	{
    	    // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:52:2: ( ^( ITERATE '(' xpath ')' ) -> returnIterator(ctx=((iterateExpr_scope)iterateExpr_stack.Peek()).parentCtxxpath=$xpath.ST) | ^( ITERATE '(' ( nonXpathXpr )+ xpath ')' ) -> iterate(parentCtx=((iterateExpr_scope)iterateExpr_stack.Peek()).parentCtxnewCtx=((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()xpath=$xpath.STstmts=$nonXpathXpr) | ^( ITERATE COMMA_DELIMITED ( nonXpathXpr )+ xpath ) -> iterateSep(parentCtx=((iterateExpr_scope)iterateExpr_stack.Peek()).parentCtxnewCtx=((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()xpath=$xpath.STstmts=$nonXpathXpr.STseparator=", ") | ^( ITERATE SEMI_COLON_LIST ( nonXpathXpr )+ xpath ) -> iterateSep(parentCtx=((iterateExpr_scope)iterateExpr_stack.Peek()).parentCtxnewCtx=((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()xpath=$xpath.STstmts=$nonXpathXpr.STseparator=\"; \") )
    	    int alt7 = 4;
    	    // Alternatives are told apart by the third lookahead, which is the first child after
    	    // ITERATE and Down. A root that is not ITERATE, or that has no Down, cannot be
    	    // matched.
    	    int LA7_0 = input.LA(1);
    	    
    	    if ( (LA7_0 == ITERATE) )
    	    {
    	        int LA7_1 = input.LA(2);
    	        
    	        if ( (LA7_1 == TokenTypes.Down) )
    	        {
    	            int LA7_2 = input.LA(3);
    	            
    	            // A first child that is a path or operator means the iteration only holds a
    	            // path, so the rule returns an iterator over it.
    	            if ( ((LA7_2 >= XPATH_EXPR && LA7_2 <= VALUE_EXPR) || (LA7_2 >= PLUS && LA7_2 <= MINUS) || (LA7_2 >= EQUAL && LA7_2 <= GTE) || (LA7_2 >= DIV && LA7_2 <= STAR)) )
    	            {
    	                alt7 = 1;
    	            }
    	            else if ( ((LA7_2 >= INCLUDE && LA7_2 <= SELECT) || LA7_2 == ITERATE || LA7_2 == IF_UPPER || LA7_2 == PRINT || (LA7_2 >= PRINTMETADATA && LA7_2 <= PRINTFORMAT)) )
    	            {
    	                alt7 = 2;
    	            }
    	            else if ( (LA7_2 == COMMA_DELIMITED) )
    	            {
    	                alt7 = 3;
    	            }
    	            else if ( (LA7_2 == SEMI_COLON_LIST) )
    	            {
    	                alt7 = 4;
    	            }
    	            else 
    	            {
    	            	    // Each failure point builds its exception from the decision number and
    	            	    // the state it was in, so the report can show where prediction
    	            	    // stopped.
    	            	    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	            	    NoViableAltException nvae_d7s2 =
    	            	        new NoViableAltException("", 7, 2, input);
    	            	
    	            	    throw nvae_d7s2;
    	            }
    	        
    	        }
    	        else 
    	        {
    	            if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	            NoViableAltException nvae_d7s1 =
    	                new NoViableAltException("", 7, 1, input);
    	        
    	            throw nvae_d7s1;
    	        }
    	    }
    	    else 
    	    {
    	        if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	        NoViableAltException nvae_d7s0 =
    	            new NoViableAltException("", 7, 0, input);
    	    
    	        throw nvae_d7s0;
    	    }
    	    switch (alt7) 
    	    {
    	        case 1 :
    	            // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:52:5: ^( ITERATE '(' xpath ')' )
    	            {
    	            	// First form: ITERATE with one xpath child and nothing else before Up.
    	            	Match(input,ITERATE,FOLLOW_ITERATE_in_iterateExpr380); if (state.failed) return retval;
    	            	
    	            	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
    	            	PushFollow(FOLLOW_xpath_in_iterateExpr382);
    	            	xpath12 = xpath();
    	            	state._fsp--;
    	            	if (state.failed) return retval;
    	            	
    	            	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
    	            	if ( state.backtracking == 0 )
    	            	{
    	            	  	// TEMPLATE REWRITE
    	            	  	// 53:8: -> returnIterator(ctx=((iterateExpr_scope)iterateExpr_stack.Peek()).parentCtxxpath=$xpath.ST)
    	            	  	{
    	            	  	    // returnIterator receives parentCtx, not the newly pushed context,
    	            	  	    // because a lone path is evaluated against the surrounding
    	            	  	    // context.
    	            	  	    retval.ST = templateLib.GetInstanceOf("returnIterator", 
    	            	  	  new STAttrMap().Add("ctx", ((iterateExpr_scope)iterateExpr_stack.Peek()).parentCtx).Add("xpath", ((xpath12 != null) ? xpath12.ST : null)));
    	            	  	}
    	            	}
    	            
    	            }
    	            break;
    	        case 2 :
    	            // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:56:4: ^( ITERATE '(' ( nonXpathXpr )+ xpath ')' )
    	            {
    	            	// Second form: statements first, then the path as the last child.
    	            	Match(input,ITERATE,FOLLOW_ITERATE_in_iterateExpr409); if (state.failed) return retval;
    	            	
    	            	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
    	            	// C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:56:18: ( nonXpathXpr )+
    	            	int cnt4 = 0;
    	            	while (true) 
    	            	{
    	            	    int alt4 = 2;
    	            	    int LA4_0 = input.LA(1);
    	            	    
    	            	    // Only statement roots continue the loop. A path node ends it and is
    	            	    // then taken by the xpath call below.
    	            	    if ( ((LA4_0 >= INCLUDE && LA4_0 <= SELECT) || LA4_0 == ITERATE || LA4_0 == IF_UPPER || LA4_0 == PRINT || (LA4_0 >= PRINTMETADATA && LA4_0 <= PRINTFORMAT)) )
    	            	    {
    	            	        alt4 = 1;
    	            	    }
    	            	    
    	            	    
    	            	    // The + loop needs at least one statement.
    	            	    if (alt4 == 1) 
    	            		{
    	            			    // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:56:18: nonXpathXpr
    	            			    	PushFollow(FOLLOW_nonXpathXpr_in_iterateExpr414);
    	            			    	nonXpathXpr16 = nonXpathXpr();
    	            			    	state._fsp--;
    	            			    	if (state.failed) return retval;
    	            			    	if (list_stmts == null) list_stmts = new ArrayList();
    	            			    	// These statements are walked while the new context is on
    	            			    	// top, so any ifExpr or expr-style context inside them
    	            			    	// refers to this iteration's name.
    	            			    	list_stmts.Add(((Antlr.Runtime.ITemplateRuleReturnScope)nonXpathXpr16).Template);
    	            		}
    	            		else
    	            		{
    	            			    // With zero statements, EarlyExitException is thrown (or the
    	            			    // failed flag is set while backtracking); the loop only ends
    	            			    // normally once cnt4 has counted one or more.
    	            			    if ( cnt4 >= 1 ) break;
    	            		    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	                            EarlyExitException eee =
    	                                new EarlyExitException(4, input);
    	                            throw eee;
    	                    }
    	                    cnt4++;
    	            	}
    	            	
    	            	// The path that closes the list is what the iteration runs over.
    	            	PushFollow(FOLLOW_xpath_in_iterateExpr418);
    	            	xpath13 = xpath();
    	            	state._fsp--;
    	            	if (state.failed) return retval;
    	            	
    	            	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
    	            	if ( state.backtracking == 0 )
    	            	{
    	            	  	// TEMPLATE REWRITE
    	            	  	// 57:8: -> iterate(parentCtx=((iterateExpr_scope)iterateExpr_stack.Peek()).parentCtxnewCtx=((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()xpath=$xpath.STstmts=$nonXpathXpr)
    	            	  	{
    	            	  	    // "iterate" gets both names: parentCtx is the context the path is
    	            	  	    // evaluated in, and newCtx, still the pushed name at this point,
    	            	  	    // is the context the statements use. For example, at top level
    	            	  	    // this gives parentCtx "data" and newCtx "context0".
    	            	  	    retval.ST = templateLib.GetInstanceOf("iterate", 
    	            	  	  new STAttrMap().Add("parentCtx", ((iterateExpr_scope)iterateExpr_stack.Peek()).parentCtx).Add("newCtx", ((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()).Add("xpath", ((xpath13 != null) ? xpath13.ST : null))
    	            	  	  .Add("stmts", list_stmts));
    	            	  	}
    	            	}
    	            
    	            }
    	            break;
    	        case 3 :
    	            // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:60:4: ^( ITERATE COMMA_DELIMITED ( nonXpathXpr )+ xpath )
    	            {
    	            	// Third form: same structure as the second, but led by a COMMA_DELIMITED
    	            	// marker node that is matched and then dropped.
    	            	Match(input,ITERATE,FOLLOW_ITERATE_in_iterateExpr460); if (state.failed) return retval;
    	            	
    	            	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
    	            	// The marker only chooses the separator and adds nothing to the output.
    	            	Match(input,COMMA_DELIMITED,FOLLOW_COMMA_DELIMITED_in_iterateExpr462); if (state.failed) return retval;
    	            	// C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:60:29: ( nonXpathXpr )+
    	            	int cnt5 = 0;
    	            	while (true) 
    	            	{
    	            	    int alt5 = 2;
    	            	    int LA5_0 = input.LA(1);
    	            	    
    	            	    if ( ((LA5_0 >= INCLUDE && LA5_0 <= SELECT) || LA5_0 == ITERATE || LA5_0 == IF_UPPER || LA5_0 == PRINT || (LA5_0 >= PRINTMETADATA && LA5_0 <= PRINTFORMAT)) )
    	            	    {
    	            	        alt5 = 1;
    	            	    }
    	            	    
    	            	    
    	            	    if (alt5 == 1) 
    	            		{
    	            			    // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:60:29: nonXpathXpr
    	            			    	PushFollow(FOLLOW_nonXpathXpr_in_iterateExpr467);
    	            			    	nonXpathXpr17 = nonXpathXpr();
    	            			    	state._fsp--;
    	            			    	if (state.failed) return retval;
    	            			    	if (list_stmts == null) list_stmts = new ArrayList();
    	            			    	list_stmts.Add(((Antlr.Runtime.ITemplateRuleReturnScope)nonXpathXpr17).Template);
    	            		}
    	            		else
    	            		{
    	            			    // At least one statement is still required before the path.
    	            			    if ( cnt5 >= 1 ) break;
    	            		    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	                            EarlyExitException eee =
    	                                new EarlyExitException(5, input);
    	                            throw eee;
    	                    }
    	                    cnt5++;
    	            	}
    	            	
    	            	PushFollow(FOLLOW_xpath_in_iterateExpr471);
    	            	xpath14 = xpath();
    	            	state._fsp--;
    	            	if (state.failed) return retval;
    	            	
    	            	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
    	            	if ( state.backtracking == 0 )
    	            	{
    	            	  	// TEMPLATE REWRITE
    	            	  	// 61:8: -> iterateSep(parentCtx=((iterateExpr_scope)iterateExpr_stack.Peek()).parentCtxnewCtx=((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()xpath=$xpath.STstmts=$nonXpathXpr.STseparator=", ")
    	            	  	{
    	            	  	    // Same attributes as "iterate", plus a ", " separator for the
    	            	  	    // "iterateSep" template.
    	            	  	    retval.ST = templateLib.GetInstanceOf("iterateSep", 
    	            	  	  new STAttrMap().Add("parentCtx", ((iterateExpr_scope)iterateExpr_stack.Peek()).parentCtx).Add("newCtx", ((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()).Add("xpath", ((xpath14 != null) ? xpath14.ST : null))
    	            	  	  .Add("stmts", list_stmts).Add("separator", ", "));
    	            	  	}
    	            	}
    	            
    	            }
    	            break;
    	        case 4 :
    	            // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:65:4: ^( ITERATE SEMI_COLON_LIST ( nonXpathXpr )+ xpath )
    	            {
    	            	// Fourth form: led by SEMI_COLON_LIST, otherwise the same as the comma
    	            	// form.
    	            	Match(input,ITERATE,FOLLOW_ITERATE_in_iterateExpr518); if (state.failed) return retval;
    	            	
    	            	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
    	            	Match(input,SEMI_COLON_LIST,FOLLOW_SEMI_COLON_LIST_in_iterateExpr520); if (state.failed) return retval;
    	            	// C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:66:28: ( nonXpathXpr )+
    	            	int cnt6 = 0;
    	            	while (true) 
    	            	{
    	            	    int alt6 = 2;
    	            	    int LA6_0 = input.LA(1);
    	            	    
    	            	    if ( ((LA6_0 >= INCLUDE && LA6_0 <= SELECT) || LA6_0 == ITERATE || LA6_0 == IF_UPPER || LA6_0 == PRINT || (LA6_0 >= PRINTMETADATA && LA6_0 <= PRINTFORMAT)) )
    	            	    {
    	            	        alt6 = 1;
    	            	    }
    	            	    
    	            	    
    	            	    if (alt6 == 1) 
    	            		{
    	            			    // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:66:28: nonXpathXpr
    	            			    	PushFollow(FOLLOW_nonXpathXpr_in_iterateExpr525);
    	            			    	nonXpathXpr18 = nonXpathXpr();
    	            			    	state._fsp--;
    	            			    	if (state.failed) return retval;
    	            			    	if (list_stmts == null) list_stmts = new ArrayList();
    	            			    	list_stmts.Add(((Antlr.Runtime.ITemplateRuleReturnScope)nonXpathXpr18).Template);
    	            		}
    	            		else
    	            		{
    	            			    // As in the other list forms, an empty statement list fails
    	            			    // here.
    	            			    if ( cnt6 >= 1 ) break;
    	            		    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	                            EarlyExitException eee =
    	                                new EarlyExitException(6, input);
    	                            throw eee;
    	                    }
    	                    cnt6++;
    	            	}
    	            	
    	            	PushFollow(FOLLOW_xpath_in_iterateExpr529);
    	            	xpath15 = xpath();
    	            	state._fsp--;
    	            	if (state.failed) return retval;
    	            	
    	            	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
    	            	if ( state.backtracking == 0 )
    	            	{
    	            	  	// TEMPLATE REWRITE
    	            	  	// 67:8: -> iterateSep(parentCtx=((iterateExpr_scope)iterateExpr_stack.Peek()).parentCtxnewCtx=((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()xpath=$xpath.STstmts=$nonXpathXpr.STseparator=\"; \")
    	            	  	{
    	            	  	    // Same as the comma form, except that the separator is "; ".
    	            	  	    retval.ST = templateLib.GetInstanceOf("iterateSep", 
    	            	  	  new STAttrMap().Add("parentCtx", ((iterateExpr_scope)iterateExpr_stack.Peek()).parentCtx).Add("newCtx", ((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()).Add("xpath", ((xpath15 != null) ? xpath15.ST : null))
    	            	  	  .Add("stmts", list_stmts).Add("separator", "; "));
    	            	  	}
    	            	}
    	            
    	            }
    	            break;
    	    
    	    }
    	    
    	    // The context is popped only after the chosen alternative has matched and read the new
    	    // name through Peek, which restores parentCtx as the current context for the siblings
    	    // that follow. On the backtracking path the pop is skipped.
    	    if ( state.backtracking == 0 )
    	    {
    	      	 PopContext(); 
    	    }
    	}
        
        catch (RecognitionException re) 
    	{
    		// Errors from any alternative are reported and recovered from here. The pop just above
    		// has not run in that case.
    		ReportError(re);
    		Recover(input,re);
        }
        finally 
    	{
            // Always removes this call's frame, so an enclosing iterateExpr reads its own
            // parentCtx again.
            iterateExpr_stack.Pop();
        }
        return retval;
    }
    // $ANTLR end iterateExpr

	// $ANTLR start ifExpr
	// C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:70:1: ifExpr : ^( IF_UPPER xpath thenExpr ( elseIfExpr )* ( elseExpr )? ) -> ifStmt(ctx=((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()test=$xpath.STthen=$thenExpr.STelseif=$elseIfExpr.STelse=(( $elseExpr.STnull)));
    public ifExpr_return ifExpr() // throws RecognitionException [1]
    {   
        // Collects the condition, the then branch, any else-if branches and an optional else
        // branch from a single IF_UPPER subtree.
        ifExpr_return retval = new ifExpr_return();
        retval.Start = input.LT(1);
        // Stays null when there is no ELSEIF child, so "elseif" is passed as null rather than as
        // an empty list.
        var list_elseIfExpr = (IList)null;

        elseExpr_return elseExpr19 = default(elseExpr_return);

        xpath_return xpath20 = default(xpath_return);

        thenExpr_return thenExpr21 = default(thenExpr_return);

        elseIfExpr_return elseIfExpr22 = default(elseIfExpr_return);


        try 
    	{
    	    // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:71:2: ( ^( IF_UPPER xpath thenExpr ( elseIfExpr )* ( elseExpr )? ) -> ifStmt(ctx=((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()test=$xpath.STthen=$thenExpr.STelseif=$elseIfExpr.STelse=(( $elseExpr.STnull))))
    	    // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:71:4: ^( IF_UPPER xpath thenExpr ( elseIfExpr )* ( elseExpr )? )
    	    {
    	    	// The child order is fixed: the condition path first, then the then branch.
    	    	Match(input,IF_UPPER,FOLLOW_IF_UPPER_in_ifExpr585); if (state.failed) return retval;
    	    	
    	    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
    	    	PushFollow(FOLLOW_xpath_in_ifExpr587);
    	    	// The condition is parsed as an xpath and later evaluated in the context that is
    	    	// current at this point.
    	    	xpath20 = xpath();
    	    	state._fsp--;
    	    	if (state.failed) return retval;
    	    	PushFollow(FOLLOW_thenExpr_in_ifExpr589);
    	    	// The then branch must come straight after the condition, with no other node
    	    	// between them.
    	    	thenExpr21 = thenExpr();
    	    	state._fsp--;
    	    	if (state.failed) return retval;
    	    	// C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:71:31: ( elseIfExpr )*
    	    	while (true) 
    	    	{
    	    	    // Zero or more ELSEIF children follow, each handled by elseIfExpr and
    	    	    // collected in order.
    	    	    int alt8 = 2;
    	    	    int LA8_0 = input.LA(1);
    	    	    
    	    	    if ( (LA8_0 == ELSEIF) )
    	    	    {
    	    	        alt8 = 1;
    	    	    }
    	    	    
    	    	    
    	    	    if (alt8 == 1) 
    	    		{
    	    			    // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:71:31: elseIfExpr
    	    			    	PushFollow(FOLLOW_elseIfExpr_in_ifExpr594);
    	    			    	elseIfExpr22 = elseIfExpr();
    	    			    	state._fsp--;
    	    			    	if (state.failed) return retval;
    	    			    	if (list_elseIfExpr == null) list_elseIfExpr = new ArrayList();
    	    			    	// Else-if templates are kept in source order, which is the order
    	    			    	// the template receives them.
    	    			    	list_elseIfExpr.Add(((Antlr.Runtime.ITemplateRuleReturnScope)elseIfExpr22).Template);
    	    		}
    	    		else
    	    		{
    	    			    break;
    	    	    }
    	    	}
    	    	
    	    	// C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:71:43: ( elseExpr )?
    	    	int alt9 = 2;
    	    	// The else branch is optional and is recognised only by an ELSE_UPPER node right
    	    	// after the else-if children.
    	    	int LA9_0 = input.LA(1);
    	    	
    	    	if ( (LA9_0 == ELSE_UPPER) )
    	    	{
    	    	    alt9 = 1;
    	    	}
    	    	switch (alt9) 
    	    	{
    	    	    case 1 :
    	    	        // C:\\tfs\\CAE_Tools\\dev\\RequirementsAuthoring\\Requirements\\Parsing\\ptrWalker.g:71:43: elseExpr
    	    	        {
    	    	        	PushFollow(FOLLOW_elseExpr_in_ifExpr600);
    	    	        	// The result is kept only if an else node was present; otherwise
    	    	        	// elseExpr19 stays null.
    	    	        	elseExpr19 = elseExpr();
    	    	        	state._fsp--;
    	    	        	if (state.failed) return retval;
    	    	        
    	    	        }
    	    	        break;
    	    	
    	    	}
    	    	
    	    	
    	    	// Anything left after the optional else, such as a second else or a stray node,
    	    	// makes this Up match fail.
    	    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
    	    	if ( state.backtracking == 0 )
    	    	{
    	    	  	// TEMPLATE REWRITE
    	    	  	// 72:3: -> ifStmt(ctx=((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()test=$xpath.STthen=$thenExpr.STelseif=$elseIfExpr.STelse=(( $elseExpr.STnull)))
    	    	  	{
    	    	  	    // ctx is the current top of the context stack, so inside an iteration the
    	    	  	    // condition refers to that iteration's name, for example "context0"; at
    	    	  	    // top level it is "data". "else" gets the else template, or null when
    	    	  	    // there was no else branch; the conditional returns the same value in both
    	    	  	    // cases.
    	    	  	    retval.ST = templateLib.GetInstanceOf("ifStmt", 
    	    	  	  new STAttrMap().Add("ctx", ((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()).Add("test", ((xpath20 != null) ? xpath20.ST : null)).Add("then", ((thenExpr21 != null) ? thenExpr21.ST : null)).Add("elseif", list_elseIfExpr).Add("else", (((elseExpr19 != null) ? elseExpr19.ST : null) == null ? null :  ((elseExpr19 != null) ? elseExpr19.ST : null))));
    	    	  	}
    	    	}
    	    
    	    }
    	    
    	}
        
    	catch (RecognitionException re) 
    	{
    		// Errors anywhere in the if subtree are reported and recovered from here, and the
    		// partial result is returned.
    		ReportError(re);
    		Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
}
