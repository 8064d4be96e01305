    /*
     * Walks the then, else, else-if and print subtrees of the tree and turns each one into a
     * StringTemplate from templateLib, stored in the rule's ST. Most methods match a root token,
     * step into its children through DOWN and UP when there are any, call the other rules for
     * those children, and collect their results before they pick a template. thenExpr and elseExpr
     * collect expr results, and elseIfExpr pairs an xpath test with a thenExpr. printExpr and
     * printFormatExpr collect printTarget results, and printTarget sends each one on to printXpath
     * or printConst. Templates are built only when state.backtracking is zero. elseIfExpr and
     * printXpath read the current xpath context from ptr_stack, so an enclosing rule must have
     * pushed one.
     */
    using System.Collections;
    using System.Collections.Generic;
    using Antlr.Runtime;
    using Antlr.Runtime.Collections;

    using Antlr.Runtime.Tree;
    using StringTemplate = Antlr.StringTemplate.StringTemplate;
    using StringTemplateGroup = Antlr.StringTemplate.StringTemplateGroup;

    #pragma warning disable 168, 219
    #pragma warning disable 162

    public partial class ptrWalker : global::Antlr.Runtime.Tree.TreeParser
    {
        // $ANTLR start "thenExpr"
        // ptrWalker.g:316:1: thenExpr : THEN_UPPER ( ( expr )+ )? ;
        public ptrWalker.thenExpr_return thenExpr() // throws RecognitionException [1]
        {   
            // Matches a THEN_UPPER node and its optional children. It collects each expr result's
            // Template, in order, into exp and wraps that list in the stmt template. A THEN_UPPER
            // node with no children leaves exp null, so the template's s attribute is null rather
            // than an empty list.
            ptrWalker.thenExpr_return retval = new ptrWalker.thenExpr_return();
            // Start is set before any matching, so it names the THEN_UPPER node even if a later
            // Match fails.
            retval.Start = input.LT(1);

            // exp is created on the first child, so it stays null unless at least one expr is
            // walked.
            IList exp = null;
            ptrWalker.expr_return expr1 = default(ptrWalker.expr_return);
            expr1 = default(ptrWalker.expr_return);

            try 
            {
                // ptrWalker.g:316:9: ( THEN_UPPER ( ( expr )+ )? )
                // ptrWalker.g:316:11: THEN_UPPER ( ( expr )+ )?
                {
                    // While backtracking, a mismatch sets state.failed instead of throwing. Each
                    // of these checks then returns retval at once, with ST not yet set.
                    Match(input, THEN_UPPER, FOLLOW_THEN_UPPER_in_thenExpr649); if (state.failed) return retval;

                    // ptrWalker.g:316:22: ( ( expr )+ )?
                    int alt3 = 2;
                    int LA3_0 = input.LA(1);

                    // A DOWN right after the THEN_UPPER node means the node has children. Any
                    // other next token means it is a leaf, and the child block is skipped.
                    if ( (LA3_0 == DOWN) )
                    {
                        alt3 = 1;
                    }
                    switch (alt3) 
                    {
                        case 1 :
                            // ptrWalker.g:316:23: ( expr )+
                            {
                                Match(input, DOWN, null); if (state.failed) return retval;
                                // Keeps walking children while the next node begins an expression.
                                // A node of any other type ends the loop, and that node must be
                                // the UP that closes the children.
                                while (true) 
                                {
                                    int alt2 = 2;
                                    int LA2_0 = input.LA(1);

                                    // Ranges such as XPATH_EXPR..VALUE_EXPR rely on the numeric
                                    // order of the token type constants. Renumbering or inserting
                                    // token types changes which nodes count as expressions.
                                    if ( ((LA2_0 >= XPATH_EXPR && LA2_0 <= VALUE_EXPR) || (LA2_0 >= INCLUDE && LA2_0 <= SELECT) || LA2_0 == ITERATE || LA2_0 == IF_UPPER || LA2_0 == PRINT || (LA2_0 >= PRINTMETADATA && LA2_0 <= PRINTFORMAT) || (LA2_0 >= PLUS && LA2_0 <= MINUS) || (LA2_0 >= EQUAL && LA2_0 <= GTE) || (LA2_0 >= DIV && LA2_0 <= STAR)) )
                                    {
                                        alt2 = 1;
                                    }

                                    if ( alt2 != 1 ) break;

                                    // PushFollow and the decrement of state._fsp must stay paired
                                    // around every sub-rule call, because error recovery inside
                                    // expr uses the pushed follow set.
                                    PushFollow(FOLLOW_expr_in_thenExpr654);
                                    expr1 = expr();
                                    state._fsp--;
                                    if (state.failed) return retval;
                                    if (exp == null) exp = new ArrayList();
                                    // Results are added in tree order. The whole list goes in as
                                    // one attribute, so stmt receives every statement of the
                                    // branch.
                                    exp.Add(expr1.Template);
                                }

                                // Matching UP brings the walk back to the THEN_UPPER level, so the
                                // caller goes on with the next sibling.
                                Match(input, UP, null); if (state.failed) return retval;

                            }
                            break;

                    }


                    // Output is built only when not speculating. During backtracking the rule only
                    // tests whether the subtree matches.
                    if ( state.backtracking == 0 )
                    {
                      retval.ST = templateLib.GetInstanceOf("stmt", new STAttrMap().Add("s", exp));
                    }
                }
            }
            catch (RecognitionException re) 
            {
                // A mismatch in this rule's own Match calls lands here when not backtracking.
                // After it is reported and the input is resynchronised, retval is returned, and ST
                // stays unset if the failure came before the template step.
                ReportError(re);
                Recover(input,re);

            }
            return retval;
        }
        // $ANTLR end "thenExpr"

        // $ANTLR start "elseExpr"
        // ptrWalker.g:317:1: elseExpr : ELSE_UPPER ( ( expr )+ )? ;
        public ptrWalker.elseExpr_return elseExpr() // throws RecognitionException [1]
        {   
            // Walks an ELSE_UPPER node in the same way thenExpr walks THEN_UPPER, but passes the
            // collected expr results to the elseStmt template. A childless ELSE_UPPER gives
            // elseStmt a null s.
            ptrWalker.elseExpr_return retval = new ptrWalker.elseExpr_return();
            retval.Start = input.LT(1);

            IList exp = null;
            ptrWalker.expr_return expr2 = default(ptrWalker.expr_return);
            expr2 = default(ptrWalker.expr_return);

            try 
            {
                // ptrWalker.g:317:9: ( ELSE_UPPER ( ( expr )+ )? )
                // ptrWalker.g:317:11: ELSE_UPPER ( ( expr )+ )?
                {
                    Match(input, ELSE_UPPER, FOLLOW_ELSE_UPPER_in_elseExpr681); if (state.failed) return retval;

                    // ptrWalker.g:317:22: ( ( expr )+ )?
                    int alt5 = 2;
                    int LA5_0 = input.LA(1);

                    // DOWN here means the ELSE_UPPER node has children. Otherwise the node is a
                    // leaf, and only the template step follows.
                    if ( (LA5_0 == DOWN) )
                    {
                        alt5 = 1;
                    }
                    switch (alt5) 
                    {
                        case 1 :
                            // ptrWalker.g:317:23: ( expr )+
                            {
                                Match(input, DOWN, null); if (state.failed) return retval;
                                while (true) 
                                {
                                    int alt4 = 2;
                                    int LA4_0 = input.LA(1);

                                    // This is the same expression set that thenExpr tests, and
                                    // both must list every token type that can begin expr. If one
                                    // is missing, such a node ends the loop and the UP match then
                                    // fails on it.
                                    if ( ((LA4_0 >= XPATH_EXPR && LA4_0 <= VALUE_EXPR) || (LA4_0 >= INCLUDE && LA4_0 <= SELECT) || LA4_0 == ITERATE || LA4_0 == IF_UPPER || LA4_0 == PRINT || (LA4_0 >= PRINTMETADATA && LA4_0 <= PRINTFORMAT) || (LA4_0 >= PLUS && LA4_0 <= MINUS) || (LA4_0 >= EQUAL && LA4_0 <= GTE) || (LA4_0 >= DIV && LA4_0 <= STAR)) )
                                    {
                                        alt4 = 1;
                                    }

                                    if ( alt4 != 1 ) break;

                                    PushFollow(FOLLOW_expr_in_elseExpr686);
                                    expr2 = expr();
                                    state._fsp--;
                                    if (state.failed) return retval;
                                    if (exp == null) exp = new ArrayList();
                                    // The Template of each else statement is appended in tree
                                    // order.
                                    exp.Add(expr2.Template);
                                }

                                Match(input, UP, null); if (state.failed) return retval;

                            }
                            break;

                    }


                    // As in thenExpr, the template is skipped during speculative matching.
                    if ( state.backtracking == 0 )
                    {
                      retval.ST = templateLib.GetInstanceOf("elseStmt", new STAttrMap().Add("s", exp));
                    }
                }
            }
            catch (RecognitionException re) 
            {
                ReportError(re);
                Recover(input,re);

            }
            return retval;
        }
        // $ANTLR end "elseExpr"

        // $ANTLR start "elseIfExpr"
        // ptrWalker.g:318:1: elseIfExpr : ELSEIF xpath thenExpr ;
        public ptrWalker.elseIfExpr_return elseIfExpr() // throws RecognitionException [1]
        {   
            // Walks an ELSEIF node whose children are an xpath test followed by a THEN_UPPER
            // subtree. It combines the test, the then branch and the current xpath context into
            // the elseifStmt template. Unlike thenExpr, children are required here: an ELSEIF leaf
            // fails at the DOWN match.
            ptrWalker.elseIfExpr_return retval = new ptrWalker.elseIfExpr_return();
            retval.Start = input.LT(1);

            ptrWalker.xpath_return xpath3 = default(ptrWalker.xpath_return);
            ptrWalker.thenExpr_return thenExpr4 = default(ptrWalker.thenExpr_return);

            try 
            {
                // ptrWalker.g:318:11: ( ELSEIF xpath thenExpr )
                // ptrWalker.g:318:13: ELSEIF xpath thenExpr
                {
                    Match(input, ELSEIF, FOLLOW_ELSEIF_in_elseIfExpr714); if (state.failed) return retval;
                    Match(input, DOWN, null); if (state.failed) return retval;
                    // The test must be the first child, because xpath is called before thenExpr
                    // with no lookahead check.
                    PushFollow(FOLLOW_xpath_in_elseIfExpr716);
                    xpath3 = xpath();
                    state._fsp--;
                    if (state.failed) return retval;
                    PushFollow(FOLLOW_thenExpr_in_elseIfExpr718);
                    // thenExpr matches the THEN_UPPER node itself, so the then subtree must be the
                    // second child and the last one before UP.
                    thenExpr4 = thenExpr();
                    state._fsp--;
                    if (state.failed) return retval;
                    Match(input, UP, null); if (state.failed) return retval;
                    if ( state.backtracking == 0 )
                    {
                      // ctx is the top of the xpath context stack in the current ptr scope. It is
                      // peeked, not popped, so later siblings still see the same context. The null
                      // checks pass null into the template rather than dereferencing a missing
                      // result.
                      retval.ST = templateLib.GetInstanceOf("elseifStmt", new STAttrMap().Add("ctx", ((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek() ).Add("test", xpath3 != null ? xpath3.ST : null).Add("then", thenExpr4 != null ? thenExpr4.ST : null));
                    }

                }
            }
            catch (RecognitionException re) 
            {
                ReportError(re);
                Recover(input,re);

            }
            return retval;
        }
        // $ANTLR end "elseIfExpr"

        // $ANTLR start "printExpr"
        // ptrWalker.g:319:1: printExpr : PRINT ( ( printTarget )+ )? ;
        public ptrWalker.printExpr_return printExpr() // throws RecognitionException [1]
        {   
            // Walks a PRINT node and its optional children. It collects each printTarget's
            // Template into exp for the printStmt template's exp attribute, and a bare PRINT gives
            // a null exp.
            ptrWalker.printExpr_return retval = new ptrWalker.printExpr_return();
            retval.Start = input.LT(1);

            IList exp = null;
            ptrWalker.printTarget_return printTarget5 = default(ptrWalker.printTarget_return);
            printTarget5 = default(ptrWalker.printTarget_return);

            try 
            {
                // ptrWalker.g:319:10: ( PRINT ( ( printTarget )+ )? )
                // ptrWalker.g:319:12: PRINT ( ( printTarget )+ )?
                {
                    Match(input, PRINT, FOLLOW_PRINT_in_printExpr761); if (state.failed) return retval;

                    // ptrWalker.g:319:18: ( ( printTarget )+ )?
                    int alt7 = 2;
                    int LA7_0 = input.LA(1);

                    // DOWN means the PRINT node has print targets below it. A leaf PRINT goes
                    // straight to the template step.
                    if ( (LA7_0 == DOWN) )
                    {
                        alt7 = 1;
                    }
                    switch (alt7) 
                    {
                        case 1 :
                            // ptrWalker.g:319:19: ( printTarget )+
                            {
                                Match(input, DOWN, null); if (state.failed) return retval;
                                while (true) 
                                {
                                    int alt6 = 2;
                                    int LA6_0 = input.LA(1);

                                    // This set is the union of the two sets printTarget uses to
                                    // choose printXpath or printConst, so every node accepted here
                                    // is one that printTarget can dispatch. COMMA is tested on its
                                    // own, apart from the STRING..DOCSEQUENCETOTAL range.
                                    if ( ((LA6_0 >= XPATH_EXPR && LA6_0 <= VALUE_EXPR) || (LA6_0 >= STRING && LA6_0 <= DOCSEQUENCETOTAL) || LA6_0 == COMMA || (LA6_0 >= PLUS && LA6_0 <= MINUS) || (LA6_0 >= EQUAL && LA6_0 <= GTE) || (LA6_0 >= DIV && LA6_0 <= STAR)) )
                                    {
                                        alt6 = 1;
                                    }

                                    if ( alt6 != 1 ) break;

                                    // For example, a PRINT with children STRING, COMMA and
                                    // XPATH_EXPR calls printTarget three times, and exp holds
                                    // three templates in that order.
                                    PushFollow(FOLLOW_printTarget_in_printExpr766);
                                    printTarget5 = printTarget();
                                    state._fsp--;
                                    if (state.failed) return retval;
                                    if (exp == null) exp = new ArrayList();
                                    exp.Add(printTarget5.Template);
                                }

                                // UP closes the PRINT node's children, and it is matched only when
                                // DOWN was matched.
                                Match(input, UP, null); if (state.failed) return retval;

                            }
                            break;

                    }


                    if ( state.backtracking == 0 )
                    {
                      retval.ST = templateLib.GetInstanceOf("printStmt", new STAttrMap().Add("exp", exp));
                    }
                }
            }
            catch (RecognitionException re) 
            {
                ReportError(re);
                Recover(input,re);

            }
            return retval;
        }
        // $ANTLR end "printExpr"

        // $ANTLR start "printFormatExpr"
        // ptrWalker.g:320:1: printFormatExpr : PRINTFORMAT step ( printTarget )+ ;
        public ptrWalker.printFormatExpr_return printFormatExpr() // throws RecognitionException [1]
        {   
            // Walks a PRINTFORMAT node whose first child is a step holding the format and whose
            // later children are print targets. It builds printFormatStmt from the format text and
            // the collected targets. Unlike printExpr, children are required, because DOWN is
            // matched without a lookahead test.
            ptrWalker.printFormatExpr_return retval = new ptrWalker.printFormatExpr_return();
            retval.Start = input.LT(1);

            IList exp = null;
            ptrWalker.step_return step6 = default(ptrWalker.step_return);
            ptrWalker.printTarget_return printTarget7 = default(ptrWalker.printTarget_return);
            printTarget7 = default(ptrWalker.printTarget_return);

            try 
            {
                // ptrWalker.g:320:17: ( PRINTFORMAT step ( printTarget )+ )
                // ptrWalker.g:320:19: PRINTFORMAT step ( printTarget )+
                {
                    Match(input, PRINTFORMAT, FOLLOW_PRINTFORMAT_in_printFormatExpr795); if (state.failed) return retval;
                    Match(input, DOWN, null); if (state.failed) return retval;
                    PushFollow(FOLLOW_step_in_printFormatExpr799);
                    // step is walked only for its position in the tree. Its template is not used,
                    // and the format is read from the tokens under the step's start node.
                    step6 = step();
                    state._fsp--;
                    if (state.failed) return retval;
                    // If the step is followed directly by UP, the loop ends at once and exp stays
                    // null.
                    while (true) 
                    {
                        int alt8 = 2;
                        int LA8_0 = input.LA(1);

                        // This is the same target set printExpr uses, so a print target accepted
                        // by one is accepted by the other.
                        if ( ((LA8_0 >= XPATH_EXPR && LA8_0 <= VALUE_EXPR) || (LA8_0 >= STRING && LA8_0 <= DOCSEQUENCETOTAL) || LA8_0 == COMMA || (LA8_0 >= PLUS && LA8_0 <= MINUS) || (LA8_0 >= EQUAL && LA8_0 <= GTE) || (LA8_0 >= DIV && LA8_0 <= STAR)) )
                        {
                            alt8 = 1;
                        }

                        if ( alt8 != 1 ) break;

                        PushFollow(FOLLOW_printTarget_in_printFormatExpr804);
                        printTarget7 = printTarget();
                        state._fsp--;
                        if (state.failed) return retval;
                        if (exp == null) exp = new ArrayList();
                        exp.Add(printTarget7.Template);
                    }

                    Match(input, UP, null); if (state.failed) return retval;
                    if ( state.backtracking == 0 )
                    {
                      // The slice runs from the start to the stop token index recorded on
                      // step6.Start. The text is therefore read from the token stream as written,
                      // not rebuilt from the tree.
                      string format = (step6 != null) ? input.TokenStream.ToString(
                        input.TreeAdaptor.GetTokenStartIndex(step6.Start),
                        input.TreeAdaptor.GetTokenStopIndex(step6.Start)) : null;
                      // The format text is the raw token text of the step node, quotes included;
                      // LiteralText gives its value as C# string text, so "\"0.00\"" becomes 0.00.
                      // A format of fewer than two characters throws ArgumentOutOfRangeException
                      // here, and that exception is not a RecognitionException, so the catch
                      // below does not handle it.
                      retval.ST = templateLib.GetInstanceOf("printFormatStmt", new STAttrMap().Add("format", LiteralText(format)).Add("exp", exp));
                    }

                }
            }
            catch (RecognitionException re) 
            {
                ReportError(re);
                Recover(input,re);

            }
            return retval;
        }
        // $ANTLR end "printFormatExpr"

        // $ANTLR start "printTarget"
        // ptrWalker.g:321:1: printTarget : ( printXpath | printConst );
        public ptrWalker.printTarget_return printTarget() // throws RecognitionException [1]
        {   
            // Picks printXpath for expression and operator nodes and printConst for STRING through
            // DOCSEQUENCETOTAL and COMMA, judging only by the type of the next node. It then wraps
            // the chosen rule's template in stmt.
            ptrWalker.printTarget_return retval = new ptrWalker.printTarget_return();
            retval.Start = input.LT(1);

            ptrWalker.printXpath_return printXpath8 = default(ptrWalker.printXpath_return);
            ptrWalker.printConst_return printConst9 = default(ptrWalker.printConst_return);


            try 
            {
                // ptrWalker.g:321:11: ( printXpath | printConst )
                int alt9 = 2;
                int LA9_0 = input.LA(1);

                // The two tests do not overlap, so a node type leads to exactly one alternative or
                // to the error branch.
                if ( ((LA9_0 >= XPATH_EXPR && LA9_0 <= VALUE_EXPR) || (LA9_0 >= PLUS && LA9_0 <= MINUS) || (LA9_0 >= EQUAL && LA9_0 <= GTE) || (LA9_0 >= DIV && LA9_0 <= STAR)) )
                {
                    alt9 = 1;
                }
                else if ( ((LA9_0 >= STRING && LA9_0 <= DOCSEQUENCETOTAL) || LA9_0 == COMMA) )
                {
                    alt9 = 2;
                }
                else 
                {
                    // While backtracking, an unknown node type only marks failure. Otherwise the
                    // NoViableAltException, which is a RecognitionException, is caught below and
                    // reported, and retval comes back without ST.
                    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
                    NoViableAltException nvae_d9s0 =
                        new NoViableAltException("", 14, 0, input);

                    throw nvae_d9s0;
                }
                switch (alt9) 
                {
                    case 1 :
                        // ptrWalker.g:321:13: printXpath
                        {
                            PushFollow(FOLLOW_printXpath_in_printTarget835);
                            printXpath8 = printXpath();
                            state._fsp--;
                            if (state.failed) return retval;
                            if ( state.backtracking == 0 )
                            {
                              // The child's ST is wrapped here, not its Template. A null child ST
                              // gives stmt a null s.
                              retval.ST = templateLib.GetInstanceOf("stmt", new STAttrMap().Add("s", printXpath8 != null ? printXpath8.ST : null));
                            }

                        }
                        break;
                    case 2 :
                        // ptrWalker.g:322:12: printConst
                        {
                            PushFollow(FOLLOW_printConst_in_printTarget851);
                            printConst9 = printConst();
                            state._fsp--;
                            if (state.failed) return retval;
                            if ( state.backtracking == 0 )
                            {
                              retval.ST = templateLib.GetInstanceOf("stmt", new STAttrMap().Add("s", printConst9 != null ? printConst9.ST : null));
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
            return retval;
        }
        // $ANTLR end "printTarget"

        // $ANTLR start "printXpath"
        // ptrWalker.g:324:1: printXpath : xpath ;
        public ptrWalker.printXpath_return printXpath() // throws RecognitionException [1]
        {   
            // Walks one xpath expression and builds the printXpath template from the xpath's
            // template and the current xpath context. The context is peeked from the top of
            // ptr_stack's scope, so it stays in place for the next target.
            ptrWalker.printXpath_return retval = new ptrWalker.printXpath_return();
            retval.Start = input.LT(1);

            ptrWalker.xpath_return xpath10 = default(ptrWalker.xpath_return);

            try 
            {
                // ptrWalker.g:324:11: ( xpath )
                // ptrWalker.g:324:13: xpath
                {
                    PushFollow(FOLLOW_xpath_in_printXpath875);
                    xpath10 = xpath();
                    state._fsp--;
                    if (state.failed) return retval;
                    if ( state.backtracking == 0 )
                    {
                      // The context is read after xpath returns, so anything xpath pushes onto
                      // xpathCtx and leaves there would be what this template sees.
                      retval.ST = templateLib.GetInstanceOf("printXpath", new STAttrMap().Add("ctx", ((ptr_scope)ptr_stack.Peek()).xpathCtx.Peek() ).Add("xpath", xpath10 != null ? xpath10.ST : null));
                    }

                }
            }
            catch (RecognitionException re) 
            {
                ReportError(re);
                Recover(input,re);

            }
            return retval;
        }
        // $ANTLR end "printXpath"

        // $ANTLR start "printConst"
        // ptrWalker.g:325:1: printConst : ( STRING | RETURN_UPPER | COMMA | DOCSEQUENCE | DOCSEQUENCETOTAL );
        public ptrWalker.printConst_return printConst() // throws RecognitionException [1]
        {   
            // Maps a single leaf token to an output template. A STRING goes to
            // stringLiteralInPrint with its text; RETURN_UPPER, COMMA, DOCSEQUENCE and
            // DOCSEQUENCETOTAL go to the return, comma, docsequence and docsequencetotal
            // templates, which take no attributes.
            ptrWalker.printConst_return retval = new ptrWalker.printConst_return();
            retval.Start = input.LT(1);

            try 
            {
                // ptrWalker.g:325:11: ( STRING | RETURN_UPPER | COMMA | DOCSEQUENCE | DOCSEQUENCETOTAL )
                int alt10 = 5;
                // The first switch only picks the alternative from the next node's type, and the
                // second does the Match. The token matched is therefore always the one that was
                // chosen.
                switch ( input.LA(1) ) 
                {
                case STRING:
                    {
                    alt10 = 1;
                    }
                    break;
                case RETURN_UPPER:
                    {
                    alt10 = 2;
                    }
                    break;
                case COMMA:
                    {
                    alt10 = 3;
                    }
                    break;
                case DOCSEQUENCE:
                    {
                    alt10 = 4;
                    }
                    break;
                case DOCSEQUENCETOTAL:
                    {
                    alt10 = 5;
                    }
                    break;
                    default:
                        // Reached when printConst meets a node outside these five types. That can
                        // happen through printTarget if its STRING..DOCSEQUENCETOTAL range ever
                        // holds another type.
                        if ( state.backtracking > 0 ) {state.failed = true; return retval;}
                        NoViableAltException nvae_d10s0 =
                            new NoViableAltException("", 15, 0, input);

                        throw nvae_d10s0;
                }

                switch (alt10) 
                {
                    case 1 :
                        // ptrWalker.g:325:13: STRING
                        {
                            Match(input, STRING, FOLLOW_STRING_in_printConst907); if (state.failed) return retval;
                            if ( state.backtracking == 0 )
                            {
                              // retval.Start is the STRING node matched just above, since Start
                              // was taken from LT(1) before matching.
                              string text = input.TokenStream.ToString(
                                input.TreeAdaptor.GetTokenStartIndex(retval.Start),
                                input.TreeAdaptor.GetTokenStopIndex(retval.Start));
                              // The text is read back from the token stream by token index rather
                              // than from the node; the template gets the literal's value as C#
                              // string text, so an input of "abc" becomes abc and 'it''s' it's.
                              retval.ST = templateLib.GetInstanceOf("stringLiteralInPrint", new STAttrMap().Add("text", LiteralText(text)));
                            }

                        }
                        break;
                    case 2 :
                        // ptrWalker.g:326:5: RETURN_UPPER
                        {
                            Match(input, RETURN_UPPER, FOLLOW_RETURN_UPPER_in_printConst923); if (state.failed) return retval;
                            if ( state.backtracking == 0 )
                            {
                              // The return template takes no attributes, so what it emits comes
                              // only from the template group.
                              retval.ST = templateLib.GetInstanceOf("return");
                            }

                        }
                        break;
                    case 3 :
                        // ptrWalker.g:327:9: COMMA
                        {
                            Match(input, COMMA, FOLLOW_COMMA_in_printConst934); if (state.failed) return retval;
                            if ( state.backtracking == 0 )
                            {
                              // A COMMA in a print list becomes the comma template rather than
                              // separating targets, so it counts as one element of exp.
                              retval.ST = templateLib.GetInstanceOf("comma");
                            }

                        }
                        break;
                    case 4 :
                        // ptrWalker.g:328:14: DOCSEQUENCE
                        {
                            Match(input, DOCSEQUENCE, FOLLOW_DOCSEQUENCE_in_printConst945); if (state.failed) return retval;
                            if ( state.backtracking == 0 )
                            {
                              retval.ST = templateLib.GetInstanceOf("docsequence");
                            }

                        }
                        break;
                    case 5 :
                        // ptrWalker.g:329:19: DOCSEQUENCETOTAL
                        {
                            Match(input, DOCSEQUENCETOTAL, FOLLOW_DOCSEQUENCETOTAL_in_printConst956); if (state.failed) return retval;
                            if ( state.backtracking == 0 )
                            {
                              retval.ST = templateLib.GetInstanceOf("docsequencetotal");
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
            return retval;
        }
        // $ANTLR end "printConst"

        // $ANTLR start "printMetadataExpr"
        // ptrWalker.g:330:1: printMetadataExpr : PRINTMETADATA string= STRING ;
        public ptrWalker.printMetadataExpr_return printMetadataExpr() // throws RecognitionException [1]
        {   
            // Walks a PRINTMETADATA node that has exactly one STRING child, and builds
            // printMetadata with that string as the name.
            ptrWalker.printMetadataExpr_return retval = new ptrWalker.printMetadataExpr_return();
            retval.Start = input.LT(1);

            CommonTree string_tree = default(CommonTree);

            try 
            {
                // ptrWalker.g:330:19: ( PRINTMETADATA string= STRING )
                // ptrWalker.g:330:21: PRINTMETADATA string= STRING
                {
                    Match(input, PRINTMETADATA, FOLLOW_PRINTMETADATA_in_printMetadataExpr975); if (state.failed) return retval;
                    Match(input, DOWN, null); if (state.failed) return retval;
                    // Match returns the matched node. It is kept as string_tree so its Text can
                    // still be read after the walk has left the children.
                    string_tree=(CommonTree)Match(input,STRING,FOLLOW_STRING_in_printMetadataExpr979); if (state.failed) return retval;
                    Match(input, UP, null); if (state.failed) return retval;
                    // Unlike printConst, the text here comes from the node's Text, not from a
                    // slice of the token stream by index.
                    if ( state.backtracking == 0 )
                    {
                      // The metadata name is the STRING token's value as C# string text, so a
                      // token written as 'Author' yields Author, as for print strings.
                      retval.ST = templateLib.GetInstanceOf("printMetadata", new STAttrMap().Add("name", LiteralText( (string_tree != null) ? string_tree.Text : null)));
                    }

                }
            }
            catch (RecognitionException re) 
            {
                // A PRINTMETADATA leaf, or a child that is not a STRING, fails a Match outside
                // backtracking and ends up here, and ST is left unset.
                ReportError(re);
                Recover(input,re);

            }
            return retval;
        }
        // $ANTLR end "printMetadataExpr"
    }

    #pragma warning restore 168, 219
    #pragma warning restore 162
