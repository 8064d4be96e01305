/*
 * ptr.g - parser grammar of PTR (XPath 2.0 plus the upper-case statements). Generated with Debian's
 * antlr3 tool (CSharp3 target, Antlr3.Runtime 3.5.x): see grammar/README.md. Only ptrParser.cs is
 * kept; the lexer is the hand-maintained ptrLexer (src/ptrLexer*.cs). Token numbers are pinned by
 * PtrTokens.tokens (= the constants of src/ptrLexer.cs).
 *
 * AST contract (what ptrWalker matches):
 *   ptr            ^(PTR expr*)                       then EOF
 *   expr           nonXpathXpr | xpath
 *   ifExpr         ^(IF_UPPER xpath thenExpr elseIfExpr* elseExpr?)         ENDIF is dropped
 *   thenExpr       THEN_UPPER | ^(THEN_UPPER expr+)      elseExpr  ELSE_UPPER | ^(ELSE_UPPER expr+)
 *   elseIfExpr     ^(ELSEIF xpath thenExpr)
 *   iterateExpr    ^(ITERATE (COMMA_DELIMITED | SEMI_COLON_LIST)? nonXpathXpr* xpath)
 *                  (source order: ITERATE separator? xpath statement* ENDITERATE; ENDITERATE dropped)
 *   printExpr      PRINT | ^(PRINT printTarget+)   printTarget: STRING | xpath | RETURN_UPPER | COMMA | DOCSEQUENCE | DOCSEQUENCETOTAL
 *   printFormat    ^(PRINTFORMAT format printTarget+)   format: a STRING or PF_* token (quoted text)
 *   printMetadata  ^(PRINTMETADATA STRING)
 *   checkbox       ^(CHECKBOX printTarget*)    include ^(INCLUDE STRING)    select ^(SELECT xpath)
 *   xpath          ^(XPATH_EXPR step*): the tokens of the expression in source order, except
 *     binary op    ^(op ^(VALUE_EXPR step*) ^(VALUE_EXPR step*)) for op in + - * div mod = != < <= > >=;
 *                  idiv and the value comparisons (eq ne lt le gt ge is << >>) stay flat among the steps
 *                  (left-associative: the left VALUE_EXPR holds the previous op node)
 *     predicate    ^(LBRACKET step*)            RBRACKET dropped
 *     call         ^(FUNCTION name LPAREN (^(FUNCTION_ARG step*) (COMMA ^(FUNCTION_ARG step*))*)? RPAREN)
 *   Real tokens keep their CommonToken; imaginary nodes (PTR XPATH_EXPR VALUE_EXPR FUNCTION FUNCTION_ARG)
 *   have TokenIndex -1.
 */
grammar ptr;

options {
	language = CSharp3;
	output = AST;
	ASTLabelType = CommonTree;
	tokenVocab = PtrTokens;
	k = 2;
}

// The return value only makes the CSharp3 target emit the ptr_return class that the callers name.
public ptr returns [int expressionCount]
	:	(expr {$expressionCount++;})* EOF -> ^(PTR expr*)
	;

expr	:	nonXpathXpr
	|	xpath
	;

nonXpathXpr
	:	ifExpr | printExpr | printMetadataExpr | printFormatExpr | checkbox | include | select | iterateExpr
	;

ifExpr	:	IF_UPPER xpath thenExpr elseIfExpr* elseExpr? ENDIF -> ^(IF_UPPER xpath thenExpr elseIfExpr* elseExpr?)
	;

thenExpr:	THEN_UPPER^ expr*
	;

elseIfExpr
	:	ELSEIF^ xpath thenExpr
	;

elseExpr:	ELSE_UPPER^ expr*
	;

iterateExpr
	:	ITERATE iterateSeparator? xpath nonXpathXpr* ENDITERATE -> ^(ITERATE iterateSeparator? nonXpathXpr* xpath)
	;

iterateSeparator
	:	COMMA_DELIMITED | SEMI_COLON_LIST
	;

printExpr
	:	PRINT^ (options {greedy=true;} : printTarget)*
	;

printFormatExpr
	:	PRINTFORMAT^ outputFormat (options {greedy=true;} : printTarget)+
	;

printMetadataExpr
	:	PRINTMETADATA^ STRING
	;

// A string literal standing alone is printed as text; followed by an operator it starts an xpath.
printTarget
	:	{!IsXPathOperator(input.LA(2))}?=> STRING
	|	xpath | RETURN_UPPER | COMMA | DOCSEQUENCE | DOCSEQUENCETOTAL
	;

checkbox:	CHECKBOX^ (options {greedy=true;} : printTarget)*
	;

include	:	INCLUDE^ STRING
	;

select	:	SELECT^ xpath
	;

outputFormat
	:	STRING
	|	PF_CHECKBOX | PF_DATE1 | PF_DATE2 | PF_DATE3 | PF_DATE4 | PF_DATE19
	| PF_DATE20 | PF_DATE5 | PF_DATE6 | PF_DATE7 | PF_DATE21 | PF_DATE8
	| PF_DATE9 | PF_DATE10 | PF_DATE11 | PF_DATE12 | PF_DATE13 | PF_DATE14
	| PF_DATE15 | PF_DATE16 | PF_DATE17 | PF_DATE18 | PF_TIME1 | PF_TIME2
	| PF_TIME3 | PF_CURRENCY3 | PF_CURRENCY4 | PF_CURRENCY1 | PF_CURRENCY5 | PF_CURRENCY6
	| PF_CURRENCY2 | PF_NUMERIC1 | PF_NUMERIC2 | PF_NUMERIC3 | PF_NUMERIC10 | PF_NUMERIC11
	| PF_NUMERIC4 | PF_NUMERIC12 | PF_NUMERIC13 | PF_NUMERIC5 | PF_NUMERIC6 | PF_NUMERIC14
	| PF_NUMERIC15 | PF_NUMERIC7 | PF_NUMERIC16 | PF_NUMERIC17 | PF_NUMERIC8 | PF_ORDER1
	| PF_ORDER2 | PF_ALPHA1 | PF_ALPHA2 | PF_ALPHA3 | PF_PERCENT1 | PF_PERCENT2
	| PF_PERCENT3 | PF_PERCENT4 | PF_STATE1 | PF_STATE2
	;

xpath	:	exprSingle -> ^(XPATH_EXPR exprSingle)
	;

exprSingle
	:	forExpr | quantifiedExpr | xpathIfExpr | orExpr
	;

exprList:	exprSingle (COMMA exprSingle)*
	;

forExpr	:	FOR DOLLAR qName IN exprSingle (COMMA DOLLAR qName IN exprSingle)* RETURN_LOWER exprSingle
	;

quantifiedExpr
	:	(SOME | EVERY) DOLLAR qName IN exprSingle (COMMA DOLLAR qName IN exprSingle)* SATISFIES exprSingle
	;

xpathIfExpr
	:	IF_LOWER LPAREN exprList RPAREN THEN_LOWER exprSingle ELSE_LOWER exprSingle
	;

orExpr	:	andExpr (OR andExpr)*
	;

andExpr	:	comparisonExpr (AND comparisonExpr)*
	;

comparisonExpr
	:	(l=rangeExpr -> $l)
		(	generalComp r=rangeExpr -> ^(generalComp ^(VALUE_EXPR $l) ^(VALUE_EXPR $r))
		|	otherComp r=rangeExpr -> $l otherComp $r
		)?
	;

generalComp
	:	EQUAL | NOTEQUAL | LTHAN | LTE | GTHAN | GTE
	;

otherComp
	:	EQ | NE | LT | LE | GT | GE | IS | PRECEDES | FOLLOWS
	;

rangeExpr
	:	additiveExpr (TO additiveExpr)?
	;

additiveExpr
	:	(l=multiplicativeExpr -> $l)
		(options {greedy=true;} :	(op=PLUS | op=MINUS) r=multiplicativeExpr -> ^($op ^(VALUE_EXPR $additiveExpr) ^(VALUE_EXPR $r))
		)*
	;

multiplicativeExpr
	:	(l=unionExpr -> $l)
		(options {greedy=true;} :	(op=STAR | op=DIV | op=MOD) r=unionExpr -> ^($op ^(VALUE_EXPR $multiplicativeExpr) ^(VALUE_EXPR $r))
		|	IDIV r=unionExpr -> $multiplicativeExpr IDIV $r
		)*
	;

unionExpr
	:	intersectExceptExpr ((UNION | PIPE) intersectExceptExpr)*
	;

intersectExceptExpr
	:	instanceofExpr ((INTERSECT | EXCEPT) instanceofExpr)*
	;

instanceofExpr
	:	unaryExpr
		(	INSTANCE OF sequenceType
		|	TREAT AS sequenceType
		|	CASTABLE AS singleType
		|	CAST AS singleType
		)?
	;

sequenceType
	:	itemType (options {greedy=true;} : QUESTIONMARK | STAR | PLUS)?
	;

itemType
options {k=2;}
	:	kindTest | qName | constructorName
	;

singleType
	:	(qName | constructorName) QUESTIONMARK?
	;

unaryExpr
	:	(MINUS | PLUS)* pathExpr
	;

pathExpr:	SLASHSLASH relativePathExpr
	|	SLASH (options {greedy=true;} : relativePathExpr)?
	|	relativePathExpr
	;

relativePathExpr
	:	stepExpr (options {greedy=true; k=1;} : (SLASH | SLASHSLASH) stepExpr)*
	;

stepExpr
options {k=2;}
	:	filterExpr
	|	axisStep
	;

axisStep:	DOTDOT predicate*
	|	(axisList DOUBLE_COLON | AT)? nodeTest predicate*
	;

axisList:	CHILD | DESCENDANT | ATTRIBUTE | SELF | DESCENDANT_OR_SELF | FOLLOWING_SIBLING
	| FOLLOWING | NAMESPACE | PARENT | ANCESTOR | PRECEDING_SIBLING | PRECEDING
	| ANCESTOR_OR_SELF
	;

nodeTest
options {k=2;}
	:	kindTest
	|	nameTest
	;

nameTest:	STAR (COLON anyName)?
	|	anyName (COLON (STAR | anyName))?
	;

kindTest:	(kindName | ATTRIBUTE) LPAREN (qName | STAR)? (COMMA qName)? RPAREN
	;

kindName:	EMPTY_SEQUENCE | ITEM | NODE | DOCUMENT_NODE | TEXT
	| COMMENT | PROCESSING_INSTRUCTION | SCHEMA_ATTRIBUTE | ELEMENT | SCHEMA_ELEMENT
	;

filterExpr
	:	primaryExpr predicate*
	;

primaryExpr
	:	STRING | INTEGER | DECIMAL | DOUBLE
	|	DOLLAR qName
	|	LPAREN exprList? RPAREN
	|	DOT
	|	functionCall
	;

functionCall
	:	functionName LPAREN functionArgs? RPAREN -> ^(FUNCTION functionName LPAREN functionArgs? RPAREN)
	;

functionName
	:	functionList | constructorName | IDENTIFIER
	;

functionArgs
	:	functionArg (COMMA functionArg)*
	;

functionArg
	:	exprSingle -> ^(FUNCTION_ARG exprSingle)
	;

predicate
	:	LBRACKET^ exprList RBRACKET!
	;

qName	:	anyName (COLON anyName)?
	;

anyName	:	IDENTIFIER | functionList | axisList | kindName
	;

functionList
	:	QNAME | ABS | ADJUST_DATE_TO_TIMEZONE | ADJUST_DATETIME_TO_TIMEZONE | ADJUST_TIME_TO_TIMEZONE | AVG
	| BASE_URI | BOOLEAN | CEILING | CODEPOINT_EQUAL | CODEPOINTS_TO_STRING | COLLECTION
	| COMPARE | CONCAT | CONTAINS | COUNT | CURRENT_DATE | CURRENT_DATETIME
	| CURRENT_TIME | DATA | DATETIME | DAY_FROM_DATE | DAY_FROM_DATETIME | DAYS_FROM_DURATION
	| DEEP_EQUAL | DEFAULT_COLLATION | DISTINCT_VALUES | DOC | DOC_AVAILABLE | DOCUMENT_URI
	| EMPTY | ENCODE_FOR_URI | ENDS_WITH | ERROR | ESCAPE_HTML_URI | EXACTLY_ONE
	| EXISTS | FALSE | FLOOR | HOURS_FROM_DATETIME | HOURS_FROM_DURATION | HOURS_FROM_TIME
	| ID | IDREF | IMPLICIT_TIMEZONE | IN_SCOPE_PREFIXES | INDEX_OF | INSERT_BEFORE
	| IRI_TO_URI | LANG | LAST | LOCAL_NAME | LOCAL_NAME_FROM_QNAME | LOWER_CASE
	| MATCHES | MAX | MIN | MINUTES_FROM_DATETIME | MINUTES_FROM_DURATION | MINUTES_FROM_TIME
	| MONTH_FROM_DATE | MONTH_FROM_DATETIME | MONTHS_FROM_DURATION | NAME | NAMESPACE_URI | NAMESPACE_URI_FOR_PREFIX
	| NAMESPACE_URI_FROM_QNAME | NILLED | NODE_NAME | NORMALIZE_SPACE | NORMALIZE_UNICODE | NOT
	| NUMBER | ONE_OR_MORE | POSITION | PREFIX_FROM_QNAME | REMOVE | REPLACE
	| RESOLVE_QNAME | RESOLVE_URI | REVERSE | ROOT | ROUND | ROUND_HALF_TO_EVEN
	| SECONDS_FROM_DATETIME | SECONDS_FROM_DURATION | SECONDS_FROM_TIME | STARTS_WITH | STATIC_BASE_URI | STRING_FUNC
	| STRING_JOIN | STRING_LENGTH | STRING_TO_CODEPOINTS | SUBSEQUENCE | SUBSTRING | SUBSTRING_AFTER
	| SUBSTRING_BEFORE | SUM | TIMEZONE_FROM_DATE | TIMEZONE_FROM_DATETIME | TIMEZONE_FROM_TIME | TOKENIZE
	| TRACE | TRANSLATE | TRUE | UNORDERED | UPPER_CASE | YEAR_FROM_DATE
	| YEAR_FROM_DATETIME | YEARS_FROM_DURATION | ZERO_OR_ONE
	;

constructorName
	:	DATE_CON | YEAR_MONTH_DUR_CON | INTEGER_CON | DECIMAL_CON | DOUBLE_CON | DATE_TIME_CON
	| TIME_CON
	;
