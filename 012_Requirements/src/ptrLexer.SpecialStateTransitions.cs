    /*
     * Resolves the lexer's prediction states for decisions 4 and 20 that plain transition tables
     * cannot decide. The DFA runtime passes in a special-state number. The method peeks one
     * character and returns the next DFA state. For decision 4, states 0 to 3 may also try
     * synpred1_ptr or synpred2_ptr from the rewound mark, and then restore the input index so that
     * prediction consumes nothing. When no branch matches, it fails quietly while backtracking, or
     * else reports and throws NoViableAltException.
     */
    using Antlr.Runtime;
    
    
    public partial class ptrLexer : Lexer
    {
        /// <summary>
        /// Maps special state s of decision 4 to its next state, returning -1 only while
        /// backtracking when no branch fits.
        /// </summary>
        protected internal int DFA4_SpecialStateTransition(DFA dfa, int s, IIntStream _input)
        {
            IIntStream input = _input;
            // _s keeps the incoming state for the error report, because s is overwritten below
            // with -1 or a target state.
            int _s = s;
            switch (s)
            {

                case 0:
                    int LA4_41 = input.LA(1);

                    // The current index is saved and the stream is rewound to its last mark, so
                    // the predicate parses from where prediction began; Seek below puts the saved
                    // index back.
                    int index4_41 = input.Index;
                    input.Rewind();
                    s = -1;
                    // The range branch excludes '(' (40) and ':' (58), so the three branches never
                    // overlap. For example, 'a' with synpred2 passing gives state 6, and any
                    // failure of synpred2 falls through to state 11.
                    if ((LA4_41 == 58) && (synpred2_ptr()))
                    {
                        s = 5;
                    }
                    else if (((LA4_41 >= '\u0000' && LA4_41 <= '\'') || (LA4_41 >= ')' && LA4_41 <= '9') || (LA4_41 >= ';' && LA4_41 <= '\uFFFF')) && (synpred2_ptr()))
                    {
                        s = 6;
                    }
                    else if ((LA4_41 == 40) && (synpred2_ptr()))
                    {
                        s = 7;
                    }

                    else
                    {
                        s = 11;
                    }


                    input.Seek(index4_41);
                    // Case 0 always sets a state, so its break is never reached.
                    if (s >= 0) return s;
                    break;

                case 1:
                    int LA4_25 = input.LA(1);

                    int index4_25 = input.Index;
                    input.Rewind();
                    s = -1;
                    // ')' (41) picks state 4 without a predicate, which is why the range starts at
                    // '*' here. Unlike case 0 there is no fallback, so a failing synpred2 leaves s
                    // at -1 and reaches the error path.
                    if ((LA4_25 == 41))
                    {
                        s = 4;
                    }
                    else if ((LA4_25 == 58) && (synpred2_ptr()))
                    {
                        s = 5;
                    }
                    else if (((LA4_25 >= '\u0000' && LA4_25 <= '\'') || (LA4_25 >= '*' && LA4_25 <= '9') || (LA4_25 >= ';' && LA4_25 <= '\uFFFF')) && (synpred2_ptr()))
                    {
                        s = 6;
                    }
                    else if ((LA4_25 == 40) && (synpred2_ptr()))
                    {
                        s = 7;
                    }


                    input.Seek(index4_25);
                    if (s >= 0) return s;
                    break;

                case 2:
                    int LA4_4 = input.LA(1);

                    int index4_4 = input.Index;
                    input.Rewind();
                    s = -1;
                    // When synpred1 parses, the prediction moves to state 10, and otherwise to state
                    // 12, so this state always returns a state.
                    if ((synpred1_ptr()))
                    {
                        s = 10;
                    }

                    else
                    {
                        s = 12;
                    }


                    input.Seek(index4_4);
                    if (s >= 0) return s;
                    break;

                case 3:
                    int LA4_37 = input.LA(1);

                    int index4_37 = input.Index;
                    input.Rewind();
                    s = -1;
                    // ':' goes to state 8 without a predicate; every other character needs
                    // synpred1, and '(' takes state 10.
                    if ((LA4_37 == 58))
                    {
                        s = 8;
                    }

                    else if (((LA4_37 >= '\u0000' && LA4_37 <= '\'') || (LA4_37 >= ')' && LA4_37 <= '9') || (LA4_37 >= ';' && LA4_37 <= '\uFFFF')) && (synpred1_ptr()))
                    {
                        s = 9;
                    }
                    else if ((LA4_37 == 40) && (synpred1_ptr()))
                    {
                        s = 10;
                    }


                    input.Seek(index4_37);
                    if (s >= 0) return s;
                    break;

                case 4:
                    // This state needs no predicate, so it neither rewinds nor seeks. ':' gives 1,
                    // '(' gives 3, any other char gives 2, and an end-of-input value outside these
                    // ranges reaches the error path.
                    int LA4_5 = input.LA(1);

                    s = -1;
                    if ((LA4_5 == 58))
                    {
                        s = 1;
                    }

                    else if ((LA4_5 >= '\u0000' && LA4_5 <= '\'') || (LA4_5 >= ')' && LA4_5 <= '9') || (LA4_5 >= ';' && LA4_5 <= '\uFFFF'))
                    {
                        s = 2;
                    }

                    else if ((LA4_5 == 40))
                    {
                        s = 3;
                    }


                    if (s >= 0) return s;
                    break;

            }
            // While backtracking, a dead end only marks the state as failed and returns -1, so the
            // enclosing synpred reports failure instead of an exception being thrown.
            if (state.backtracking > 0) { state.failed = true; return -1; }
            // The exception records decision 4 and the original state _s rather than the
            // overwritten s.
            NoViableAltException nvae = new NoViableAltException(dfa.Description, 4, _s, input);
            dfa.Error(nvae);
            throw nvae;
        }

        protected internal int DFA20_SpecialStateTransition(DFA dfa, int s, IIntStream _input)
        {
            IIntStream input = _input;
            int _s = s;
            switch (s)
            {

                case 0:
                    int LA20_165 = input.LA(1);

                    s = -1;
                    if ((LA20_165 >= '\u0000' && LA20_165 <= '\t') || (LA20_165 >= '\u000B' && LA20_165 <= '\uFFFF'))
                    {
                        s = 636;
                    }

                    else
                    {
                        s = 635;
                    }


                    if (s >= 0) return s;
                    break;

                case 1:
                    int LA20_574 = input.LA(1);

                    s = -1;
                    // Same test as case 0, but the newline or end-of-input exit is state 863.
                    if ((LA20_574 >= '\u0000' && LA20_574 <= '\t') || (LA20_574 >= '\u000B' && LA20_574 <= '\uFFFF'))
                    {
                        s = 636;
                    }

                    else
                    {
                        s = 863;
                    }


                    if (s >= 0) return s;
                    break;

                case 2:
                    int LA20_607 = input.LA(1);

                    s = -1;
                    // The range covers every char value, so state 56 is reached only when LA
                    // returns something outside it, such as the end-of-input marker.
                    if ((LA20_607 >= '\u0000' && LA20_607 <= '\uFFFF'))
                    {
                        s = 57;
                    }

                    else
                    {
                        s = 56;
                    }


                    if (s >= 0) return s;
                    break;

                case 3:
                    int LA20_748 = input.LA(1);

                    s = -1;
                    // Same as case 2, with state 58 as the end-of-input target.
                    if ((LA20_748 >= '\u0000' && LA20_748 <= '\uFFFF'))
                    {
                        s = 57;
                    }

                    else
                    {
                        s = 58;
                    }


                    if (s >= 0) return s;
                    break;

            }
            // Same backtracking rule as decision 4; otherwise decision 20 is reported with the
            // incoming state.
            if (state.backtracking > 0) { state.failed = true; return -1; }
            NoViableAltException nvae =
                new NoViableAltException(dfa.Description, 20, _s, input);
            dfa.Error(nvae);
            throw nvae;
        }
    }
