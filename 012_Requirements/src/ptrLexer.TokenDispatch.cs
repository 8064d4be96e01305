	/*
	 * Splits the character stream into tokens with the ANTLR 3 runtime. mTokens asks the DFA in
	 * dfa20 which of 289 numbered alternatives fits the upcoming characters, then runs the
	 * matching rule method, which consumes the text and sets the token type. The two synpred
	 * methods are pure lookahead tests: each raises state.backtracking, tries a two-character
	 * pattern, rewinds the input to where it started and reports success as a bool.
	 * InitializeCyclicDFAs must have built dfa4 and dfa20 before any token is requested, because
	 * mTokens calls dfa20.Predict unconditionally. All methods share the runtime's input stream
	 * and the state object, whose failed and backtracking fields decide between quiet failure and
	 * a thrown RecognitionException.
	 */
	using System;
	
	using Antlr.Runtime ;
	
	
	public partial class ptrLexer : Antlr.Runtime.Lexer
	{
		/// <summary>
		/// Matches one token at the current input position. The DFA picks a single alternative up
		/// front, so only that one rule method runs; there is no trying of rules in turn. The rule
		/// methods are not in name order: for example alternative 8 is mPF_DATE19 and alternative
		/// 10 is mPF_DATE5, so the case numbers must stay exactly aligned with the alternative
		/// numbers dfa20 produces. Renumbering or reordering a case would send input to the wrong
		/// rule.
		/// </summary>
		public override void mTokens()
		{
			int alt = 289;
			// Predict looks ahead from the current position without consuming input and returns
			// the alternative number, 1 to 289, that the switch below maps to a rule method.
			alt = dfa20.Predict(input);
			switch (alt)
			{
				// Each rule reports a failed match through state.failed rather than by throwing
				// when the lexer is backtracking, so the check returns at once and leaves the
				// failure for the caller to see; outside backtracking a mismatch surfaces as an
				// exception instead.
				case 1: mSTRING(); if (state.failed) return; break;
				case 2: mXMLCOMMENT(); if (state.failed) return; break;
				case 3: mPF_CHECKBOX(); if (state.failed) return; break;
				case 4: mPF_DATE1(); if (state.failed) return; break;
				case 5: mPF_DATE2(); if (state.failed) return; break;
				case 6: mPF_DATE3(); if (state.failed) return; break;
				case 7: mPF_DATE4(); if (state.failed) return; break;
				case 8: mPF_DATE19(); if (state.failed) return; break;
				case 9: mPF_DATE20(); if (state.failed) return; break;
				case 10: mPF_DATE5(); if (state.failed) return; break;
				case 11: mPF_DATE6(); if (state.failed) return; break;
				case 12: mPF_DATE7(); if (state.failed) return; break;
				case 13: mPF_DATE21(); if (state.failed) return; break;
				case 14: mPF_DATE8(); if (state.failed) return; break;
				case 15: mPF_DATE9(); if (state.failed) return; break;
				case 16: mPF_DATE10(); if (state.failed) return; break;
				case 17: mPF_DATE11(); if (state.failed) return; break;
				case 18: mPF_DATE12(); if (state.failed) return; break;
				case 19: mPF_DATE13(); if (state.failed) return; break;
				case 20: mPF_DATE14(); if (state.failed) return; break;
				case 21: mPF_DATE15(); if (state.failed) return; break;
				case 22: mPF_DATE16(); if (state.failed) return; break;
				case 23: mPF_DATE17(); if (state.failed) return; break;
				case 24: mPF_DATE18(); if (state.failed) return; break;
				case 25: mPF_TIME1(); if (state.failed) return; break;
				case 26: mPF_TIME2(); if (state.failed) return; break;
				case 27: mPF_TIME3(); if (state.failed) return; break;
				case 28: mPF_CURRENCY3(); if (state.failed) return; break;
				case 29: mPF_CURRENCY4(); if (state.failed) return; break;
				case 30: mPF_CURRENCY1(); if (state.failed) return; break;
				case 31: mPF_CURRENCY5(); if (state.failed) return; break;
				case 32: mPF_CURRENCY6(); if (state.failed) return; break;
				case 33: mPF_CURRENCY2(); if (state.failed) return; break;
				case 34: mPF_NUMERIC1(); if (state.failed) return; break;
				case 35: mPF_NUMERIC2(); if (state.failed) return; break;
				case 36: mPF_NUMERIC3(); if (state.failed) return; break;
				case 37: mPF_NUMERIC10(); if (state.failed) return; break;
				case 38: mPF_NUMERIC11(); if (state.failed) return; break;
				case 39: mPF_NUMERIC4(); if (state.failed) return; break;
				case 40: mPF_NUMERIC12(); if (state.failed) return; break;
				case 41: mPF_NUMERIC13(); if (state.failed) return; break;
				case 42: mPF_NUMERIC5(); if (state.failed) return; break;
				case 43: mPF_NUMERIC6(); if (state.failed) return; break;
				case 44: mPF_NUMERIC14(); if (state.failed) return; break;
				case 45: mPF_NUMERIC15(); if (state.failed) return; break;
				case 46: mPF_NUMERIC7(); if (state.failed) return; break;
				case 47: mPF_NUMERIC16(); if (state.failed) return; break;
				case 48: mPF_NUMERIC17(); if (state.failed) return; break;
				case 49: mPF_NUMERIC8(); if (state.failed) return; break;
				case 50: mPF_ORDER1(); if (state.failed) return; break;
				case 51: mPF_ORDER2(); if (state.failed) return; break;
				case 52: mPF_ALPHA1(); if (state.failed) return; break;
				case 53: mPF_ALPHA2(); if (state.failed) return; break;
				case 54: mPF_ALPHA3(); if (state.failed) return; break;
				case 55: mPF_PERCENT1(); if (state.failed) return; break;
				case 56: mPF_PERCENT2(); if (state.failed) return; break;
				case 57: mPF_PERCENT3(); if (state.failed) return; break;
				case 58: mPF_PERCENT4(); if (state.failed) return; break;
				case 59: mPF_STATE1(); if (state.failed) return; break;
				case 60: mPF_STATE2(); if (state.failed) return; break;
				case 61: mIF_UPPER(); if (state.failed) return; break;
				case 62: mENDIF(); if (state.failed) return; break;
				case 63: mINSTANCESCOPE(); if (state.failed) return; break;
				case 64: mCOMMA_DELIMITED(); if (state.failed) return; break;
				case 65: mSEMI_COLON_LIST(); if (state.failed) return; break;
				case 66: mDOTDOT(); if (state.failed) return; break;
				case 67: mDOT(); if (state.failed) return; break;
				case 68: mELSE_UPPER(); if (state.failed) return; break;
				case 69: mELSEIF(); if (state.failed) return; break;
				case 70: mINCLUDE(); if (state.failed) return; break;
				case 71: mTHEN_UPPER(); if (state.failed) return; break;
				case 72: mSAMEAS(); if (state.failed) return; break;
				case 73: mSELECT(); if (state.failed) return; break;
				case 74: mEXCEPT(); if (state.failed) return; break;
				case 75: mPRINT(); if (state.failed) return; break;
				case 76: mPRINTIFPASSED(); if (state.failed) return; break;
				case 77: mPRINTMETADATA(); if (state.failed) return; break;
				case 78: mPRINTFORMAT(); if (state.failed) return; break;
				case 79: mCODING(); if (state.failed) return; break;
				case 80: mTODO(); if (state.failed) return; break;
				case 81: mPTRCOMMENT(); if (state.failed) return; break;
				case 82: mAND(); if (state.failed) return; break;
				case 83: mOR(); if (state.failed) return; break;
				case 84: mRETURN_UPPER(); if (state.failed) return; break;
				case 85: mDOCSEQUENCE(); if (state.failed) return; break;
				case 86: mDOCSEQUENCETOTAL(); if (state.failed) return; break;
				case 87: mITERATE(); if (state.failed) return; break;
				case 88: mENDITERATE(); if (state.failed) return; break;
				case 89: mCHECKBOX(); if (state.failed) return; break;
				case 90: mMINUS(); if (state.failed) return; break;
				case 91: mINTEGER(); if (state.failed) return; break;
				case 92: mDECIMAL(); if (state.failed) return; break;
				case 93: mDOUBLE(); if (state.failed) return; break;
				case 94: mRETURN_LOWER(); if (state.failed) return; break;
				case 95: mIF_LOWER(); if (state.failed) return; break;
				case 96: mELSE_LOWER(); if (state.failed) return; break;
				case 97: mTHEN_LOWER(); if (state.failed) return; break;
				case 98: mFOR(); if (state.failed) return; break;
				case 99: mIN(); if (state.failed) return; break;
				case 100: mSOME(); if (state.failed) return; break;
				case 101: mEVERY(); if (state.failed) return; break;
				case 102: mSATISFIES(); if (state.failed) return; break;
				case 103: mINTERSECT(); if (state.failed) return; break;
				case 104: mTO(); if (state.failed) return; break;
				case 105: mIDIV(); if (state.failed) return; break;
				case 106: mDIV(); if (state.failed) return; break;
				case 107: mMOD(); if (state.failed) return; break;
				case 108: mUNION(); if (state.failed) return; break;
				case 109: mINSTANCE(); if (state.failed) return; break;
				case 110: mOF(); if (state.failed) return; break;
				case 111: mTREAT(); if (state.failed) return; break;
				case 112: mAS(); if (state.failed) return; break;
				case 113: mCASTABLE(); if (state.failed) return; break;
				case 114: mCAST(); if (state.failed) return; break;
				case 115: mIS(); if (state.failed) return; break;
				case 116: mITEM(); if (state.failed) return; break;
				case 117: mEMPTY_SEQUENCE(); if (state.failed) return; break;
				case 118: mNODE(); if (state.failed) return; break;
				case 119: mDOCUMENT_NODE(); if (state.failed) return; break;
				case 120: mTEXT(); if (state.failed) return; break;
				case 121: mCOMMENT(); if (state.failed) return; break;
				case 122: mPROCESSING_INSTRUCTION(); if (state.failed) return; break;
				case 123: mSCHEMA_ATTRIBUTE(); if (state.failed) return; break;
				case 124: mELEMENT(); if (state.failed) return; break;
				case 125: mSCHEMA_ELEMENT(); if (state.failed) return; break;
				case 126: mCHILD(); if (state.failed) return; break;
				case 127: mDESCENDANT(); if (state.failed) return; break;
				case 128: mATTRIBUTE(); if (state.failed) return; break;
				case 129: mSELF(); if (state.failed) return; break;
				case 130: mDESCENDANT_OR_SELF(); if (state.failed) return; break;
				case 131: mFOLLOWING_SIBLING(); if (state.failed) return; break;
				case 132: mFOLLOWING(); if (state.failed) return; break;
				case 133: mNAMESPACE(); if (state.failed) return; break;
				case 134: mPARENT(); if (state.failed) return; break;
				case 135: mANCESTOR(); if (state.failed) return; break;
				case 136: mPRECEDING_SIBLING(); if (state.failed) return; break;
				case 137: mPRECEDING(); if (state.failed) return; break;
				case 138: mANCESTOR_OR_SELF(); if (state.failed) return; break;
				case 139: mEQ(); if (state.failed) return; break;
				case 140: mNE(); if (state.failed) return; break;
				case 141: mLT(); if (state.failed) return; break;
				case 142: mLE(); if (state.failed) return; break;
				case 143: mGT(); if (state.failed) return; break;
				case 144: mGE(); if (state.failed) return; break;
				case 145: mQNAME(); if (state.failed) return; break;
				case 146: mABS(); if (state.failed) return; break;
				case 147: mADJUST_DATE_TO_TIMEZONE(); if (state.failed) return; break;
				case 148: mADJUST_DATETIME_TO_TIMEZONE(); if (state.failed) return; break;
				case 149: mADJUST_TIME_TO_TIMEZONE(); if (state.failed) return; break;
				case 150: mAVG(); if (state.failed) return; break;
				case 151: mBASE_URI(); if (state.failed) return; break;
				case 152: mBOOLEAN(); if (state.failed) return; break;
				case 153: mCEILING(); if (state.failed) return; break;
				case 154: mCODEPOINT_EQUAL(); if (state.failed) return; break;
				case 155: mCODEPOINTS_TO_STRING(); if (state.failed) return; break;
				case 156: mCOLLECTION(); if (state.failed) return; break;
				case 157: mCOMPARE(); if (state.failed) return; break;
				case 158: mCONCAT(); if (state.failed) return; break;
				case 159: mCONTAINS(); if (state.failed) return; break;
				case 160: mCOUNT(); if (state.failed) return; break;
				case 161: mCURRENT_DATE(); if (state.failed) return; break;
				case 162: mCURRENT_DATETIME(); if (state.failed) return; break;
				case 163: mCURRENT_TIME(); if (state.failed) return; break;
				case 164: mDATA(); if (state.failed) return; break;
				case 165: mDATETIME(); if (state.failed) return; break;
				case 166: mDAY_FROM_DATE(); if (state.failed) return; break;
				case 167: mDAY_FROM_DATETIME(); if (state.failed) return; break;
				case 168: mDAYS_FROM_DURATION(); if (state.failed) return; break;
				case 169: mDEEP_EQUAL(); if (state.failed) return; break;
				case 170: mDEFAULT_COLLATION(); if (state.failed) return; break;
				case 171: mDISTINCT_VALUES(); if (state.failed) return; break;
				case 172: mDOC(); if (state.failed) return; break;
				case 173: mDOC_AVAILABLE(); if (state.failed) return; break;
				case 174: mDOCUMENT_URI(); if (state.failed) return; break;
				case 175: mEMPTY(); if (state.failed) return; break;
				case 176: mENCODE_FOR_URI(); if (state.failed) return; break;
				case 177: mENDS_WITH(); if (state.failed) return; break;
				case 178: mERROR(); if (state.failed) return; break;
				case 179: mESCAPE_HTML_URI(); if (state.failed) return; break;
				case 180: mEXACTLY_ONE(); if (state.failed) return; break;
				case 181: mEXISTS(); if (state.failed) return; break;
				case 182: mFALSE(); if (state.failed) return; break;
				case 183: mFLOOR(); if (state.failed) return; break;
				case 184: mHOURS_FROM_DATETIME(); if (state.failed) return; break;
				case 185: mHOURS_FROM_DURATION(); if (state.failed) return; break;
				case 186: mHOURS_FROM_TIME(); if (state.failed) return; break;
				case 187: mID(); if (state.failed) return; break;
				case 188: mIDREF(); if (state.failed) return; break;
				case 189: mIMPLICIT_TIMEZONE(); if (state.failed) return; break;
				case 190: mIN_SCOPE_PREFIXES(); if (state.failed) return; break;
				case 191: mINDEX_OF(); if (state.failed) return; break;
				case 192: mINSERT_BEFORE(); if (state.failed) return; break;
				case 193: mIRI_TO_URI(); if (state.failed) return; break;
				case 194: mLANG(); if (state.failed) return; break;
				case 195: mLAST(); if (state.failed) return; break;
				case 196: mLOCAL_NAME(); if (state.failed) return; break;
				case 197: mLOCAL_NAME_FROM_QNAME(); if (state.failed) return; break;
				case 198: mLOWER_CASE(); if (state.failed) return; break;
				case 199: mMATCHES(); if (state.failed) return; break;
				case 200: mMAX(); if (state.failed) return; break;
				case 201: mMIN(); if (state.failed) return; break;
				case 202: mMINUTES_FROM_DATETIME(); if (state.failed) return; break;
				case 203: mMINUTES_FROM_DURATION(); if (state.failed) return; break;
				case 204: mMINUTES_FROM_TIME(); if (state.failed) return; break;
				case 205: mMONTH_FROM_DATE(); if (state.failed) return; break;
				case 206: mMONTH_FROM_DATETIME(); if (state.failed) return; break;
				case 207: mMONTHS_FROM_DURATION(); if (state.failed) return; break;
				case 208: mNAME(); if (state.failed) return; break;
				case 209: mNAMESPACE_URI(); if (state.failed) return; break;
				case 210: mNAMESPACE_URI_FOR_PREFIX(); if (state.failed) return; break;
				case 211: mNAMESPACE_URI_FROM_QNAME(); if (state.failed) return; break;
				case 212: mNILLED(); if (state.failed) return; break;
				case 213: mNODE_NAME(); if (state.failed) return; break;
				case 214: mNORMALIZE_SPACE(); if (state.failed) return; break;
				case 215: mNORMALIZE_UNICODE(); if (state.failed) return; break;
				case 216: mNOT(); if (state.failed) return; break;
				case 217: mNUMBER(); if (state.failed) return; break;
				case 218: mONE_OR_MORE(); if (state.failed) return; break;
				case 219: mPOSITION(); if (state.failed) return; break;
				case 220: mPREFIX_FROM_QNAME(); if (state.failed) return; break;
				case 221: mREMOVE(); if (state.failed) return; break;
				case 222: mREPLACE(); if (state.failed) return; break;
				case 223: mRESOLVE_QNAME(); if (state.failed) return; break;
				case 224: mRESOLVE_URI(); if (state.failed) return; break;
				case 225: mREVERSE(); if (state.failed) return; break;
				case 226: mROOT(); if (state.failed) return; break;
				case 227: mROUND(); if (state.failed) return; break;
				case 228: mROUND_HALF_TO_EVEN(); if (state.failed) return; break;
				case 229: mSECONDS_FROM_DATETIME(); if (state.failed) return; break;
				case 230: mSECONDS_FROM_DURATION(); if (state.failed) return; break;
				case 231: mSECONDS_FROM_TIME(); if (state.failed) return; break;
				case 232: mSTARTS_WITH(); if (state.failed) return; break;
				case 233: mSTATIC_BASE_URI(); if (state.failed) return; break;
				case 234: mSTRING_FUNC(); if (state.failed) return; break;
				case 235: mSTRING_JOIN(); if (state.failed) return; break;
				case 236: mSTRING_LENGTH(); if (state.failed) return; break;
				case 237: mSTRING_TO_CODEPOINTS(); if (state.failed) return; break;
				case 238: mSUBSEQUENCE(); if (state.failed) return; break;
				case 239: mSUBSTRING(); if (state.failed) return; break;
				case 240: mSUBSTRING_AFTER(); if (state.failed) return; break;
				case 241: mSUBSTRING_BEFORE(); if (state.failed) return; break;
				case 242: mSUM(); if (state.failed) return; break;
				case 243: mTIMEZONE_FROM_DATE(); if (state.failed) return; break;
				case 244: mTIMEZONE_FROM_DATETIME(); if (state.failed) return; break;
				case 245: mTIMEZONE_FROM_TIME(); if (state.failed) return; break;
				case 246: mTOKENIZE(); if (state.failed) return; break;
				case 247: mTRACE(); if (state.failed) return; break;
				case 248: mTRANSLATE(); if (state.failed) return; break;
				// Identifiers have their own alternative, separate from the many keyword and
				// function-name alternatives above; which one wins for a given word is decided by
				// dfa20's prediction, not by this switch.
				case 249: mTRUE(); if (state.failed) return; break;
				// Whitespace is matched like any other alternative here; what happens to the
				// resulting token is up to mWS itself.
				case 250: mUNORDERED(); if (state.failed) return; break;
				case 251: mUPPER_CASE(); if (state.failed) return; break;
				case 252: mYEAR_FROM_DATE(); if (state.failed) return; break;
				case 253: mYEAR_FROM_DATETIME(); if (state.failed) return; break;
				case 254: mYEARS_FROM_DURATION(); if (state.failed) return; break;
				case 255: mZERO_OR_ONE(); if (state.failed) return; break;
				case 256: mDATE_CON(); if (state.failed) return; break;
				case 257: mYEAR_MONTH_DUR_CON(); if (state.failed) return; break;
				case 258: mINTEGER_CON(); if (state.failed) return; break;
				case 259: mDECIMAL_CON(); if (state.failed) return; break;
				case 260: mDOUBLE_CON(); if (state.failed) return; break;
				case 261: mDATE_TIME_CON(); if (state.failed) return; break;
				case 262: mTIME_CON(); if (state.failed) return; break;
				case 263: mIDENTIFIER(); if (state.failed) return; break;
				case 264: mWS(); if (state.failed) return; break;
				case 265: mPRECEDES(); if (state.failed) return; break;
				case 266: mFOLLOWS(); if (state.failed) return; break;
				case 267: mSLASHSLASH(); if (state.failed) return; break;
				case 268: mSLASH(); if (state.failed) return; break;
				case 269: mNOTEQUAL(); if (state.failed) return; break;
				case 270: mEQUAL(); if (state.failed) return; break;
				case 271: mLTHAN(); if (state.failed) return; break;
				case 272: mGTHAN(); if (state.failed) return; break;
				case 273: mTICK(); if (state.failed) return; break;
				case 274: mQUOTE(); if (state.failed) return; break;
				case 275: mCOMMA(); if (state.failed) return; break;
				case 276: mDOLLAR(); if (state.failed) return; break;
				case 277: mLBRACKET(); if (state.failed) return; break;
				case 278: mRBRACKET(); if (state.failed) return; break;
				case 279: mAT(); if (state.failed) return; break;
				case 280: mLPAREN(); if (state.failed) return; break;
				case 281: mRPAREN(); if (state.failed) return; break;
				case 282: mSTAR(); if (state.failed) return; break;
				case 283: mDOUBLE_COLON(); if (state.failed) return; break;
				case 284: mCOLON(); if (state.failed) return; break;
				case 285: mLTE(); if (state.failed) return; break;
				case 286: mGTE(); if (state.failed) return; break;
				case 287: mPLUS(); if (state.failed) return; break;
				case 288: mPIPE(); if (state.failed) return; break;
				case 289: mQUESTIONMARK(); if (state.failed) return; break;
				// An alternative number outside 1 to 289 falls through here and returns without
				// consuming anything or setting a token.
				default: return;
			}
		}
		
		// '(' followed by anything but ':'
		public void synpred1_ptr_fragment()
		{
			// First half of the predicate: the opening parenthesis must be present; if it is not
			// and the lexer is backtracking, Match sets state.failed and the method stops here.
			Match('(');
			if (state.failed) return;
			// The two ranges cover every character except ':'. Example: for the input "(x", Match
			// takes '(' and LA(1) is 'x', inside the second range, so it is consumed. For "(:",
			// ':' sits just above '9' and just below ';', so neither range matches. At end of
			// input LA(1) is the runtime's EOF value (-1), outside both ranges, so a '(' as the
			// last character also fails.
			if ((input.LA(1) >= '\u0000' && input.LA(1) <= '9') || (input.LA(1) >= ';' && input.LA(1) <= '\uFFFF'))
			{
				input.Consume();
				// Clears any failure left from earlier work so the caller reads this attempt as a
				// success.
				state.failed = false;
				return;
			}
			// During backtracking a mismatch is only flagged, so the enclosing synpred can rewind
			// and try something else without an exception unwinding the stack.
			if (state.backtracking > 0)
			{
				state.failed = true;
				return;
			}
			// Outside backtracking the mismatch is a real lexing error: Recover lets the lexer
			// skip past the bad input, and the exception is then thrown to the caller.
			MismatchedSetException mse = new MismatchedSetException(null, input);
			Recover(mse);
			throw mse;
		}
		
		// ':' followed by anything but ')'
		public void synpred2_ptr_fragment()
		{
			// First half of the second predicate: a ':' must be present, with the same quiet
			// failure under backtracking as in synpred1_ptr_fragment.
			Match(':');
			if (state.failed) return;
			// The ranges cover every character except ')'. Example: ":a" succeeds because 'a' lies
			// in the upper range, while ":)" fails because ')' lies just between '(' and '*'. As
			// in the first predicate, end of input also fails here.
			if ((input.LA(1) >= '\u0000' && input.LA(1) <= '(') || (input.LA(1) >= '*' && input.LA(1) <= '\uFFFF'))
			{
				input.Consume();
				state.failed = false;
				return;
			}
			// Only reached when the character after ':' is ')' or the input has ended; under
			// backtracking this just records the failure.
			if (state.backtracking > 0)
			{
				state.failed = true;
				return;
			}
			MismatchedSetException mse = new MismatchedSetException(null, input);
			Recover(mse);
			throw mse;
		}
		
		/// <summary>
		/// Answers whether the input at the current position is a ':' not followed by ')', without
		/// consuming anything. It can be called in the middle of another rule because the stream
		/// position and both state fields are restored before it returns.
		/// </summary>
		public bool synpred2_ptr()
		{
			// Raising backtracking before the attempt is what makes the fragment set state.failed
			// instead of throwing on a mismatch.
			state.backtracking++;
			// Mark records the current position so the attempt can be undone completely
			// afterwards.
			int start = input.Mark();
			try
			{
				synpred2_ptr_fragment();
			}
			catch (RecognitionException re)
			{
				// With backtracking raised the fragment signals failure through state.failed, so
				// an exception here is not expected; if one does arrive it is written to standard
				// error and the result falls back to whatever state.failed holds.
				Console.Error.WriteLine("impossible: " + re);
			}
			// The result has to be read before state.failed is reset below.
			bool success = !state.failed;
			// Rewinding returns the stream to the marked position, so characters consumed by the
			// fragment are given back and the predicate has no lasting effect on the input.
			input.Rewind(start);
			state.backtracking--;
			// Resetting failed keeps this lookahead from leaking a failure into the rule that
			// called the predicate.
			state.failed = false;
			return success;
		}
		
		/// <summary>
		/// Same lookahead pattern as synpred2_ptr, for the '(' not followed by ':' test: backtrack
		/// level up, mark, try, record the result, rewind, level down, clear the failure flag. The
		/// input position is the same on return whether the answer is true or false.
		/// </summary>
		public bool synpred1_ptr()
		{
			state.backtracking++;
			int start = input.Mark();
			try
			{
				synpred1_ptr_fragment();
			}
			catch (RecognitionException re)
			{
				Console.Error.WriteLine("impossible: " + re);
			}
			bool success = !state.failed;
			input.Rewind(start);
			state.backtracking--;
			state.failed = false;
			return success;
		}
		
		#region DFA
		
		/// <summary>
		/// Builds the two DFA objects the lexer relies on; this has to run before mTokens, since
		/// mTokens calls dfa20.Predict, and before anything that uses dfa4.
		/// </summary>
		private void InitializeCyclicDFAs()
		{
			// Each special-state handler is handed to its DFA when it is constructed.
			this.dfa4 = new DFA4(this, new SpecialStateTransitionHandler(DFA4_SpecialStateTransition));
			// dfa20 is the DFA mTokens uses to choose among its 289 alternatives; its handler
			// resolves the states that its tables alone cannot decide.
			this.dfa20 = new DFA20(this, new SpecialStateTransitionHandler(DFA20_SpecialStateTransition));
		}
	 
		#endregion DFA
	}
