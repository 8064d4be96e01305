/*
 * Checks the SchemaInterface classes against the XSD and XML files in data/017. BririzoTxn, VMP
 * and Generic are each asked node questions: whether a node repeats, its kind, its data type, its
 * enumerations, its children and its value paths. Other tests cover validation messages, the CSV
 * export, the context-alias helpers and SchemaLocationControl. Data resolves files from the
 * application base directory, and Txn loads a new BririzoTxn for each use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using SchemaInterface;
using Xunit;

namespace Tests
{
    public class SchemaInterfaceTests
    {
        /// <summary>
        /// Uses the base directory, not the working directory, so the data is found wherever the
        /// runner starts.
        /// </summary>
        static string Data(string name) { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "017", name); }

        /// <summary>
        /// A new schema per call, so queries made by one test cannot leave state that another test
        /// sees.
        /// </summary>
        static BririzoTxn Txn() { return new BririzoTxn(Data("BririzoTxn.xsd")); }

        static string[] Names(IList<Node> nodes) { return nodes.Select(n => n.name).ToArray(); }

        [Fact]
        public void BririzoTxnAnswersNodeQueries()
        {
            BririzoTxn schema = Txn();
            // A positional index in the path still reaches the Borrower declaration, which is
            // repeatable; its parent Borrowers is not.
            Assert.True(schema.getDataNode("/Txn/Borrowers/Borrower[2]").repeatable);
            Assert.False(schema.getDataNode("/Txn/Borrowers").repeatable);
            Assert.Equal("enumeration", schema.getDataNode("/Txn/Borrowers/Borrower[1]/PartyRole").type);
            Assert.Equal(Schema.NodeType.Container, schema.getNodeType("/Txn/Deposit"));
            Assert.Equal(Schema.NodeType.Collection, schema.getNodeType("/Txn/Deposit/Accounts"));
            Assert.Equal("TxnNonNegativeInteger", schema.getNodeDataType("/Txn/Deposit/Accounts/Account/HolderCount"));
            // Enumerations come in schema order (B, then G) and can also be indexed by value, as
            // roles["G"] shows.
            EnumerationList roles = schema.getEnumerations("/Txn/Borrowers/Borrower/PartyRole");
            Assert.Equal(new[] { "B", "G" }, roles.Cast<Enumeration>().Select(e => e.value));
            Assert.Equal("Guarantor", roles["G"].description);
            Assert.True(schema.getEnumerations("/Txn/CollateralItems/Collateral/CollateralType").literal);
            // Element children of /Txn come back here as Borrowers, CollateralItems, Deposit.
            Assert.Equal(new[] { "Borrowers", "CollateralItems", "Deposit" }, Names(schema.getElementChildren("/Txn")));
            // Attribute nodes carry their full xpath; the first one listed for Owner is BirthDate.
            Assert.Equal("/Txn/CollateralItems/Collateral/Owners/Owner/BirthDate", schema.getElementAttributes("/Txn/CollateralItems/Collateral/Owners/Owner")[0].xpath);
            // BririzoTxn.xsd yields twelve value paths.
            Assert.Equal(12, schema.getAllValueNodeXpaths().Length);
        }

        [Fact]
        public void VmpAnswersNodeQueries()
        {
            VMP schema = new VMP(Data("VMP.xsd"));
            Assert.True(schema.getDataNode("/LOAN/BORROWER").repeatable);
            Assert.True(schema.getDataNode("/LOAN/BORROWER/ALIAS").repeatable);
            // A path step with '@' names an attribute node.
            Assert.Equal(Schema.NodeType.Attribute, schema.getNodeType("/LOAN/BORROWER/@MaritalStatus"));
            Assert.Equal("Unmarried", schema.getEnumerations("/LOAN/BORROWER/@MaritalStatus")[1].value);
            Assert.Equal(new[] { "BORROWER", "PROPERTY" }, Names(schema.getElementChildren("/LOAN")));
            // For VMP the value paths are exactly these four attributes; Generic over the same
            // file counts five.
            Assert.Equal(new[] { "/LOAN/@LoanNumber", "/LOAN/BORROWER/@FirstName", "/LOAN/BORROWER/@MaritalStatus", "/LOAN/PROPERTY/@City" }, schema.getAllValueNodeXpaths());
        }

        [Fact]
        public void GenericFindsTheRootAndAnswersNodeQueries()
        {
            // Generic finds the root element name in the file itself; the SchemaType tells it
            // which kind of schema it holds.
            Generic schema = new Generic(Data("VMP.xsd"), SchemaType.VMP);
            Assert.Equal("LOAN", schema.rootElementName);
            Assert.Equal(Schema.NodeType.Container, schema.getNodeType("/LOAN/BORROWER"));
            Assert.Equal("enumeration", schema.getDataNode("/LOAN/BORROWER/@MaritalStatus").type);
            // Over the same file Generic lists PROPERTY before BORROWER, the reverse of VMP's
            // order.
            Assert.Equal(new[] { "PROPERTY", "BORROWER" }, Names(schema.getElementChildren("/LOAN")));
            Assert.Equal(5, schema.getAllValueNodeXpaths().Length);
        }

        [Fact]
        public void ValidateXmlReportsInvalidValuesAndElements()
        {
            BririzoTxn schema = Txn();
            XmlValidationMessage[] valid = schema.validateXml(Data("Txn.xml"));
            // A valid file may give either null or an empty array; both count as no messages.
            Assert.True(valid == null || valid.Length == 0);
            XmlValidationMessage[] messages = schema.validateXml(Data("TxnInvalid.xml"));
            Assert.Equal(5, messages.Length);
            Assert.Equal("/Txn/Unknown", messages[4].xpath);
            Assert.Equal(7, messages[4].lineNumber);
        }

        [Fact]
        public void CreateXpathCsvFileWritesHeaderAndOneRowPerPath()
        {
            // A fixed file name in the temp folder, overwritten on each run.
            string csv = Path.Combine(Path.GetTempPath(), "schemainterface.csv");
            new VMP(Data("VMP.xsd")).createXpathCsvFile(csv);
            string[] lines = File.ReadAllLines(csv);
            Assert.StartsWith("\"vmpxsd Repeatable\",\"Schema Path\",", lines[0]);
            // Nine lines: the header plus eight rows.
            Assert.Equal(9, lines.Length);
            // A row for an enumerated attribute: an empty repeatable column, the path, the type,
            // the values each ended by "; ", then an empty column and "!".
            Assert.Contains("\"\",\"/LOAN/BORROWER/@MaritalStatus\",\"enumeration\",\"Married; Unmarried;\",\"\",\"!\"", lines);
        }

        [Fact]
        public void ContextAliasesExpandToEveryPath()
        {
            // %FeeContext% expands to several full paths; the second one is checked.
            Assert.Equal("/Txn/LateFeesAndChargesBaseLateFees/LateFeesAndChargesBaseLateFee/A", BririzoTxn.resolveContext("%FeeContext%/A")[1]);
            // %EmployerContext% expands to 36 paths.
            Assert.Equal(36, BririzoTxn.resolveContext("%EmployerContext%/A").Length);
            // An unknown alias is kept as it is, as a one-element array.
            Assert.Equal(new[] { "/%Unknown%/A" }, BririzoTxn.resolveContext("/%Unknown%/A"));
            // The lowercase alias is found when the flag is false and not when it is true, so the
            // flag makes the match case-sensitive.
            Assert.True(BririzoTxn.containsContext("/%partycontext%", false));
            Assert.False(BririzoTxn.containsContext("/%partycontext%", true));
            // The search starts at index 1, past the alias at 0; "%FeeContext%/" is 13 characters
            // long, so the next alias begins at 13.
            Assert.Equal(13, BririzoTxn.indexOfAnyContext("%FeeContext%/%PartyContext%", 1, true));
        }

        [Fact]
        public void SchemaLocationControlShowsPathsAndRaisesOptionChanged()
        {
            using (Form form = new Form())
            {
                // The control is put on a shown form so that its handles exist before its
                // properties are set.
                SchemaLocationControl control = new SchemaLocationControl();
                form.Controls.Add(control);
                form.Show();
                int changes = 0;
                control.OptionChanged += delegate { changes++; };
                // Switching to Internet fills the preset schema URLs and raises OptionChanged.
                control.locationType = SchemaLocationControl.LocationType.Internet;
                Assert.True(changes > 0);
                Assert.Equal(SchemaLocationControl.kVMPSchemaUrl, control.vmpPath);
                control.locationType = SchemaLocationControl.LocationType.Xfer;
                Assert.Equal(SchemaLocationControl.kBririzoTxnXferPath, control.bririzoTxnPath);
                changes = 0;
                // In Custom mode a typed path is kept as given and also raises OptionChanged; the
                // counter was reset so that only this change counts.
                control.locationType = SchemaLocationControl.LocationType.Custom;
                control.vmpPath = "/schemas/VMP.xsd";
                Assert.True(changes > 0);
                Assert.Equal("/schemas/VMP.xsd", control.vmpPath);
            }
        }

        [Fact]
        public void BririzoTxnFindsFieldsWhoseNamesBeginWithTheRootName()
        {
            // TxnDate begins with the root name Txn, yet it must resolve as a field of /Txn.
            Assert.Equal("TxnDate", Txn().getNodeDataType("/Txn/TxnDate"));
        }

        [Fact]
        public void ValidateXmlGivesEachValueErrorTheXpathOfItsOwnElement()
        {
            // Each value error carries its own element's xpath without positional indexes; the two
            // PartyRole errors both map to the same path.
            Assert.Equal(new[] { "/Txn/LoanAmount", "/Txn/Borrowers/Borrower/PartyRole", "/Txn/Borrowers/Borrower/PartyRole", "/Txn/Borrowers/Borrower", "/Txn/Unknown" },
                Txn().validateXml(Data("TxnInvalid.xml")).Select(m => m.xpath));
        }

        [Fact]
        public void EnumerationsSurviveAnEarlierWalkWithoutThem()
        {
            BririzoTxn schema = Txn();
            // Walks every value path first; a later attribute query must still carry the
            // enumerations.
            schema.getAllValueNodeXpaths();
            // With the true flag, Borrower's third field still lists two enumerations after that
            // walk.
            Assert.Equal(2, schema.getElementAttributes("/Txn/Borrowers/Borrower", true)[2].enumerations.Count);
        }

        [Fact]
        public void DataNodeAttributesCarryValuesAndFlagLeavesUnknownToTheSchema()
        {
            XmlDocument document = new XmlDocument();
            document.Load(Data("TxnInvalid.xml"));
            BririzoTxn schema = Txn();
            // This overload takes a node of a loaded document and gives its fields, with the
            // values found there.
            IList<Node> fields = schema.getElementAttributes(document.DocumentElement);
            Assert.Equal(new[] { "LoanAmount", "Unknown" }, Names(fields));
            Assert.Equal("lots", fields[0].value);
            // Unknown is in the document but not in the schema, so it is flagged rather than
            // dropped.
            Assert.False(fields[1].existsInSchema);
            // Field values come from the document: the Borrower's second field holds "X".
            Assert.Equal("X", schema.getElementAttributes(document.SelectSingleNode("/Txn/Borrowers/Borrower"))[1].value);
        }
    }
}
