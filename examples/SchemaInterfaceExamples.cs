using System;
using System.IO;
using System.Windows.Forms;
using SchemaInterface;

namespace Examples
{
    // Examples of 017 SchemaInterface: loading a schema, querying, validating, CSV export,
    // context aliases and the schema location control.
    public static class SchemaInterfaceExamples
    {
        // SchemaNodes <xsd> [BririzoTxn|VMP]: loads the schema (Generic unless the option names
        // another reader) and prints each value xpath with its node type and data type.
        public static void SchemaNodes(string[] args)
        {
            Schema schema = Load(args);
            foreach (string xpath in schema.getAllValueNodeXpaths() ?? new string[0])
                Console.WriteLine(xpath + "\t" + schema.getNodeType(xpath) + "\t" + schema.getNodeDataType(xpath));
            schema.Dispose();
        }

        // ValidateXml <xsd> <xml>: prints each validation message with its xpath and line.
        public static void ValidateXml(string[] args)
        {
            XmlValidationMessage[] messages = new Generic(Path.GetFullPath(args[0]), SchemaType.Unknown).validateXml(args[1]);
            if (messages == null)
                Console.WriteLine("valid");
            else
                foreach (XmlValidationMessage message in messages)
                    Console.WriteLine(message + " (line " + message.lineNumber + "): " + message.message);
        }

        // SchemaCsv <xsd> <csv> [BririzoTxn|VMP]: writes the schema's paths as a CSV file.
        public static void SchemaCsv(string[] args)
        {
            Load(new string[] { args[0], args.Length > 2 ? args[2] : "" }).createXpathCsvFile(args[1]);
            Console.Write(File.ReadAllText(args[1]));
        }

        // ResolveContext <path with %Alias%>: prints every path the aliases stand for.
        public static void ResolveContext(string[] args)
        {
            Console.WriteLine("first alias at " + BririzoTxn.indexOfAnyContext(args[0], 0, false));
            foreach (string xpath in BririzoTxn.resolveContext(args[0]))
                Console.WriteLine(xpath);
        }

        // SchemaLocationControl [close]: shows the control on a form and prints each option change;
        // with "close" (or under Xvfb) the form closes itself after a second.
        public static void SchemaLocationControl(string[] args)
        {
            Form form = new Form();
            form.Text = "Schema location";
            SchemaLocationControl control = new SchemaLocationControl();
            control.Dock = DockStyle.Fill;
            form.ClientSize = control.Size;
            form.Controls.Add(control);
            control.OptionChanged += delegate { Console.WriteLine(control.locationType + ": " + control.vmpPath + " | " + control.bririzoTxnPath); };
            control.locationType = SchemaInterface.SchemaLocationControl.LocationType.Internet;
            if ((args.Length > 0 && args[0] == "close") || Environment.GetEnvironmentVariable("XAUTHORITY") != null && Environment.GetEnvironmentVariable("XAUTHORITY").Contains("xvfb"))
            {
                Timer timer = new Timer();
                timer.Interval = 1000;
                timer.Tick += delegate { control.locationType = SchemaInterface.SchemaLocationControl.LocationType.Xfer; form.Close(); };
                timer.Start();
            }
            Application.Run(form);
        }

        private static Schema Load(string[] args)
        {
            string path = Path.GetFullPath(args[0]);
            string option = args.Length > 1 ? args[1] : "";
            if (option.Equals("BririzoTxn", StringComparison.OrdinalIgnoreCase))
                return new BririzoTxn(path);
            if (option.Equals("VMP", StringComparison.OrdinalIgnoreCase))
                return new VMP(path);
            return new Generic(path, SchemaType.Unknown);
        }
    }
}
