using System.Collections;
using System.Collections.Generic;
using Antlr.Runtime;
using Stack = System.Collections.Stack;
using List = System.Collections.IList;
using ArrayList = System.Collections.Generic.List<object>;
public partial class ptrLexer : Lexer {
    // $ANTLR start "DECIMAL"
    public void mDECIMAL() {
        // DECIMAL covers two forms: a dot followed by one or more digits (".5"), or one or more
        // digits, a dot, then zero or more digits ("12.", "12.5"). Plain digits with no dot ("12")
        // never complete this rule, because the second form always requires the dot.
        int _type = DECIMAL;
        int _channel = DefaultTokenChannel;
        int alt2 = 2;
        // One character of lookahead picks the form. A dot start goes to the first form, and a
        // digit start (the range handed to mDIGIT below) goes to the second.
        int LA1_0 = input.LA(1);
		if (LA1_0 == PF_DATE13) {
			alt2 = 1;
		}
		else if (LA1_0 >= PF_DATE15 && LA1_0 <= PF_CURRENCY1) {
			alt2 = 2;
		}
	    else {
	        // While backtracking, the rule reports failure through state.failed instead of
	        // throwing. A caller testing alternatives can then rewind and try another without
	        // paying for an exception. Every nested call below is followed by a state.failed check
	        // for the same reason: once a sub-rule has failed, nothing more may be consumed.
	        if (state.backtracking > 0) {state.failed = true; return; }
	       NoViableAltException nvae =
	           new NoViableAltException("", 11, 0, input);
	
	       // Reached only outside backtracking, when the first character is neither a dot nor a
	       // digit. No input has been consumed yet.
	       throw nvae;
	    }
	    switch (alt2) {
	    case 1 :
	        // ptrLexer.g:565:4: DOT ( '0' .. '9' )+
	        {
	        	// In the first form the dot is consumed first. This is also why ".5" cannot be
	        	// read by the digit-first form.
	        	mDOT(); if (state.failed) return ;
	        	// ptrLexer.g:566:4: ( '0' .. '9' )+
	        	{
	        	// cnt3 counts digits taken after the dot. The loop has one-or-more semantics, so
	        	// it may exit only after at least one digit.
	        	int cnt3 = 0;
	        	do {
	        	    int alt3 = 2;
	        	    int LA3_0 = input.LA(1);
	        	    if ((LA3_0 >= PF_DATE15 && LA3_0 <= PF_CURRENCY1)) {
	        	        alt3 = 1;
	        	    }
	        	    switch (alt3) {
	        		case 1 :
	        		    // ptrLexer.g:566:6: '0' .. '9'
	        		    {
	        		    	mDIGIT(); if (state.failed) return ;
	        		    }
	        		    break;
	        	
	        		default:
	        		    // A non-digit ends the loop normally once one or more digits have been
	        		    // read. With zero digits (a lone ".") the rule fails.
	        		    if (cnt3 >= 1) goto loop3;
	        		    // Failure inside a backtracking attempt is reported silently, as at the
	        		    // top of the rule.
	        		    if (state.backtracking > 0) {state.failed = true; return ;}
	        	            EarlyExitException eee3 =
	        		                new EarlyExitException(8, input);
	        		        throw eee3;
	        	    }
	        	    // The counter only ever increases, so the exit test above needs no reset
	        	    // within one call.
	        	    cnt3++;
	        	} while (true);
	        	
	        	loop3:
	        		;	// Stops C# compiler whinging that label 'loop3' has no statements
	        	
	        	}
	        	
	        }
	        break;
	    case 2 :
	        // ptrLexer.g:568:4: ( '0' .. '9' )+ DOT ( '0' .. '9' )*
	        {
	        	// ptrLexer.g:568:4: ( '0' .. '9' )+
	        	{
	        	// Leading digits in the second form, also one-or-more. The first character was
	        	// already checked to be a digit, so this loop normally runs at least once.
	        	int cnt4 = 0;
	        	do {
	        	    int alt4 = 2;
	        	    int LA4_0 = input.LA(1);
	        	    if ((LA4_0 >= PF_DATE15 && LA4_0 <= PF_CURRENCY1)) {
	        	        alt4 = 1;
	        	    }
	        	    switch (alt4) {
	        		case 1 :
	        		    // ptrLexer.g:568:6: '0' .. '9'
	        		    {
	        		    	mDIGIT(); if (state.failed) return ;
	        		    }
	        		    break;
	        	
	        		default:
	        		    // The error path below is kept for when the loop finds no digit at all.
	        		    if (cnt4 >= 1) goto loop4;
	        		    if (state.backtracking > 0) {state.failed = true; return ;}
	        	            EarlyExitException eee4 =
	        		                new EarlyExitException(9, input);
	        		        throw eee4;
	        	    }
	        	    cnt4++;
	        	} while (true);
	        	
	        	loop4:
	        		;	// Stops C# compiler whinging that label 'loop4' has no statements
	        	
	        	}
	        	
	        	// The dot is mandatory here, so input like "12" followed by a non-dot fails at
	        	// this point rather than producing a DECIMAL.
	        	mDOT(); if (state.failed) return ;
	        	// ptrLexer.g:568:21: ( '0' .. '9' )*
	        	{
	        	// Trailing digits are zero-or-more. No counter is kept, so "12." is accepted with
	        	// nothing after the dot.
	        	do {
	        	    int alt5 = 2;
	        	    int LA5_0 = input.LA(1);
	        	    if ((LA5_0 >= PF_DATE15 && LA5_0 <= PF_CURRENCY1)) {
	        	        alt5 = 1;
	        	    }
	        	    switch (alt5) {
	        		case 1 :
	        		    // ptrLexer.g:568:23: '0' .. '9'
	        		    {
	        		    	mDIGIT(); if (state.failed) return ;
	        		    }
	        		    break;
	        	
	        		default:
	        		    // Any non-digit simply ends the trailing part. It is not an error.
	        		    goto loop5;
	        	    }
	        	} while (true);
	        	
	        	loop5:
	        		;	// Stops C# compiler whinging that label 'loop5' has no statements
	        	
	        	}
	        	
	        }
	        break;
	    
	    }
	    // The token type and channel are set only after every part has matched. A failed or thrown
	    // attempt leaves state.type unchanged by this rule.
	    state.type = _type;
	    state.channel = _channel;
   	}
    
    

    // $ANTLR start "DOUBLE"
    public void mDOUBLE() {
        // DOUBLE is a mantissa in the same shapes as DECIMAL, followed by a required exponent.
        // Examples are ".5e3", "12e-4" and "1.5E+2". Unlike DECIMAL, the digit-first mantissa may
        // omit the dot entirely, so "1e5" is a DOUBLE.
        int _type = DOUBLE;
        int _channel = DefaultTokenChannel;
        int alt14 = 2;
        // The same one-character choice as in mDECIMAL: a dot start or a digit start.
        int LA13_0 = input.LA(1);
		if (LA13_0 == PF_DATE13) {
			alt14 = 1;
		}
		else if (LA13_0 >= PF_DATE15 && LA13_0 <= PF_CURRENCY1) {
			alt14 = 2;
		}
	    else {
	        // This is silent failure during backtracking, as in mDECIMAL.
	        if (state.backtracking > 0) {state.failed = true; return; }
	       NoViableAltException nvae =
	           new NoViableAltException("", 16, 0, input);
	
	       // Reached only outside backtracking, when the input starts with neither a dot nor a
	       // digit.
	       throw nvae;
	    }
	    switch (alt14) {
	    case 1 :
	        // ptrLexer.g:570:7: '.' ( '0' .. '9' )+
	        {
	        	// The dot-first mantissa needs at least one digit after the dot, so ".e5" is
	        	// rejected.
	        	mDOT(); if (state.failed) return ;
	        	// ptrLexer.g:571:7: ( '0' .. '9' )+
	        	{
	        	// cnt6 enforces the one-or-more rule for the fraction digits.
	        	int cnt6 = 0;
	        	do {
	        	    int alt6 = 2;
	        	    int LA6_0 = input.LA(1);
	        	    if ((LA6_0 >= PF_DATE15 && LA6_0 <= PF_CURRENCY1)) {
	        	        alt6 = 1;
	        	    }
	        	    switch (alt6) {
	        		case 1 :
	        		    // ptrLexer.g:571:9: '0' .. '9'
	        		    {
	        		    	mDIGIT(); if (state.failed) return ;
	        		    }
	        		    break;
	        	
	        		default:
	        		    // Leaves the loop only when one or more fraction digits were read.
	        		    // Otherwise the rule fails.
	        		    if (cnt6 >= 1) goto loop6;
	        		    if (state.backtracking > 0) {state.failed = true; return ;}
	        	            EarlyExitException eee6 =
	        		                new EarlyExitException(12, input);
	        		        throw eee6;
	        	    }
	        	    cnt6++;
	        	} while (true);
	        	
	        	loop6:
	        		;	// Stops C# compiler whinging that label 'loop6' has no statements
	        	
	        	}
	        	
	        }
	        break;
	    case 2 :
	        // ptrLexer.g:573:7: ( '0' .. '9' )+ ( DOT ( '0' .. '9' )* )?
	        {
	        	// ptrLexer.g:573:7: ( '0' .. '9' )+
	        	{
	        	// Integer digits of the digit-first mantissa, one or more.
	        	int cnt7 = 0;
	        	do {
	        	    int alt7 = 2;
	        	    int LA7_0 = input.LA(1);
	        	    if ((LA7_0 >= PF_DATE15 && LA7_0 <= PF_CURRENCY1)) {
	        	        alt7 = 1;
	        	    }
	        	    switch (alt7) {
	        		case 1 :
	        		    // ptrLexer.g:573:9: '0' .. '9'
	        		    {
	        		    	mDIGIT(); if (state.failed) return ;
	        		    }
	        		    break;
	        	
	        		default:
	        		    // Exit is allowed once a digit has been seen. The first character was
	        		    // already checked to be a digit.
	        		    if (cnt7 >= 1) goto loop7;
	        		    if (state.backtracking > 0) {state.failed = true; return ;}
	        	            EarlyExitException eee7 =
	        		                new EarlyExitException(13, input);
	        		        throw eee7;
	        	    }
	        	    cnt7++;
	        	} while (true);
	        	
	        	loop7:
	        		;	// Stops C# compiler whinging that label 'loop7' has no statements
	        	
	        	}
	        	
	        	// ptrLexer.g:575:7: ( DOT ( '0' .. '9' )* )?
	        	int alt10 = 2;
	        	// The fractional part is optional here. A dot at this point is taken as part of
	        	// the number, and anything else goes straight to the exponent.
	        	int LA9_0 = input.LA(1);
	        	if (LA9_0 == PF_DATE13) {
	        	    alt10 = 1;
	        	}
	        	switch (alt10) {
	        	    case 1 :
	        	        // ptrLexer.g:575:8: DOT ( '0' .. '9' )*
	        	        {
	        	        	// Once the dot is consumed, the fraction digits may be empty, so
	        	        	// "12.e3" is accepted.
	        	        	mDOT(); if (state.failed) return ;
	        	        	// ptrLexer.g:576:9: ( '0' .. '9' )*
	        	        	{
	        	        	// Zero-or-more fraction digits, with no counter and no failure path.
	        	        	do {
	        	        	    int alt8 = 2;
	        	        	    int LA8_0 = input.LA(1);
	        	        	    if ((LA8_0 >= PF_DATE15 && LA8_0 <= PF_CURRENCY1)) {
	        	        	        alt8 = 1;
	        	        	    }
	        	        	    switch (alt8) {
	        	        		case 1 :
	        	        		    // ptrLexer.g:576:11: '0' .. '9'
	        	        		    {
	        	        		    	mDIGIT(); if (state.failed) return ;
	        	        		    }
	        	        		    break;
	        	        	
	        	        		default:
	        	        		    // A non-digit ends the fraction and hands over to the
	        	        		    // exponent.
	        	        		    goto loop8;
	        	        	    }
	        	        	} while (true);
	        	        	
	        	        	loop8:
	        	        		;	// Stops C# compiler whinging that label 'loop8' has no statements
	        	        	
	        	        	}
	        	        	
	        	        }
	        	        break;
	        	
	        	}
	        	
	        }
	        break;
	    
	    }
	    // ptrLexer.g:579:5: ( 'e' | 'E' ) ( '+' | '-' )? ( '0' .. '9' )+
	    {
	    	// The exponent marker is required. Without it the text is not a DOUBLE, and the rule
	    	// fails or throws after the mantissa has already been consumed. The grammar lists the
	    	// exponent marker as 'e' or 'E', and both token codes tested here are accepted.
	    	if (input.LA(1) == PF_NUMERIC5 || input.LA(1) == PLUS) {
	    	    // The marker is consumed directly instead of through a sub-rule, because the set
	    	    // test has already checked it.
	    	    input.Consume();
	    	    // failed is cleared explicitly after a successful set match, so a stale failure
	    	    // from an earlier attempt does not leak into the checks that follow.
	    	    state.failed = false;
	    	}
	    	else {
	    	    if (state.backtracking > 0) {state.failed = true; return ;}
	    	    MismatchedSetException mse = new MismatchedSetException(null,input);
	    	    // Recover is called before the throw, so the lexer's own recovery runs before the
	    	    // exception reaches the caller.
	    	    Recover(mse);
	    	    throw mse;
	    	}
	    	
	    	// ptrLexer.g:579:22: ( '+' | '-' )?
	    	int alt11 = 2;
	    	// The exponent sign is optional: a '+' or '-' is consumed if present, and is otherwise
	    	// skipped with no error.
	    	int LA11_0 = input.LA(1);
	    	if (LA11_0 == PF_DATE10 || LA11_0 == PF_DATE12) {
	    	    alt11 = 1;
	    	}
	    	switch (alt11) {
	    	    case 1 :
	    	        {
	    	        	// This repeats the test that selected this branch, so the failure path
	    	        	// below is not reached from here.
	    	        	if (input.LA(1) == PF_DATE10 || input.LA(1) == PF_DATE12) {
	    	        	    input.Consume();
	    	        	    // Cleared for the same reason as after the exponent marker.
	    	        	    state.failed = false;
	    	        	}
	    	        	else {
	    	        	    if (state.backtracking > 0) {state.failed = true; return ;}
	    	        	    MismatchedSetException mse1 = new MismatchedSetException(null,input);
	    	        	    Recover(mse1);
	    	        	    throw mse1;
	    	        	}
	    	        	
	    	        }
	    	        break;
	    	
	    	}
	    	
	    	// ptrLexer.g:579:37: ( '0' .. '9' )+
	    	{
	    	// Exponent digits are required, one or more. "1e" and "1e+" both fail here.
	    	int cnt12 = 0;
	    	do {
	    	    int alt12 = 2;
	    	    int LA12_0 = input.LA(1);
	    	    if ((LA12_0 >= PF_DATE15 && LA12_0 <= PF_CURRENCY1)) {
	    	        alt12 = 1;
	    	    }
	    	    switch (alt12) {
	    		case 1 :
	    		    // ptrLexer.g:579:39: '0' .. '9'
	    		    {
	    		    	mDIGIT(); if (state.failed) return ;
	    		    }
	    		    break;
	    	
	    		default:
	    		    // Exits only after at least one exponent digit.
	    		    if (cnt12 >= 1) goto loop12;
	    		    if (state.backtracking > 0) {state.failed = true; return ;}
	    	            EarlyExitException eee12 =
	    		                new EarlyExitException(18, input);
	    		        throw eee12;
	    	    }
	    	    cnt12++;
	    	} while (true);
	    	
	    	loop12:
	    		;	// Stops C# compiler whinging that label 'loop12' has no statements
	    	
	    	}
	    	
	    }
	    
	    // Set only when the whole mantissa and exponent have matched.
	    state.type = _type;
	    state.channel = _channel;
   	}
   
    // $ANTLR start "RETURN_LOWER"
    public void mRETURN_LOWER() {
        // The keyword rules below each match one fixed, case-sensitive literal. "Return" or "IF"
        // do not match. On success they set the token type; while backtracking, a mismatch sets
        // state.failed instead of throwing.
        int _type = RETURN_LOWER;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:96:5: ( 'return' )
        // ptrLexer.g:96:7: 'return'
        {
        	// Match consumes the literal one character at a time. A mismatch part-way through
        	// leaves the earlier characters consumed unless the caller rewinds.
        	Match("return"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "RETURN_LOWER"
    
    // $ANTLR start "IF_LOWER"
    public void mIF_LOWER() {
        int _type = IF_LOWER;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:97:9: ( 'if' )
        // ptrLexer.g:97:11: 'if'
        {
        	// 'if' is a prefix of 'idiv', 'idref' and others, and this rule stops after two
        	// characters. Choosing the longer keyword must happen before this rule is called.
        	Match("if"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "IF_LOWER"
    
    // $ANTLR start "ELSE_LOWER"
    public void mELSE_LOWER() {
        int _type = ELSE_LOWER;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:98:11: ( 'else' )
        // ptrLexer.g:98:13: 'else'
        {
        	// 'else' shares its first two characters with 'element'. The choice between them is
        	// made before this rule runs.
        	Match("else"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "ELSE_LOWER"
    
    // $ANTLR start "THEN_LOWER"
    public void mTHEN_LOWER() {
        int _type = THEN_LOWER;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:99:11: ( 'then' )
        // ptrLexer.g:99:13: 'then'
        {
        	// 'then' and 'text' share a leading 't'. Only the full literal counts as a match here.
        	Match("then"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "THEN_LOWER"
    
    // $ANTLR start "FOR"
    public void mFOR() {
        int _type = FOR;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:120:5: ( 'for' )
        // ptrLexer.g:120:7: 'for'
        {
        	Match("for"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "FOR"
    
    // $ANTLR start "IN"
    public void mIN() {
        int _type = IN;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:121:5: ( 'in' )
        // ptrLexer.g:121:7: 'in'
        {
        	// 'in' is the leading part of 'intersect', 'instance', 'index-of', 'insert-before' and
        	// 'in-scope-prefixes'. If this rule is taken for such input, only the first two
        	// characters are consumed.
        	Match("in"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "IN"
    
    // $ANTLR start "SOME"
    public void mSOME() {
        int _type = SOME;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:122:7: ( 'some' )
        // ptrLexer.g:122:9: 'some'
        {
        	// 'some' is matched exactly, and longer words starting with it are not checked for
        	// here.
        	Match("some"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "SOME"
    
    // $ANTLR start "EVERY"
    public void mEVERY() {
        int _type = EVERY;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:124:7: ( 'every' )
        // ptrLexer.g:124:9: 'every'
        {
        	// 'every' is matched on its own. Any following characters are left for the next token.
        	Match("every"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "EVERY"
    
    // $ANTLR start "SATISFIES"
    public void mSATISFIES() {
        int _type = SATISFIES;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:125:11: ( 'satisfies' )
        // ptrLexer.g:125:13: 'satisfies'
        {
        	// The full nine-character literal must match, or the rule fails.
        	Match("satisfies"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "SATISFIES"
    
    // $ANTLR start "INTERSECT"
    public void mINTERSECT() {
        int _type = INTERSECT;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:137:9: ( 'intersect' )
        // ptrLexer.g:137:11: 'intersect'
        {
        	// This must be chosen before 'in' is considered, or the input would split as 'in'
        	// followed by the rest.
        	Match("intersect"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "INTERSECT"
    
    // $ANTLR start "TO"
    public void mTO() {
        int _type = TO;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:138:3: ( 'to' )
        // ptrLexer.g:138:5: 'to'
        {
        	// 'to' is only two characters and a prefix of many names. Exact match only.
        	Match("to"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "TO"
    
    // $ANTLR start "IDIV"
    public void mIDIV() {
        int _type = IDIV;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:139:5: ( 'idiv' )
        // ptrLexer.g:139:7: 'idiv'
        {
        	// Shares 'id' with the ID and IDREF rules. This rule needs all four characters.
        	Match("idiv"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "IDIV"
    
    // $ANTLR start "DIV"
    public void mDIV() {
        int _type = DIV;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:141:4: ( 'div' )
        // ptrLexer.g:141:6: 'div'
        {
        	// 'div' is a prefix of 'distinct-values' only by its first two characters, so the two
        	// do not overlap in full.
        	Match("div"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "DIV"
    
    // $ANTLR start "MOD"
    public void mMOD() {
        int _type = MOD;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:142:4: ( 'mod' )
        // ptrLexer.g:142:6: 'mod'
        {
        	// 'mod' is a prefix of neither 'month-from-date' nor the others beyond "mo". This rule
        	// matches only the three-character word.
        	Match("mod"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "MOD"
    
    // $ANTLR start "UNION"
    public void mUNION() {
        int _type = UNION;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:143:5: ( 'union' )
        // ptrLexer.g:143:7: 'union'
        {
        	// 'union' is matched exactly.
        	Match("union"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "UNION"
    
    // $ANTLR start "INSTANCE"
    public void mINSTANCE() {
        int _type = INSTANCE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:144:9: ( 'instance' )
        // ptrLexer.g:144:11: 'instance'
        {
        	// The longer alternative to 'in'. All eight characters are required.
        	Match("instance"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "INSTANCE"
    
    // $ANTLR start "OF"
    public void mOF() {
        int _type = OF;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:146:3: ( 'of' )
        // ptrLexer.g:146:5: 'of'
        {
        	// Two-character keyword, matched exactly.
        	Match("of"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "OF"
    
    // $ANTLR start "TREAT"
    public void mTREAT() {
        int _type = TREAT;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:152:6: ( 'treat' )
        // ptrLexer.g:152:8: 'treat'
        {
        	// Shares "t" with 'then', 'to' and 'text', but this rule needs the whole literal
        	// 'treat'.
        	Match("treat"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "TREAT"
    
    // $ANTLR start "AS"
    public void mAS() {
        int _type = AS;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:154:3: ( 'as' )
        // ptrLexer.g:154:6: 'as'
        {
        	// 'as' is a prefix of no other literal in this set, but 'ascii'-like names would still
        	// lex 'as' here if this rule is chosen.
        	Match("as"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "AS"
    
    // $ANTLR start "CASTABLE"
    public void mCASTABLE() {
        int _type = CASTABLE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:155:9: ( 'castable' )
        // ptrLexer.g:155:11: 'castable'
        {
        	// 'castable' contains 'cast'. This longer rule must win when both could apply, or the
        	// remainder "able" becomes a separate token.
        	Match("castable"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "CASTABLE"
    
    // $ANTLR start "CAST"
    public void mCAST() {
        int _type = CAST;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:156:5: ( 'cast' )
        // ptrLexer.g:156:7: 'cast'
        {
        	// Matches only the four characters 'cast'. On input "castable" it would succeed and
        	// leave "able" unread.
        	Match("cast"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "CAST"
    
    // $ANTLR start "IS"
    public void mIS() {
        int _type = IS;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:157:3: ( 'is' )
        // ptrLexer.g:157:8: 'is'
        {
        	// Exact two-character keyword.
        	Match("is"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "IS"
    
    // $ANTLR start "ITEM"
    public void mITEM() {
        int _type = ITEM;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:160:6: ( 'item' )
        // ptrLexer.g:160:8: 'item'
        {
        	// Exact match of 'item'.
        	Match("item"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "ITEM"
    
    // $ANTLR start "EMPTY_SEQUENCE"
    public void mEMPTY_SEQUENCE() {
        int _type = EMPTY_SEQUENCE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:163:15: ( 'empty-sequence' )
        // ptrLexer.g:163:17: 'empty-sequence'
        {
        	// The hyphen is part of the literal, so the input must contain it exactly. 'empty'
        	// alone is the separate EMPTY rule.
        	Match("empty-sequence"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "EMPTY_SEQUENCE"
    
    // $ANTLR start "NODE"
    public void mNODE() {
        int _type = NODE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:167:5: ( 'node' )
        // ptrLexer.g:167:7: 'node'
        {
        	// 'node' is matched exactly. Longer node-type names have their own rules.
        	Match("node"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "NODE"
    
    // $ANTLR start "DOCUMENT_NODE"
    public void mDOCUMENT_NODE() {
        int _type = DOCUMENT_NODE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:168:15: ( 'document-node' )
        // ptrLexer.g:168:17: 'document-node'
        {
        	// This shares 'document-' with DOCUMENT_URI. Both full literals differ after the
        	// hyphen.
        	Match("document-node"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "DOCUMENT_NODE"
    
    // $ANTLR start "TEXT"
    public void mTEXT() {
        int _type = TEXT;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:169:6: ( 'text' )
        // ptrLexer.g:169:8: 'text'
        {
        	// Exact literal. 'then' and 'text' differ at the second character.
        	Match("text"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "TEXT"
    
    // $ANTLR start "COMMENT"
    public void mCOMMENT() {
        int _type = COMMENT;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:170:8: ( 'comment' )
        // ptrLexer.g:170:10: 'comment'
        {
        	// 'comment' shares "com" with 'compare'. Only the full literal matches here.
        	Match("comment"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "COMMENT"
    
    // $ANTLR start "PROCESSING_INSTRUCTION"
    public void mPROCESSING_INSTRUCTION() {
        int _type = PROCESSING_INSTRUCTION;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:171:22: ( 'processing-instruction' )
        // ptrLexer.g:171:24: 'processing-instruction'
        {
        	// The longest literal in this group. Every character, including the hyphen, must
        	// match.
        	Match("processing-instruction"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "PROCESSING_INSTRUCTION"
    
    // $ANTLR start "SCHEMA_ATTRIBUTE"
    public void mSCHEMA_ATTRIBUTE() {
        int _type = SCHEMA_ATTRIBUTE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:172:17: ( 'schema-attribute' )
        // ptrLexer.g:172:19: 'schema-attribute'
        {
        	// Shares 'schema-' with SCHEMA_ELEMENT. The choice depends on the characters after the
        	// hyphen.
        	Match("schema-attribute"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "SCHEMA_ATTRIBUTE"
    
    // $ANTLR start "ELEMENT"
    public void mELEMENT() {
        int _type = ELEMENT;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:179:8: ( 'element' )
        // ptrLexer.g:179:10: 'element'
        {
        	// Shares "el" with 'else'. The whole literal is required.
        	Match("element"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "ELEMENT"
    
    // $ANTLR start "SCHEMA_ELEMENT"
    public void mSCHEMA_ELEMENT() {
        int _type = SCHEMA_ELEMENT;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:180:15: ( 'schema-element' )
        // ptrLexer.g:180:17: 'schema-element'
        {
        	// The counterpart of SCHEMA_ATTRIBUTE, differing after 'schema-'.
        	Match("schema-element"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "SCHEMA_ELEMENT"
    
    // $ANTLR start "CHILD"
    public void mCHILD() {
        int _type = CHILD;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:184:6: ( 'child' )
        // ptrLexer.g:184:8: 'child'
        {
        	// Exact match. 'child' is a prefix of no other literal here.
        	Match("child"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "CHILD"
    
    // $ANTLR start "DESCENDANT"
    public void mDESCENDANT() {
        int _type = DESCENDANT;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:187:11: ( 'descendant' )
        // ptrLexer.g:187:13: 'descendant'
        {
        	// 'descendant' is a prefix of 'descendant-or-self'. When used alone on that input,
        	// this rule consumes only the first ten characters.
        	Match("descendant"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "DESCENDANT"
    
    // $ANTLR start "ATTRIBUTE"
    public void mATTRIBUTE() {
        int _type = ATTRIBUTE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:190:10: ( 'attribute' )
        // ptrLexer.g:190:12: 'attribute'
        {
        	// Exact match of 'attribute'.
        	Match("attribute"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "ATTRIBUTE"
    
    // $ANTLR start "SELF"
    public void mSELF() {
        int _type = SELF;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:191:5: ( 'self' )
        // ptrLexer.g:191:10: 'self'
        {
        	// Exact match. 'self' also appears at the end of the '-or-self' axes, but those are
        	// separate literals.
        	Match("self"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "SELF"
    
    // $ANTLR start "DESCENDANT_OR_SELF"
    public void mDESCENDANT_OR_SELF() {
        int _type = DESCENDANT_OR_SELF;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:192:19: ( 'descendant-or-self' )
        // ptrLexer.g:192:21: 'descendant-or-self'
        {
        	// The longer axis name, which must be preferred over 'descendant' for the same input.
        	Match("descendant-or-self"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "DESCENDANT_OR_SELF"
    
    // $ANTLR start "FOLLOWING_SIBLING"
    public void mFOLLOWING_SIBLING() {
        int _type = FOLLOWING_SIBLING;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:193:18: ( 'following-sibling' )
        // ptrLexer.g:193:20: 'following-sibling'
        {
        	// Contains 'following' as a prefix, and needs the full literal including '-sibling'.
        	Match("following-sibling"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "FOLLOWING_SIBLING"
    
    // $ANTLR start "FOLLOWING"
    public void mFOLLOWING() {
        int _type = FOLLOWING;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:194:11: ( 'following' )
        // ptrLexer.g:194:13: 'following'
        {
        	// Prefix of 'following-sibling'. It succeeds on that input after nine characters.
        	Match("following"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "FOLLOWING"
    
    // $ANTLR start "NAMESPACE"
    public void mNAMESPACE() {
        int _type = NAMESPACE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:195:11: ( 'namespace' )
        // ptrLexer.g:195:13: 'namespace'
        {
        	// Prefix of 'namespace-uri' and its longer forms, so the longest literal must be
        	// chosen first.
        	Match("namespace"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "NAMESPACE"
    
    // $ANTLR start "PARENT"
    public void mPARENT() {
        int _type = PARENT;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:196:7: ( 'parent' )
        // ptrLexer.g:196:9: 'parent'
        {
        	// Exact match of 'parent'.
        	Match("parent"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "PARENT"
    
    // $ANTLR start "ANCESTOR"
    public void mANCESTOR() {
        int _type = ANCESTOR;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:197:9: ( 'ancestor' )
        // ptrLexer.g:197:11: 'ancestor'
        {
        	// Prefix of 'ancestor-or-self'. It succeeds after eight characters on that input.
        	Match("ancestor"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "ANCESTOR"
    
    // $ANTLR start "PRECEDING_SIBLING"
    public void mPRECEDING_SIBLING() {
        int _type = PRECEDING_SIBLING;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:198:18: ( 'preceding-sibling' )
        // ptrLexer.g:198:20: 'preceding-sibling'
        {
        	// The longer form of 'preceding', requiring '-sibling'.
        	Match("preceding-sibling"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "PRECEDING_SIBLING"
    
    // $ANTLR start "PRECEDING"
    public void mPRECEDING() {
        int _type = PRECEDING;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:199:11: ( 'preceding' )
        // ptrLexer.g:199:13: 'preceding'
        {
        	// Prefix of 'preceding-sibling'.
        	Match("preceding"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "PRECEDING"
    
    // $ANTLR start "ANCESTOR_OR_SELF"
    public void mANCESTOR_OR_SELF() {
        int _type = ANCESTOR_OR_SELF;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:200:19: ( 'ancestor-or-self' )
        // ptrLexer.g:200:21: 'ancestor-or-self'
        {
        	// The longer form of 'ancestor'.
        	Match("ancestor-or-self"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "ANCESTOR_OR_SELF"
    
    // $ANTLR start "EQ"
    public void mEQ() {
        int _type = EQ;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:203:4: ( 'eq' )
        // ptrLexer.g:203:6: 'eq'
        {
        	// 'eq' and the other two-letter comparison words are matched exactly. Surrounding
        	// letters are not checked.
        	Match("eq"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "EQ"
    
    // $ANTLR start "NE"
    public void mNE() {
        int _type = NE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:204:4: ( 'ne' )
        // ptrLexer.g:204:6: 'ne'
        {
        	// 'ne' is also the start of no other literal except by its first letter.
        	Match("ne"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "NE"
    
    // $ANTLR start "LT"
    public void mLT() {
        int _type = LT;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:205:4: ( 'lt' )
        // ptrLexer.g:205:6: 'lt'
        {
        	// Two-letter literal, case-sensitive.
        	Match("lt"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "LT"
    
    // $ANTLR start "LE"
    public void mLE() {
        int _type = LE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:206:4: ( 'le' )
        // ptrLexer.g:206:6: 'le'
        {
        	// Shares "l" with 'lang', 'last' and others. Both characters must match.
        	Match("le"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "LE"
    
    // $ANTLR start "GT"
    public void mGT() {
        int _type = GT;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:207:4: ( 'gt' )
        // ptrLexer.g:207:6: 'gt'
        {
        	// Two-letter literal.
        	Match("gt"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "GT"
    
    // $ANTLR start "GE"
    public void mGE() {
        int _type = GE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:208:4: ( 'ge' )
        // ptrLexer.g:208:6: 'ge'
        {
        	// Two-letter literal.
        	Match("ge"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "GE"
    
    // $ANTLR start "QNAME"
    public void mQNAME() {
        int _type = QNAME;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:214:6: ( 'QName' )
        // ptrLexer.g:214:8: 'QName'
        {
        	// Case matters: the capital Q and N are required.
        	Match("QName"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "QNAME"
    
    // $ANTLR start "ABS"
    public void mABS() {
        int _type = ABS;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:217:4: ( 'abs' )
        // ptrLexer.g:217:6: 'abs'
        {
        	// Exact match of 'abs'.
        	Match("abs"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "ABS"
    
    // $ANTLR start "ADJUST_DATE_TO_TIMEZONE"
    public void mADJUST_DATE_TO_TIMEZONE() {
        int _type = ADJUST_DATE_TO_TIMEZONE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:218:24: ( 'adjust-date-to-timezone' )
        // ptrLexer.g:218:26: 'adjust-date-to-timezone'
        {
        	// Shares 'adjust-date' with ADJUST_DATETIME_TO_TIMEZONE. The two differ at the
        	// character after 'date', '-' against 'T'.
        	Match("adjust-date-to-timezone"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "ADJUST_DATE_TO_TIMEZONE"
    
    // $ANTLR start "ADJUST_DATETIME_TO_TIMEZONE"
    public void mADJUST_DATETIME_TO_TIMEZONE() {
        int _type = ADJUST_DATETIME_TO_TIMEZONE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:219:28: ( 'adjust-dateTime-to-timezone' )
        // ptrLexer.g:219:30: 'adjust-dateTime-to-timezone'
        {
        	// The capital T is required. 'adjust-datetime-...' in lower case does not match.
        	Match("adjust-dateTime-to-timezone"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "ADJUST_DATETIME_TO_TIMEZONE"
    
    // $ANTLR start "ADJUST_TIME_TO_TIMEZONE"
    public void mADJUST_TIME_TO_TIMEZONE() {
        int _type = ADJUST_TIME_TO_TIMEZONE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:220:25: ( 'adjust-time-to-timezone' )
        // ptrLexer.g:220:27: 'adjust-time-to-timezone'
        {
        	// Differs from the date forms after 'adjust-'.
        	Match("adjust-time-to-timezone"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "ADJUST_TIME_TO_TIMEZONE"
    
    // $ANTLR start "AVG"
    public void mAVG() {
        int _type = AVG;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:221:4: ( 'avg' )
        // ptrLexer.g:221:6: 'avg'
        {
        	// Exact three-character literal.
        	Match("avg"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "AVG"
    
    // $ANTLR start "BASE_URI"
    public void mBASE_URI() {
        int _type = BASE_URI;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:222:9: ( 'base-uri' )
        // ptrLexer.g:222:11: 'base-uri'
        {
        	// The hyphen is part of the literal.
        	Match("base-uri"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "BASE_URI"
    
    // $ANTLR start "BOOLEAN"
    public void mBOOLEAN() {
        int _type = BOOLEAN;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:223:8: ( 'boolean' )
        // ptrLexer.g:223:10: 'boolean'
        {
        	// Exact match of 'boolean'.
        	Match("boolean"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "BOOLEAN"
    
    // $ANTLR start "CEILING"
    public void mCEILING() {
        int _type = CEILING;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:224:8: ( 'ceiling' )
        // ptrLexer.g:224:10: 'ceiling'
        {
        	// Exact match of 'ceiling'.
        	Match("ceiling"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "CEILING"
    
    // $ANTLR start "CODEPOINT_EQUAL"
    public void mCODEPOINT_EQUAL() {
        int _type = CODEPOINT_EQUAL;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:225:17: ( 'codepoint-equal' )
        // ptrLexer.g:225:19: 'codepoint-equal'
        {
        	// 'codepoint-equal' and 'codepoints-to-string' share 'codepoint'. They differ at the
        	// next character, '-' against 's'.
        	Match("codepoint-equal"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "CODEPOINT_EQUAL"
    
    // $ANTLR start "CODEPOINTS_TO_STRING"
    public void mCODEPOINTS_TO_STRING() {
        int _type = CODEPOINTS_TO_STRING;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:226:21: ( 'codepoints-to-string' )
        // ptrLexer.g:226:23: 'codepoints-to-string'
        {
        	// Needs the 's' after 'codepoint'. Otherwise the rule fails.
        	Match("codepoints-to-string"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "CODEPOINTS_TO_STRING"
    
    // $ANTLR start "COLLECTION"
    public void mCOLLECTION() {
        int _type = COLLECTION;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:227:10: ( 'collection' )
        // ptrLexer.g:227:12: 'collection'
        {
        	// Shares "co" with the other 'co' literals. The whole literal is required.
        	Match("collection"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "COLLECTION"
    
    // $ANTLR start "COMPARE"
    public void mCOMPARE() {
        int _type = COMPARE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:228:9: ( 'compare' )
        // ptrLexer.g:228:11: 'compare'
        {
        	// Shares "com" with 'comment'.
        	Match("compare"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "COMPARE"
    
    // $ANTLR start "CONCAT"
    public void mCONCAT() {
        int _type = CONCAT;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:229:8: ( 'concat' )
        // ptrLexer.g:229:10: 'concat'
        {
        	// Shares "con" with 'contains'.
        	Match("concat"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "CONCAT"
    
    // $ANTLR start "CONTAINS"
    public void mCONTAINS() {
        int _type = CONTAINS;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:230:10: ( 'contains' )
        // ptrLexer.g:230:12: 'contains'
        {
        	// Shares "con" with 'concat'.
        	Match("contains"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "CONTAINS"
    
    // $ANTLR start "COUNT"
    public void mCOUNT() {
        int _type = COUNT;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:231:6: ( 'count' )
        // ptrLexer.g:231:8: 'count'
        {
        	// Exact match of 'count'.
        	Match("count"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "COUNT"
    
    // $ANTLR start "CURRENT_DATE"
    public void mCURRENT_DATE() {
        int _type = CURRENT_DATE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:232:13: ( 'current-date' )
        // ptrLexer.g:232:15: 'current-date'
        {
        	// Prefix of 'current-dateTime'. It succeeds after twelve characters on that input.
        	Match("current-date"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "CURRENT_DATE"
    
    // $ANTLR start "CURRENT_DATETIME"
    public void mCURRENT_DATETIME() {
        int _type = CURRENT_DATETIME;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:233:17: ( 'current-dateTime' )
        // ptrLexer.g:233:19: 'current-dateTime'
        {
        	// The longer form of 'current-date', with a capital T.
        	Match("current-dateTime"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "CURRENT_DATETIME"
    
    // $ANTLR start "CURRENT_TIME"
    public void mCURRENT_TIME() {
        int _type = CURRENT_TIME;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:234:14: ( 'current-time' )
        // ptrLexer.g:234:16: 'current-time'
        {
        	// Differs from the date forms after 'current-'.
        	Match("current-time"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "CURRENT_TIME"
    
    // $ANTLR start "DATA"
    public void mDATA() {
        int _type = DATA;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:235:6: ( 'data' )
        // ptrLexer.g:235:8: 'data'
        {
        	// 'data' shares "dat" with 'dateTime'. They differ at the fourth character.
        	Match("data"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "DATA"
    
    // $ANTLR start "DATETIME"
    public void mDATETIME() {
        int _type = DATETIME;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:236:10: ( 'dateTime' )
        // ptrLexer.g:236:12: 'dateTime'
        {
        	// Capital T required.
        	Match("dateTime"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "DATETIME"
    
    // $ANTLR start "DAY_FROM_DATE"
    public void mDAY_FROM_DATE() {
        int _type = DAY_FROM_DATE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:237:14: ( 'day-from-date' )
        // ptrLexer.g:237:16: 'day-from-date'
        {
        	// Prefix of 'day-from-dateTime'.
        	Match("day-from-date"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "DAY_FROM_DATE"
    
    // $ANTLR start "DAY_FROM_DATETIME"
    public void mDAY_FROM_DATETIME() {
        int _type = DAY_FROM_DATETIME;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:238:18: ( 'day-from-dateTime' )
        // ptrLexer.g:238:20: 'day-from-dateTime'
        {
        	// The longer form of 'day-from-date'.
        	Match("day-from-dateTime"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "DAY_FROM_DATETIME"
    
    // $ANTLR start "DAYS_FROM_DURATION"
    public void mDAYS_FROM_DURATION() {
        int _type = DAYS_FROM_DURATION;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:239:19: ( 'days-from-duration' )
        // ptrLexer.g:239:21: 'days-from-duration'
        {
        	// Note the plural 'days', which separates this from the 'day-from-' rules.
        	Match("days-from-duration"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "DAYS_FROM_DURATION"
    
    // $ANTLR start "DEEP_EQUAL"
    public void mDEEP_EQUAL() {
        int _type = DEEP_EQUAL;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:240:12: ( 'deep-equal' )
        // ptrLexer.g:240:14: 'deep-equal'
        {
        	// Exact match including the hyphen.
        	Match("deep-equal"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "DEEP_EQUAL"
    
    // $ANTLR start "DEFAULT_COLLATION"
    public void mDEFAULT_COLLATION() {
        int _type = DEFAULT_COLLATION;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:241:18: ( 'default-collation' )
        // ptrLexer.g:241:20: 'default-collation'
        {
        	// Exact match including the hyphen.
        	Match("default-collation"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "DEFAULT_COLLATION"
    
    // $ANTLR start "DISTINCT_VALUES"
    public void mDISTINCT_VALUES() {
        int _type = DISTINCT_VALUES;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:242:16: ( 'distinct-values' )
        // ptrLexer.g:242:18: 'distinct-values'
        {
        	// Exact match including the hyphen.
        	Match("distinct-values"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "DISTINCT_VALUES"
    
    // $ANTLR start "DOC"
    public void mDOC() {
        int _type = DOC;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:243:4: ( 'doc' )
        // ptrLexer.g:243:6: 'doc'
        {
        	// Prefix of 'doc-available', 'document-node' and 'document-uri'. It succeeds after
        	// three characters on any of them.
        	Match("doc"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "DOC"
    
    // $ANTLR start "DOC_AVAILABLE"
    public void mDOC_AVAILABLE() {
        int _type = DOC_AVAILABLE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:244:14: ( 'doc-available' )
        // ptrLexer.g:244:16: 'doc-available'
        {
        	// The longer form of 'doc', which continues with a hyphen.
        	Match("doc-available"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "DOC_AVAILABLE"
    
    // $ANTLR start "DOCUMENT_URI"
    public void mDOCUMENT_URI() {
        int _type = DOCUMENT_URI;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:245:14: ( 'document-uri' )
        // ptrLexer.g:245:16: 'document-uri'
        {
        	// Shares 'document-' with DOCUMENT_NODE.
        	Match("document-uri"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "DOCUMENT_URI"
    
    // $ANTLR start "EMPTY"
    public void mEMPTY() {
        int _type = EMPTY;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:246:7: ( 'empty' )
        // ptrLexer.g:246:9: 'empty'
        {
        	// Prefix of 'empty-sequence'. It succeeds after five characters on that input.
        	Match("empty"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "EMPTY"
    
    // $ANTLR start "ENCODE_FOR_URI"
    public void mENCODE_FOR_URI() {
        int _type = ENCODE_FOR_URI;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:247:16: ( 'encode-for-uri' )
        // ptrLexer.g:247:18: 'encode-for-uri'
        {
        	// Exact match including the hyphens.
        	Match("encode-for-uri"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "ENCODE_FOR_URI"
    
    // $ANTLR start "ENDS_WITH"
    public void mENDS_WITH() {
        int _type = ENDS_WITH;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:248:11: ( 'ends-with' )
        // ptrLexer.g:248:13: 'ends-with'
        {
        	// Exact match including the hyphen.
        	Match("ends-with"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "ENDS_WITH"
    
    // $ANTLR start "ERROR"
    public void mERROR() {
        int _type = ERROR;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:249:7: ( 'error' )
        // ptrLexer.g:249:9: 'error'
        {
        	// Exact match of 'error'.
        	Match("error"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "ERROR"
    
    // $ANTLR start "ESCAPE_HTML_URI"
    public void mESCAPE_HTML_URI() {
        int _type = ESCAPE_HTML_URI;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:250:17: ( 'escape-html-uri' )
        // ptrLexer.g:250:19: 'escape-html-uri'
        {
        	// Exact match including the hyphens.
        	Match("escape-html-uri"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "ESCAPE_HTML_URI"
    
    // $ANTLR start "EXACTLY_ONE"
    public void mEXACTLY_ONE() {
        int _type = EXACTLY_ONE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:251:13: ( 'exactly-one' )
        // ptrLexer.g:251:15: 'exactly-one'
        {
        	// Exact match including the hyphen.
        	Match("exactly-one"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "EXACTLY_ONE"
    
    // $ANTLR start "EXISTS"
    public void mEXISTS() {
        int _type = EXISTS;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:252:8: ( 'exists' )
        // ptrLexer.g:252:10: 'exists'
        {
        	// Shares "ex" with 'exactly-one'.
        	Match("exists"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "EXISTS"
    
    // $ANTLR start "FALSE"
    public void mFALSE() {
        int _type = FALSE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:253:7: ( 'false' )
        // ptrLexer.g:253:9: 'false'
        {
        	// Exact match of 'false'. No matching rule for 'true' appears here.
        	Match("false"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "FALSE"
    
    // $ANTLR start "FLOOR"
    public void mFLOOR() {
        int _type = FLOOR;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:254:7: ( 'floor' )
        // ptrLexer.g:254:9: 'floor'
        {
        	// Shares "f" with 'for' and 'following'. The whole literal is required.
        	Match("floor"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "FLOOR"
    
    // $ANTLR start "HOURS_FROM_DATETIME"
    public void mHOURS_FROM_DATETIME() {
        int _type = HOURS_FROM_DATETIME;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:255:21: ( 'hours-from-dateTime' )
        // ptrLexer.g:255:23: 'hours-from-dateTime'
        {
        	// The three 'hours-from-' literals differ only after that common prefix. The capital T
        	// is required here.
        	Match("hours-from-dateTime"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "HOURS_FROM_DATETIME"
    
    // $ANTLR start "HOURS_FROM_DURATION"
    public void mHOURS_FROM_DURATION() {
        int _type = HOURS_FROM_DURATION;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:256:19: ( 'hours-from-duration' )
        // ptrLexer.g:256:21: 'hours-from-duration'
        {
        	// Differs from the dateTime form after 'hours-from-d'.
        	Match("hours-from-duration"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "HOURS_FROM_DURATION"
    
    // $ANTLR start "HOURS_FROM_TIME"
    public void mHOURS_FROM_TIME() {
        int _type = HOURS_FROM_TIME;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:257:16: ( 'hours-from-time' )
        // ptrLexer.g:257:18: 'hours-from-time'
        {
        	// The shortest of the 'hours-from-' literals.
        	Match("hours-from-time"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "HOURS_FROM_TIME"
    
    // $ANTLR start "ID"
    public void mID() {
        int _type = ID;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:258:3: ( 'id' )
        // ptrLexer.g:258:5: 'id'
        {
        	// Prefix of 'idiv' and 'idref'. It succeeds after two characters on either.
        	Match("id"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "ID"
    
    // $ANTLR start "IDREF"
    public void mIDREF() {
        int _type = IDREF;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:259:6: ( 'idref' )
        // ptrLexer.g:259:8: 'idref'
        {
        	// The longer form of 'id'.
        	Match("idref"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "IDREF"
    
    // $ANTLR start "IMPLICIT_TIMEZONE"
    public void mIMPLICIT_TIMEZONE() {
        int _type = IMPLICIT_TIMEZONE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:260:18: ( 'implicit-timezone' )
        // ptrLexer.g:260:20: 'implicit-timezone'
        {
        	// Exact match including the hyphen.
        	Match("implicit-timezone"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "IMPLICIT_TIMEZONE"
    
    // $ANTLR start "IN_SCOPE_PREFIXES"
    public void mIN_SCOPE_PREFIXES() {
        int _type = IN_SCOPE_PREFIXES;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:261:18: ( 'in-scope-prefixes' )
        // ptrLexer.g:261:20: 'in-scope-prefixes'
        {
        	// Starts with 'in' followed by a hyphen, so it must be preferred over IN for this
        	// input.
        	Match("in-scope-prefixes"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "IN_SCOPE_PREFIXES"
    
    // $ANTLR start "INDEX_OF"
    public void mINDEX_OF() {
        int _type = INDEX_OF;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:262:10: ( 'index-of' )
        // ptrLexer.g:262:12: 'index-of'
        {
        	// Starts with 'in'. It must be preferred over IN.
        	Match("index-of"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "INDEX_OF"
    
    // $ANTLR start "INSERT_BEFORE"
    public void mINSERT_BEFORE() {
        int _type = INSERT_BEFORE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:263:15: ( 'insert-before' )
        // ptrLexer.g:263:17: 'insert-before'
        {
        	// Shares 'ins' with 'instance'. The two differ at the fourth character.
        	Match("insert-before"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "INSERT_BEFORE"
    
    // $ANTLR start "IRI_TO_URI"
    public void mIRI_TO_URI() {
        int _type = IRI_TO_URI;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:264:12: ( 'iri-to-uri' )
        // ptrLexer.g:264:14: 'iri-to-uri'
        {
        	// Exact match including the hyphens.
        	Match("iri-to-uri"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "IRI_TO_URI"
    
    // $ANTLR start "LANG"
    public void mLANG() {
        int _type = LANG;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:265:6: ( 'lang' )
        // ptrLexer.g:265:8: 'lang'
        {
        	// Shares "la" with 'last'.
        	Match("lang"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "LANG"
    
    // $ANTLR start "LAST"
    public void mLAST() {
        int _type = LAST;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:266:6: ( 'last' )
        // ptrLexer.g:266:8: 'last'
        {
        	// Shares "la" with 'lang'.
        	Match("last"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "LAST"
    
    // $ANTLR start "LOCAL_NAME"
    public void mLOCAL_NAME() {
        int _type = LOCAL_NAME;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:267:12: ( 'local-name' )
        // ptrLexer.g:267:14: 'local-name'
        {
        	// Prefix of 'local-name-from-QName'. It succeeds after ten characters on that input.
        	Match("local-name"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "LOCAL_NAME"
    
    // $ANTLR start "LOCAL_NAME_FROM_QNAME"
    public void mLOCAL_NAME_FROM_QNAME() {
        int _type = LOCAL_NAME_FROM_QNAME;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:268:22: ( 'local-name-from-QName' )
        // ptrLexer.g:268:24: 'local-name-from-QName'
        {
        	// The longer form of 'local-name'. Capitals Q and N are required.
        	Match("local-name-from-QName"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "LOCAL_NAME_FROM_QNAME"
    
    // $ANTLR start "LOWER_CASE"
    public void mLOWER_CASE() {
        int _type = LOWER_CASE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:269:12: ( 'lower-case' )
        // ptrLexer.g:269:14: 'lower-case'
        {
        	// Exact match including the hyphen.
        	Match("lower-case"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "LOWER_CASE"
    
    // $ANTLR start "MATCHES"
    public void mMATCHES() {
        int _type = MATCHES;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:270:9: ( 'matches' )
        // ptrLexer.g:270:11: 'matches'
        {
        	// Shares "ma" with 'max'.
        	Match("matches"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "MATCHES"
    
    // $ANTLR start "MAX"
    public void mMAX() {
        int _type = MAX;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:271:6: ( 'max' )
        // ptrLexer.g:271:8: 'max'
        {
        	// Exact three-character literal.
        	Match("max"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "MAX"
    
    // $ANTLR start "MIN"
    public void mMIN() {
        int _type = MIN;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:272:6: ( 'min' )
        // ptrLexer.g:272:8: 'min'
        {
        	// Prefix of the 'minutes-from-' literals. It succeeds after three characters on them.
        	Match("min"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "MIN"
    
    // $ANTLR start "MINUTES_FROM_DATETIME"
    public void mMINUTES_FROM_DATETIME() {
        int _type = MINUTES_FROM_DATETIME;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:273:23: ( 'minutes-from-dateTime' )
        // ptrLexer.g:273:25: 'minutes-from-dateTime'
        {
        	// The 'minutes-from-' literals differ after that prefix. The capital T is required
        	// here.
        	Match("minutes-from-dateTime"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "MINUTES_FROM_DATETIME"
    
    // $ANTLR start "MINUTES_FROM_DURATION"
    public void mMINUTES_FROM_DURATION() {
        int _type = MINUTES_FROM_DURATION;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:274:21: ( 'minutes-from-duration' )
        // ptrLexer.g:274:23: 'minutes-from-duration'
        {
        	// Differs from the dateTime form after 'minutes-from-d'.
        	Match("minutes-from-duration"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "MINUTES_FROM_DURATION"
    
    // $ANTLR start "MINUTES_FROM_TIME"
    public void mMINUTES_FROM_TIME() {
        int _type = MINUTES_FROM_TIME;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:275:18: ( 'minutes-from-time' )
        // ptrLexer.g:275:20: 'minutes-from-time'
        {
        	// The shortest 'minutes-from-' literal.
        	Match("minutes-from-time"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "MINUTES_FROM_TIME"
    
    // $ANTLR start "MONTH_FROM_DATE"
    public void mMONTH_FROM_DATE() {
        int _type = MONTH_FROM_DATE;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:276:17: ( 'month-from-date' )
        // ptrLexer.g:276:19: 'month-from-date'
        {
        	// Prefix of 'month-from-dateTime'.
        	Match("month-from-date"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "MONTH_FROM_DATE"
    
    // $ANTLR start "MONTH_FROM_DATETIME"
    public void mMONTH_FROM_DATETIME() {
        int _type = MONTH_FROM_DATETIME;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:277:21: ( 'month-from-dateTime' )
        // ptrLexer.g:277:23: 'month-from-dateTime'
        {
        	// The longer form of 'month-from-date'.
        	Match("month-from-dateTime"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "MONTH_FROM_DATETIME"
    
    // $ANTLR start "MONTHS_FROM_DURATION"
    public void mMONTHS_FROM_DURATION() {
        int _type = MONTHS_FROM_DURATION;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:278:22: ( 'months-from-duration' )
        // ptrLexer.g:278:24: 'months-from-duration'
        {
        	// The plural 'months' separates this from the 'month-from-' rules.
        	Match("months-from-duration"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "MONTHS_FROM_DURATION"
    
    // $ANTLR start "NAME"
    public void mNAME() {
        int _type = NAME;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:279:6: ( 'name' )
        // ptrLexer.g:279:8: 'name'
        {
        	// Prefix of 'namespace' and its longer forms only up to "name". It succeeds after four
        	// characters on them.
        	Match("name"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "NAME"
    
    // $ANTLR start "NAMESPACE_URI"
    public void mNAMESPACE_URI() {
        int _type = NAMESPACE_URI;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:280:15: ( 'namespace-uri' )
        // ptrLexer.g:280:17: 'namespace-uri'
        {
        	// Prefix of the two longer 'namespace-uri-' literals.
        	Match("namespace-uri"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "NAMESPACE_URI"
    
    // $ANTLR start "NAMESPACE_URI_FOR_PREFIX"
    public void mNAMESPACE_URI_FOR_PREFIX() {
        int _type = NAMESPACE_URI_FOR_PREFIX;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:281:26: ( 'namespace-uri-for-prefix' )
        // ptrLexer.g:281:28: 'namespace-uri-for-prefix'
        {
        	// Differs from the QName form after 'namespace-uri-f'.
        	Match("namespace-uri-for-prefix"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "NAMESPACE_URI_FOR_PREFIX"
    
    // $ANTLR start "NAMESPACE_URI_FROM_QNAME"
    public void mNAMESPACE_URI_FROM_QNAME() {
        int _type = NAMESPACE_URI_FROM_QNAME;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:282:25: ( 'namespace-uri-from-QName' )
        // ptrLexer.g:282:27: 'namespace-uri-from-QName'
        {
        	// Capitals Q and N are required.
        	Match("namespace-uri-from-QName"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "NAMESPACE_URI_FROM_QNAME"
    
    // $ANTLR start "NILLED"
    public void mNILLED() {
        int _type = NILLED;
        int _channel = DefaultTokenChannel;
        // ptrLexer.g:283:8: ( 'nilled' )
        // ptrLexer.g:283:10: 'nilled'
        {
        	// Exact match of 'nilled'.
        	Match("nilled"); if (state.failed) return ;
        
        }
        
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "NILLED"
    
}
