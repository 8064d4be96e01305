/*
 * Walks one node of an expression tree and turns it into a StringTemplate result, recursing into
 * itself for nested child nodes. A prediction from dfa26 picks one of 21 alternatives. Arithmetic
 * nodes take their two operands from xpath and build templates that carry the current context and
 * a predicate flag. Comparison nodes are flattened into constant text, and container nodes (value
 * expressions, functions, arguments, brackets) gather their child results into a list. Two
 * counters, m_predCount and mFunctionArgCount, rise and fall around bracket and argument nodes so
 * that nested calls can see whether they sit inside them. Templates are built only when
 * backtracking is zero, and speculative passes are memoized instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr.Runtime;
using Hashtable = System.Collections.Hashtable;
using DictionaryEntry = System.Collections.DictionaryEntry;
using Stack = Antlr.Runtime.Collections.StackList;
using IList		= System.Collections.IList;
using ArrayList =  System.Collections.ArrayList;
using Antlr.Runtime.Tree;

using IDictionary = System.Collections.IDictionary;


public partial class ptrWalker : TreeParser 
{
    // $ANTLR start "step"
    // step returns [StringTemplate ST] : ( ^( PLUS xpath xpath ) | ^( MINUS xpath xpath ) | ^( DIV xpath xpath ) | ^( MOD xpath xpath ) | ^( STAR xpath xpath ) | ^( generalComp ^( VALUE_EXPR ( step )* ) ^( VALUE_EXPR numberOptionalSign ) ) | ^( EQUAL xpath xpath ) | ^( NOTEQUAL xpath xpath ) | ^( GTHAN xpath xpath ) | ^( LTHAN xpath xpath ) | ^( LTE xpath xpath ) | ^( GTE xpath xpath ) | ^( VALUE_EXPR ( step )* ) | ^( FUNCTION numericFunction LPAREN functionArg ( step )* RPAREN ) | ^( FUNCTION fixedPointResultFunction LPAREN ( step )* RPAREN ) | ^( FUNCTION ( step )* ) | ^( FUNCTION_ARG ( step )* ) | ^( LBRACKET ( step )* ) | STRING | xpathKeyword | . );
    public ptrWalker.step_return step()
    {   
        // Start records the node under the cursor at entry; the STRING alternative later uses it
        // to recover the source text span of the literal.
        ptrWalker.step_return retval = new ptrWalker.step_return();
        retval.Start = input.LT(1);
        // Saved before anything is consumed, so the finally block can memoize the result under the
        // position where this rule began.
        int step_StartIndex = input.Index;
        // s keeps the matched operator or STRING node for building text; _p keeps the node
        // consumed by the catch-all alternative.
        CommonTree s = null;
        CommonTree _p = null;
        
        	// Collects the templates of child steps. It is local to each call, so nested step
        	// calls never share it. It is created only when the first child arrives, so a node
        	// with no children passes null, not an empty list, to its template.
        	IList l = null;

        // Sub-results for each alternative; only the ones for the chosen alternative are filled
        // in, and the rest stay null.
        ptrWalker.xpath_return xpath75 = default(ptrWalker.xpath_return);

        ptrWalker.xpath_return xpath76 = default(ptrWalker.xpath_return);

        ptrWalker.xpath_return xpath77 = default(ptrWalker.xpath_return);

        ptrWalker.xpath_return xpath78 = default(ptrWalker.xpath_return);

        ptrWalker.xpath_return xpath79 = default(ptrWalker.xpath_return);

        ptrWalker.xpath_return xpath80 = default(ptrWalker.xpath_return);

        ptrWalker.xpath_return xpath81 = default(ptrWalker.xpath_return);

        ptrWalker.xpath_return xpath82 = default(ptrWalker.xpath_return);

        ptrWalker.xpath_return xpath83 = default(ptrWalker.xpath_return);

        ptrWalker.xpath_return xpath84 = default(ptrWalker.xpath_return);

        ptrWalker.xpath_return xpath85 = default(ptrWalker.xpath_return);

        ptrWalker.xpath_return xpath86 = default(ptrWalker.xpath_return);

        ptrWalker.generalComp_return generalComp87 = default(ptrWalker.generalComp_return);

        // Recursive step results are held here only long enough to add their ST to l.
        ptrWalker.step_return step88 = default(ptrWalker.step_return);

        ptrWalker.numberOptionalSign_return numberOptionalSign89 = default(ptrWalker.numberOptionalSign_return);

        ptrWalker.step_return step90 = default(ptrWalker.step_return);

        ptrWalker.numericFunction_return numericFunction91 = default(ptrWalker.numericFunction_return);

        ptrWalker.functionArg_return functionArg92 = default(ptrWalker.functionArg_return);

        ptrWalker.step_return step93 = default(ptrWalker.step_return);

        ptrWalker.fixedPointResultFunction_return fixedPointResultFunction94 = default(ptrWalker.fixedPointResultFunction_return);

        ptrWalker.step_return step95 = default(ptrWalker.step_return);

        ptrWalker.step_return step96 = default(ptrWalker.step_return);

        ptrWalker.step_return step97 = default(ptrWalker.step_return);

        ptrWalker.step_return step98 = default(ptrWalker.step_return);

        ptrWalker.xpathKeyword_return xpathKeyword101 = default(ptrWalker.xpathKeyword_return);


        try 
    	{
    	    // During a speculative pass, a position already recorded by Memoize lets the rule end
    	    // at once. The same SEMI_COLON_LIST key is used here and in the finally block, so the
    	    // two must change together.
    	    if ( (state.backtracking > 0) && AlreadyParsedRule(input, SEMI_COLON_LIST) ) 
    	    {
    	    	return retval; 
    	    }
            // The starting value is replaced straight away by the prediction; a prediction outside
            // 1 to 21 matches no case and leaves ST null.
            int alt26 = 22;
            alt26 = dfa26.Predict(input);
            switch (alt26) 
            {
                // Each arithmetic case follows one pattern: match the operator root, step Down
                // into its children, walk two xpath operands, then match Up to leave the subtree.
                case 1 :
                    // ^( PLUS xpath xpath )
                    {
                    	// Any failed match returns at once with ST still null, so callers see a
                    	// missing template rather than a partial one.
                    	Match(input,PLUS,FOLLOW_PLUS_in_step1444); if (state.failed) return retval;
                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	// PushFollow before the call and _fsp-- after it keep the follow stack
                    	// balanced for error recovery; one without the other would corrupt
                    	// recovery for later rules.
                    	PushFollow(FOLLOW_xpath_in_step1448);
                    	xpath75 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_step1452);
                    	xpath76 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	// Templates are built only on the real pass; results made while
                    	// backtracking would be thrown away.
                    	if ( state.backtracking == 0 )
                    	{
                    	    		// ctx is the top of the xpathCtx stack inside the top
                    	    		// ptr_scope, so both stacks must hold an entry whenever this
                    	    		// runs. inPred is true while any bracket from the LBRACKET
                    	    		// alternative encloses this node; for a + b inside one
                    	    		// bracket, m_predCount is 1 and inPred is true.
                    	    		retval.ST = templateLib.GetInstanceOf("addExpr", new STAttrMap().Add("ctx", ((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()).Add("left", (xpath75 != null) ? xpath75.ST : null).Add("right", (xpath76 != null) ? xpath76.ST : null).Add("inPred", ( m_predCount  >  0 )));
                    	}

                    }
                    break;
                // Same shape as the addition case with a different template name; changes to the
                // attribute set should be mirrored across all five arithmetic alternatives.
                case 2 :
                    // ^( MINUS xpath xpath )
                    {
                    	Match(input,MINUS,FOLLOW_MINUS_in_step1485); if (state.failed) return retval;
                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_step1489);
                    	xpath77 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_step1493);
                    	xpath78 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 )
                    	{
                    	    		retval.ST = templateLib.GetInstanceOf("subtractExpr", new STAttrMap().Add("ctx", ((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()).Add("left", (xpath77 != null) ? xpath77.ST : null).Add("right", (xpath78 != null) ? xpath78.ST : null).Add("inPred", ( m_predCount  >  0 )));
                    	}

                    }
                    break;
                // Division, built like the other arithmetic cases but rendered through divideExpr.
                case 3 :
                    // ^( DIV xpath xpath )
                    {
                    	Match(input,DIV,FOLLOW_DIV_in_step1526); if (state.failed) return retval;
                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_step1530);
                    	xpath79 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_step1534);
                    	xpath80 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 )
                    	{
                    	    		retval.ST = templateLib.GetInstanceOf("divideExpr", new STAttrMap().Add("ctx", ((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()).Add("left", (xpath79 != null) ? xpath79.ST : null).Add("right", (xpath80 != null) ? xpath80.ST : null).Add("inPred", ( m_predCount  >  0 )));
                    	}

                    }
                    break;
                // Modulo, rendered through modExpr with the same ctx, left, right and inPred
                // attributes.
                case 4 :
                    // ^( MOD xpath xpath )
                    {
                    	Match(input,MOD,FOLLOW_MOD_in_step1567); if (state.failed) return retval;
                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_step1571);
                    	xpath81 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_step1575);
                    	xpath82 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 )
                    	{
                    	    		retval.ST = templateLib.GetInstanceOf("modExpr", new STAttrMap().Add("ctx", ((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()).Add("left", (xpath81 != null) ? xpath81.ST : null).Add("right", (xpath82 != null) ? xpath82.ST : null).Add("inPred", ( m_predCount  >  0 )));
                    	}

                    }
                    break;
                // Multiplication, rendered through multExpr with the same attributes.
                case 5 :
                    // ^( STAR xpath xpath )
                    {
                    	Match(input,STAR,FOLLOW_STAR_in_step1608); if (state.failed) return retval;
                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_step1612);
                    	xpath83 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_step1616);
                    	xpath84 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 )
                    	{
                    	    		retval.ST = templateLib.GetInstanceOf("multExpr", new STAttrMap().Add("ctx", ((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()).Add("left", (xpath83 != null) ? xpath83.ST : null).Add("right", (xpath84 != null) ? xpath84.ST : null).Add("inPred", ( m_predCount  >  0 )));
                    	}

                    }
                    break;
                // A comparison whose root comes from generalComp and has two children: a value
                // expression of any steps, then a value expression holding only a number with an
                // optional sign.
                case 6 :
                    // ^( generalComp ^( VALUE_EXPR ( step )* ) ^( VALUE_EXPR numberOptionalSign ) )
                    {
                    	// generalComp itself matches the root node, so only Down is matched next,
                    	// not the operator token.
                    	PushFollow(FOLLOW_generalComp_in_step1651);
                    	generalComp87 = generalComp();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	Match(input,VALUE_EXPR,FOLLOW_VALUE_EXPR_in_step1654); if (state.failed) return retval;

                    	// A value expression with no children carries no Down or Up markers in the
                    	// node stream, so the child loop and its closing Up are skipped together.
                    	if ( input.LA(1) == TokenTypes.Down )
                    	{
                    	    Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	    // ( step )*
                    	    do 
                    	    {
                    	        // 2 means stop; it becomes 1 only when the next node type lies
                    	        // between 4 and WS.
                    	        int alt27 = 2;
                    	        int LA27_0 = input.LA(1);

                    	        // The loop ends at the first node whose type falls outside this
                    	        // range, which is how the Up that closes the children stops it.
                    	        if ( ((LA27_0 >= 4 && LA27_0 <= WS)) )
                    	        {
                    	            alt27 = 1;
                    	        }


                    	        switch (alt27) 
                    		{
                    			case 1 :
                    			    // step
                    			    {
                    			    	PushFollow(FOLLOW_step_in_step1659);
                    			    	step88 = step();
                    			    	state._fsp--;
                    			    	if (state.failed) return retval;
                    			    	if ( l == null )
                    			    	{
                    			    		l = new ArrayList();
                    			    	}
                    			    	// A child that produced no template still adds a null
                    			    	// entry, which keeps the list aligned with the child
                    			    	// nodes.
                    			    	l.Add(((step88 != null) ? step88.ST : null));

                    			    }
                    			    break;

                    			default:
                    			    goto loop27;
                    	        }
                    	    } while (true);

                    	    loop27:
                    		;	// Stops C# compiler whining that label 'loop27' has no statements


                    	    Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	}

                    	// The second value expression must have a child, so Down is matched
                    	// without the optional check used for the first one.
                    	Match(input,VALUE_EXPR,FOLLOW_VALUE_EXPR_in_step1665); if (state.failed) return retval;
                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_numberOptionalSign_in_step1669);
                    	numberOptionalSign89 = numberOptionalSign();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	// Two Ups are needed: the first closes the number's value expression and
                    	// the second closes the comparison root.
                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 )
                    	{
                    	    	  // op is the text of the comparison node that generalComp
                    	    	  // matched, left is the list of step templates from the first
                    	    	  // value expression (null if it had none), and right is the
                    	    	  // number template.
                    	    	  retval.ST = templateLib.GetInstanceOf("xpathNumberComp",
                    	    									   new STAttrMap().Add("op", ((generalComp87 != null) ? ((CommonTree)generalComp87.Start) : null) .ToString())
                    	                                                                  .Add("left", l)
                    	                                                                  .Add("right", (numberOptionalSign89 != null) ? numberOptionalSign89.ST : null) );
                    	         
                    	}

                    }
                    break;
                // The six comparison alternatives do not use a dedicated template; they glue left
                // operand, operator text and right operand into one constant.
                case 7 :
                    // ^( EQUAL xpath xpath )
                    {
                    	// s is taken from this Match so the operator's own text can be placed
                    	// between the operands.
                    	s=(CommonTree)Match(input,EQUAL,FOLLOW_EQUAL_in_step1700); if (state.failed) return retval;
                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_step1704);
                    	// The six comparison alternatives share xpath85 and xpath86, which works
                    	// because only one alternative runs per call.
                    	xpath85 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_step1708);
                    	xpath86 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 )
                    	{
                    	    		// The leading empty string forces string concatenation, and
                    	    		// null parts add nothing. With left rendering "a", operator
                    	    		// text "=" and right rendering "b", text is "a=b" with no
                    	    		// spaces.
                    	    		retval.ST = templateLib.GetInstanceOf("const", new STAttrMap().Add("text", ""+((xpath85 != null) ? xpath85.ST : null)+((s != null) ? s.Text : null)+((xpath86 != null) ? xpath86.ST : null)));
                    	}

                    }
                    break;
                // Not-equal comparison, flattened into text like the equality case.
                case 8 :
                    // ^( NOTEQUAL xpath xpath )
                    {
                    	s=(CommonTree)Match(input,NOTEQUAL,FOLLOW_NOTEQUAL_in_step1728); if (state.failed) return retval;
                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_step1732);
                    	xpath85 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_step1736);
                    	xpath86 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 )
                    	{
                    	    		retval.ST = templateLib.GetInstanceOf("const", new STAttrMap().Add("text", ""+((xpath85 != null) ? xpath85.ST : null)+((s != null) ? s.Text : null)+((xpath86 != null) ? xpath86.ST : null)));
                    	}

                    }
                    break;
                // Greater-than comparison, flattened into text in the same way.
                case 9 :
                    // ^( GTHAN xpath xpath )
                    {
                    	s=(CommonTree)Match(input,GTHAN,FOLLOW_GTHAN_in_step1756); if (state.failed) return retval;
                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_step1760);
                    	xpath85 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_step1764);
                    	xpath86 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 )
                    	{
                    	    		retval.ST = templateLib.GetInstanceOf("const", new STAttrMap().Add("text", ""+((xpath85 != null) ? xpath85.ST : null)+((s != null) ? s.Text : null)+((xpath86 != null) ? xpath86.ST : null)));
                    	}

                    }
                    break;
                // Less-than comparison, flattened into text in the same way.
                case 10 :
                    // ^( LTHAN xpath xpath )
                    {
                    	s=(CommonTree)Match(input,LTHAN,FOLLOW_LTHAN_in_step1784); if (state.failed) return retval;
                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_step1788);
                    	xpath85 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_step1792);
                    	xpath86 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 )
                    	{
                    	    		retval.ST = templateLib.GetInstanceOf("const", new STAttrMap().Add("text", ""+((xpath85 != null) ? xpath85.ST : null)+((s != null) ? s.Text : null)+((xpath86 != null) ? xpath86.ST : null)));
                    	}

                    }
                    break;
                // Less-or-equal comparison, flattened into text in the same way.
                case 11 :
                    // ^( LTE xpath xpath )
                    {
                    	s=(CommonTree)Match(input,LTE,FOLLOW_LTE_in_step1812); if (state.failed) return retval;
                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_step1816);
                    	xpath85 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_step1820);
                    	xpath86 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 )
                    	{
                    	    		retval.ST = templateLib.GetInstanceOf("const", new STAttrMap().Add("text", ""+((xpath85 != null) ? xpath85.ST : null)+((s != null) ? s.Text : null)+((xpath86 != null) ? xpath86.ST : null)));
                    	}

                    }
                    break;
                // Greater-or-equal comparison, flattened into text in the same way.
                case 12 :
                    // ^( GTE xpath xpath )
                    {
                    	s=(CommonTree)Match(input,GTE,FOLLOW_GTE_in_step1840); if (state.failed) return retval;
                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_step1844);
                    	xpath85 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_step1848);
                    	xpath86 = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 )
                    	{
                    	    		retval.ST = templateLib.GetInstanceOf("const", new STAttrMap().Add("text", ""+((xpath85 != null) ? xpath85.ST : null)+((s != null) ? s.Text : null)+((xpath86 != null) ? xpath86.ST : null)));
                    	}

                    }
                    break;
                // A plain value expression: its children become the steps of an xpath template.
                // With no children, steps is null.
                case 13 :
                    // ^( VALUE_EXPR ( step )* )
                    {
                    	Match(input,VALUE_EXPR,FOLLOW_VALUE_EXPR_in_step1866); if (state.failed) return retval;

                    	// Like the comparison case, Down and Up are present only when the node has
                    	// children.
                    	if ( input.LA(1) == TokenTypes.Down )
                    	{
                    	    Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	    // ( step )*
                    	    do 
                    	    {
                    	        int alt28 = 2;
                    	        int LA28_0 = input.LA(1);

                    	        if ( ((LA28_0 >= 4 && LA28_0 <= WS)) )
                    	        {
                    	            alt28 = 1;
                    	        }


                    	        switch (alt28) 
                    		{
                    			case 1 :
                    			    // step
                    			    {
                    			    	PushFollow(FOLLOW_step_in_step1871);
                    			    	step90 = step();
                    			    	state._fsp--;
                    			    	if (state.failed) return retval;
                    			    	if ( l == null )
                    			    	{
                    			    		l = new ArrayList();
                    			    	}
                    			    	// Results are appended in child order, so the xpath
                    			    	// template receives steps in the same left-to-right order
                    			    	// as the tree.
                    			    	l.Add(((step90 != null) ? step90.ST : null));

                    			    }
                    			    break;

                    			default:
                    			    goto loop28;
                    		    }
                    	    } while (true);

                    	    loop28:
                    		;	// Stops C# compiler whining that label 'loop28' has no statements


                    	    Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	}
                    	if ( state.backtracking == 0 )
                    	{
                    	    	  retval.ST = templateLib.GetInstanceOf("xpath",
                    	    									   new STAttrMap().Add("steps", l));
                    	        
                    	}

                    }
                    break;
                // A numeric function: after the name and LPAREN comes one functionArg, then any
                // number of extra steps, then the closing RPAREN and Up.
                case 14 :
                    // ^( FUNCTION numericFunction LPAREN functionArg ( step )* RPAREN )
                    {
                    	Match(input,FUNCTION,FOLLOW_FUNCTION_in_step1891); if (state.failed) return retval;
                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_numericFunction_in_step1895);
                    	numericFunction91 = numericFunction();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	// The parenthesis tokens appear as ordinary child nodes here, so they are
                    	// matched inside the Down and Up pair.
                    	Match(input,LPAREN,FOLLOW_LPAREN_in_step1897); if (state.failed) return retval;
                    	PushFollow(FOLLOW_functionArg_in_step1901);
                    	functionArg92 = functionArg();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	// ( step )*
                    	do 
                    	{
                    	    int alt29 = 2;
                    	    int LA29_0 = input.LA(1);

                    	    // An RPAREN is taken as a step only when the node after it is in the
                    	    // step range or is a Down marker. Otherwise it is treated as the
                    	    // closing parenthesis and left for the Match after the loop.
                    	    if ( (LA29_0 == RPAREN) )
                    	    {
                    	        // Two-node lookahead is needed because one node cannot tell a
                    	        // child RPAREN from the one that closes the call.
                    	        int LA29_21 = input.LA(2);

                    	        if ( ((LA29_21 >= 4 && LA29_21 <= WS) || LA29_21 == DOWN) )
                    	        {
                    	            alt29 = 1;
                    	        }


                    	    }
                    	    else if ( ((LA29_0 >= 4 && LA29_0 <= LPAREN) || (LA29_0 >= THEN_LOWER && LA29_0 <= WS)) )
                    	    {
                    	        alt29 = 1;
                    	    }


                    	    switch (alt29) 
                    		{
                    			case 1 :
                    			    // step
                    			    {
                    			    	PushFollow(FOLLOW_step_in_step1906);
                    			    	step93 = step();
                    			    	state._fsp--;
                    			    	if (state.failed) return retval;
                    			    	if ( l == null )
                    			    	{
                    			    		l = new ArrayList();
                    			    	}
                    			    	l.Add(((step93 != null) ? step93.ST : null));

                    			    }
                    			    break;

                    			default:
                    			    goto loop29;
                    	    }
                    	} while (true);

                    	loop29:
                    		;	// Stops C# compiler whining that label 'loop29' has no statements

                    	// This consumes the closing parenthesis left behind when the loop stopped;
                    	// if the loop had eaten it, this match would fail.
                    	Match(input,RPAREN,FOLLOW_RPAREN_in_step1910); if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 )
                    	{
                    	    	  // name is the source text spanned by the numericFunction
                    	    	  // subtree, read from the token stream between its start and stop
                    	    	  // token indexes rather than from one node. sequence is the
                    	    	  // functionArg template and args holds the extra steps, or null
                    	    	  // if there were none.
                    	    	  retval.ST = templateLib.GetInstanceOf("numericFunc",
                    	    									   new STAttrMap().Add("name", (numericFunction91 != null) ? input.TokenStream.ToString(
                    	                                                                  input.TreeAdaptor.GetTokenStartIndex(numericFunction91.Start),
                    	                                                                  input.TreeAdaptor.GetTokenStopIndex(numericFunction91.Start)) : null)
                    	                                                                  .Add("sequence", (functionArg92 != null) ? functionArg92.ST : null)
                    	                                                                  .Add("args", l) );
                    	         
                    	}

                    }
                    break;
                // A fixed-point result function: the same layout as the numeric function, but with
                // no functionArg child, so every argument lands in args.
                case 15 :
                    // ^( FUNCTION fixedPointResultFunction LPAREN ( step )* RPAREN )
                    {
                    	Match(input,FUNCTION,FOLLOW_FUNCTION_in_step1938); if (state.failed) return retval;
                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_fixedPointResultFunction_in_step1942);
                    	fixedPointResultFunction94 = fixedPointResultFunction();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	Match(input,LPAREN,FOLLOW_LPAREN_in_step1944); if (state.failed) return retval;
                    	// ( step )*
                    	do 
                    	{
                    	    int alt30 = 2;
                    	    int LA30_0 = input.LA(1);

                    	    // The same RPAREN lookahead as the numeric function case, which
                    	    // decides whether an RPAREN is an argument step or the closing
                    	    // parenthesis.
                    	    if ( (LA30_0 == RPAREN) )
                    	    {
                    	        int LA30_21 = input.LA(2);

                    	        if ( ((LA30_21 >= 4 && LA30_21 <= WS) || LA30_21 == DOWN) )
                    	        {
                    	            alt30 = 1;
                    	        }


                    	    }
                    	    else if ( ((LA30_0 >= 4 && LA30_0 <= LPAREN) || (LA30_0 >= THEN_LOWER && LA30_0 <= WS)) )
                    	    {
                    	        alt30 = 1;
                    	    }


                    	    switch (alt30) 
                    		{
                    			case 1 :
                    			    // step
                    			    {
                    			    	PushFollow(FOLLOW_step_in_step1949);
                    			    	step95 = step();
                    			    	state._fsp--;
                    			    	if (state.failed) return retval;
                    			    	if ( l == null )
                    			    	{
                    			    		l = new ArrayList();
                    			    	}
                    			    	l.Add(((step95 != null) ? step95.ST : null));

                    			    }
                    			    break;

                    			default:
                    			    goto loop30;
                    	    }
                    	} while (true);

                    	loop30:
                    		;	// Stops C# compiler whining that label 'loop30' has no statements

                    	Match(input,RPAREN,FOLLOW_RPAREN_in_step1953); if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 )
                    	{
                    	    	  // name is again read from the token stream span of the
                    	    	  // function-name subtree; all argument steps go to args in order.
                    	    	  retval.ST = templateLib.GetInstanceOf("fixedPointResultFunction",
                    	    									   new STAttrMap().Add("name", (fixedPointResultFunction94 != null) ? input.TokenStream.ToString(
                    	                                                                  input.TreeAdaptor.GetTokenStartIndex(fixedPointResultFunction94.Start),
                    	                                                                  input.TreeAdaptor.GetTokenStopIndex(fixedPointResultFunction94.Start)) : null)
                    	                                                                  .Add("args", l) );
                    	         
                    	}

                    }
                    break;
                // A function node that none of the named function forms matched; its children are
                // treated as plain steps and rendered as an xpath.
                case 16 :
                    // ^( FUNCTION ( step )* )
                    {
                    	Match(input,FUNCTION,FOLLOW_FUNCTION_in_step1976); if (state.failed) return retval;

                    	// A FUNCTION node with no children is allowed, and steps is then null.
                    	if ( input.LA(1) == TokenTypes.Down )
                    	{
                    	    Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	    // ( step )*
                    	    do 
                    	    {
                    	        int alt31 = 2;
                    	        int LA31_0 = input.LA(1);

                    	        if ( ((LA31_0 >= 4 && LA31_0 <= WS)) )
                    	        {
                    	            alt31 = 1;
                    	        }


                    	        switch (alt31) 
                    		{
                    			case 1 :
                    			    // step
                    			    {
                    			    	PushFollow(FOLLOW_step_in_step1981);
                    			    	step96 = step();
                    			    	state._fsp--;
                    			    	if (state.failed) return retval;
                    			    	if ( l == null )
                    			    	{
                    			    		l = new ArrayList();
                    			    	}
                    			    	l.Add(((step96 != null) ? step96.ST : null));

                    			    }
                    			    break;

                    			default:
                    			    goto loop31;
                    	        }
                    	    } while (true);

                    	    loop31:
                    		;	// Stops C# compiler whining that label 'loop31' has no statements


                    	    Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	}
                    	if ( state.backtracking == 0 )
                    	{
                    	    	  retval.ST = templateLib.GetInstanceOf("xpath",
                    	    									   new STAttrMap().Add("steps", l));
                    	        
                    	}

                    }
                    break;
                // A function argument: the counter is raised before its children are walked, so
                // STRING nodes inside it see isArg as true.
                case 17 :
                    // ^( FUNCTION_ARG ( step )* )
                    {
                    	if ( (state.backtracking == 0) )
                    	{
                    	   // Changed only on the real pass, so speculative passes leave the
                    	   // counter as it was.
                    	   mFunctionArgCount ++; 
                    	}
                    	Match(input,FUNCTION_ARG,FOLLOW_FUNCTION_ARG_in_step2003); if (state.failed) return retval;

                    	if ( input.LA(1) == TokenTypes.Down )
                    	{
                    	    Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	    // ( step )*
                    	    do 
                    	    {
                    	        int alt32 = 2;
                    	        int LA32_0 = input.LA(1);

                    	        if ( ((LA32_0 >= 4 && LA32_0 <= WS)) )
                    	        {
                    	            alt32 = 1;
                    	        }


                    	        switch (alt32) 
                    		{
                    			case 1 :
                    			    // step
                    			    {
                    			    	PushFollow(FOLLOW_step_in_step2008);
                    			    	step97 = step();
                    			    	state._fsp--;
                    			    	if (state.failed) return retval;
                    			    	if ( l == null )
                    			    	{
                    			    		l = new ArrayList();
                    			    	}
                    			    	l.Add(((step97 != null) ? step97.ST : null));

                    			    }
                    			    break;

                    			default:
                    			    goto loop32;
                    	        }
                    	    } while (true);

                    	    loop32:
                    		;	// Stops C# compiler whining that label 'loop32' has no statements


                    	    Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	}
                    	if ( state.backtracking == 0 )
                    	{
                    	   // Lowered after the children, so nested arguments balance. For
                    	   // f(g('x')), the count reaches 2 at 'x' and returns to 0 afterwards.
                    	   mFunctionArgCount --; 
                    	}
                    	if ( state.backtracking == 0 )
                    	{
                    	    	  retval.ST = templateLib.GetInstanceOf("xpath",
                    	    									   new STAttrMap().Add("steps", l));
                    	        
                    	}

                    }
                    break;
                // A bracketed predicate: m_predCount is raised around its children, so arithmetic
                // nodes inside it get inPred true.
                case 18 :
                    // ^( LBRACKET ( step )* )
                    {
                    	if ( (state.backtracking == 0) )
                    	{
                    	   // Nested brackets stack up: in a[b[c + d]], the count is 2 while c + d
                    	   // is built, then drops back to 1 and then 0.
                    	   m_predCount ++; 
                    	}
                    	Match(input,LBRACKET,FOLLOW_LBRACKET_in_step2032); if (state.failed) return retval;

                    	if ( input.LA(1) == TokenTypes.Down )
                    	{
                    	    Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	    // ( step )*
                    	    do 
                    	    {
                    	        int alt33 = 2;
                    	        int LA33_0 = input.LA(1);

                    	        if ( ((LA33_0 >= 4 && LA33_0 <= WS)) )
                    	        {
                    	            alt33 = 1;
                    	        }


                    	        switch (alt33) 
                    		{
                    			case 1 :
                    			    // step
                    			    {
                    			    	PushFollow(FOLLOW_step_in_step2037);
                    			    	step98 = step();
                    			    	state._fsp--;
                    			    	if (state.failed) return retval;
                    			    	if ( l == null )
                    			    	{
                    			    		l = new ArrayList();
                    			    	}
                    			    	l.Add(((step98 != null) ? step98.ST : null));

                    			    }
                    			    break;

                    			default:
                    			    goto loop33;
                    	        }
                    	    } while (true);

                    	    loop33:
                    		;	// Stops C# compiler whining that label 'loop33' has no statements


                    	    Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	}
                    	if ( state.backtracking == 0 )
                    	{
                    	   m_predCount --; 
                    	}
                    	if ( state.backtracking == 0 )
                    	{
                    	    	  // The children are wrapped in a predicate template, and the
                    	    	  // bracket itself contributes no text of its own.
                    	    	  retval.ST = templateLib.GetInstanceOf("predicate",
                    	    									   new STAttrMap().Add("steps", l));
                    	        
                    	}

                    }
                    break;
                // A string literal: its text is read from the token stream span of the node, which
                // is retval.Start because it was the current node when the rule began.
                case 19 :
                    // STRING
                    {
                    	s=(CommonTree)Match(input,STRING,FOLLOW_STRING_in_step2058); if (state.failed) return retval;
                    	if ( state.backtracking == 0 )
                    	{
                    	    	  // The literal's value, as the text of an XPath literal in single
                    	    	  // quotes inside a C# string. isArg tells the template whether the
                    	    	  // literal sits inside a function argument.
                    	    	  retval.ST = templateLib.GetInstanceOf("stringLiteralInXPath",
                    	    									   new STAttrMap().Add("text", XPathLiteralText(input.TokenStream.ToString(
                    	                                                                  input.TreeAdaptor.GetTokenStartIndex(retval.Start),
                    	                                                                  input.TreeAdaptor.GetTokenStopIndex(retval.Start))))
                    	                                                                  .Add("isArg", ( mFunctionArgCount  >  0 ) ) );
                    	         
                    	}

                    }
                    break;
                // A keyword node is matched by xpathKeyword, and its source text is read from the
                // token stream span of that subtree.
                case 20 :
                    // xpathKeyword
                    {
                    	PushFollow(FOLLOW_xpathKeyword_in_step2081);
                    	xpathKeyword101 = xpathKeyword();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	if ( state.backtracking == 0 )
                    	{
                    	    	  // char plus string gives a string, so the keyword is padded with
                    	    	  // one space on each side; "and" becomes " and ", which keeps it
                    	    	  // from running into neighbouring steps.
                    	    	  retval.ST = templateLib.GetInstanceOf("xpathWord",
                    	    									   new STAttrMap().Add("word", ' '+((xpathKeyword101 != null) ? input.TokenStream.ToString(
                    	                                                                  input.TreeAdaptor.GetTokenStartIndex(xpathKeyword101.Start),
                    	                                                                  input.TreeAdaptor.GetTokenStopIndex(xpathKeyword101.Start)) : null)+' '));
                    	         
                    	}

                    }
                    break;
                // Catch-all for any node no other alternative took.
                case 21 :
                    // .
                    {
                    	// The node is read before MatchAny, because after the match LT(1) refers
                    	// to the node that follows.
                    	_p = (CommonTree)input.LT(1);
                    	MatchAny(input); if (state.failed) return retval;
                    	if ( state.backtracking == 0 )
                    	{

                    	    	// steps receives the single tree node itself rather than a list,
                    	    	// so the template renders that node directly.
                    	    	retval.ST = templateLib.GetInstanceOf("xpath",
                    	    									   new STAttrMap().Add("steps", _p));
                    	        
                    	}

                    }
                    break;

            }
        }
        	catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
            // Results are recorded only during speculative passes, keyed by the start index, so a
            // later attempt at the same position can end early through the check at entry.
            if ( state.backtracking > 0 ) 
            {
            	Memoize(input, SEMI_COLON_LIST, step_StartIndex);
            }
        }
        // Reached on success and after a caught error alike; callers tell them apart through
        // state.failed or a null ST.
        return retval;
    }
}
