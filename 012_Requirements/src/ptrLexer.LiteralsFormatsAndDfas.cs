// Piece of ptrLexer: the constructors, the ParseError event, the two cyclic DFAs and the token rules
// no other piece defines, among them the PF_* output formats and the statement keywords with their
// literal texts. The DFA tables of ptrLexer.cs / ptrLexer.DfaTables.cs are damaged, so DFA20 predicts
// by trying every token rule of mTokens and keeping the longest match (the lowest alternative on a tie,
// as the grammar's rule order decides), and DFA4 decides the loop of a nested XPath comment "(: :)".
using Antlr.Runtime;

public partial class ptrLexer : Antlr.Runtime.Lexer
{
    /// <summary>
    /// Uses the parser's handler type, so one handler can serve both; the lexer passes null for the
    /// token names, follow set and rule stack.
    /// </summary>
    public event ptrParser.ErrorHandler ParseError;

    // Names of the XQuery vocabulary SchemaAnalysis.cs was written for that PTR has no token for. No
    // token has these numbers, so the branches of SchemaAnalysis that test them never run.
    public const int LET = -10, WHERE = -11, ORDER = -12, GROUP = -13, STABLE = -14, WINDOW = -15, TYPESWITCH = -16,
        SEMICOLON = -17, RAW_LITERAL = -18, TEXT_STRING = -19, DOC_NODE = -20, ANY_ELEMENT = -21, ABS_PATH = -22, ALT_ABS_PATH = -23;

    // Set while DFA20 tries one alternative of mTokens: Predict then answers with it.
    private int mTrialAlternative;

    public ptrLexer(ICharStream input)
        : base(input, new RecognizerSharedState())
    {
    }

    protected override void InitDFAs()
    {
        base.InitDFAs();
        InitializeCyclicDFAs();
    }

    public override void DisplayRecognitionError(string[] tokenNames, RecognitionException e)
    {
        if (ParseError != null)
        {
            // The error gets an UNRECOGNIZED token over the characters it stopped at, so that handlers
            // can place it; tokenNames stays null, as no parser token was expected.
            e.Token = new CommonToken(input, UNRECOGNIZED, DefaultTokenChannel, state.tokenStartCharIndex, System.Math.Min(e.Index, input.Count - 1));
            ParseError(GetErrorHeader(e) + " " + GetErrorMessage(e, tokenNames), null, e, null, null);
        }
        else
        {
            // With no handler attached, the runtime's default report is used.
            base.DisplayRecognitionError(tokenNames, e);
        }
    }

    /// <summary>
    /// Match compares character for character, so each literal below is case-sensitive; if Match
    /// reports failure through state.failed, type and channel are left as they were.
    /// </summary>
    private void MatchLiteral(int type, string text)
    {
        Match(text); if (state.failed) return;
        state.type = type;
        state.channel = DefaultTokenChannel;
    }

    // $ANTLR start "STRING"
    public void mSTRING()
    {
        // '"' ( ~'"' | '""' )* '"' | '\'' ( ~'\'' | '\'\'' )* '\''
        int quote = input.LA(1);
        // Only a double or a single quote opens a string, and the same character must close it.
        if (quote != '"' && quote != '\'')
        {
            // While backtracking, as during the longest-match trials, failure goes to state.failed
            // instead of an exception, so the trial can end and the next alternative can be tried.
            if (state.backtracking > 0) { state.failed = true; return; }
            MismatchedSetException mse = new MismatchedSetException(null, input);
            Recover(mse);
            throw mse;
        }
        input.Consume();
        while (true)
        {
            int c = input.LA(1);
            // A doubled quote is checked before a single one, so it is read as a quote inside the
            // text; 'it''s' consumes the pair and ends only at the final quote, 7 characters in
            // all.
            if (c == quote && input.LA(2) == quote)
            {
                input.Consume();
                input.Consume();
            }
            else if (c == quote)
            {
                // The closing quote is left for the Match below, which consumes it.
                break;
            }
            else if (c == CharStreamConstants.EndOfFile)
            {
                // An unclosed string that reaches end of input is an error.
                if (state.backtracking > 0) { state.failed = true; return; }
                MismatchedTokenException mte = new MismatchedTokenException(quote, input);
                Recover(mte);
                throw mte;
            }
            else
            {
                input.Consume();
            }
        }
        Match(quote); if (state.failed) return;
        state.type = STRING;
        state.channel = DefaultTokenChannel;
    }
    // $ANTLR end "STRING"

    // $ANTLR start "XMLCOMMENT"
    public void mXMLCOMMENT()
    {
        // '(:' ( XMLCOMMENT | ('(' ~':')=> '(' | (':' ~')')=> ':' | ~('('|':') )* ':)' {$channel=Hidden;}
        Match("(:"); if (state.failed) return;
        while (true)
        {
            // The whole loop is driven by two characters of lookahead from dfa4; alternative 5
            // means the next two characters are ':)'.
            int alt4 = dfa4.Predict(input);
            if (alt4 == 5) break;
            switch (alt4)
            {
                case 1:
                    // Nesting is handled by recursion: in "(: a (: b :) c :)" the inner call
                    // consumes "(: b :)" and the outer loop goes on to the final ':)'.
                    mXMLCOMMENT(); if (state.failed) return;
                    break;
                case 2:
                // A '(' without ':' after it, or a ':' without ')' after it, is ordinary comment
                // text.
                case 3:
                    input.Consume();
                    break;
                default:
                    // If the input runs out before ':)', the comment is unterminated and raises an
                    // error, or fails quietly while backtracking.
                    if (input.LA(1) == CharStreamConstants.EndOfFile)
                    {
                        if (state.backtracking > 0) { state.failed = true; return; }
                        MismatchedSetException mse = new MismatchedSetException(null, input);
                        Recover(mse);
                        throw mse;
                    }
                    input.Consume();
                    break;
            }
            // This stops the loop once a nested comment has failed while backtracking.
            if (state.failed) return;
        }
        Match(":)"); if (state.failed) return;
        state.type = XMLCOMMENT;
        // On the hidden channel the parser never sees comments, including nested ones.
        state.channel = Hidden;
    }
    // $ANTLR end "XMLCOMMENT"

    // $ANTLR start "PTRCOMMENT"
    public void mPTRCOMMENT()
    {
        // '#' ~('\r'|'\n')* {$channel=Hidden;}
        Match('#'); if (state.failed) return;
        // The comment runs to the end of the line; the line break itself is left for the next
        // token.
        while (input.LA(1) != CharStreamConstants.EndOfFile && input.LA(1) != '\r' && input.LA(1) != '\n')
        {
            input.Consume();
        }
        state.type = PTRCOMMENT;
        state.channel = Hidden;
    }
    // $ANTLR end "PTRCOMMENT"

    // $ANTLR start "INTEGER"
    public void mINTEGER()
    {
        // DIGIT+
        mDIGIT(); if (state.failed) return;
        // This stops at the first non-digit, so on "12a" this rule matches "12"; whether a longer
        // rule takes the text is decided by the prediction.
        while (input.LA(1) >= '0' && input.LA(1) <= '9')
        {
            mDIGIT(); if (state.failed) return;
        }
        state.type = INTEGER;
        state.channel = DefaultTokenChannel;
    }
    // $ANTLR end "INTEGER"

    public void mPF_CHECKBOX() { MatchLiteral(PF_CHECKBOX, "\"[X]\""); }
    /// <summary>
    /// Each format literal includes its double quotes, so it matches only a whole quoted text;
    /// "M/d" does not match the start of "M/d/yyyy", because its closing quote would have to be
    /// where the '/' is.
    /// </summary>
    public void mPF_DATE1() { MatchLiteral(PF_DATE1, "\"MM/dd/yyyy\""); }
    public void mPF_DATE2() { MatchLiteral(PF_DATE2, "\"M/d/yyyy\""); }
    public void mPF_DATE3() { MatchLiteral(PF_DATE3, "\"MM/dd/yy\""); }
    public void mPF_DATE4() { MatchLiteral(PF_DATE4, "\"M/d/yy\""); }
    public void mPF_DATE19() { MatchLiteral(PF_DATE19, "\"M/d\""); }
    public void mPF_DATE20() { MatchLiteral(PF_DATE20, "\"MM/dd\""); }
    public void mPF_DATE5() { MatchLiteral(PF_DATE5, "\"dd/MM/yyyy\""); }
    public void mPF_DATE6() { MatchLiteral(PF_DATE6, "\"d/M/yyyy\""); }
    public void mPF_DATE7() { MatchLiteral(PF_DATE7, "\"dd/MM/yy\""); }
    public void mPF_DATE21() { MatchLiteral(PF_DATE21, "\"dddd, MMMM d, yyyy\""); }
    public void mPF_DATE8() { MatchLiteral(PF_DATE8, "\"yyyy-MM-dd\""); }
    public void mPF_DATE9() { MatchLiteral(PF_DATE9, "\"MMMM d, yyyy\""); }
    public void mPF_DATE10() { MatchLiteral(PF_DATE10, "\"MMM d, yyyy\""); }
    public void mPF_DATE11() { MatchLiteral(PF_DATE11, "\"d MMMM yyyy\""); }
    public void mPF_DATE12() { MatchLiteral(PF_DATE12, "\"d MMM yyyy\""); }
    public void mPF_DATE13() { MatchLiteral(PF_DATE13, "\"dd-MMM-yyyy\""); }
    public void mPF_DATE14() { MatchLiteral(PF_DATE14, "\"dd-MMM-yy\""); }
    public void mPF_DATE15() { MatchLiteral(PF_DATE15, "\"MMMM yyyy\""); }
    public void mPF_DATE16() { MatchLiteral(PF_DATE16, "\"MMM yyyy\""); }
    public void mPF_DATE17() { MatchLiteral(PF_DATE17, "\"MM/yyyy\""); }
    public void mPF_DATE18() { MatchLiteral(PF_DATE18, "\"yyyy\""); }
    public void mPF_TIME1() { MatchLiteral(PF_TIME1, "\"h:mm tt\""); }
    public void mPF_TIME2() { MatchLiteral(PF_TIME2, "\"HH:mm\""); }
    public void mPF_TIME3() { MatchLiteral(PF_TIME3, "\"h:mm:ss tt\""); }
    public void mPF_CURRENCY3() { MatchLiteral(PF_CURRENCY3, "\"$0.00\""); }
    public void mPF_CURRENCY4() { MatchLiteral(PF_CURRENCY4, "\"$0\""); }
    public void mPF_CURRENCY1() { MatchLiteral(PF_CURRENCY1, "\"$#,##0.00\""); }
    public void mPF_CURRENCY5() { MatchLiteral(PF_CURRENCY5, "\"($#,##0.00)\""); }
    public void mPF_CURRENCY6() { MatchLiteral(PF_CURRENCY6, "\"($#,##0)\""); }
    public void mPF_CURRENCY2() { MatchLiteral(PF_CURRENCY2, "\"$#,##0\""); }
    public void mPF_NUMERIC1() { MatchLiteral(PF_NUMERIC1, "\"0\""); }
    public void mPF_NUMERIC2() { MatchLiteral(PF_NUMERIC2, "\"0.0\""); }
    public void mPF_NUMERIC3() { MatchLiteral(PF_NUMERIC3, "\"0.00\""); }
    public void mPF_NUMERIC10() { MatchLiteral(PF_NUMERIC10, "\"#,##0.000\""); }
    public void mPF_NUMERIC11() { MatchLiteral(PF_NUMERIC11, "\"#,##0.0000\""); }
    public void mPF_NUMERIC4() { MatchLiteral(PF_NUMERIC4, "\"0.000\""); }
    public void mPF_NUMERIC12() { MatchLiteral(PF_NUMERIC12, "\"0.00000\""); }
    public void mPF_NUMERIC13() { MatchLiteral(PF_NUMERIC13, "\"#,##0.00000\""); }
    public void mPF_NUMERIC5() { MatchLiteral(PF_NUMERIC5, "\"0.0000\""); }
    public void mPF_NUMERIC6() { MatchLiteral(PF_NUMERIC6, "\"#,##0\""); }
    public void mPF_NUMERIC14() { MatchLiteral(PF_NUMERIC14, "\"0.0E+00\""); }
    public void mPF_NUMERIC15() { MatchLiteral(PF_NUMERIC15, "\"0.00E+00\""); }
    public void mPF_NUMERIC7() { MatchLiteral(PF_NUMERIC7, "\"#,##0.0\""); }
    public void mPF_NUMERIC16() { MatchLiteral(PF_NUMERIC16, "\"(#,##0)\""); }
    public void mPF_NUMERIC17() { MatchLiteral(PF_NUMERIC17, "\"(#,##0.00)\""); }
    public void mPF_NUMERIC8() { MatchLiteral(PF_NUMERIC8, "\"#,##0.00\""); }
    public void mPF_ORDER1() { MatchLiteral(PF_ORDER1, "\"1st\""); }
    public void mPF_ORDER2() { MatchLiteral(PF_ORDER2, "\"first\""); }
    public void mPF_ALPHA1() { MatchLiteral(PF_ALPHA1, "\"UPPER\""); }
    public void mPF_ALPHA2() { MatchLiteral(PF_ALPHA2, "\"lower\""); }
    public void mPF_ALPHA3() { MatchLiteral(PF_ALPHA3, "\"Title\""); }
    public void mPF_PERCENT1() { MatchLiteral(PF_PERCENT1, "\"0%\""); }
    public void mPF_PERCENT2() { MatchLiteral(PF_PERCENT2, "\"0.0%\""); }
    public void mPF_PERCENT3() { MatchLiteral(PF_PERCENT3, "\"0.00%\""); }
    public void mPF_PERCENT4() { MatchLiteral(PF_PERCENT4, "\"0.000%\""); }
    public void mPF_STATE1() { MatchLiteral(PF_STATE1, "\"State Abbreviation\""); }
    public void mPF_STATE2() { MatchLiteral(PF_STATE2, "\"State Name\""); }
    public void mIF_UPPER() { MatchLiteral(IF_UPPER, "IF"); }
    /// <summary>
    /// ENDIF, ELSEIF, DOCSEQUENCETOTAL and ENDITERATE begin with another keyword; on input ELSEIF
    /// the longest-match prediction takes 6 characters over ELSE's 4.
    /// </summary>
    public void mENDIF() { MatchLiteral(ENDIF, "ENDIF"); }
    public void mINSTANCESCOPE() { MatchLiteral(INSTANCESCOPE, "INSTANCESCOPE"); }
    public void mCOMMA_DELIMITED() { MatchLiteral(COMMA_DELIMITED, "COMMA_DELIMITED"); }
    public void mSEMI_COLON_LIST() { MatchLiteral(SEMI_COLON_LIST, "SEMI_COLON_LIST"); }
    /// <summary>
    /// DOTDOT and DOT share their first character; ".." goes to DOTDOT by length, while a single
    /// '.' matches only DOT.
    /// </summary>
    public void mDOTDOT() { MatchLiteral(DOTDOT, ".."); }
    public void mDOT() { MatchLiteral(DOT, "."); }
    public void mELSE_UPPER() { MatchLiteral(ELSE_UPPER, "ELSE"); }
    public void mELSEIF() { MatchLiteral(ELSEIF, "ELSEIF"); }
    public void mINCLUDE() { MatchLiteral(INCLUDE, "INCLUDE"); }
    public void mTHEN_UPPER() { MatchLiteral(THEN_UPPER, "THEN"); }
    public void mSAMEAS() { MatchLiteral(SAMEAS, "SAMEAS"); }
    public void mSELECT() { MatchLiteral(SELECT, "SELECT"); }
    public void mEXCEPT() { MatchLiteral(EXCEPT, "except"); }
    public void mPRINT() { MatchLiteral(PRINT, "PRINT"); }
    public void mPRINTIFPASSED() { MatchLiteral(PRINTIFPASSED, "PRINTIFPASSED"); }
    public void mPRINTMETADATA() { MatchLiteral(PRINTMETADATA, "PRINTMETADATA"); }
    public void mPRINTFORMAT() { MatchLiteral(PRINTFORMAT, "PRINTFORMAT"); }
    public void mCODING() { MatchLiteral(CODING, "CODING"); }
    public void mTODO() { MatchLiteral(TODO, "TODO"); }
    /// <summary>
    /// These keywords are lowercase only; AND or OR in capitals do not match them.
    /// </summary>
    public void mAND() { MatchLiteral(AND, "and"); }
    public void mOR() { MatchLiteral(OR, "or"); }
    public void mRETURN_UPPER() { MatchLiteral(RETURN_UPPER, "RETURN"); }
    public void mDOCSEQUENCE() { MatchLiteral(DOCSEQUENCE, "DOCSEQUENCE"); }
    public void mDOCSEQUENCETOTAL() { MatchLiteral(DOCSEQUENCETOTAL, "DOCSEQUENCETOTAL"); }
    public void mITERATE() { MatchLiteral(ITERATE, "ITERATE"); }
    public void mENDITERATE() { MatchLiteral(ENDITERATE, "ENDITERATE"); }
    public void mCHECKBOX() { MatchLiteral(CHECKBOX, "CHECKBOX"); }
    public void mMINUS() { MatchLiteral(MINUS, "-"); }

    // Tries every alternative of mTokens from the current character and returns the one that
    // matches the longest text; on equal length the first one (keywords come before IDENTIFIER).
    private int PredictLongestMatch(DFA dfa, IIntStream characters)
    {
        // mTokens asks DFA20 for its alternative again during a trial; returning the alternative
        // under trial makes mTokens run just that one rule.
        if (mTrialAlternative != 0)
        {
            return mTrialAlternative;
        }
        // The start index is the reference from which each trial's matched length is measured.
        int start = characters.Index;
        int bestAlternative = 0;
        int bestLength = 0;
        // Every alternative is tried from the same character, so each token costs one trial for
        // each alternative plus the real run afterwards.
        for (int alternative = 1; alternative <= 289; alternative++)
        {
            // The mark lets each trial be rewound, so the next trial and the final real match
            // start at the same character.
            int marker = characters.Mark();
            bool matched;
            // Raising the backtracking level makes the rules report failure in state.failed
            // instead of recovering and throwing; the catch covers rules that throw anyway.
            state.backtracking++;
            mTrialAlternative = alternative;
            try
            {
                mTokens();
                matched = !state.failed;
            }
            catch (RecognitionException)
            {
                matched = false;
            }
            finally
            {
                // Restoring the trial number, the level and the failure flag keeps one trial's
                // outcome from leaking into the next trial or into the real run.
                mTrialAlternative = 0;
                state.backtracking--;
                state.failed = false;
            }
            // The length has to be read before Rewind moves the stream back to the mark.
            int length = characters.Index - start;
            characters.Rewind(marker);
            // Only a strictly longer match replaces the best one, so on a tie the lowest
            // alternative number stays and a match of zero length is never chosen.
            if (matched && length > bestLength)
            {
                bestAlternative = alternative;
                bestLength = length;
            }
        }
        // No alternative consumed anything from this character.
        if (bestAlternative == 0)
        {
            // Inside an outer backtrack the failure is only flagged, with 0 as the answer.
            if (state.backtracking > 0)
            {
                state.failed = true;
                return 0;
            }
            // This reports decision 20, state 0, at the current character; DisplayRecognitionError
            // above turns it into a ParseError.
            NoViableAltException nvae = new NoViableAltException(dfa.Description, 20, 0, characters);
            throw nvae;
        }
        return bestAlternative;
    }

    /// <summary>
    /// This is the decision inside XMLCOMMENT's loop; its Predict answers from two characters of
    /// lookahead and does not read the tables assigned in the constructor.
    /// </summary>
    protected class DFA4 : DFA
    {
        public DFA4(BaseRecognizer recognizer, SpecialStateTransitionHandler specialStateTransition)
            : base(specialStateTransition)
        {
            this.recognizer = recognizer;
            this.decisionNumber = 4;
            this.eot = DFA4_eot;
            this.eof = DFA4_eof;
            this.min = DFA4_min;
            this.max = DFA4_max;
            this.accept = DFA4_accept;
            this.special = DFA4_special;
            this.transition = DFA4_transition;
        }

        public override string Description
        {
            get { return "()* loopback of XMLCOMMENT"; }
        }

        // 1 nested comment, 2 '(' not starting one, 3 ':' not ending one, 4 any other character, 5 ':)' ends the loop.
        public override int Predict(IIntStream input)
        {
            int first = input.LA(1);
            // At end of input LA(2) is EOF, so a final '(' gives 2 and a final ':' gives 3, after
            // which the loop finds EOF and raises the unterminated error.
            int second = input.LA(2);
            if (first == '(')
            {
                return second == ':' ? 1 : 2;
            }
            if (first == ':')
            {
                // On "::)" the first ':' gives 3 and is consumed as text; the next two characters,
                // ":)", then give 5.
                return second == ')' ? 5 : 3;
            }
            return 4;
        }
    }

    /// <summary>
    /// This is the lexer's top-level token decision; Predict hands it to PredictLongestMatch, so
    /// the tables assigned here are not consulted.
    /// </summary>
    protected class DFA20 : DFA
    {
        public DFA20(BaseRecognizer recognizer, SpecialStateTransitionHandler specialStateTransition)
            : base(specialStateTransition)
        {
            this.recognizer = recognizer;
            this.decisionNumber = 20;
            this.eot = DFA20_eot;
            this.eof = DFA20_eof;
            this.min = DFA20_min;
            this.max = DFA20_max;
            this.accept = DFA20_accept;
            this.special = DFA20_special;
            this.transition = DFA20_transition;
        }

        public override string Description
        {
            // This text goes into the NoViableAltException raised when no token matches.
            get { return "1:1: Tokens : ( STRING | XMLCOMMENT | ... | QUESTIONMARK );"; }
        }

        public override int Predict(IIntStream input)
        {
            return ((ptrLexer)recognizer).PredictLongestMatch(this, input);
        }
    }
}
