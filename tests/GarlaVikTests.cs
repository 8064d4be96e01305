/*
 * Tests GarlaVik's DDI loading, its XSLT transforms under both engines, XSLConfig's sections,
 * Language, the keyboard filter, KillTree and the main window. They use the sample study and RDF
 * in data/011 and the stylesheets in the xslt folder beside the tests. A DDI must be opened
 * successfully before any transform. Language and the window run in the GarlaVikStart program
 * through Start, and the tests parse what it prints.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using GarlaVik;
using Xunit;

namespace Tests
{
    public class GarlaVikTests
    {
        static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "011");
        static readonly string Study = Path.Combine(Data, "study.xml");
        static readonly string Rdf = Path.Combine(Data, "study.rdf");
        // GarlaVik's files, beside the program (copied here with it).
        static readonly string Xslt = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xslt") + Path.DirectorySeparatorChar;
        /// <summary>
        /// The configuration is read once for the class and shared by every test, none of which
        /// change it.
        /// </summary>
        static readonly XSLConfig Config = new XSLConfig(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XSLConfig.txt"));

        static DDI Open(bool useSaxon)
        {
            DDI ddi = new DDI();
            // The engine is chosen before Open, and the assertion shows the error text if Open
            // fails.
            ddi.useSaxon = useSaxon;
            Assert.True(ddi.Open(Study, Rdf), ddi.lastErrorMessage);
            return ddi;
        }

        [Fact]
        public void OpenReadsTheTitleAndMergesEachRdfDescriptionAsOtherMaterial()
        {
            DDI ddi = Open(false);

            Assert.Equal("Household Survey 2009", ddi.Title);
            Assert.Equal(Study, ddi.ddiPath);
            XmlDocument merged = new XmlDocument();
            // ddiText holds the study with the RDF merged in. Each rdf Description becomes an
            // otherMat, in file order, with its URI and type taken from that Description.
            merged.LoadXml(ddi.ddiText);
            XmlNodeList otherMats = merged.DocumentElement.GetElementsByTagName("otherMat");
            Assert.Equal(new[] { "report.pdf|Report", "questionnaire.pdf|Questionnaire" },
                otherMats.Cast<XmlElement>().Select(m => m.GetAttribute("URI") + "|" + m.GetAttribute("type")));
            // Trimmed values, the empty dc:description left out.
            Assert.Equal(new[] { "dc:title=Survey report", "dc:type=Report", "dcterms:issued=2010-03-01" },
                otherMats[0].ChildNodes.Cast<XmlElement>().Select(n => n.GetAttribute("type") + "=" + n.InnerText));
        }

        [Theory]
        [InlineData("<rdf/>", "File does not start with a codeBook element")]
        [InlineData("<codeBook xmlns='http://www.icpsr.umich.edu/DDI'><stdyDscr/></codeBook>", "Study title not found")]
        [InlineData("<codeBook><stdyDscr>", "Unexpected end of file")]
        public void OpenRejectsWhatIsNotDdi(string xml, string error)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, xml);
            DDI ddi = new DDI();

            // The cases are a root other than codeBook, a codeBook in the DDI namespace with no
            // title, and XML cut off before its end. Each is refused and leaves ddiPath null, even
            // though the RDF is valid.
            Assert.False(ddi.Open(file, Rdf));
            Assert.Contains(error, ddi.lastErrorMessage);
            Assert.Null(ddi.ddiPath);
            File.Delete(file);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EachConfiguredStylesheetTransformsTheDdi(bool useSaxon)
        {
            DDI ddi = Open(useSaxon);
            ArrayList names = Config.getXSLFriendlynames("en");

            // Index i points to the same entry in the friendly names, the file names and the
            // parameters, so the outputs follow the configured order.
            string[] outputs = Enumerable.Range(0, names.Count)
                .Select(i => ddi.TransformToString(Xslt + Config.getXSLfilename(i), Config.getXSLParameters(i))).ToArray();

            Assert.Equal(new[] { "Study description", "Variables", "Variables without categories" }, names.Cast<string>());
            Assert.Contains("<h1>Household Survey 2009</h1>", outputs[0]);
            Assert.Contains("Report: report.pdf", outputs[0]);
            Assert.Contains("1=North; 2=South", outputs[1]);
            Assert.Contains("<td>Monthly income</td>", outputs[2]);
            // The third stylesheet leaves category labels such as North out.
            Assert.DoesNotContain("North", outputs[2]);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ScriptsAndTheFoDocumentAreSavedToFiles(bool useSaxon)
        {
            DDI ddi = Open(useSaxon);
            string folder = Path.Combine(Path.GetTempPath(), "GarlaVikTests" + useSaxon);
            Directory.CreateDirectory(folder);

            foreach (string script in Config.getTargetScripts())
            {
                // Each entry reads name=stylesheet. The stylesheet part is trimmed, but the name
                // is used as the output file name as it stands, so the SPSS and Stata files are
                // found only if no space comes before the equals sign.
                string[] nameAndStylesheet = script.Split('=');
                ddi.TransformToFile(Xslt + nameAndStylesheet[1].Trim(), null, Path.Combine(folder, nameAndStylesheet[0]));
            }
            ddi.TransformToFile(Xslt + "ddi_documentation.fop.xslt", null, Path.Combine(folder, "study.fo"));

            Assert.Contains("VALUE LABELS region 1 \"North\" 2 \"South\".", File.ReadAllText(Path.Combine(folder, "SPSS")));
            Assert.Contains("label define region 1 \"North\" 2 \"South\"", File.ReadAllText(Path.Combine(folder, "Stata")));
            XmlDocument fo = new XmlDocument();
            fo.Load(Path.Combine(folder, "study.fo"));
            Assert.Equal("http://www.w3.org/1999/XSL/Format", fo.DocumentElement.NamespaceURI);
            Assert.Contains("Household Survey 2009", fo.DocumentElement.InnerText);
        }

        [Fact]
        public void SaxonReportsAStylesheetErrorInItsOutput()
        {
            string xslt = Path.GetTempFileName();
            // An xsl:value-of without its required select attribute is a stylesheet error. Saxon
            // writes the report into the returned text, while the other engine throws.
            File.WriteAllText(xslt, "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'><xsl:template match='/'><xsl:value-of/></xsl:template></xsl:stylesheet>");

            Assert.Contains("Error on line:1", Open(true).TransformToString(xslt, null));
            Assert.ThrowsAny<Exception>(() => Open(false).TransformToString(xslt, null));
            File.Delete(xslt);
        }

        [Fact]
        public void ConfigReadsItsSections()
        {
            Assert.Equal(new[] { "Description de l'étude", "Variables", "Variables sans catégories" }, Config.getXSLFriendlynames("fr").Cast<string>());
            Assert.Equal("ddi_variables.xsl", Config.getXSLfilename("Variables"));
            // Looking up "Variables without" reaches the parameters that set showCategories to no;
            // the first entry has no parameters at all.
            Assert.Equal("no", Config.getXSLParameters("Variables without")["showCategories"]);
            Assert.Empty(Config.getXSLParameters(0));
            Assert.True(Config.DisplayScriptTab("Stata"));
            Assert.False(Config.DisplayScriptTab("SAS"));
            Assert.Equal("help.html", Config.getHelpFile());
            Assert.StartsWith("Vues d'un livre de codes DDI", Config.getDescription("fr"));
            // Every file it names is there.
            Assert.All(Config.getTargetScripts().Cast<string>().Select(s => s.Split('=')[1].Trim())
                .Concat(Enumerable.Range(0, 3).Select(i => Config.getXSLfilename(i))), f => Assert.True(File.Exists(Xslt + f), f));
            Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Config.getHelpFile())));
        }

        // Language reads beside Application.ExecutablePath, which is the test host's folder here: it
        // and the window run in GarlaVikStart, a program in this folder.
        static string[] Start(params string[] args)
        {
            // Each argument is quoted, so a path with spaces stays one argument.
            ProcessStartInfo info = new ProcessStartInfo("mono", "GarlaVikStart.exe \"" + string.Join("\" \"", args) + "\"");
            info.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process start = Process.Start(info))
            {
                // Output is read to the end before waiting, so a full pipe cannot stall the child;
                // the wait allows one minute.
                string output = start.StandardOutput.ReadToEnd();
                Assert.True(start.WaitForExit(60000));
                // Splitting on a newline followed by [ makes element 0 everything before the first
                // tab line, and each later element a tab's caption, then ] and the tab's text. \r
                // is removed first so that line ends match.
                return output.Replace("\r", "").Split(new[] { "\n[" }, StringSplitOptions.None);
            }
        }

        [Fact]
        public void LanguageHasEveryTextTheWindowsUseAndFallsBackToEnglish()
        {
            // The ids are 1 to 18 and 99 to 103.
            string[] ids = Enumerable.Range(1, 18).Concat(Enumerable.Range(99, 5)).Select(i => i.ToString()).ToArray();

            foreach (string language in new[] { "en", "fr" })
            {
                string[] texts = Start(new[] { "language", language }.Concat(ids).ToArray())[0].Split('\n');
                // Each id must be printed with some text after its equals sign, in both English
                // and French.
                Assert.All(ids, id => Assert.Contains(texts, text => text.StartsWith(id + "=") && text.Length > id.Length + 1));
            }
            // French text 2 is &Ouvrir..., and the unknown language xx falls back to English, so
            // text 99 is Cancel. Each output ends with a newline.
            Assert.Equal("2=&Ouvrir...\n99=Cancel\n", Start("language", "fr", "2")[0] + Start("language", "xx", "99")[0]);
        }

        [Fact]
        public void KeyboardFilterNamesOAndControlByTheirKeyAndOtherKeysByTheirLParam()
        {
            KeyboardMsgFilter filter = new KeyboardMsgFilter();
            string reported = "";
            filter.KeyPressed += (source, key) => reported += key + " ";

            foreach (Keys key in new[] { Keys.ControlKey, Keys.O, Keys.P })
            {
                // 0x100 is WM_KEYDOWN, with the key in wParam and 0x41200001 as lParam.
                Message m = Message.Create(IntPtr.Zero, 0x100, (IntPtr)key, (IntPtr)0x41200001);
                // The filter returns false, so the message still goes on to its window.
                Assert.False(filter.PreFilterMessage(ref m));
            }
            Message up = Message.Create(IntPtr.Zero, 0x101, (IntPtr)Keys.O, IntPtr.Zero);
            // The key-up message 0x101 adds nothing to the report.
            filter.PreFilterMessage(ref up);

            // ControlKey and O are reported by name, and P by its lParam: 0x41200001 is
            // 1092616193.
            Assert.Equal("ControlKey O 1092616193 ", reported);
        }

        [Fact]
        public void KillTreeEndsTheProcessAndWhatItStarted()
        {
            // The shell starts sleep in the background, prints that process's id from $! and waits
            // for it.
            ProcessStartInfo info = new ProcessStartInfo("sh", "-c 'sleep 60 & echo $!; wait'");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            Process shell = Process.Start(info);
            int child = Convert.ToInt32(shell.StandardOutput.ReadLine());

            ProcessUtility.KillTree(shell.Id);

            // After the shell exits, the child's /proc stat file is polled for up to 5 seconds.
            // Its state letter follows the closing parenthesis, and Z marks a zombie.
            Assert.True(shell.WaitForExit(5000));
            // Once ended, the child is gone or a zombie awaiting its new parent.
            Assert.True(System.Threading.SpinWait.SpinUntil(() => !File.Exists("/proc/" + child + "/stat") || File.ReadAllText("/proc/" + child + "/stat").Contains(") Z "), 5000));
        }

        [Fact]
        public void MainOpensTheFilesItIsGivenAndShowsTheStylesheetPicked()
        {
            string[] shown = Start(Study, Rdf);

            // Element 0 is the window title line, and Trim drops the newline left before the first
            // tab.
            Assert.Equal("GarlaVik - Household Survey 2009", shown[0].Trim());
            // Tabs are found by the caption at the start of each element: Output shows the first
            // stylesheet's result, and SPSS shows a script.
            Assert.Contains("Report: report.pdf", shown.Single(tab => tab.StartsWith("Output]")));
            Assert.Contains("VARIABLE LABELS hhsize", shown.Single(tab => tab.StartsWith("SPSS]")));
        }
    }
}
