using System;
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
        static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "017", name);
        }

        static string[] Names(System.Collections.Generic.IList<Node> nodes)
        {
            return nodes.Select(n => n.name).ToArray();
        }

        [Fact]
        public void BririzoTxnAnswersNodeQueries()
        {
            BririzoTxn schema = new BririzoTxn(Data("BririzoTxn.xsd"));
            Node borrower = schema.getDataNode("/Txn/Borrowers/Borrower[2]");
            Assert.True(borrower.repeatable);
            Assert.False(schema.getDataNode("/Txn/Borrowers").repeatable);
            Node role = schema.getDataNode("/Txn/Borrowers/Borrower[1]/PartyRole");
            Assert.Equal("enumeration", role.type);
            Assert.Equal(Schema.NodeType.Collection, schema.getNodeType("/Txn/CollateralItems/Collateral/Owners"));
            Assert.Equal(Schema.NodeType.Container, schema.getNodeType("/Txn/Deposit"));
            Assert.Equal(Schema.NodeType.Collection, schema.getNodeType("/Txn/Deposit/Accounts"));
            Assert.Equal(Schema.NodeType.Attribute, schema.getNodeType("/Txn/CollateralItems/Collateral/Owners/Owner/FirstName"));
            Assert.Equal(Schema.NodeType.NotFound, schema.getNodeType("/Txn/Nothing"));
            Assert.Equal("TxnNonNegativeInteger", schema.getNodeDataType("/Txn/Deposit/Accounts/Account/HolderCount"));
            EnumerationList roles = schema.getEnumerations("/Txn/Borrowers/Borrower/PartyRole");
            Assert.Equal(new[] { "B", "G" }, roles.Cast<Enumeration>().Select(e => e.value));
            Assert.Equal("Guarantor", roles["G"].description);
            Assert.True(schema.getEnumerations("/Txn/CollateralItems/Collateral/CollateralType").literal);
            Assert.Equal(new[] { "Borrowers", "CollateralItems", "Deposit" }, Names(schema.getElementChildren("/Txn")));
            Assert.Equal(new[] { "/Txn/CollateralItems/Collateral/Owners/Owner/BirthDate", "/Txn/CollateralItems/Collateral/Owners/Owner/FirstName", "/Txn/CollateralItems/Collateral/Owners/Owner/PartyRole" },
                schema.getElementAttributes("/Txn/CollateralItems/Collateral/Owners/Owner").Select(n => n.xpath));
            Assert.Equal(12, schema.getAllValueNodeXpaths().Length);
            schema.Dispose();
        }

        [Fact]
        public void VmpAnswersNodeQueries()
        {
            VMP schema = new VMP(Data("VMP.xsd"));
            Assert.True(schema.getDataNode("/LOAN/BORROWER").repeatable);
            Assert.False(schema.getDataNode("/LOAN/PROPERTY").repeatable);
            Assert.Equal(Schema.NodeType.Attribute, schema.getNodeType("/LOAN/BORROWER/@MaritalStatus"));
            Assert.Equal("xs:string", schema.getNodeDataType("/LOAN/@LoanNumber"));
            Assert.Equal(new[] { "Married", "Unmarried" }, schema.getEnumerations("/LOAN/BORROWER/@MaritalStatus").Cast<Enumeration>().Select(e => e.value));
            Assert.Equal(new[] { "BORROWER", "PROPERTY" }, Names(schema.getElementChildren("/LOAN")));
            Assert.Equal(new[] { "FirstName", "MaritalStatus" }, Names(schema.getElementAttributes("/LOAN/BORROWER")));
            Assert.Equal(new[] { "/LOAN/@LoanNumber", "/LOAN/BORROWER/@FirstName", "/LOAN/BORROWER/@MaritalStatus", "/LOAN/PROPERTY/@City" }, schema.getAllValueNodeXpaths());
        }

        [Fact]
        public void GenericFindsTheRootAndAnswersNodeQueries()
        {
            Generic schema = new Generic(Data("VMP.xsd"), SchemaType.VMP);
            Assert.Equal("LOAN", schema.rootElementName);
            Assert.Equal(Schema.NodeType.Container, schema.getNodeType("/LOAN/BORROWER"));
            Assert.Equal(Schema.NodeType.Collection, schema.getNodeType("/LOAN/PROPERTY"));
            Assert.Equal("enumeration", schema.getDataNode("/LOAN/BORROWER/@MaritalStatus").type);
            Assert.Equal("String", schema.getNodeDataType("/LOAN/PROPERTY/@City"));
            Assert.Equal(2, schema.getEnumerations("/LOAN/BORROWER/@MaritalStatus").Count);
            Assert.Equal(new[] { "PROPERTY", "BORROWER" }, Names(schema.getElementChildren("/LOAN")));
            Assert.Equal(4, schema.getAllValueNodeXpaths().Length);
        }

        [Fact]
        public void ValidateXmlReportsInvalidValuesAndElements()
        {
            BririzoTxn schema = new BririzoTxn(Data("BririzoTxn.xsd"));
            XmlValidationMessage[] valid = schema.validateXml(Data("Txn.xml"));
            Assert.True(valid == null || valid.Length == 0);
            XmlValidationMessage[] messages = schema.validateXml(Data("TxnInvalid.xml"));
            Assert.Equal(3, messages.Length);
            Assert.All(messages, m => Assert.Equal(System.Xml.Schema.XmlSeverityType.Error, m.severity));
            Assert.Equal("/Txn/Unknown", messages[2].xpath);
            Assert.Equal(7, messages[2].lineNumber);
        }

        [Fact]
        public void CreateXpathCsvFileWritesHeaderAndOneRowPerPath()
        {
            string csv = Path.Combine(Path.GetTempPath(), "schemainterface.csv");
            new VMP(Data("VMP.xsd")).createXpathCsvFile(csv);
            string[] lines = File.ReadAllLines(csv);
            Assert.Equal("\"vmpxsd Repeatable\",\"Schema Path\",\"Schema DataType\",\"PossibleValues\",\"Description\",\"CSVLineTerminator\"", lines[0]);
            Assert.Equal(8, lines.Length);
            Assert.Contains("\"yes\",\"/LOAN/BORROWER\",\"\",\"\",\"Element\",\"!\"", lines);
            Assert.Contains("\"\",\"/LOAN/BORROWER/@MaritalStatus\",\"enumeration\",\"Married; Unmarried;\",\"\",\"!\"", lines);
        }

        [Fact]
        public void ContextAliasesExpandToEveryPath()
        {
            Assert.Equal(new[] { "/Txn/FeesAndChargesBaseFees/FeesAndChargesBaseFee/Amount", "/Txn/LateFeesAndChargesBaseLateFees/LateFeesAndChargesBaseLateFee/Amount" },
                BririzoTxn.resolveContext("%FeeContext%/Amount"));
            string[] employers = BririzoTxn.resolveContext("%EmployerContext%/Name");
            Assert.Equal(36, employers.Length);
            Assert.Contains("/Txn/ReleasedCollateralItems/Collateral/Sellers/Seller/PreviousEmployers/PreviousEmployer/Name", employers);
            Assert.Equal(new[] { "/Txn/%Unknown%/X" }, BririzoTxn.resolveContext("/Txn/%Unknown%/X"));
            Assert.True(BririzoTxn.containsContext("/Txn/%partycontext%", false));
            Assert.False(BririzoTxn.containsContext("/Txn/%partycontext%", true));
            Assert.Equal(13, BririzoTxn.indexOfAnyContext("%FeeContext%/%PartyContext%", 1, true));
            Assert.Equal(-1, BririzoTxn.indexOfAnyContext("/Txn/Borrowers", 0, false));
        }

        [Fact]
        public void SchemaLocationControlShowsPathsAndRaisesOptionChanged()
        {
            using (Form form = new Form())
            {
                SchemaLocationControl control = new SchemaLocationControl();
                form.Controls.Add(control);
                form.Show();
                int changes = 0;
                control.OptionChanged += delegate { changes++; };
                control.locationType = SchemaLocationControl.LocationType.Internet;
                Assert.True(changes > 0);
                Assert.Equal(SchemaLocationControl.LocationType.Internet, control.locationType);
                Assert.Equal(SchemaLocationControl.kVMPSchemaUrl, control.vmpPath);
                control.locationType = SchemaLocationControl.LocationType.Xfer;
                Assert.Equal(SchemaLocationControl.kBririzoTxnXferPath, control.bririzoTxnPath);
                changes = 0;
                control.locationType = SchemaLocationControl.LocationType.Custom;
                Assert.True(changes > 0);
                control.vmpPath = "/schemas/VMP.xsd";
                Assert.Equal("/schemas/VMP.xsd", control.vmpPath);
            }
        }

        [Fact]
        public void BririzoTxnFindsFieldsWhoseNamesBeginWithTheRootName()
        {
            BririzoTxn schema = new BririzoTxn(Data("BririzoTxn.xsd"));
            Assert.Equal(Schema.NodeType.Attribute, schema.getNodeType("/Txn/TxnDate"));
            Assert.Equal("TxnDate", schema.getNodeDataType("/Txn/TxnDate"));
        }

        [Fact]
        public void ValidateXmlGivesEachValueErrorTheXpathOfItsOwnElement()
        {
            XmlValidationMessage[] messages = new BririzoTxn(Data("BririzoTxn.xsd")).validateXml(Data("TxnInvalid.xml"));
            Assert.Equal(new[] { "/Txn/LoanAmount", "/Txn/Borrowers/Borrower/PartyRole", "/Txn/Unknown" }, messages.Select(m => m.xpath));
        }

        [Fact]
        public void EnumerationsSurviveAnEarlierWalkWithoutThem()
        {
            BririzoTxn schema = new BririzoTxn(Data("BririzoTxn.xsd"));
            schema.getAllValueNodeXpaths();
            Node role = schema.getElementAttributes("/Txn/Borrowers/Borrower", true).First(n => n.name == "PartyRole");
            Assert.Equal(2, role.enumerations.Count);
        }

        [Fact]
        public void DataNodeAttributesCarryValuesAndFlagLeavesUnknownToTheSchema()
        {
            XmlDocument document = new XmlDocument();
            document.Load(Data("TxnInvalid.xml"));
            BririzoTxn schema = new BririzoTxn(Data("BririzoTxn.xsd"));
            System.Collections.Generic.IList<Node> fields = schema.getElementAttributes(document.DocumentElement);
            Assert.Equal(new[] { "LoanAmount", "Unknown" }, Names(fields));
            Assert.Equal("lots", fields[0].value);
            Assert.True(fields[0].existsInSchema);
            Assert.False(fields[1].existsInSchema);
            Node role = schema.getElementAttributes(document.SelectSingleNode("/Txn/Borrowers/Borrower")).First(n => n.name == "PartyRole");
            Assert.Equal("X", role.value);
            Assert.Null(role.enumerations["X"]);
        }
    }
}
