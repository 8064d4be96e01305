using System.Collections.Generic;
using System.Linq;
using Antlr.Runtime;
using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;

using IDictionary	= System.Collections.IDictionary;
using Hashtable 	= System.Collections.Hashtable;

public partial class ptrLexer : Lexer {
    // $ANTLR start "NODE_NAME"
    public void mNODE_NAME() // throws RecognitionException [2]
    {
    		// _type and _channel are held in locals and copied into state only at the end, so a
    		// rule action such as the Hidden assignment in mWS can change the channel before the
    		// token is emitted.
    		int _type = NODE_NAME;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:874:11: ( 'node-name' )
        // Lib\\ptr.g:874:13: 'node-name'
        {
        	// Every keyword rule follows the same pattern. Match consumes the whole literal or
        	// sets state.failed. On failure the method returns before state.type is assigned, so a
        	// partial keyword never yields a token.
        	Match(@"node-name"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "NODE_NAME"

    // $ANTLR start "NORMALIZE_SPACE"
    public void mNORMALIZE_SPACE() // throws RecognitionException [2]
    {
    		int _type = NORMALIZE_SPACE;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:875:17: ( 'normalize-space' )
        // Lib\\ptr.g:875:19: 'normalize-space'
        {
        	Match(@"normalize-space"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "NORMALIZE_SPACE"

    // $ANTLR start "NORMALIZE_UNICODE"
    public void mNORMALIZE_UNICODE() // throws RecognitionException [2]
    {
    		int _type = NORMALIZE_UNICODE;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:876:19: ( 'normalize-unicode' )
        // Lib\\ptr.g:876:21: 'normalize-unicode'
        {
        	Match(@"normalize-unicode"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "NORMALIZE_UNICODE"

    // $ANTLR start "NOT"
    public void mNOT() // throws RecognitionException [2]
    {
    		int _type = NOT;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:877:6: ( 'not' )
        // Lib\\ptr.g:877:8: 'not'
        {
        	Match(@"not"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "NOT"

    // $ANTLR start "NUMBER"
    public void mNUMBER() // throws RecognitionException [2]
    {
    		int _type = NUMBER;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:878:9: ( 'number' )
        // Lib\\ptr.g:878:11: 'number'
        {
        	Match(@"number"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "NUMBER"

    // $ANTLR start "ONE_OR_MORE"
    public void mONE_OR_MORE() // throws RecognitionException [2]
    {
    		int _type = ONE_OR_MORE;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:879:13: ( 'one-or-more' )
        // Lib\\ptr.g:879:15: 'one-or-more'
        {
        	Match(@"one-or-more"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "ONE_OR_MORE"

    // $ANTLR start "POSITION"
    public void mPOSITION() // throws RecognitionException [2]
    {
    		int _type = POSITION;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:880:10: ( 'position' )
        // Lib\\ptr.g:880:12: 'position'
        {
        	Match(@"position"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "POSITION"

    // $ANTLR start "PREFIX_FROM_QNAME"
    public void mPREFIX_FROM_QNAME() // throws RecognitionException [2]
    {
    		int _type = PREFIX_FROM_QNAME;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:881:19: ( 'prefix-from-QName' )
        // Lib\\ptr.g:881:21: 'prefix-from-QName'
        {
        	Match(@"prefix-from-QName"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "PREFIX_FROM_QNAME"

    // $ANTLR start "REMOVE"
    public void mREMOVE() // throws RecognitionException [2]
    {
    		int _type = REMOVE;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:882:8: ( 'remove' )
        // Lib\\ptr.g:882:10: 'remove'
        {
        	Match(@"remove"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "REMOVE"

    // $ANTLR start "REPLACE"
    public void mREPLACE() // throws RecognitionException [2]
    {
    		int _type = REPLACE;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:883:9: ( 'replace' )
        // Lib\\ptr.g:883:11: 'replace'
        {
        	Match(@"replace"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "REPLACE"

    // $ANTLR start "RESOLVE_QNAME"
    public void mRESOLVE_QNAME() // throws RecognitionException [2]
    {
    		int _type = RESOLVE_QNAME;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:884:15: ( 'resolve-QName' )
        // Lib\\ptr.g:884:17: 'resolve-QName'
        {
        	Match(@"resolve-QName"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "RESOLVE_QNAME"

    // $ANTLR start "RESOLVE_URI"
    public void mRESOLVE_URI() // throws RecognitionException [2]
    {
    		int _type = RESOLVE_URI;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:885:12: ( 'resolve-uri' )
        // Lib\\ptr.g:885:14: 'resolve-uri'
        {
        	Match(@"resolve-uri"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "RESOLVE_URI"

    // $ANTLR start "REVERSE"
    public void mREVERSE() // throws RecognitionException [2]
    {
    		int _type = REVERSE;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:886:8: ( 'reverse' )
        // Lib\\ptr.g:886:10: 'reverse'
        {
        	Match(@"reverse"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "REVERSE"

    // $ANTLR start "ROOT"
    public void mROOT() // throws RecognitionException [2]
    {
    		int _type = ROOT;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:887:6: ( 'root' )
        // Lib\\ptr.g:887:8: 'root'
        {
        	Match(@"root"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "ROOT"

    // $ANTLR start "ROUND"
    public void mROUND() // throws RecognitionException [2]
    {
    		int _type = ROUND;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:888:7: ( 'round' )
        // Lib\\ptr.g:888:9: 'round'
        {
        	Match(@"round"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "ROUND"

    // $ANTLR start "ROUND_HALF_TO_EVEN"
    public void mROUND_HALF_TO_EVEN() // throws RecognitionException [2]
    {
    		int _type = ROUND_HALF_TO_EVEN;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:889:19: ( 'round-half-to-even' )
        // Lib\\ptr.g:889:21: 'round-half-to-even'
        {
        	// "round" is a prefix of "round-half-to-even", so choosing between ROUND and
        	// ROUND_HALF_TO_EVEN needs lookahead past the 'd'. That choice is made by the token
        	// dispatcher, not by this method.
        	Match(@"round-half-to-even"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "ROUND_HALF_TO_EVEN"

    // $ANTLR start "SECONDS_FROM_DATETIME"
    public void mSECONDS_FROM_DATETIME() // throws RecognitionException [2]
    {
    		int _type = SECONDS_FROM_DATETIME;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:890:22: ( 'seconds-from-dateTime' )
        // Lib\\ptr.g:890:24: 'seconds-from-dateTime'
        {
        	Match(@"seconds-from-dateTime"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "SECONDS_FROM_DATETIME"

    // $ANTLR start "SECONDS_FROM_DURATION"
    public void mSECONDS_FROM_DURATION() // throws RecognitionException [2]
    {
    		int _type = SECONDS_FROM_DURATION;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:891:21: ( 'seconds-from-duration' )
        // Lib\\ptr.g:891:23: 'seconds-from-duration'
        {
        	Match(@"seconds-from-duration"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "SECONDS_FROM_DURATION"

    // $ANTLR start "SECONDS_FROM_TIME"
    public void mSECONDS_FROM_TIME() // throws RecognitionException [2]
    {
    		int _type = SECONDS_FROM_TIME;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:892:18: ( 'seconds-from-time' )
        // Lib\\ptr.g:892:20: 'seconds-from-time'
        {
        	Match(@"seconds-from-time"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "SECONDS_FROM_TIME"

    // $ANTLR start "STARTS_WITH"
    public void mSTARTS_WITH() // throws RecognitionException [2]
    {
    		int _type = STARTS_WITH;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:893:13: ( 'starts-with' )
        // Lib\\ptr.g:893:15: 'starts-with'
        {
        	Match(@"starts-with"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "STARTS_WITH"

    // $ANTLR start "STATIC_BASE_URI"
    public void mSTATIC_BASE_URI() // throws RecognitionException [2]
    {
    		int _type = STATIC_BASE_URI;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:894:17: ( 'static-base-uri' )
        // Lib\\ptr.g:894:19: 'static-base-uri'
        {
        	Match(@"static-base-uri"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "STATIC_BASE_URI"

    // $ANTLR start "STRING_FUNC"
    public void mSTRING_FUNC() // throws RecognitionException [2]
    {
    		int _type = STRING_FUNC;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:895:13: ( 'string' )
        // Lib\\ptr.g:895:15: 'string'
        {
        	// "string" is a prefix of "string-join", "string-length" and "string-to-codepoints",
        	// and each of those is also a valid IDENTIFIER. Which token wins is left to the
        	// dispatcher's prediction.
        	Match(@"string"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "STRING_FUNC"

    // $ANTLR start "STRING_JOIN"
    public void mSTRING_JOIN() // throws RecognitionException [2]
    {
    		int _type = STRING_JOIN;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:896:13: ( 'string-join' )
        // Lib\\ptr.g:896:15: 'string-join'
        {
        	Match(@"string-join"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "STRING_JOIN"

    // $ANTLR start "STRING_LENGTH"
    public void mSTRING_LENGTH() // throws RecognitionException [2]
    {
    		int _type = STRING_LENGTH;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:897:14: ( 'string-length' )
        // Lib\\ptr.g:897:16: 'string-length'
        {
        	Match(@"string-length"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "STRING_LENGTH"

    // $ANTLR start "STRING_TO_CODEPOINTS"
    public void mSTRING_TO_CODEPOINTS() // throws RecognitionException [2]
    {
    		int _type = STRING_TO_CODEPOINTS;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:898:21: ( 'string-to-codepoints' )
        // Lib\\ptr.g:898:23: 'string-to-codepoints'
        {
        	Match(@"string-to-codepoints"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "STRING_TO_CODEPOINTS"

    // $ANTLR start "SUBSEQUENCE"
    public void mSUBSEQUENCE() // throws RecognitionException [2]
    {
    		int _type = SUBSEQUENCE;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:899:12: ( 'subsequence' )
        // Lib\\ptr.g:899:14: 'subsequence'
        {
        	Match(@"subsequence"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "SUBSEQUENCE"

    // $ANTLR start "SUBSTRING"
    public void mSUBSTRING() // throws RecognitionException [2]
    {
    		int _type = SUBSTRING;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:900:11: ( 'substring' )
        // Lib\\ptr.g:900:13: 'substring'
        {
        	// "substring" is a prefix of both "substring-after" and "substring-before", so these
        	// three rules share their first nine characters.
        	Match(@"substring"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "SUBSTRING"

    // $ANTLR start "SUBSTRING_AFTER"
    public void mSUBSTRING_AFTER() // throws RecognitionException [2]
    {
    		int _type = SUBSTRING_AFTER;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:901:17: ( 'substring-after' )
        // Lib\\ptr.g:901:19: 'substring-after'
        {
        	Match(@"substring-after"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "SUBSTRING_AFTER"

    // $ANTLR start "SUBSTRING_BEFORE"
    public void mSUBSTRING_BEFORE() // throws RecognitionException [2]
    {
    		int _type = SUBSTRING_BEFORE;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:902:18: ( 'substring-before' )
        // Lib\\ptr.g:902:20: 'substring-before'
        {
        	Match(@"substring-before"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "SUBSTRING_BEFORE"

    // $ANTLR start "SUM"
    public void mSUM() // throws RecognitionException [2]
    {
    		int _type = SUM;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:903:5: ( 'sum' )
        // Lib\\ptr.g:903:7: 'sum'
        {
        	Match(@"sum"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "SUM"

    // $ANTLR start "TIMEZONE_FROM_DATE"
    public void mTIMEZONE_FROM_DATE() // throws RecognitionException [2]
    {
    		int _type = TIMEZONE_FROM_DATE;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:904:19: ( 'timezone-from-date' )
        // Lib\\ptr.g:904:21: 'timezone-from-date'
        {
        	Match(@"timezone-from-date"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "TIMEZONE_FROM_DATE"

    // $ANTLR start "TIMEZONE_FROM_DATETIME"
    public void mTIMEZONE_FROM_DATETIME() // throws RecognitionException [2]
    {
    		int _type = TIMEZONE_FROM_DATETIME;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:905:23: ( 'timezone-from-dateTime' )
        // Lib\\ptr.g:905:25: 'timezone-from-dateTime'
        {
        	// "timezone-from-date" is a prefix of "timezone-from-dateTime". Which of the two
        	// tokens is produced depends on whether 'T' follows.
        	Match(@"timezone-from-dateTime"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "TIMEZONE_FROM_DATETIME"

    // $ANTLR start "TIMEZONE_FROM_TIME"
    public void mTIMEZONE_FROM_TIME() // throws RecognitionException [2]
    {
    		int _type = TIMEZONE_FROM_TIME;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:906:18: ( 'timezone-from-time' )
        // Lib\\ptr.g:906:20: 'timezone-from-time'
        {
        	Match(@"timezone-from-time"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "TIMEZONE_FROM_TIME"

    // $ANTLR start "TOKENIZE"
    public void mTOKENIZE() // throws RecognitionException [2]
    {
    		int _type = TOKENIZE;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:907:9: ( 'tokenize' )
        // Lib\\ptr.g:907:11: 'tokenize'
        {
        	Match(@"tokenize"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "TOKENIZE"

    // $ANTLR start "TRACE"
    public void mTRACE() // throws RecognitionException [2]
    {
    		int _type = TRACE;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:908:6: ( 'trace' )
        // Lib\\ptr.g:908:8: 'trace'
        {
        	Match(@"trace"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "TRACE"

    // $ANTLR start "TRANSLATE"
    public void mTRANSLATE() // throws RecognitionException [2]
    {
    		int _type = TRANSLATE;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:909:10: ( 'translate' )
        // Lib\\ptr.g:909:12: 'translate'
        {
        	Match(@"translate"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "TRANSLATE"

    // $ANTLR start "TRUE"
    public void mTRUE() // throws RecognitionException [2]
    {
    		int _type = TRUE;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:910:5: ( 'true' )
        // Lib\\ptr.g:910:7: 'true'
        {
        	Match(@"true"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "TRUE"

    // $ANTLR start "UNORDERED"
    public void mUNORDERED() // throws RecognitionException [2]
    {
    		int _type = UNORDERED;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:911:10: ( 'unordered' )
        // Lib\\ptr.g:911:12: 'unordered'
        {
        	Match(@"unordered"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "UNORDERED"

    // $ANTLR start "UPPER_CASE"
    public void mUPPER_CASE() // throws RecognitionException [2]
    {
    		int _type = UPPER_CASE;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:912:11: ( 'upper-case' )
        // Lib\\ptr.g:912:13: 'upper-case'
        {
        	Match(@"upper-case"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "UPPER_CASE"

    // $ANTLR start "YEAR_FROM_DATE"
    public void mYEAR_FROM_DATE() // throws RecognitionException [2]
    {
    		int _type = YEAR_FROM_DATE;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:913:15: ( 'year-from-date' )
        // Lib\\ptr.g:913:17: 'year-from-date'
        {
        	Match(@"year-from-date"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "YEAR_FROM_DATE"

    // $ANTLR start "YEAR_FROM_DATETIME"
    public void mYEAR_FROM_DATETIME() // throws RecognitionException [2]
    {
    		int _type = YEAR_FROM_DATETIME;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:914:19: ( 'year-from-dateTime' )
        // Lib\\ptr.g:914:21: 'year-from-dateTime'
        {
        	// "year-from-date" is likewise a prefix of "year-from-dateTime".
        	Match(@"year-from-dateTime"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "YEAR_FROM_DATETIME"

    // $ANTLR start "YEARS_FROM_DURATION"
    public void mYEARS_FROM_DURATION() // throws RecognitionException [2]
    {
    		int _type = YEARS_FROM_DURATION;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:915:20: ( 'years-from-duration' )
        // Lib\\ptr.g:915:22: 'years-from-duration'
        {
        	Match(@"years-from-duration"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "YEARS_FROM_DURATION"

    // $ANTLR start "ZERO_OR_ONE"
    public void mZERO_OR_ONE() // throws RecognitionException [2]
    {
    		int _type = ZERO_OR_ONE;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:916:13: ( 'zero-or-one' )
        // Lib\\ptr.g:916:15: 'zero-or-one'
        {
        	Match(@"zero-or-one"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "ZERO_OR_ONE"

    // $ANTLR start "DATE_CON"
    public void mDATE_CON() // throws RecognitionException [2]
    {
    		int _type = DATE_CON;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:917:10: ( 'xs:date' )
        // Lib\\ptr.g:917:12: 'xs:date'
        {
        	// "xs:date" is a prefix of "xs:dateTime". The ':' in these constructor names is not in
        	// the identifier character set, so they cannot lex as an IDENTIFIER and must be
        	// matched by these literal rules.
        	Match(@"xs:date"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "DATE_CON"

    // $ANTLR start "YEAR_MONTH_DUR_CON"
    public void mYEAR_MONTH_DUR_CON() // throws RecognitionException [2]
    {
    		int _type = YEAR_MONTH_DUR_CON;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:918:19: ( 'xs:yearMonthDuration' )
        // Lib\\ptr.g:918:21: 'xs:yearMonthDuration'
        {
        	Match(@"xs:yearMonthDuration"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "YEAR_MONTH_DUR_CON"

    // $ANTLR start "INTEGER_CON"
    public void mINTEGER_CON() // throws RecognitionException [2]
    {
    		int _type = INTEGER_CON;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:919:12: ( 'xs:integer' )
        // Lib\\ptr.g:919:14: 'xs:integer'
        {
        	Match(@"xs:integer"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "INTEGER_CON"

    // $ANTLR start "DECIMAL_CON"
    public void mDECIMAL_CON() // throws RecognitionException [2]
    {
    		int _type = DECIMAL_CON;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:920:13: ( 'xs:decimal' )
        // Lib\\ptr.g:920:15: 'xs:decimal'
        {
        	Match(@"xs:decimal"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "DECIMAL_CON"

    // $ANTLR start "DOUBLE_CON"
    public void mDOUBLE_CON() // throws RecognitionException [2]
    {
    		int _type = DOUBLE_CON;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:921:12: ( 'xs:double' )
        // Lib\\ptr.g:921:14: 'xs:double'
        {
        	Match(@"xs:double"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "DOUBLE_CON"

    // $ANTLR start "DATE_TIME_CON"
    public void mDATE_TIME_CON() // throws RecognitionException [2]
    {
    		int _type = DATE_TIME_CON;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:922:14: ( 'xs:dateTime' )
        // Lib\\ptr.g:922:16: 'xs:dateTime'
        {
        	Match(@"xs:dateTime"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "DATE_TIME_CON"

    // $ANTLR start "TIME_CON"
    public void mTIME_CON() // throws RecognitionException [2]
    {
    		int _type = TIME_CON;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:923:10: ( 'xs:time' )
        // Lib\\ptr.g:923:12: 'xs:time'
        {
        	Match(@"xs:time"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "TIME_CON"

    // $ANTLR start "IDENTIFIER_START"
    public void mIDENTIFIER_START() // throws RecognitionException [2]
    {
        	// Start set for identifiers: ASCII letters, underscore, and the code points U+0241
        	// through U+0377 inclusive. Digits, '-' and '.' are excluded here so an identifier can
        	// never begin like a number or an operator; they are allowed only after the first
        	// character.
        	if ( (input.LA(1) >= 'A' && input.LA(1) <= 'Z') || input.LA(1) == '_' || (input.LA(1) >= 'a' && input.LA(1) <= 'z') || (input.LA(1) >= '\u0241' && input.LA(1) <= '\u0377') ) 
        	{
        	    input.Consume();
        	    state.failed = false;
        	}
        	else 
        	{
        	    // While backtracking, a mismatch is reported only through state.failed so the
        	    // caller can try another alternative without unwinding an exception; outside
        	    // backtracking the error is raised after Recover has run.
        	    if ( state.backtracking > 0 ) {state.failed = true; return ;}
        	    MismatchedSetException mse = new MismatchedSetException(null,input);
        	    Recover(mse);
        	    throw mse;}
        }
    // $ANTLR end "IDENTIFIER_START"

    // $ANTLR start "IDENTIFIER"
    public void mIDENTIFIER() // throws RecognitionException [2]
    {
    		int _type = IDENTIFIER;
    		int _channel = DefaultTokenChannel;

    	
        {
        	// IDENTIFIER_START has no token type of its own and sets neither state.type nor
        	// state.channel, so it is only ever a sub-step of IDENTIFIER. If it fails during
        	// backtracking nothing has been consumed and this rule returns at once.
        	mIDENTIFIER_START(); if (state.failed) return ;
        	do 
        	{
        	    // alt2 starts at 2, meaning "stop". It becomes 1 only when the next character is
        	    // in the continuation set, so the loop ends cleanly at the first character outside
        	    // it and never throws at a normal token boundary.
        	    int alt2 = 2;
        	    int LA2_0 = input.LA(1);

        	    // Continuation set: the start set plus '-' (0x2D), '.' (0x2E) and the digits.
        	    // Because '-' is accepted, "a-b" lexes as one identifier rather than three tokens;
        	    // the hyphenated function names above depend on the same rule.
        	    if ( ((LA2_0 >= '-' && LA2_0 <= '.') || (LA2_0 >= '0' && LA2_0 <= '9') || (LA2_0 >= 'A' && LA2_0 <= 'Z') || LA2_0 == '_' || (LA2_0 >= 'a' && LA2_0 <= 'z') || (LA2_0 >= '\u0241' && LA2_0 <= '\u0377')) )
        	    {
        	        alt2 = 1;
        	    }

        	    // Zero continuation characters is valid, so a one-character name such as "x"
        	    // yields an IDENTIFIER of length 1.
        	    if (alt2 != 1) break;

        	    // This repeats the test just made through LA2_0, so on the path that reaches it
        	    // the else branch cannot be taken. The check is kept so that the loop body matches
        	    // the shape used by every other set match in this lexer.
        	    if ( (input.LA(1) >= '-' && input.LA(1) <= '.') || (input.LA(1) >= '0' && input.LA(1) <= '9') || (input.LA(1) >= 'A' && input.LA(1) <= 'Z') || input.LA(1) == '_' || (input.LA(1) >= 'a' && input.LA(1) <= 'z') || (input.LA(1) >= '\u0241' && input.LA(1) <= '\u0377') ) 
        	    {
        	        input.Consume();
        	        state.failed = false;
        	    }
        	    else 
        	    {
        	        if ( state.backtracking > 0 ) {state.failed = true; return ;}
        	        MismatchedSetException mse = new MismatchedSetException(null,input);
        	        Recover(mse);
        	        throw mse;}
        	} while (true);


        }

        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "IDENTIFIER"

    // $ANTLR start "WS"
    public void mWS() // throws RecognitionException [2]
    {
    		int _type = WS;
    		int _channel = DefaultTokenChannel;

    	
            // Lib\\ptr.g:952:2: ( ( '\\t' | '\\n' | '\\r' | ' ' ) )
            // Lib\\ptr.g:952:2: ( '\\t' | '\\n' | '\\r' | ' ' )
            {
            	// The range '\t'..'\n' covers tab (9) and line feed (10). Carriage return (13) and
            	// space (32) are tested on their own because the characters between them do not
            	// count as whitespace. Only one character is consumed per token, so a run of
            	// spaces produces one WS token for each space.
            	if ( (input.LA(1) >= '\t' && input.LA(1) <= '\n') || input.LA(1) == '\r' || input.LA(1) == ' ' ) 
            	{
            	    input.Consume();
            	    state.failed = false;
            	}
            	else 
            	{
            	    if ( state.backtracking > 0 ) {state.failed = true; return ;}
            	    MismatchedSetException mse = new MismatchedSetException(null,input);
            	    Recover(mse);
            	    throw mse;}

            	// Whitespace goes to the Hidden channel, so the parser never sees it while it is
            	// still kept in the token stream. The channel is changed only when not
            	// backtracking, so a speculative match leaves no trace of this action.
            	if ( state.backtracking == 0 ) { _channel=Hidden; }

            }

            // These two assignments are reached only after a successful match. Every early return
            // above leaves state.type and state.channel as they were before the call.
            state.type = _type;
            state.channel = _channel;
        }
    // $ANTLR end "WS"

    // $ANTLR start "PRECEDES"
    public void mPRECEDES() // throws RecognitionException [2]
    {
    		int _type = PRECEDES;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:958:11: ( '<<' )
        // Lib\\ptr.g:958:13: '<<'
        {
        	// Both characters must match. When a lone '<' is wanted, mLTHAN is the rule that
        	// produces it; picking between "<", "<<" and "<=" depends on lookahead in the token
        	// dispatcher, not on this method.
        	Match("<<"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "PRECEDES"

    // $ANTLR start "FOLLOWS"
    public void mFOLLOWS() // throws RecognitionException [2]
    {
    		int _type = FOLLOWS;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:959:10: ( '>>' )
        // Lib\\ptr.g:959:12: '>>'
        {
        	Match(">>"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "FOLLOWS"

    // $ANTLR start "DIGIT"
    public void mDIGIT() // throws RecognitionException [2]
    {
        	// Lib\\ptr.g:961:8: ( '0' .. '9' )
        	// Lib\\ptr.g:961:10: '0' .. '9'
        	{
        		// DIGIT is a fragment with no token type and no channel assignment. It only
        		// consumes one character in '0'..'9' for the rules that call it, and it returns
        		// with state.failed set instead of throwing while backtracking.
        		MatchRange('0','9'); if (state.failed) return ;

        	}

        }
    // $ANTLR end "DIGIT"

    // $ANTLR start "SLASHSLASH"
    public void mSLASHSLASH() // throws RecognitionException [2]
    {
    		int _type = SLASHSLASH;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:964:13: ( '//' )
        // Lib\\ptr.g:964:15: '//'
        {
        	// "//" must be tried before the single '/' of mSLASH, otherwise the input "//" would
        	// lex as two SLASH tokens.
        	Match("//"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "SLASHSLASH"

    // $ANTLR start "SLASH"
    public void mSLASH() // throws RecognitionException [2]
    {
    		int _type = SLASH;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:965:8: ( '/' )
        // Lib\\ptr.g:965:10: '/'
        {
        	Match('/'); if (state.failed) return ;

        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "SLASH"

    // $ANTLR start "NOTEQUAL"
    public void mNOTEQUAL() // throws RecognitionException [2]
    {
    		int _type = NOTEQUAL;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:967:10: ( '!=' )
        // Lib\\ptr.g:967:12: '!='
        {
        	Match("!="); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "NOTEQUAL"

    // $ANTLR start "EQUAL"
    public void mEQUAL() // throws RecognitionException [2]
    {
    		int _type = EQUAL;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:968:7: ( '=' )
        // Lib\\ptr.g:968:9: '='
        {
        	// A lone '=' becomes EQUAL. "!=" is handled by mNOTEQUAL, which needs the '!' first.
        	Match('='); if (state.failed) return ;

        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "EQUAL"

    // $ANTLR start "LTHAN"
    public void mLTHAN() // throws RecognitionException [2]
    {
    		int _type = LTHAN;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:969:7: ( '<' )
        // Lib\\ptr.g:969:9: '<'
        {
        	Match('<'); if (state.failed) return ;

        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "LTHAN"

    // $ANTLR start "GTHAN"
    public void mGTHAN() // throws RecognitionException [2]
    {
    		int _type = GTHAN;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:970:7: ( '>' )
        // Lib\\ptr.g:970:9: '>'
        {
        	Match('>'); if (state.failed) return ;

        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "GTHAN"

    // $ANTLR start "TICK"
    public void mTICK() // throws RecognitionException [2]
    {
    		int _type = TICK;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:971:6: ( '\\'' )
        // Lib\\ptr.g:971:8: '\\''
        {
        	Match('\''); if (state.failed) return ;

        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "TICK"

    // $ANTLR start "QUOTE"
    public void mQUOTE() // throws RecognitionException [2]
    {
    		int _type = QUOTE;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:972:7: ( '\"' )
        // Lib\\ptr.g:972:9: '\"'
        {
        	Match('\"'); if (state.failed) return ;

        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "QUOTE"

    // $ANTLR start "COMMA"
    public void mCOMMA() // throws RecognitionException [2]
    {
    		int _type = COMMA;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:973:7: ( ',' )
        // Lib\\ptr.g:973:9: ','
        {
        	Match(','); if (state.failed) return ;

        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "COMMA"

    // $ANTLR start "DOLLAR"
    public void mDOLLAR() // throws RecognitionException [2]
    {
    		int _type = DOLLAR;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:974:8: ( '$' )
        // Lib\\ptr.g:974:10: '$'
        {
        	Match('$'); if (state.failed) return ;

        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "DOLLAR"

    // $ANTLR start "LBRACKET"
    public void mLBRACKET() // throws RecognitionException [2]
    {
    		int _type = LBRACKET;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:976:10: ( '[' )
        // Lib\\ptr.g:976:12: '['
        {
        	Match('['); if (state.failed) return ;

        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "LBRACKET"

    // $ANTLR start "RBRACKET"
    public void mRBRACKET() // throws RecognitionException [2]
    {
    		int _type = RBRACKET;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:977:10: ( ']' )
        // Lib\\ptr.g:977:12: ']'
        {
        	Match(']'); if (state.failed) return ;

        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "RBRACKET"

    // $ANTLR start "AT"
    public void mAT() // throws RecognitionException [2]
    {
    		int _type = AT;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:978:4: ( '@' )
        // Lib\\ptr.g:978:6: '@'
        {
        	Match('@'); if (state.failed) return ;

        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "AT"

    // $ANTLR start "LPAREN"
    public void mLPAREN() // throws RecognitionException [2]
    {
    		int _type = LPAREN;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:979:8: ( '(' )
        // Lib\\ptr.g:979:10: '('
        {
        	Match('('); if (state.failed) return ;

        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "LPAREN"

    // $ANTLR start "RPAREN"
    public void mRPAREN() // throws RecognitionException [2]
    {
    		int _type = RPAREN;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:980:8: ( ')' )
        // Lib\\ptr.g:980:10: ')'
        {
        	Match(')'); if (state.failed) return ;

        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "RPAREN"

    // $ANTLR start "STAR"
    public void mSTAR() // throws RecognitionException [2]
    {
    		int _type = STAR;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:981:6: ( '*' )
        // Lib\\ptr.g:981:8: '*'
        {
        	Match('*'); if (state.failed) return ;

        }
        state.type = _type;
    	state.channel = _channel;
        }
    // $ANTLR end "STAR"

    // $ANTLR start "DOUBLE_COLON"
    public void mDOUBLE_COLON() // throws RecognitionException [2]
    {
    		int _type = DOUBLE_COLON;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:982:14: ( '::' )
        // Lib\\ptr.g:982:16: '::'
        {
        	// "::" and ':' share their first character in the same way that "//" and '/' do. The
        	// dispatcher needs two characters of lookahead to choose between DOUBLE_COLON and
        	// COLON.
        	Match("::"); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "DOUBLE_COLON"

    // $ANTLR start "COLON"
    public void mCOLON() // throws RecognitionException [2]
    {
    		int _type = COLON;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:983:7: ( ':' )
        // Lib\\ptr.g:983:9: ':'
        {
        	Match(':'); if (state.failed) return ;

        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "COLON"

    // $ANTLR start "LTE"
    public void mLTE() // throws RecognitionException [2]
    {
    		int _type = LTE;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:984:5: ( '<=' )
        // Lib\\ptr.g:984:7: '<='
        {
        	// "<=" and "<<" both begin with '<', and so does LTHAN. Only the second character
        	// tells the three apart.
        	Match("<="); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "LTE"

    // $ANTLR start "GTE"
    public void mGTE() // throws RecognitionException [2]
    {
    		int _type = GTE;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:985:5: ( '>=' )
        // Lib\\ptr.g:985:7: '>='
        {
        	// ">=", ">>" and '>' likewise share their first character, so GTE, FOLLOWS and GTHAN
        	// need two characters of lookahead to pick between them.
        	Match(">="); if (state.failed) return ;


        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "GTE"

    // $ANTLR start "PLUS"
    public void mPLUS() // throws RecognitionException [2]
    {
    		int _type = PLUS;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:986:6: ( '+' )
        // Lib\\ptr.g:986:8: '+'
        {
        	Match('+'); if (state.failed) return ;

        }
        state.type = _type;
    	state.channel = _channel;
        }
    // $ANTLR end "PLUS"

    // $ANTLR start "PIPE"
    public void mPIPE() // throws RecognitionException [2]
    {
    		int _type = PIPE;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:987:7: ( '|' )
        // Lib\\ptr.g:987:9: '|'
        {
        	Match('|'); if (state.failed) return ;

        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "PIPE"

    // $ANTLR start "QUESTIONMARK"
    public void mQUESTIONMARK() // throws RecognitionException [2]
    {
    		int _type = QUESTIONMARK;
    		int _channel = DefaultTokenChannel;

    	
        // Lib\\ptr.g:989:13: ( '?' )
        // Lib\\ptr.g:989:15: '?'
        {
        	Match('?'); if (state.failed) return ;

        }
        state.type = _type;
        state.channel = _channel;
    }
    // $ANTLR end "QUESTIONMARK"
}
