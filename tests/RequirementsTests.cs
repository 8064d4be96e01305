/*
 * Checks the rule-language analysis: parsing with error positions, auto-correction, completion
 * lists, schema checks of XPath names, and lexing. Lexer rules and lookahead tables are read once
 * from embedded XML resources into static fields that every test shares. Each test builds a fresh
 * RuleAnalysis over the loan schema, so state kept between calls, such as the last contexts,
 * starts empty. The '/Loan' list is the context against which relative paths in a rule are
 * resolved.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Antlr.Runtime.Tree;
using Requirements.Parsing.Analysis;
using SchemaInterface;
using Xunit;

namespace Tests
{
    public class RequirementsTests
    {
        /// <summary>
        /// Static initializers run in textual order, so LexerRules is ready before the DFA
        /// collection, which needs it, is read.
        /// </summary>
        static readonly ptrLexerRule.Collection LexerRules = ptrLexerRule.Collection.ReadFromXml(Requirements.Properties.Resources.ptrLexerLiteralMatches);
        static readonly ptrParserLookaheadDFA.Collection Dfas = ptrParserLookaheadDFA.Collection.ReadFromXml(Requirements.Properties.Resources.ptrParserLookaheadDFAs, LexerRules);

        static Schema LoanSchema()
        {
            return new Generic(Path.Combine("data", "requirements", "loan.xsd"), SchemaType.Unknown);
        }

        static RuleAnalysis NewAnalysis()
        {
            // A new analysis for each call, so no errors, messages or remembered contexts carry
            // over between tests.
            return new RuleAnalysis(LoanSchema(), Dfas, LexerRules);
        }

        [Fact]
        public void AnalyzeReportsErrorsWithPositionsAndCompletions()
        {
            var analysis = NewAnalysis();
            analysis.Analyze("IF Amount > 1 THEN PRINT Purpose ENDIF", -1, new List<string> { "/Loan" });
            Assert.Empty(analysis.Errors);

            analysis.Analyze("IF Amount > 1 PRINT Purpose ENDIF", -1, new List<string> { "/Loan" });
            TokenError error = Assert.Single(analysis.Errors);
            // Without THEN the error lands at index 14, the start of PRINT, because 'IF Amount > 1
            // ' is 14 characters long.
            Assert.Equal(14, error.StartIndex);
            // The message names the expected token by its grammar name.
            Assert.Contains("THEN_UPPER", error.Message);

            // Cursor 12 falls inside the quoted literal, so completion offers Purpose's
            // enumeration values.
            analysis.Analyze("Purpose = 'Purchase'", 12, new List<string> { "/Loan" });
            Assert.Contains(analysis.AutoCompleteOptions, o => o is Enumeration && ((Enumeration)o).value == "Refinance");
        }

        [Fact]
        public void AutoCorrectAddsEndIfUpperCasesKeywordsAndInsertsString()
        {
            var analysis = NewAnalysis();
            // Keywords are upper-cased, the body goes on its own line indented four spaces, and
            // the missing ENDIF is appended. Carriage returns are stripped so the check holds for
            // either newline style.
            Assert.Equal("IF Amount > 1 THEN\n    PRINT Purpose\nENDIF", analysis.AutoCorrect("if Amount > 1 then print Purpose").Replace("\r", ""));
            // A comparison with '' is made a string comparison.
            Assert.Equal("IF string(Amount) = '' THEN\n    PRINT Purpose\nENDIF", analysis.AutoCorrect("IF Amount = '' THEN PRINT Purpose ENDIF").Replace("\r", ""));
        }

        [Fact]
        public void MessagesAndContexts()
        {
            var analysis = NewAnalysis();
            // A valid rule produces no messages.
            Assert.Empty(analysis.GetPTRMessages("PRINT Amount", new List<string> { "/Loan" }));
            Assert.Contains("/Loan/Borrower", analysis.GetXPathContexts("Borrower", new List<string> { "/Loan" }));
            PTRMessage message = Assert.Single(analysis.GetPTRMessages("PRINT Purpose = 'Rent'", new List<string> { "/Loan" }));
            // 'Rent' is rejected as an enumeration value of Purpose, giving exactly one message.
            Assert.Contains("not a valid enumeration", message.Message);
            // Without contexts, the contexts of the last call are used.
            Assert.Contains("/Loan/Borrower", analysis.GetXPathContexts("Borrower"));
            Assert.Empty(analysis.GetPTRMessages("PRINT Amount"));
        }

        [Fact]
        public void AutoCompletionListGivesTreeErrorsAndItems()
        {
            var list = new AutoCompletionList("ITERATE Borrower PRINT Name ENDITERATE", -1, Dfas, LexerRules);
            Assert.Empty(list.Errors);
            // The tree puts the ITERATE body before the path it iterates over.
            Assert.Equal("(PTR (ITERATE (PRINT (XPATH_EXPR Name)) (XPATH_EXPR Borrower)))", ((ITree)list.PtrReturn.Tree).ToStringTree());

            // Cursor 14 is the end of the unfinished IF, so THEN is offered along with the error.
            list = new AutoCompletionList("IF Amount > 1 ", 14, Dfas, LexerRules);
            Assert.NotEmpty(list.Errors);
            Assert.Contains("THEN", list.Items);
        }

        [Fact]
        public void SchemaAnalysisResolvesNodesAndReportsUnknownNames()
        {
            var schemaAnalysis = new SchemaAnalysis(LoanSchema());
            List<Node> nodes = schemaAnalysis.Analyze("Borrower/@Age", new List<string> { "/Loan" }, -1);
            // Attribute steps resolve too, giving the absolute path under the context.
            Assert.Equal(new[] { "/Loan/Borrower/@Age" }, nodes.Select(n => n.xpath));
            Assert.Empty(schemaAnalysis.GetErrors());

            schemaAnalysis.Analyze("Borrower/Nickname", new List<string> { "/Loan" }, -1);
            // Nickname is unknown under Borrower, so an error is recorded.
            Assert.NotEmpty(schemaAnalysis.GetErrors());

            schemaAnalysis.Analyze("string(Borrower)", new List<string> { "/Loan" }, -1);
            schemaAnalysis.Analyze("string(Borrower)", new List<string> { "/Loan" }, -1);
            // The path is recorded once, although the same rule was analyzed twice.
            Assert.Equal(new[] { "/Loan/Borrower" }, schemaAnalysis.RepeatableXPathsInStringFunctions);
        }

        [Fact]
        public void StatementKeywordsEndTheXPathAndIterateGivesItsBodyTheContext()
        {
            var analysis = NewAnalysis();
            var loan = new List<string> { "/Loan" };
            // Borrower ends at THEN, so the keyword is not read as a further step.
            Assert.Empty(analysis.GetPTRMessages("IF Borrower THEN PRINT Amount ENDIF", loan));
            // Only the path of the last PRINT is returned, not Amount's.
            Assert.Equal(new[] { "/Loan/Purpose" }, analysis.GetXPathContexts("PRINT Amount PRINT Purpose", loan));
            Assert.Empty(analysis.GetPTRMessages("ITERATE Borrower PRINT @Age, Name ENDITERATE PRINT Amount", loan));
            // After ENDITERATE the context falls back to /Loan, so the trailing Amount resolves
            // there.
            Assert.Equal(new[] { "/Loan/Amount" }, analysis.XPathContexts);
            // Name resolves under Borrower inside ITERATE but not after ENDITERATE, so only the
            // second use is reported.
            Assert.Contains("'Name' is invalid", Assert.Single(analysis.GetPTRMessages("ITERATE Borrower PRINT Name ENDITERATE PRINT Name", loan)).Message);
        }

        [Fact]
        public void TypeNamesAreNoStepsAndAttributesMayHaveFunctionNames()
        {
            var analysis = NewAnalysis();
            var loan = new List<string> { "/Loan" };
            // Type names after cast as, castable as, instance of and treat as, with or without an
            // occurrence marker, are not checked as schema steps.
            foreach (string rule in new[] { "PRINT Amount cast as xs:string", "PRINT Amount castable as xs:boolean", "PRINT Amount instance of xs:int*", "PRINT Amount treat as xs:integer?" })
                Assert.Empty(analysis.GetPTRMessages(rule, loan));
            // A name after the type is still checked against the schema.
            Assert.Contains("'Nope' is invalid", Assert.Single(analysis.GetPTRMessages("PRINT Amount cast as xs:string = Nope", loan)).Message);

            Assert.Equal(new[] { "/Loan/@id" }, analysis.GetXPathContexts("PRINT @id", loan));
            // @id is accepted while @name is reported, so a function name used as an attribute is
            // checked like any other attribute.
            Assert.Contains("'name' is invalid", Assert.Single(analysis.GetPTRMessages("PRINT @name", loan)).Message);
        }

        [Fact]
        public void IllegalCharactersAreReportedWhereTheyStand()
        {
            var analysis = NewAnalysis();
            analysis.Analyze("PRINT Amount ! 3", -1, new List<string> { "/Loan" });
            TokenError error = Assert.Single(analysis.Errors);
            // 'PRINT Amount ' is 13 characters long, so the '!' stands at index 13.
            Assert.Equal(13, error.StartIndex);
            Assert.Contains("'!'", error.Message);
        }

        [Fact]
        public void ParserTakesTypeNamesAndRejectsIncompleteStatements()
        {
            // Bare expressions with sequence-type names parse without errors.
            foreach (string rule in new[] { "Amount instance of xs:integer", "Amount cast as xs:date", "Amount castable as xs:double?" })
                Assert.Empty(new AutoCompletionList(rule, -1, Dfas, LexerRules).Errors);
            // PRINTFORMAT with only a format string is incomplete and gives a parse error.
            Assert.NotEmpty(new AutoCompletionList("PRINTFORMAT \"0%\"", -1, Dfas, LexerRules).Errors);

            // A trailing slash is an incomplete path: an error, and the children of the step before it.
            var analysis = NewAnalysis();
            // Cursor 15 is the end of the text, right after the slash.
            analysis.Analyze("PRINT Borrower/", 15, new List<string> { "/Loan" });
            Assert.NotEmpty(analysis.Errors);
            Assert.Contains(analysis.AutoCompleteOptions, o => o is Node && ((Node)o).xpath == "/Loan/Borrower/Name");
        }

        [Fact]
        public void LexerPicksLongestTokenAndKeywordsOverNames()
        {
            // The input mixes a two-character operator, a decimal, nested comments, a keyword, a
            // name starting with a keyword, a string with a doubled quote and a hyphenated name.
            var lexer = new ptrLexer(new Antlr.Runtime.ANTLRStringStream("a<=1.5 (: c (: d :) :)IF iffy 'x''y' count-x"));
            var types = new List<int>();
            // Only tokens on the default channel are kept, so comments and whitespace drop out.
            for (var token = lexer.NextToken(); token.Type != Antlr.Runtime.CharStreamConstants.EndOfFile; token = lexer.NextToken())
                if (token.Channel == 0) types.Add(token.Type);
            // '<=' is one LTE token, 'iffy' stays a name rather than IF, the doubled quote stays
            // inside one STRING, and 'count-x' stays one IDENTIFIER.
            Assert.Equal(new[] { ptrLexer.IDENTIFIER, ptrLexer.LTE, ptrLexer.DECIMAL, ptrLexer.IF_UPPER, ptrLexer.IDENTIFIER, ptrLexer.STRING, ptrLexer.IDENTIFIER }, types);
        }
    }
}
