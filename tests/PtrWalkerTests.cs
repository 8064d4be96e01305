/*
 * Checks that rule text in the ptr language becomes C# class source. ptrLexer tokens feed
 * ptrParser, and ptrWalker walks the parser's tree into a template whose text is the generated
 * class. Code runs that pipeline and gathers every ParseError message, so each test asserts both
 * the produced text and an empty error list. The last test builds a malformed tree by hand to see
 * the walker report the problem instead of throwing.
 */
using System.Collections.Generic;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using Xunit;

namespace Tests
{
    public class PtrWalkerTests
    {
        // Parses a rule with ptrParser and walks it into code text, collecting the walker's errors.
        private static string Code(string rule, string retType, List<string> errors)
        {
            var tokens = new CommonTokenStream(new ptrLexer(new ANTLRStringStream(rule)));
            var tree = (CommonTree)new ptrParser(tokens).ptr().Tree;
            // Giving the node stream the token stream lets the walker reach the original token
            // text for the parts of the tree it turns into strings.
            var walker = new ptrWalker(new CommonTreeNodeStream(tree) { TokenStream = tokens });
            walker.ParseError += (message, tokenNames, exception, follows, ruleStack) => errors.Add(message);
            // The expected text shows where the arguments go: Rule1 names the class, XmlNode is
            // the data parameter type, retType is the return type, and "null" initializes result.
            var code = walker.ptr("Rule1", "XmlNode", retType, "null", "").ST;
            // Line endings are turned into \n so the expected strings match on any platform. A
            // walker failure leaves ST null, and then the method returns null.
            return code == null ? null : code.ToString().Replace("\r\n", "\n");
        }

        [Fact]
        public void EveryStatementKindBecomesCode()
        {
            var errors = new List<string>();
            // IF, ELSEIF and ELSE become if, else if and else around Test calls. Each ITERATE
            // opens a foreach over Select, with its variable named context0, context1 and so on by
            // depth. COMMA_DELIMITED and SEMI_COLON_LIST add ", " or "; " before every item after
            // the first. Operands compared with numbers are wrapped, so sum(d) becomes
            // number(sum(d)) and @n becomes number(@n). PRINT RETURN prints Environment.NewLine,
            // while an empty ITERATE and SELECT assign to result instead of appending.
            string code = Code(
                "IF a/b = 'x' THEN PRINT c ELSEIF sum(d) > 5 THEN PRINTMETADATA 'Author' ELSE PRINT RETURN ENDIF " +
                "ITERATE COMMA_DELIMITED item[@n != 1 and concat('a', b)] PRINT name " +
                "ITERATE SEMI_COLON_LIST sub PRINTFORMAT \"0.00\" p * number(q) ENDITERATE ENDITERATE " +
                "ITERATE x ENDITERATE CHECKBOX f INCLUDE 'other' SELECT s count(e) idiv 2 - 1", "String", errors);
            Assert.Empty(errors);
            Assert.Equal(
                "public class Rule1\n{\n    public String Evaluate(XmlNode data)\n    {\n        String result = null;\n" +
                "        if (Test(data, \"a/b='x'\"))\n        {\n            result += Print(Text(data, \"c\"));\n        }\n" +
                "        else if (Test(data, \"number(sum(d)) > 5\"))\n        {\n            result += PrintMetadata(\"Author\");\n        }\n" +
                "        else\n        {\n            result += Print(Environment.NewLine);\n        }\n" +
                "        int context0Count = 0;\n        foreach (var context0 in Select(data, \"item[number(@n) != 1 and concat('a',b)]\"))\n        {\n" +
                "            if (context0Count++ > 0) result += \", \";\n            result += Print(Text(context0, \"name\"));\n" +
                "            int context1Count = 0;\n            foreach (var context1 in Select(context0, \"sub\"))\n            {\n" +
                "                if (context1Count++ > 0) result += \"; \";\n                result += PrintFormat(\"0.00\", Text(context1, \"p * number(q)\"));\n" +
                "            }\n        }\n" +
                "        result = Select(data, \"x\");\n        result += Checkbox(Text(data, \"f\"));\n        result += Include(\"other\");\n" +
                "        result = Select(data, \"s\");\n        result = Value(data, \"count(e) idiv 2 - 1\");\n" +
                "        return result ?? '';\n    }\n}", code);
        }

        [Fact]
        public void ContextNamesGrowAcrossLoopsAndOnlyStringResultsGetEmptyString()
        {
            var errors = new List<string>();
            // The counter does not restart for sibling loops: the second loop is context1, and its
            // body reads from context1. With a Boolean return type the final fallback is null
            // rather than ''.
            string code = Code("ITERATE a PRINT x ENDITERATE ITERATE b PRINT y ENDITERATE", "Boolean", errors);
            Assert.Empty(errors);
            Assert.Contains("foreach (var context0 in Select(data, \"a\"))", code);
            Assert.Contains("foreach (var context1 in Select(data, \"b\"))", code);
            Assert.Contains("Text(context1, \"y\")", code);
            Assert.Contains("return result ?? null;", code);
        }

        [Fact]
        public void StringLiteralsKeepTheirValue()
        {
            var errors = new List<string>();
            // Rules accept both quote styles, and a doubled quote inside a literal stands for one
            // quote. Inside XPath text a literal is rewritten in single quotes with inner single
            // quotes doubled (O'Brien becomes 'O''Brien') and double quotes escaped for C#. As
            // PRINT arguments, literals become C# strings holding their plain value, so 'it''s'
            // turns into it's.
            string code = Code("PRINT a[b = \"O'Brien\"] IF c = \"say \"\"hi\"\"\" or d = 'it''s' THEN PRINT e ENDIF " +
                "PRINT \"say \"\"hi\"\"\" 'it''s'", "String", errors);
            Assert.Empty(errors);
            Assert.Contains("Text(data, \"a[b='O''Brien']\")", code);
            Assert.Contains("Test(data, \"c='say \\\"hi\\\"' or d='it''s'\")", code);
            Assert.Contains("Print(\"say \\\"hi\\\"\", \"it's\")", code);
        }

        [Fact]
        public void TreeItCannotMatchIsReportedThroughParseError()
        {
            // PRINTMETADATA needs its STRING child.
            var tree = new CommonTree(new CommonToken(ptrWalker.PTR, "PTR"));
            // The PRINTMETADATA node is added with no children, so the walker finds no DOWN token
            // where its STRING child should start.
            tree.AddChild(new CommonTree(new CommonToken(ptrWalker.PRINTMETADATA, "PRINTMETADATA")));
            var walker = new ptrWalker(new CommonTreeNodeStream(tree));
            var errors = new List<string>();
            walker.ParseError += (message, tokenNames, exception, follows, ruleStack) => errors.Add(message);
            // The walker reports the mismatch through ParseError instead of throwing, leaves ST
            // null and raises exactly one error.
            var result = walker.ptr("Rule1", "XmlNode", "String", "null", "");
            Assert.Null(result.ST);
            Assert.Contains("expecting <DOWN>", Assert.Single(errors));
        }
    }
}
