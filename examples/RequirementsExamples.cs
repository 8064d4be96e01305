using System;
using System.IO;
using System.Xml;
using System.Linq;
using Requirements;
using Requirements.IO;
using Requirements.Parsing.Analysis;
using Requirements.Precedence;
using Requirements.Repository;
using Requirements.Repository.FileSystem;
using Requirements.Repository.Merge;
using Requirements.Repository.Merge.Reporting;

namespace Examples
{
    public static class RequirementsExamples
    {
        // PtrRule "<rule>" [cursor]: the errors, the AST and the completions of a PTR rule.
        public static void PtrRule(string[] args)
        {
            string rule = args.Length > 0 ? args[0] : "IF count(a/b) > 1 THEN PRINT 'x' ENDIF";
            int cursor = args.Length > 1 ? int.Parse(args[1]) : rule.Length;
            var lexerRules = ptrLexerRule.Collection.ReadFromXml(Requirements.Properties.Resources.ptrLexerLiteralMatches);
            var dfas = ptrParserLookaheadDFA.Collection.ReadFromXml(Requirements.Properties.Resources.ptrParserLookaheadDFAs, lexerRules);

            var parsed = new AutoCompletionList(rule, -1, dfas, lexerRules);
            foreach (TokenError error in parsed.Errors)
                Console.WriteLine("error at " + error.StartIndex + "-" + error.StopIndex + ": " + error.Message);
            Console.WriteLine("AST: " + ((Antlr.Runtime.Tree.ITree)parsed.PtrReturn.Tree).ToStringTree());

            var completions = new AutoCompletionList(rule, cursor, dfas, lexerRules);
            Console.WriteLine("completions at " + cursor + ": " + string.Join(" ", completions.Items));
        }

        // RequirementsDocument <file> [out]: loads a document file, prints its kind, rules and content
        // errors, and saves it again (to out, else back to file).
        public static void RequirementsDocument(string[] args)
        {
            Requirements.RequirementsDocument doc;
            using (var file = File.OpenRead(args[0]))
                doc = new XmlReqReaderWriter(file).Read();
            Console.WriteLine(doc.Type + " document '" + doc.Id + "' (" + doc.DisplayName + ")");
            foreach (DataGridRule rule in doc.Rules)
                Console.WriteLine("rule " + rule.Name + " [" + rule.Type + "]: " + rule.PTR);
            foreach (Exception error in doc.GetContentErrors())
                Console.WriteLine("error: " + error.Message);
            using (var file = File.Create(args.Length > 1 ? args[1] : args[0]))
                new XmlReqReaderWriter(file).Write(doc);
        }

        // Repository <path> [name [parent]]: opens a file-system repository and lists its organizations
        // with their documents and lines of business; with a name, adds that organization (under
        // parent) and saves the repository.
        public static void Repository(string[] args)
        {
            Requirements.Repository.Repository repo = RespositoryFactory.GetRepository("FileSystem", args[0]);
            if (args.Length > 1)
            {
                repo.NewOrganization(args[1], args.Length > 2 ? repo.GetOrganization(args[2]) : null);
                ((Requirements.Repository.FileSystem.FileSystemRepository)repo).Save();
            }
            foreach (Organization org in repo.AllOrganizations)
            {
                Console.WriteLine(org.Name + (org.ParentOrg != null ? " (in " + org.ParentOrg.Name + ")" : ""));
                foreach (string id in org.DocumentIds)
                    Console.WriteLine("  document " + id + ": " + org.GetRequirementsByDocumentId(id).DisplayName);
                foreach (LineOfBusiness lob in org.LinesOfBusiness)
                    Console.WriteLine("  line of business " + lob.Id + ": " + lob.Contents);
            }
        }

        // Precedence <repository> <organization> <document id>: the precedence status of each outline
        // section, rule, package row and rule, and template of a document against the copies of its
        // parent organizations, with the organization each is compared with.
        public static void Precedence(string[] args)
        {
            PrecedenceDownload.Repository = RespositoryFactory.GetRepository("FileSystem", args[0]);
            var organization = PrecedenceDownload.Repository.GetOrganization(args[1]);
            if (organization == null)
            {
                Console.WriteLine("error: no organization " + args[1]);
                return;
            }
            try
            {
                Requirements.RequirementsDocument doc = organization.GetRequirementsByDocumentId(args[2]);
                foreach (ObjectStatus status in doc.GetPrecedenceStatus().StatusList)
                {
                    string name = status is ObjectStatusNode node ? node.CurrentNode.Name + " " + ((XmlElement)node.CurrentNode).GetAttribute("ID")
                        : status is ObjectStatusDataGridRule rule ? rule.CurrentRule.Name
                        : status is ObjectStatusPackageRow row ? "row " + row.RowIndex
                        : status is ObjectStatusPackageRule packageRule ? packageRule.RuleType + " rule of row " + packageRule.RowIndex : "";
                    Console.WriteLine((status.Type + " " + name).TrimEnd() + ": " + status.Status + " (" + status.OrganizationName + ")");
                }
            }
            catch (Exception error)
            {
                Console.WriteLine("error: " + error.Message);
            }
        }

        // MergeReport <incoming> <existing> <out.html>: analyses the impact of merging the incoming
        // file-system repository into the existing one (nothing is changed), prints each item with its
        // state and differences, and writes the report as HTML.
        public static void MergeReport(string[] args)
        {
            var merge = new RepositoryMerge(new FileSystemRepository(args[0]), new FileSystemRepository(args[1]));
            MergeReport report = merge.DetermineImpact();
            foreach (ReportOrg org in report.Organizations)
                foreach (ReportItem item in org.Items)
                    Console.WriteLine(org.Name + ": " + item.ItemType + " " + item.Name + " " + item.State
                        + string.Concat(item.Differences.Select(d => ", " + d.Area + " " + d.Id + " " + d.Action)));
            Console.WriteLine("undecided differences: " + report.NumberOfConflictMergePoints);
            report.ToHtml().Save(args[2]);
        }
    }
}
