/*
 * Lexes and parses a PTR rule string into a tree, then walks that tree with ptrWalker to get code
 * text. Errors from both parser and walker go to standard error, and the code text is printed
 * regardless.
 */
using System;
using Antlr.Runtime;
using Antlr.Runtime.Tree;

namespace Examples
{
    public static class PtrWalkerExamples
    {
        // PtrToCode "<rule>" [typeName inputType retType initialVal]: prints the code text of a PTR rule.
        public static void PtrToCode(string[] args)
        {
            var tokens = new CommonTokenStream(new ptrLexer(new ANTLRStringStream(args[0])));
            var parser = new ptrParser(tokens);
            parser.ParseError += (message, tokenNames, exception, follows, ruleStack) => Console.Error.WriteLine(message);
            var tree = (CommonTree)parser.ptr().Tree;
            // The walker gets the parser's token stream so it can reach the original token text.
            var walker = new ptrWalker(new CommonTreeNodeStream(tree) { TokenStream = tokens });
            walker.ParseError += (message, tokenNames, exception, follows, ruleStack) => Console.Error.WriteLine(message);
            // The four optional arguments fall back to Rule, XmlNode, String and null; the fifth
            // parameter is always empty, and ST is the text result.
            var code = walker.ptr(args.Length > 1 ? args[1] : "Rule", args.Length > 2 ? args[2] : "XmlNode",
                args.Length > 3 ? args[3] : "String", args.Length > 4 ? args[4] : "null", "").ST;
            Console.WriteLine(code);
        }
    }
}
