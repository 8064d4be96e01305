// Hand-written half of ptrParser (the other half, ptrParser.cs, is generated from grammar/ptr.g):
// the ParseError event the editor listens to, raised from DisplayRecognitionError with the token
// names, the follow set and the stack of the rule names being parsed.
using Antlr.Runtime;
using Antlr.Runtime.Collections;

public partial class ptrParser
{
    public delegate void ErrorHandler(string err, string[] tokenNames, RecognitionException recEx, int[] follows, StackList ruleStack);

    public event ErrorHandler ParseError;

    private readonly StackList ruleStack = new StackList();

    partial void EnterRule(string ruleName, int ruleIndex)
    {
        ruleStack.Push(ruleName);
    }

    partial void LeaveRule(string ruleName, int ruleIndex)
    {
        ruleStack.Pop();
    }

    // Tokens that continue an xpath after a string literal: a PRINT target "'a' = x" is an xpath, "'a'" alone is text.
    private static readonly System.Collections.Generic.HashSet<int> mXPathOperators = new System.Collections.Generic.HashSet<int>
    {
        EQUAL, NOTEQUAL, LTHAN, LTE, GTHAN, GTE, EQ, NE, LT, LE, GT, GE, IS, PRECEDES, FOLLOWS, TO, PLUS, MINUS, STAR, DIV, IDIV, MOD,
        UNION, PIPE, INTERSECT, EXCEPT, INSTANCE, TREAT, CASTABLE, CAST, AND, OR, LBRACKET, SLASH, SLASHSLASH
    };

    private bool IsXPathOperator(int tokenType)
    {
        return mXPathOperators.Contains(tokenType);
    }

    public override void DisplayRecognitionError(string[] tokenNames, RecognitionException e)
    {
        if (ParseError != null)
        {
            ParseError(GetErrorHeader(e) + " " + GetErrorMessage(e, tokenNames), tokenNames, e, ComputeContextSensitiveRuleFOLLOW().ToArray(), ruleStack);
        }
        else
        {
            base.DisplayRecognitionError(tokenNames, e);
        }
    }
}
