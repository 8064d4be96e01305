/*
 * Turns an expression subtree of the AST into StringTemplate output by recursive descent over the
 * tree node stream. xpath() looks at the root node type to choose one of thirteen alternatives.
 * Path and value nodes gather the templates of their step children into an "xpath" template. The
 * five arithmetic operators walk two operand subtrees recursively and wrap them with the current
 * xpath context from the ptr scope stack. The six comparisons render both operands and the
 * operator text into one flat "const" string. Templates are built only outside backtracking, and
 * recognition errors are reported and recovered from here rather than thrown to the caller.
 */
using System.Collections;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using Antlr.StringTemplate;

public partial class ptrWalker:TreeParser {

    // $ANTLR start "xpath"
    // ptrWalker.g:216:1: xpath returns [StringTemplate ST] : ( ^( XPATH_EXPR ( step )* ) | ^( VALUE_EXPR ( step )* ) | ^( PLUS l= xpath n= xpath ) | ^( MINUS l= xpath n= xpath ) | ^( DIV l= xpath n= xpath ) | ^( MOD l= xpath n= xpath ) | ^( STAR l= xpath n= xpath ) | ^( op= EQUAL l= xpath n= xpath ) | ^( op= NOTEQUAL l= xpath n= xpath ) | ^( op= GTHAN l= xpath n= xpath ) | ^( op= LTHAN l= xpath n= xpath ) | ^( op= LTE l= xpath n= xpath ) | ^( op= GTE l= xpath n= xpath ) );
    public ptrWalker.xpath_return xpath() // throws RecognitionException [1]
    {   
        // The return object is created before the try so that every early exit and the catch path
        // can return it. Its ST stays null unless an alternative completes with backtracking at
        // zero.
        xpath_return retval = new xpath_return();
        // Records the root node of the subtree this call starts on.
        retval.Start = input.LT(1);

        // Only the comparison alternatives 8 to 13 assign op, and its Text becomes the middle of
        // their "const" text.
        CommonTree op = null;
        // Created on the first step child. For a path or value node with no children it stays
        // null, and that null is what the "xpath" template receives as its steps attribute.
        IList steps = null;
        // l and n receive the left and right operand results of the recursive calls in the binary
        // alternatives.
        ptrWalker.xpath_return l = default(ptrWalker.xpath_return);

        ptrWalker.xpath_return n = default(ptrWalker.xpath_return);

        // step1 and step2 are used only by the path and value alternatives.
        step_return step1 = default(step_return);

        step_return step2 = default(step_return);


        // Any RecognitionException raised below, including the NoViableAltException from the
        // default branch of the first switch, is caught at the end of this method.
        try 
    	{
            // ptrWalker.g:217:2: ( ^( XPATH_EXPR ( step )* ) | ^( VALUE_EXPR ( step )* ) | ^( PLUS l= xpath n= xpath ) | ^( MINUS l= xpath n= xpath ) | ^( DIV l= xpath n= xpath ) | ^( MOD l= xpath n= xpath ) | ^( STAR l= xpath n= xpath ) | ^( op= EQUAL l= xpath n= xpath ) | ^( op= NOTEQUAL l= xpath n= xpath ) | ^( op= GTHAN l= xpath n= xpath ) | ^( op= LTHAN l= xpath n= xpath ) | ^( op= LTE l= xpath n= xpath ) | ^( op= GTE l= xpath n= xpath ) )
            int alt5 = 13;
            // Only one token of lookahead is needed, because every alternative starts with a
            // distinct root node type, such as the XPATH_EXPR and VALUE_EXPR roots of cases 1
            // and 2.
            switch ( input.LA(1) ) 
            {
            case XPATH_EXPR:
            	{
                alt5 = 1;
                }
                break;
            case VALUE_EXPR:
            	{
                alt5 = 2;
                }
                break;
            case PLUS:
            	{
                alt5 = 3;
                }
                break;
            case MINUS:
            	{
                alt5 = 4;
                }
                break;
            case DIV:
            	{
                alt5 = 5;
                }
                break;
            case MOD:
            	{
                alt5 = 6;
                }
                break;
            case STAR:
            	{
                alt5 = 7;
                }
                break;
            case EQUAL:
            	{
                alt5 = 8;
                }
                break;
            case NOTEQUAL:
            	{
                alt5 = 9;
                }
                break;
            case GTHAN:
            	{
                alt5 = 10;
                }
                break;
            case LTHAN:
            	{
                alt5 = 11;
                }
                break;
            case LTE:
            	{
                alt5 = 12;
                }
                break;
            case GTE:
            	{
                alt5 = 13;
                }
                break;
            	default:
            	    // While backtracking, failure is signalled through state.failed instead of an
            	    // exception, so a speculating caller can abandon this path without any error
            	    // being reported.
            	    if (state.backtracking > 0) {state.failed = true; return retval;}
            	    // Outside backtracking the exception is thrown here and caught by this
            	    // method's own catch, so the caller never sees it.
            	    NoViableAltException nvae_d5s0 =
            	        new NoViableAltException("", 18, 0, input);

            	    throw nvae_d5s0;
            }

            // The first switch only looked at the root type without consuming anything; this
            // switch performs the matching for the chosen alternative.
            switch (alt5) 
            {
                case 1 :
                    // ptrWalker.g:218:3: ^( XPATH_EXPR ( step )* )
                    {
                    	Match(input,XPATH_EXPR,FOLLOW_XPATH_EXPR_in_xpath1021); if (state.failed) return retval;
                    	// A DOWN marker is present only when the node has children. A bare
                    	// XPATH_EXPR therefore skips the loop and builds its template with steps
                    	// still null.
                    	if ( input.LA(1) == TokenTypes.Down ) 
                    	{
                    	    Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	    // ptrWalker.g:218:16: ( step )*
                    	    do 
                    	    {
                    	        int alt1 = 2;
                    	        int LA1_0 = input.LA(1);

                    	        // Any token type from 4 to WS starts another step, so the loop
                    	        // takes every child until it reaches the UP marker. A child type
                    	        // outside this range also ends the loop, and then the UP match
                    	        // that follows fails.
                    	        if ( ((LA1_0 >= 4 && LA1_0 <= WS)) )
                    	        {
                    	            alt1 = 1;
                    	        }

                    	        if (alt1 != 1) break;

                    	        // ptrWalker.g:0:0: step
                    	        PushFollow(FOLLOW_step_in_xpath1026);
                    	        step1 = step();
                    	        state._fsp--;
                    	        // If the step rule failed while backtracking, the failure is
                    	        // passed straight up without building anything.
                    	        if (state.failed) return retval;
                    	        if (steps is null ) steps = new ArrayList();
                    	        // The step's Template, not an ST field, is stored, and order is
                    	        // preserved. For example, three step children give a list of three
                    	        // templates in tree order.
                    	        steps.Add(step1.Template);
                    	    } while (true);

                    		// The UP marker closes the child list. It is reached only after the
                    		// loop has taken every child that starts a step.
                    		Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	    
                    	}

                    	// Output is built only when not backtracking, so speculative passes over
                    	// the same subtree produce no templates.
                    	if ( state.backtracking == 0 ) 
                    	{
                    	  // Both the XPATH_EXPR and VALUE_EXPR roots use the same "xpath" template
                    	  // with the same single attribute, so they render identically.
                    	  retval.ST = templateLib.GetInstanceOf("xpath",new STAttrMap().Add("steps", steps) );
                    	}

                    }
                    break;
                case 2 :
                    // ptrWalker.g:220:3: ^( VALUE_EXPR ( step )* )
                    {
                    	// This alternative repeats the path alternative step for step. Only the
                    	// root token and the follow-set names differ.
                    	Match(input,VALUE_EXPR,FOLLOW_VALUE_EXPR_in_xpath1046); if (state.failed) return retval;
                    	if ( input.LA(1) == TokenTypes.Down ) 
                    	{
                    	    Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	    // ptrWalker.g:220:21: ( step )*
                    	    do 
                    	    {
                    	        int alt2 = 2;
                    	        int LA2_0 = input.LA(1);

                    	        if ( ((LA2_0 >= 4 && LA2_0 <= WS)) )
                    	        {
                    	            alt2 = 1;
                    	        }

                    	        if (alt2 != 1) break;

                    	        // ptrWalker.g:0:0: step
                    	        PushFollow(FOLLOW_step_in_xpath1051);
                    	        step2 = step();
                    	        state._fsp--;
                    	        if (state.failed) return retval;
                    	        // Only one alternative runs per call, so the steps list never
                    	        // mixes children from both root types.
                    	        if (steps is null ) steps = new ArrayList();
                    	        steps.Add(step2.Template);
                    	    } while (true);

                    		Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	    
                    	}

                    	if ( state.backtracking == 0 ) 
                    	{
                    	  retval.ST = templateLib.GetInstanceOf("xpath",new STAttrMap().Add("steps", steps) );
                    	}

                    }
                    break;
                case 3 :
                    // ptrWalker.g:222:3: ^( PLUS l= xpath n= xpath )
                    {
                    	Match(input,PLUS,FOLLOW_PLUS_in_xpath1071); if (state.failed) return retval;

                    	// Unlike the path and value nodes, binary operators require DOWN
                    	// unconditionally. An operator node without children fails this match.
                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1075);
                    	// The left operand is walked first, then the right, in child order. Each
                    	// recursive call consumes one whole subtree and leaves the stream at the
                    	// next sibling.
                    	l = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1079);
                    	n = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	// After two operands the next marker must be UP, so an operator node with
                    	// a third child fails here.
                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 ) 
                    	{
                    	  // The ctx attribute comes from the top of the xpathCtx stack of the
                    	  // innermost ptr scope. It is only peeked, so neither stack changes, but
                    	  // an enclosing rule must have pushed entries onto both before this runs.
                    	  // An operand whose call recovered from an error contributes a null ST.
                    	  retval.ST = templateLib.GetInstanceOf("addExpr", new STAttrMap().Add("ctx", ((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()).Add("left", ((l != null) ? l.ST : default(StringTemplate))).Add("right", ((n != null) ? n.ST : default(StringTemplate))));
                    	}

                    }
                    break;
                case 4 :
                    // ptrWalker.g:224:3: ^( MINUS l= xpath n= xpath )
                    {
                    	Match(input,MINUS,FOLLOW_MINUS_in_xpath1107); if (state.failed) return retval;

                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1111);
                    	l = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1115);
                    	n = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 ) 
                    	{
                    	  // The ctx, left and right attributes are the same as for addExpr, so
                    	  // each arithmetic template must accept those three names; only the
                    	  // template name changes.
                    	  retval.ST = templateLib.GetInstanceOf("subtractExpr", new STAttrMap().Add("ctx", ((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()).Add("left", ((l != null) ? l.ST : default(StringTemplate))).Add("right", ((n != null) ? n.ST : default(StringTemplate))));
                    	}

                    }
                    break;
                case 5 :
                    // ptrWalker.g:226:3: ^( DIV l= xpath n= xpath )
                    {
                    	Match(input,DIV,FOLLOW_DIV_in_xpath1143); if (state.failed) return retval;

                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1147);
                    	l = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1151);
                    	n = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 ) 
                    	{
                    	  // The DIV root maps to the divideExpr template with the same three
                    	  // attributes.
                    	  retval.ST = templateLib.GetInstanceOf("divideExpr", new STAttrMap().Add("ctx", ((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()).Add("left", ((l != null) ? l.ST : default(StringTemplate))).Add("right", ((n != null) ? n.ST : default(StringTemplate))));
                    	}

                    }
                    break;
                case 6 :
                    // ptrWalker.g:228:3: ^( MOD l= xpath n= xpath )
                    {
                    	Match(input,MOD,FOLLOW_MOD_in_xpath1179); if (state.failed) return retval;

                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1183);
                    	l = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1187);
                    	n = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 ) 
                    	{
                    	  // The MOD root maps to the modExpr template.
                    	  retval.ST = templateLib.GetInstanceOf("modExpr", new STAttrMap().Add("ctx", ((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()).Add("left", ((l != null) ? l.ST : default(StringTemplate))).Add("right", ((n != null) ? n.ST : default(StringTemplate))));
                    	}

                    }
                    break;
                case 7 :
                    // ptrWalker.g:230:3: ^( STAR l= xpath n= xpath )
                    {
                    	// The STAR root is treated as the multiplication operator and maps to
                    	// multExpr below.
                    	Match(input,STAR,FOLLOW_STAR_in_xpath1215); if (state.failed) return retval;

                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1219);
                    	l = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1223);
                    	n = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 ) 
                    	{
                    	  retval.ST = templateLib.GetInstanceOf("multExpr", new STAttrMap().Add("ctx", ((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek()).Add("left", ((l != null) ? l.ST : default(StringTemplate))).Add("right", ((n != null) ? n.ST : default(StringTemplate))));
                    	}

                    }
                    break;
                case 8 :
                    // ptrWalker.g:232:3: ^(op= EQUAL l= xpath n= xpath )
                    {
                    	// Match returns the matched node, so casting it to CommonTree keeps the
                    	// operator's Text for the output.
                    	op=(CommonTree)Match(input,EQUAL,FOLLOW_EQUAL_in_xpath1253); if (state.failed) return retval;

                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1257);
                    	l = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1261);
                    	n = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 ) 
                    	{
                    	  // The + operator concatenates as strings, so both operand templates are
                    	  // rendered at this point and "const" receives plain text with no ctx. A
                    	  // null ST or null op text adds nothing. For example, operands rendering
                    	  // as "x" and "1" with operator text "=" give "x=1", with no spaces
                    	  // inserted.
                    	  retval.ST = templateLib.GetInstanceOf("const", new STAttrMap().Add("text", ((l != null) ? l.ST : default(StringTemplate)) + ((op!=null) ? op.Text : null) + ((n != null) ? n.ST : default(StringTemplate))));
                    	}

                    }
                    break;
                case 9 :
                    // ptrWalker.g:234:3: ^(op= NOTEQUAL l= xpath n= xpath )
                    {
                    	// NOTEQUAL follows the EQUAL alternative exactly, and the difference
                    	// reaches the output only through op.Text.
                    	op=(CommonTree)Match(input,NOTEQUAL,FOLLOW_NOTEQUAL_in_xpath1281); if (state.failed) return retval;

                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1285);
                    	l = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1289);
                    	n = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 ) 
                    	{
                    	  retval.ST = templateLib.GetInstanceOf("const", new STAttrMap().Add("text", ((l != null) ? l.ST : default(StringTemplate)) + ((op!=null) ? op.Text : null) + ((n != null) ? n.ST : default(StringTemplate))));
                    	}

                    }
                    break;
                case 10 :
                    // ptrWalker.g:236:3: ^(op= GTHAN l= xpath n= xpath )
                    {
                    	// The four relational alternatives from here on share one shape: capture
                    	// the operator node, walk two operands, and concatenate their rendered
                    	// text around the operator text.
                    	op=(CommonTree)Match(input,GTHAN,FOLLOW_GTHAN_in_xpath1309); if (state.failed) return retval;

                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1313);
                    	l = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1317);
                    	n = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 ) 
                    	{
                    	  retval.ST = templateLib.GetInstanceOf("const", new STAttrMap().Add("text", ((l != null) ? l.ST : default(StringTemplate)) + ((op!=null) ? op.Text : null) + ((n != null) ? n.ST : default(StringTemplate))));
                    	}

                    }
                    break;
                case 11 :
                    // ptrWalker.g:238:3: ^(op= LTHAN l= xpath n= xpath )
                    {
                    	op=(CommonTree)Match(input,LTHAN,FOLLOW_LTHAN_in_xpath1337); if (state.failed) return retval;

                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1341);
                    	l = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1345);
                    	n = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 ) 
                    	{
                    	  retval.ST = templateLib.GetInstanceOf("const", new STAttrMap().Add("text", ((l != null) ? l.ST : default(StringTemplate)) + ((op!=null) ? op.Text : null) + ((n != null) ? n.ST : default(StringTemplate))));
                    	}

                    }
                    break;
                case 12 :
                    // ptrWalker.g:240:3: ^(op= LTE l= xpath n= xpath )
                    {
                    	op=(CommonTree)Match(input,LTE,FOLLOW_LTE_in_xpath1365); if (state.failed) return retval;

                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1369);
                    	l = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1373);
                    	n = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 ) 
                    	{
                    	  retval.ST = templateLib.GetInstanceOf("const", new STAttrMap().Add("text", ((l != null) ? l.ST : default(StringTemplate)) + ((op!=null) ? op.Text : null) + ((n != null) ? n.ST : default(StringTemplate))));
                    	}

                    }
                    break;
                case 13 :
                    // ptrWalker.g:242:3: ^(op= GTE l= xpath n= xpath )
                    {
                    	op=(CommonTree)Match(input,GTE,FOLLOW_GTE_in_xpath1393); if (state.failed) return retval;

                    	Match(input, TokenTypes.Down, null); if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1397);
                    	l = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;
                    	PushFollow(FOLLOW_xpath_in_xpath1401);
                    	n = xpath();
                    	state._fsp--;
                    	if (state.failed) return retval;

                    	Match(input, TokenTypes.Up, null); if (state.failed) return retval;
                    	if ( state.backtracking == 0 ) 
                    	{
                    	  // As in the other comparisons, the text is fixed once built, so later
                    	  // changes to the operand templates do not affect it.
                    	  retval.ST = templateLib.GetInstanceOf("const", new STAttrMap().Add("text", ((l != null) ? l.ST : default(StringTemplate)) + ((op!=null) ? op.Text : null) + ((n != null) ? n.ST : default(StringTemplate))));
                    	}

                    }
                    break;

            }
        }
        	
            catch (RecognitionException re) 
    	{
            // Reports the error without rethrowing, so one malformed subtree does not stop the
            // walk of the rest of the tree.
            ReportError(re);
            // Recover moves the input past the problem so the caller can continue. The retval
            // returned below then usually has a null ST, which a parent operator passes on as a
            // null operand.
            Recover(input, re);
        }
        // On success retval.ST holds the built template; after a backtracking failure state.failed
        // tells the caller to discard it.
        return retval;
    }
    // $ANTLR end "xpath"
}
