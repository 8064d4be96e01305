// The variable 'variable' is assigned but its value is never used.
#pragma warning disable 219
// Unreachable code detected.
#pragma warning disable 162
// Missing XML comment for publicly visible type or member 'Type_or_Member'
#pragma warning disable 1591
// CLS compliance checking will not be performed on 'type' because it is not visible from outside this assembly.
#pragma warning disable 3019


using Antlr.Runtime;
using Antlr.Runtime.Misc;
using Antlr.Runtime.Tree;

public partial class ptrWalker : Antlr.Runtime.Tree.TreeParser 
{
    public const int FUNCTION = 8;
    public const int RETURN_UPPER = 25;
    public const int STAR = 126;
    public const int STRING_JOIN = 249;
    public const int MOD = 125;
    public const int FOLLOWS = 135;
    public const int DOCUMENT_URI = 188;
    public const int CONTAINS = 173;
    public const int REMOVE = 235;
    public const int INTEGER_CON = 272;
    public const int NOT = 230;
    public const int PTRCOMMENT = 13;
    public const int EXCEPT = 110;
    public const int DOUBLE_CON = 274;
    public const int DECIMAL_CON = 273;
    public const int EOF = -1;
    public const int TIME_CON = 276;
    public const int THEN_LOWER = 99;
    public const int DISTINCT_VALUES = 185;
    public const int LBRACKET = 156;
    public const int RPAREN = 98;
    public const int SEMI_COLON_LIST = 16;
    public const int NORMALIZE_SPACE = 228;
    public const int MATCHES = 213;
    public const int CODING = 296;
    public const int INCLUDE = 10;
    public const int PRECEDING = 151;
    public const int ELEMENT = 286;
    public const int SECONDS_FROM_TIME = 245;
    public const int EQ = 127;
    public const int CHILD = 138;
    public const int GE = 132;
    public const int ADJUST_TIME_TO_TIMEZONE = 163;
    public const int DOC_AVAILABLE = 187;
    public const int NORMALIZE_UNICODE = 229;
    public const int UNRECOGNIZED = 7;
    public const int CHECKBOX = 11;
    public const int NUMBER = 231;
    public const int TRANSLATE = 262;
    public const int MONTH_FROM_DATE = 219;
    public const int IRI_TO_URI = 207;
    public const int EMPTY = 189;
    public const int ABS = 160;
    public const int RESOLVE_QNAME = 237;
    public const int INTERSECT = 109;
    public const int ZERO_OR_ONE = 269;
    public const int QNAME = 159;
    public const int WS = 300;
    public const int DOUBLE_COLON = 146;
    public const int INSTANCESCOPE = 293;
    public const int SCHEMA_ELEMENT = 287;
    public const int DOCSEQUENCE = 26;
    public const int GT = 131;
    public const int PRINTMETADATA = 28;
    public const int LOWER_CASE = 212;
    public const int REVERSE = 239;
    public const int LANG = 208;
    public const int IF_LOWER = 96;
    public const int PF_NUMERIC15 = 72;
    public const int PF_NUMERIC16 = 74;
    public const int PF_NUMERIC17 = 75;
    public const int PF_NUMERIC11 = 65;
    public const int PF_NUMERIC12 = 67;
    public const int PF_NUMERIC13 = 68;
    public const int PF_NUMERIC14 = 71;
    public const int LOCAL_NAME_FROM_QNAME = 211;
    public const int MONTHS_FROM_DURATION = 221;
    public const int PF_NUMERIC10 = 64;
    public const int SATISFIES = 95;
    public const int MINUTES_FROM_TIME = 218;
    public const int RETURN_LOWER = 89;
    public const int ADJUST_DATE_TO_TIMEZONE = 161;
    public const int IDIV = 123;
    public const int SUM = 256;
    public const int YEAR_FROM_DATE = 266;
    public const int PF_DATE20 = 36;
    public const int PF_DATE21 = 40;
    public const int NODE_NAME = 227;
    public const int HOURS_FROM_TIME = 200;
    public const int LPAREN = 97;
    public const int ENCODE_FOR_URI = 190;
    public const int POSITION = 233;
    public const int ELSE_UPPER = 21;
    public const int AT = 147;
    public const int AS = 114;
    public const int EMPTY_SEQUENCE = 278;
    public const int PARENT = 148;
    public const int SLASH = 137;
    public const int TIMEZONE_FROM_DATETIME = 258;
    public const int REPLACE = 236;
    public const int AVG = 164;
    public const int ANCESTOR = 149;
    public const int STRING_LENGTH = 250;
    public const int NILLED = 226;
    public const int PLUS = 101;
    public const int PIPE = 108;
    public const int DAYS_FROM_DURATION = 182;
    public const int EXISTS = 195;
    public const int CASTABLE = 115;
    public const int TOKENIZE = 260;
    public const int STARTS_WITH = 246;
    public const int INTEGER = 103;
    public const int PF_CURRENCY1 = 57;
    public const int ADJUST_DATETIME_TO_TIMEZONE = 162;
    public const int ITEM = 279;
    public const int PF_CURRENCY5 = 58;
    public const int TO = 106;
    public const int PF_CURRENCY4 = 56;
    public const int PF_CURRENCY3 = 55;
    public const int PF_CURRENCY2 = 60;
    public const int ANCESTOR_OR_SELF = 152;
    public const int PF_CURRENCY6 = 59;
    public const int TODO = 297;
    public const int MIN = 215;
    public const int TEXT = 282;
    public const int MINUS = 102;
    public const int TIMEZONE_FROM_DATE = 257;
    public const int PRINT = 23;
    public const int PF_ORDER1 = 77;
    public const int UNION = 107;
    public const int SCHEMA_ATTRIBUTE = 285;
    public const int PF_ORDER2 = 78;
    public const int FOLLOWING_SIBLING = 143;
    public const int COLON = 155;
    public const int ITERATE = 14;
    public const int RESOLVE_URI = 238;
    public const int PF_TIME1 = 52;
    public const int PF_TIME2 = 53;
    public const int PF_TIME3 = 54;
    public const int DECIMAL = 104;
    public const int MINUTES_FROM_DATETIME = 216;
    public const int INSTANCE = 111;
    public const int FUNCTION_ARG = 9;
    public const int PF_DATE14 = 47;
    public const int PF_DATE15 = 48;
    public const int PF_DATE12 = 45;
    public const int PF_DATE13 = 46;
    public const int PF_DATE18 = 51;
    public const int PF_DATE19 = 35;
    public const int PF_DATE16 = 49;
    public const int PF_DATE17 = 50;
    public const int DIV = 124;
    public const int SELF = 141;
    public const int YEARS_FROM_DURATION = 268;
    public const int PF_DATE10 = 43;
    public const int PF_DATE11 = 44;
    public const int STRING = 24;
    public const int MONTH_FROM_DATETIME = 220;
    public const int CAST = 116;
    public const int MINUTES_FROM_DURATION = 217;
    public const int PF_STATE1 = 86;
    public const int PF_STATE2 = 87;
    public const int LT = 129;
    public const int COMMA_DELIMITED = 15;
    public const int CURRENT_TIME = 177;
    public const int TRACE = 261;
    public const int XMLCOMMENT = 288;
    public const int PF_DATE7 = 39;
    public const int COUNT = 174;
    public const int PF_DATE8 = 41;
    public const int IF_UPPER = 18;
    public const int PF_DATE9 = 42;
    public const int UPPER_CASE = 265;
    public const int DOCUMENT_NODE = 281;
    public const int INSERT_BEFORE = 206;
    public const int XPATH_EXPR = 5;
    public const int NOTEQUAL = 118;
    public const int QUOTE = 292;
    public const int NAME = 222;
    public const int DAY_FROM_DATE = 180;
    public const int ENDIF = 19;
    public const int HOURS_FROM_DATETIME = 198;
    public const int DOUBLE = 105;
    public const int PF_CHECKBOX = 30;
    public const int LAST = 209;
    public const int COMMENT = 283;
    public const int PRINTFORMAT = 29;
    public const int SELECT = 12;
    public const int THEN_UPPER = 20;
    public const int NE = 128;
    public const int NODE = 280;
    public const int CONCAT = 172;
    public const int ROUND_HALF_TO_EVEN = 242;
    public const int PRECEDES = 134;
    public const int EVERY = 94;
    public const int PROCESSING_INSTRUCTION = 284;
    public const int CODEPOINT_EQUAL = 168;
    public const int ERROR = 192;
    public const int OF = 112;
    public const int FLOOR = 197;
    public const int EXACTLY_ONE = 194;
    public const int NAMESPACE = 145;
    public const int IN_SCOPE_PREFIXES = 204;
    public const int VALUE_EXPR = 6;
    public const int SLASHSLASH = 136;
    public const int SECONDS_FROM_DURATION = 244;
    public const int PF_DATE2 = 32;
    public const int DESCENDANT_OR_SELF = 142;
    public const int PF_DATE1 = 31;
    public const int BASE_URI = 165;
    public const int GTHAN = 121;
    public const int PF_DATE6 = 38;
    public const int PF_DATE5 = 37;
    public const int PF_DATE4 = 34;
    public const int OR = 290;
    public const int PF_DATE3 = 33;
    public const int ROUND = 241;
    public const int PRECEDING_SIBLING = 150;
    public const int FALSE = 196;
    public const int INDEX_OF = 205;
    public const int CURRENT_DATE = 175;
    public const int DOLLAR = 91;
    public const int CEILING = 167;
    public const int SUBSTRING_BEFORE = 255;
    public const int DOC = 186;
    public const int STATIC_BASE_URI = 247;
    public const int GTE = 122;
    public const int SUBSTRING_AFTER = 254;
    public const int ATTRIBUTE = 140;
    public const int ENDS_WITH = 191;
    public const int DOCSEQUENCETOTAL = 27;
    public const int MAX = 214;
    public const int LTHAN = 119;
    public const int FOR = 90;
    public const int DOTDOT = 153;
    public const int FOLLOWING = 144;
    public const int ID = 201;
    public const int AND = 289;
    public const int LTE = 120;
    public const int NAMESPACE_URI_FROM_QNAME = 225;
    public const int PF_PERCENT2 = 83;
    public const int PF_PERCENT3 = 84;
    public const int PF_PERCENT1 = 82;
    public const int BOOLEAN = 166;
    public const int IN = 92;
    public const int NAMESPACE_URI = 223;
    public const int COMMA = 88;
    public const int IMPLICIT_TIMEZONE = 203;
    public const int CODEPOINTS_TO_STRING = 169;
    public const int IS = 133;
    public const int IDENTIFIER = 154;
    public const int SOME = 93;
    public const int EQUAL = 117;
    public const int DEFAULT_COLLATION = 184;
    public const int PF_PERCENT4 = 85;
    public const int QUESTIONMARK = 277;
    public const int COMPARE = 171;
    public const int YEAR_FROM_DATETIME = 267;
    public const int COLLECTION = 170;
    public const int DIGIT = 298;
    public const int RBRACKET = 157;
    public const int DOT = 158;
    public const int PRINTIFPASSED = 295;
    public const int YEAR_MONTH_DUR_CON = 271;
    public const int DAY_FROM_DATETIME = 181;
    public const int PREFIX_FROM_QNAME = 234;
    public const int TICK = 291;
    public const int PF_ALPHA1 = 79;
    public const int PF_ALPHA2 = 80;
    public const int DATE_TIME_CON = 275;
    public const int PF_ALPHA3 = 81;
    public const int DATETIME = 179;
    public const int DESCENDANT = 139;
    public const int ONE_OR_MORE = 232;
    public const int IDENTIFIER_START = 299;
    public const int DATE_CON = 270;
    public const int SUBSEQUENCE = 252;
    public const int SAMEAS = 294;
    public const int ELSE_LOWER = 100;
    public const int STRING_FUNC = 248;
    public const int ROOT = 240;
    public const int TRUE = 263;
    public const int CURRENT_DATETIME = 176;
    public const int ENDITERATE = 17;
    public const int ESCAPE_HTML_URI = 193;
    public const int UNORDERED = 264;
    public const int PTR = 4;
    public const int SECONDS_FROM_DATETIME = 243;
    public const int SUBSTRING = 253;
    public const int ELSEIF = 22;
    public const int HOURS_FROM_DURATION = 199;
    public const int DEEP_EQUAL = 183;
    public const int LOCAL_NAME = 210;
    public const int PF_NUMERIC5 = 69;
    public const int PF_NUMERIC4 = 66;
    public const int PF_NUMERIC7 = 73;
    public const int PF_NUMERIC6 = 70;
    public const int PF_NUMERIC8 = 76;
    public const int PF_NUMERIC1 = 61;
    public const int PF_NUMERIC2 = 62;
    public const int IDREF = 202;
    public const int PF_NUMERIC3 = 63;
    public const int NAMESPACE_URI_FOR_PREFIX = 224;
    public const int TIMEZONE_FROM_TIME = 259;
    public const int DATA = 178;
    public const int LE = 130;
    public const int TREAT = 113;
    public const int STRING_TO_CODEPOINTS = 251;

    public static readonly string[] tokenNames = new string[] 
	{
		"<invalid>",
		"<EOR>",
		"<DOWN>",
		"<UP>",
		"PTR",
		"XPATH_EXPR",
		"VALUE_EXPR",
		"UNRECOGNIZED",
		"FUNCTION",
		"FUNCTION_ARG",
		"INCLUDE",
		"CHECKBOX",
		"SELECT",
		"PTRCOMMENT",
		"ITERATE",
		"COMMA_DELIMITED",
		"SEMI_COLON_LIST",
		"ENDITERATE",
		"IF_UPPER",
		"ENDIF",
		"THEN_UPPER",
		"ELSE_UPPER",
		"ELSEIF",
		"PRINT",
		"STRING",
		"RETURN_UPPER",
		"DOCSEQUENCE",
		"DOCSEQUENCETOTAL",
		"PRINTMETADATA",
		"PRINTFORMAT",
		"PF_CHECKBOX",
		"PF_DATE1",
		"PF_DATE2",
		"PF_DATE3",
		"PF_DATE4",
		"PF_DATE19",
		"PF_DATE20",
		"PF_DATE5",
		"PF_DATE6",
		"PF_DATE7",
		"PF_DATE21",
		"PF_DATE8",
		"PF_DATE9",
		"PF_DATE10",
		"PF_DATE11",
		"PF_DATE12",
		"PF_DATE13",
		"PF_DATE14",
		"PF_DATE15",
		"PF_DATE16",
		"PF_DATE17",
		"PF_DATE18",
		"PF_TIME1",
		"PF_TIME2",
		"PF_TIME3",
		"PF_CURRENCY3",
		"PF_CURRENCY4",
		"PF_CURRENCY1",
		"PF_CURRENCY5",
		"PF_CURRENCY6",
		"PF_CURRENCY2",
		"PF_NUMERIC1",
		"PF_NUMERIC2",
		"PF_NUMERIC3",
		"PF_NUMERIC10",
		"PF_NUMERIC11",
		"PF_NUMERIC4",
		"PF_NUMERIC12",
		"PF_NUMERIC13",
		"PF_NUMERIC5",
		"PF_NUMERIC6",
		"PF_NUMERIC14",
		"PF_NUMERIC15",
		"PF_NUMERIC7",
		"PF_NUMERIC16",
		"PF_NUMERIC17",
		"PF_NUMERIC8",
		"PF_ORDER1",
		"PF_ORDER2",
		"PF_ALPHA1",
		"PF_ALPHA2",
		"PF_ALPHA3",
		"PF_PERCENT1",
		"PF_PERCENT2",
		"PF_PERCENT3",
		"PF_PERCENT4",
		"PF_STATE1",
		"PF_STATE2",
		"COMMA",
		"RETURN_LOWER",
		"FOR",
		"DOLLAR",
		"IN",
		"SOME",
		"EVERY",
		"SATISFIES",
		"IF_LOWER",
		"LPAREN",
		"RPAREN",
		"THEN_LOWER",
		"ELSE_LOWER",
		"PLUS",
		"MINUS",
		"INTEGER",
		"DECIMAL",
		"DOUBLE",
		"TO",
		"UNION",
		"PIPE",
		"INTERSECT",
		"EXCEPT",
		"INSTANCE",
		"OF",
		"TREAT",
		"AS",
		"CASTABLE",
		"CAST",
		"EQUAL",
		"NOTEQUAL",
		"LTHAN",
		"LTE",
		"GTHAN",
		"GTE",
		"IDIV",
		"DIV",
		"MOD",
		"STAR",
		"EQ",
		"NE",
		"LT",
		"LE",
		"GT",
		"GE",
		"IS",
		"PRECEDES",
		"FOLLOWS",
		"SLASHSLASH",
		"SLASH",
		"CHILD",
		"DESCENDANT",
		"ATTRIBUTE",
		"SELF",
		"DESCENDANT_OR_SELF",
		"FOLLOWING_SIBLING",
		"FOLLOWING",
		"NAMESPACE",
		"DOUBLE_COLON",
		"AT",
		"PARENT",
		"ANCESTOR",
		"PRECEDING_SIBLING",
		"PRECEDING",
		"ANCESTOR_OR_SELF",
		"DOTDOT",
		"IDENTIFIER",
		"COLON",
		"LBRACKET",
		"RBRACKET",
		"DOT",
		"QNAME",
		"ABS",
		"ADJUST_DATE_TO_TIMEZONE",
		"ADJUST_DATETIME_TO_TIMEZONE",
		"ADJUST_TIME_TO_TIMEZONE",
		"AVG",
		"BASE_URI",
		"BOOLEAN",
		"CEILING",
		"CODEPOINT_EQUAL",
		"CODEPOINTS_TO_STRING",
		"COLLECTION",
		"COMPARE",
		"CONCAT",
		"CONTAINS",
		"COUNT",
		"CURRENT_DATE",
		"CURRENT_DATETIME",
		"CURRENT_TIME",
		"DATA",
		"DATETIME",
		"DAY_FROM_DATE",
		"DAY_FROM_DATETIME",
		"DAYS_FROM_DURATION",
		"DEEP_EQUAL",
		"DEFAULT_COLLATION",
		"DISTINCT_VALUES",
		"DOC",
		"DOC_AVAILABLE",
		"DOCUMENT_URI",
		"EMPTY",
		"ENCODE_FOR_URI",
		"ENDS_WITH",
		"ERROR",
		"ESCAPE_HTML_URI",
		"EXACTLY_ONE",
		"EXISTS",
		"FALSE",
		"FLOOR",
		"HOURS_FROM_DATETIME",
		"HOURS_FROM_DURATION",
		"HOURS_FROM_TIME",
		"ID",
		"IDREF",
		"IMPLICIT_TIMEZONE",
		"IN_SCOPE_PREFIXES",
		"INDEX_OF",
		"INSERT_BEFORE",
		"IRI_TO_URI",
		"LANG",
		"LAST",
		"LOCAL_NAME",
		"LOCAL_NAME_FROM_QNAME",
		"LOWER_CASE",
		"MATCHES",
		"MAX",
		"MIN",
		"MINUTES_FROM_DATETIME",
		"MINUTES_FROM_DURATION",
		"MINUTES_FROM_TIME",
		"MONTH_FROM_DATE",
		"MONTH_FROM_DATETIME",
		"MONTHS_FROM_DURATION",
		"NAME",
		"NAMESPACE_URI",
		"NAMESPACE_URI_FOR_PREFIX",
		"NAMESPACE_URI_FROM_QNAME",
		"NILLED",
		"NODE_NAME",
		"NORMALIZE_SPACE",
		"NORMALIZE_UNICODE",
		"NOT",
		"NUMBER",
		"ONE_OR_MORE",
		"POSITION",
		"PREFIX_FROM_QNAME",
		"REMOVE",
		"REPLACE",
		"RESOLVE_QNAME",
		"RESOLVE_URI",
		"REVERSE",
		"ROOT",
		"ROUND",
		"ROUND_HALF_TO_EVEN",
		"SECONDS_FROM_DATETIME",
		"SECONDS_FROM_DURATION",
		"SECONDS_FROM_TIME",
		"STARTS_WITH",
		"STATIC_BASE_URI",
		"STRING_FUNC",
		"STRING_JOIN",
		"STRING_LENGTH",
		"STRING_TO_CODEPOINTS",
		"SUBSEQUENCE",
		"SUBSTRING",
		"SUBSTRING_AFTER",
		"SUBSTRING_BEFORE",
		"SUM",
		"TIMEZONE_FROM_DATE",
		"TIMEZONE_FROM_DATETIME",
		"TIMEZONE_FROM_TIME",
		"TOKENIZE",
		"TRACE",
		"TRANSLATE",
		"TRUE",
		"UNORDERED",
		"UPPER_CASE",
		"YEAR_FROM_DATE",
		"YEAR_FROM_DATETIME",
		"YEARS_FROM_DURATION",
		"ZERO_OR_ONE",
		"DATE_CON",
		"YEAR_MONTH_DUR_CON",
		"INTEGER_CON",
		"DECIMAL_CON",
		"DOUBLE_CON",
		"DATE_TIME_CON",
		"TIME_CON",
		"QUESTIONMARK",
		"EMPTY_SEQUENCE",
		"ITEM",
		"NODE",
		"DOCUMENT_NODE",
		"TEXT",
		"COMMENT",
		"PROCESSING_INSTRUCTION",
		"SCHEMA_ATTRIBUTE",
		"ELEMENT",
		"SCHEMA_ELEMENT",
		"XMLCOMMENT",
		"AND",
		"OR",
		"TICK",
		"QUOTE",
		"INSTANCESCOPE",
		"SAMEAS",
		"PRINTIFPASSED",
		"CODING",
		"TODO",
		"DIGIT",
		"IDENTIFIER_START",
		"WS"
	};

    private int m_predCount;
    private int mFunctionArgCount;
    private ptrParser.ErrorHandler dr;

        #region DFA
        protected DFA26 dfa26;

        #endregion
        const string DFA26_eotS =
            "\x27\uffff";
        const string DFA26_eofS =
            "\x27\uffff";
        const string DFA26_minS =
            "\u0001\u0004\u0026\u0000";
        const string DFA26_maxS =
            "\u0001\u012c\u0026\u0000";
        const string DFA26_acceptS =
            "\u0012\uffff\u0001\u0001\u0001\u0002\u0001\u0003\u0001\u0004\u0001\u0005\u0001\u0006\u0001\u0007\u0001\u0008\u0001\u0009\u0001\u000a\u0001\u000b\u0001\u000c\u0001\u000d\u0001\u000e\u0001\u000f\u0001\u0010\u0001\u0011\u0001\u0012\u0001\u0013\u0001\u0014\u0001\u0015";
        const string DFA26_specialS =
            "\u0001\uffff\u0001\u0000\u0001\u0001\u0001\u0002\u0001\u0003\u0001\u0004\u0001\u0005\u0001\u0006\u0001\u0007\u0001\u0008\u0001\u0009\u0001\u000a\u0001\u000b\u0001\u000c\u0001\u000d\u0001\u000e\u0001\u000f\u0001\u0010\u0015\uffff";
        static readonly string[] DFA26_transitionS = {
            "\u0002\u0026\u0001\u000c\u0001\u0026\u0001\u000d\u0001\u000e\u000e\u0026\u0001\u0010\u0040\u0026\u0002\u0011\u0001\u0026\u0005\u0011\u0002\u0026\u0002\u0011\u0001\u0001\u0001\u0002\u0003\u0026\u0002\u0011\u0001\u0026\u0008\u0011\u0001\u0006\u0001\u0007\u0001\u0009\u0001\u000a\u0001\u0008\u0001\u000b\u0001\u0011\u0001\u0003\u0001\u0004\u0001\u0005\u0007\u0011\u0016\u0026\u0001\u000f\u0084\u0026\u0002\u0011\u000a\u0026",
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""
        };

        static readonly short[] DFA26_eot = DFA.UnpackEncodedString(DFA26_eotS);
        static readonly short[] DFA26_eof = DFA.UnpackEncodedString(DFA26_eofS);
        static readonly char[] DFA26_min = DFA.UnpackEncodedStringToUnsignedChars(DFA26_minS);
        static readonly char[] DFA26_max = DFA.UnpackEncodedStringToUnsignedChars(DFA26_maxS);
        static readonly short[] DFA26_accept = DFA.UnpackEncodedString(DFA26_acceptS);
        static readonly short[] DFA26_special = DFA.UnpackEncodedString(DFA26_specialS);
        static readonly short[][] DFA26_transition = System.Array.ConvertAll(DFA26_transitionS, DFA.UnpackEncodedString);

        public static readonly Antlr.Runtime.BitSet FOLLOW_PTR_in_ptr66 = new Antlr.Runtime.BitSet(new ulong[]{0x100000000000000UL,0x0UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_expr_in_ptr71 = new Antlr.Runtime.BitSet(new ulong[]{0x20UL,0x0UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_EOF_in_ptr76 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_nonXpathXpr_in_expr142 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_expr161 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_ifExpr_in_nonXpathXpr193 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_printExpr_in_nonXpathXpr212 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_printMetadataExpr_in_nonXpathXpr231 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_printFormatExpr_in_nonXpathXpr250 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_checkbox_in_nonXpathXpr269 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_include_in_nonXpathXpr289 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_select_in_nonXpathXpr308 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_iterateExpr_in_nonXpathXpr327 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_ITERATE_in_iterateExpr380 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_iterateExpr382 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_ITERATE_in_iterateExpr409 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_nonXpathXpr_in_iterateExpr414 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_iterateExpr418 = new Antlr.Runtime.BitSet(new ulong[]{0x0UL,0x200000000UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_ITERATE_in_iterateExpr460 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_COMMA_DELIMITED_in_iterateExpr462 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_nonXpathXpr_in_iterateExpr467 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_iterateExpr471 = new Antlr.Runtime.BitSet(new ulong[]{0x0UL,0x200000000UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_ITERATE_in_iterateExpr518 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_SEMI_COLON_LIST_in_iterateExpr520 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_nonXpathXpr_in_iterateExpr525 = new Antlr.Runtime.BitSet(new ulong[]{0x10000000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_iterateExpr529 = new Antlr.Runtime.BitSet(new ulong[]{0x0UL,0x200000000UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_IF_UPPER_in_ifExpr585 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_ifExpr587 = new Antlr.Runtime.BitSet(new ulong[]{0x0UL,0x100800000UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_thenExpr_in_ifExpr589 = new Antlr.Runtime.BitSet(new ulong[]{0x0UL,0x40A00000UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_elseIfExpr_in_ifExpr594 = new Antlr.Runtime.BitSet(new ulong[]{0x0UL,0x40A00000UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_elseExpr_in_ifExpr600 = new Antlr.Runtime.BitSet(new ulong[]{0x0UL,0x200000UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_THEN_UPPER_in_thenExpr649 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_expr_in_thenExpr654 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_ELSE_UPPER_in_elseExpr681 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_expr_in_elseExpr686 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_ELSEIF_in_elseIfExpr714 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_elseIfExpr716 = new Antlr.Runtime.BitSet(new ulong[]{0x0UL,0x100000UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_thenExpr_in_elseIfExpr718 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_PRINT_in_printExpr761 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_printTarget_in_printExpr766 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_PRINTFORMAT_in_printFormatExpr795 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_step_in_printFormatExpr799 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_printTarget_in_printFormatExpr804 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_printXpath_in_printTarget835 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_printConst_in_printTarget851 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_printXpath875 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_STRING_in_printConst907 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_RETURN_UPPER_in_printConst923 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_COMMA_in_printConst934 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_DOCSEQUENCE_in_printConst945 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_DOCSEQUENCETOTAL_in_printConst956 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_PRINTMETADATA_in_printMetadataExpr975 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_STRING_in_printMetadataExpr979 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_XPATH_EXPR_in_xpath1021 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_step_in_xpath1026 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_VALUE_EXPR_in_xpath1046 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_step_in_xpath1051 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_PLUS_in_xpath1071 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1075 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1079 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_MINUS_in_xpath1107 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1111 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1115 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_DIV_in_xpath1143 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1147 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1151 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_MOD_in_xpath1179 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1183 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1187 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_STAR_in_xpath1215 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1219 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1223 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_EQUAL_in_xpath1253 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1257 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1261 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_NOTEQUAL_in_xpath1281 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1285 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1289 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_GTHAN_in_xpath1309 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1313 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1317 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_LTHAN_in_xpath1337 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1341 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1345 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_LTE_in_xpath1365 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1369 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1373 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_GTE_in_xpath1393 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1397 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_xpath1401 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_PLUS_in_step1444 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1448 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1452 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_MINUS_in_step1485 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1489 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1493 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_DIV_in_step1526 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1530 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1534 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_MOD_in_step1567 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1571 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1575 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_STAR_in_step1608 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1612 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1616 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_generalComp_in_step1651 = new Antlr.Runtime.BitSet(new ulong[]{0x0UL,0x2000000000000000UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_VALUE_EXPR_in_step1654 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_step_in_step1659 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_VALUE_EXPR_in_step1665 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_numberOptionalSign_in_step1669 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_EQUAL_in_step1700 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1704 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1708 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_NOTEQUAL_in_step1728 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1732 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1736 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_GTHAN_in_step1756 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1760 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1764 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_LTHAN_in_step1784 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1788 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1792 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_LTE_in_step1812 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1816 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1820 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_GTE_in_step1840 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1844 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_step1848 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_VALUE_EXPR_in_step1866 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_step_in_step1871 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_FUNCTION_in_step1891 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_numericFunction_in_step1895 = new Antlr.Runtime.BitSet(new ulong[]{0x0UL,0x0UL,0x4800000000000000UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_LPAREN_in_step1897 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_functionArg_in_step1901 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_step_in_step1906 = new Antlr.Runtime.BitSet(new ulong[]{0x0UL,0x0UL,0x4000000000000000UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_RPAREN_in_step1910 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_FUNCTION_in_step1938 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_fixedPointResultFunction_in_step1942 = new Antlr.Runtime.BitSet(new ulong[]{0x0UL,0x0UL,0x4800000000000000UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_LPAREN_in_step1944 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_step_in_step1949 = new Antlr.Runtime.BitSet(new ulong[]{0x0UL,0x0UL,0x4000000000000000UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_RPAREN_in_step1953 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_FUNCTION_in_step1976 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_step_in_step1981 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_FUNCTION_ARG_in_step2003 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_step_in_step2008 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_LBRACKET_in_step2032 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_step_in_step2037 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_STRING_in_step2058 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpathKeyword_in_step2081 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_set_in_sign0 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_set_in_numericFunction0 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_set_in_number0 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_sign_in_numberOptionalSign2123 = new Antlr.Runtime.BitSet(new ulong[]{0x0UL,0x0UL,0x0UL,0x1FC0UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_number_in_numberOptionalSign2128 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_NUMBER_in_fixedPointResultFunction2236 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_FUNCTION_ARG_in_functionArg2248 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_step_in_functionArg2253 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_set_in_xpathKeyword0 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_set_in_generalComp0 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_CHECKBOX_in_checkbox2449 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_SELECT_in_select2466 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_INCLUDE_in_include2483 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_PLUS_in_synpred16_ptrWalker1444 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred16_ptrWalker1448 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred16_ptrWalker1452 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_MINUS_in_synpred17_ptrWalker1485 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred17_ptrWalker1489 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred17_ptrWalker1493 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_DIV_in_synpred18_ptrWalker1526 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred18_ptrWalker1530 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred18_ptrWalker1534 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_MOD_in_synpred19_ptrWalker1567 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred19_ptrWalker1571 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred19_ptrWalker1575 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_STAR_in_synpred20_ptrWalker1608 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred20_ptrWalker1612 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred20_ptrWalker1616 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_generalComp_in_synpred21_ptrWalker1651 = new Antlr.Runtime.BitSet(new ulong[]{0x0UL,0x2000000000000000UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_VALUE_EXPR_in_synpred21_ptrWalker1654 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_step_in_synpred21_ptrWalker1659 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_VALUE_EXPR_in_synpred21_ptrWalker1665 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_numberOptionalSign_in_synpred21_ptrWalker1669 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_EQUAL_in_synpred22_ptrWalker1700 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred22_ptrWalker1704 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred22_ptrWalker1708 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_NOTEQUAL_in_synpred23_ptrWalker1728 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred23_ptrWalker1732 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred23_ptrWalker1736 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_GTHAN_in_synpred24_ptrWalker1756 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred24_ptrWalker1760 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred24_ptrWalker1764 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_LTHAN_in_synpred25_ptrWalker1784 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred25_ptrWalker1788 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred25_ptrWalker1792 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_LTE_in_synpred26_ptrWalker1812 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred26_ptrWalker1816 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred26_ptrWalker1820 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_GTE_in_synpred27_ptrWalker1840 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred27_ptrWalker1844 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpath_in_synpred27_ptrWalker1848 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_VALUE_EXPR_in_synpred28_ptrWalker1866 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_step_in_synpred28_ptrWalker1871 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_FUNCTION_in_synpred29_ptrWalker1891 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_numericFunction_in_synpred29_ptrWalker1895 = new Antlr.Runtime.BitSet(new ulong[]{0x0UL,0x0UL,0x4800000000000000UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_LPAREN_in_synpred29_ptrWalker1897 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_functionArg_in_synpred29_ptrWalker1901 = new Antlr.Runtime.BitSet(new ulong[]{0x10800000000000UL,0x0UL,0x1040000000000000UL,0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_step_in_synpred29_ptrWalker1906 = new Antlr.Runtime.BitSet(new ulong[]{0x0UL,0x0UL,0x4000000000000000UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_RPAREN_in_synpred29_ptrWalker1910 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_FUNCTION_in_synpred30_ptrWalker1938 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_fixedPointResultFunction_in_synpred30_ptrWalker1942 = new Antlr.Runtime.BitSet(new ulong[]{0x0UL,0x0UL,0x4800000000000000UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_LPAREN_in_synpred30_ptrWalker1944 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_step_in_synpred30_ptrWalker1949 = new Antlr.Runtime.BitSet(new ulong[]{0x0UL,0x0UL,0x4000000000000000UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_RPAREN_in_synpred30_ptrWalker1953 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_FUNCTION_in_synpred31_ptrWalker1976 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_step_in_synpred31_ptrWalker1981 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_FUNCTION_ARG_in_synpred32_ptrWalker2003 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_step_in_synpred32_ptrWalker2008 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_LBRACKET_in_synpred33_ptrWalker2032 = new Antlr.Runtime.BitSet(new ulong[]{0x4UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_step_in_synpred33_ptrWalker2037 = new Antlr.Runtime.BitSet(new ulong[]{0x8UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_STRING_in_synpred34_ptrWalker2058 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
        public static readonly Antlr.Runtime.BitSet FOLLOW_xpathKeyword_in_synpred35_ptrWalker2081 = new Antlr.Runtime.BitSet(new ulong[]{0x2UL});
}
