/*
 * Each public static method is one runnable example, invoked by name with the remaining
 * command-line arguments. The examples cover config lookup, logging with an event subscriber,
 * service host settings, help URLs, a progress indicator and XML helpers, and a WinForms form of
 * shared controls that closes itself on a timer. ConsoleUIHandler stands in for a UI host by
 * printing to the console and returning fixed answers.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using EvnoRex.ConfigurationManager;
using Jallavik.WindowsServices.Common;
using RequirementsAuthoringUIHelper;
using ResourcesLib;
using SharedCodeGuiControls;
using SyteLio.ErrorReporting;

namespace Examples
{
    // Examples for 003, 006, 010, 013, 015 and 018.
    public static class BasicLibrariesExamples
    {
        // ConfigValue <config file> <key>
        public static void ConfigValue(string[] args)
        {
            // The file must be loaded before GetValue is called. Both args[0] and args[1] are
            // indexed without a length check, so fewer than two arguments throws.
            ConfigReader.InitFromFile(args[0]);
            Console.WriteLine(args[1] + " = " + ConfigReader.GetValue(args[1], "(not set)"));
        }

        // Log <message>: logs to the console and to the user's log folder, then lists the events.
        public static void Log(string[] args)
        {
            // Logging is started before the singleton is asked for its event and before any line
            // is written.
            Logging.startLogging("Examples", "1.0");
            // Subscribing before writeLogLine lets the entry written next reach this handler.
            Logging.getSingleton().NewLogEntry += (s, e) => Console.WriteLine("subscriber got: " + e.Details);
            // With no argument, "hello" is logged instead.
            Logging.writeLogLine(LogLvl.Event, "example", args.Length > 0 ? args[0] : "hello", null);
            foreach (LogEntry entry in Logging.getLogEntries())
                Console.WriteLine(entry.time + " " + entry.lvl + " " + entry.message + " " + entry.details);
            // "logs" is appended with no separator, so the root returned is expected to end in
            // one.
            Console.WriteLine("log folder: " + Logging.getTmpFileRoot() + "logs");
            // Closed only after the entries have been read and printed.
            Logging.closeAndRenameLogFile();
        }

        // ServiceHost: the host names and endpoints a service would use.
        public static void ServiceHost(string[] args)
        {
            // Prints the four values as returned, with no checking.
            Console.WriteLine("host: " + ServiceConfiguration.GetHostName());
            Console.WriteLine("web site host: " + ServiceConfiguration.GetWebSiteHostName());
            Console.WriteLine("certificate prefix: " + ServiceConfiguration.GetCertificatePrefix());
            Console.WriteLine("IIS config endpoint: " + ServiceConfiguration.GetIISConfigEndpoint());
        }

        // HelpUrls
        public static void HelpUrls(string[] args)
        {
            // Both URLs come through resourceWrapper, which the settings comment ties to the
            // helpURL and helpDocumentSetupURL entries.
            Console.WriteLine(resourceWrapper.RequirementsHelpUrl);
            Console.WriteLine(resourceWrapper.DocumentSetupHelpUrl);
        }

        // Progress <steps>: a ProgressIndicator driving a console host; then the UIUtility helpers.
        public static void Progress(string[] args)
        {
            // The step count is parsed twice, once for the indicator's total and once for the loop
            // bound. For example, "3" gives a total of 3 and three Step calls. A non-numeric
            // argument throws FormatException.
            var progress = new ProgressIndicator(new ConsoleUIHandler(), "Example", int.Parse(args.Length > 0 ? args[0] : "3"));
            for (int i = 0; i < int.Parse(args.Length > 0 ? args[0] : "3"); i++)
                progress.Step();
            var doc = new XmlDocument();
            doc.LoadXml("<root><a/></root>");
            // The element a sits under root, so it has a parent.
            Console.WriteLine("a is orphan: " + UIUtility.IsOrphanNode(doc.DocumentElement.FirstChild));
            // The element b is created by the document but never appended, so it has no parent;
            // this is the contrast with the line above.
            Console.WriteLine("new element is orphan: " + UIUtility.IsOrphanNode(doc.CreateElement("b")));
        }

        // SharedControls [seconds]: UCPath, UCFileList and frmProgress on a form, with a drop target
        // and a log; closes itself after the given seconds (default 3).
        public static void SharedControls(string[] args)
        {
            // The log stays open for the life of the form and is closed after Application.Run
            // returns.
            var log = new CLog("Examples.log", true);
            var form = new Form { Text = "Shared controls", Width = 520, Height = 360 };
            var path = new UCPath { _Description = "Folder:", _BrowseType = UCPath.BrowseType.Folder, Dock = DockStyle.Top };
            var files = new UCFileList { _GroupBoxText = "Files:", _FileFilter = "*.*", Dock = DockStyle.Fill };
            // Each path change and each file-list change, with the current fileCount, is written
            // to the log.
            path._PathChanged += p => log.WriteLine("path: " + p);
            files._FileListChanged += () => log.WriteLine("files: " + files.fileCount);
            // The cast picks the multiple-file delegate type. The CDragDrop object is not kept in
            // a variable; files dropped on the form are passed to filesAdd.
            new CDragDrop(form, (CDragDrop._multipleFileDrop)(dropped => files.filesAdd(dropped)));
            // The Fill list is added before the Top path control so that docking gives the path
            // its strip at the top and the list fills the rest.
            form.Controls.Add(files);
            form.Controls.Add(path);
            // Close goes through BeginInvoke so it runs on the form's UI thread whatever thread
            // fires the callback.
            var timer = new CTimer(o => form.BeginInvoke((Action)form.Close), null, 0, System.Threading.Timeout.Infinite);
            // The setup waits for Shown, when the form and its controls have handles for
            // BeginInvoke and the owned progress window.
            form.Shown += (s, e) =>
            {
                path._Path = Environment.CurrentDirectory;
                files.filesAdd(new[] { Environment.CurrentDirectory });
                // The progress window is owned by the form and sized for 2 steps, of which only
                // one is taken.
                var progress = new frmProgress(form, "Working", "Example", "step", 2);
                progress.Show();
                progress.increment("step 1");
                // Seconds become milliseconds; the default "3" gives 3000.
                timer.startTimer(1000 * int.Parse(args.Length > 0 ? args[0] : "3"));
            };
            // This blocks until the timer closes the form or the user does.
            Application.Run(form);
            log.close();
        }

        /// <summary>
        /// A console UI host: progress set-up and first-level steps print a line while other
        /// progress calls do nothing. Save and open dialogs return null, message calls print and
        /// return OK, the drag handlers return false, and SimpleInput accepts the default value.
        /// </summary>
        class ConsoleUIHandler : IUIHandler
        {
            public void ProgressInit(string title, string header, string statusMsg, ProgressBarStyle style, int min, int max, int value) { Console.WriteLine(title + ": " + value + "/" + max); }
            public void ProgressSetValues1(string header, string statusMsg, ProgressBarStyle style, int min, int max, int value) { Console.WriteLine("step " + value + "/" + max); }
            public void ProgressSetValues2(string header, string statusMsg, ProgressBarStyle style, int min, int max, int value) { }
            public void SetProgressStatusBar(bool visible, string text, ProgressBarStyle style, int min, int max, int value) { }
            public void ProgressIdle() { }
            public void ProgressDispose() { }
            public string GetAppTitle() { return "Examples"; }
            public string GetSaveFilePath(string title, string filter) { return null; }
            public string GetSaveFilePath(string title, string filter, params string[] args) { return null; }
            public string GetOpenFilePath(string title, params string[] args) { return null; }
            public void DisplayError(IWin32Window owner, string text, Exception ex) { Console.WriteLine(text); }
            public void DisplayError(IWin32Window owner, string text, Exception ex, bool onlyDisplayForDebug) { Console.WriteLine(text); }
            public void DisplayMessage(IWin32Window owner, string text) { Console.WriteLine(text); }
            public DialogResult DisplayMessage(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { Console.WriteLine(text); return DialogResult.OK; }
            public DialogResult DisplayMessage(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton button) { Console.WriteLine(text); return DialogResult.OK; }
            public void DisplayStatusBarMessage(string text) { Console.WriteLine(text); }
            public ToolStripStatusLabel AddStatusBarMessage(string text) { return new ToolStripStatusLabel(text); }
            public Control DefaultOwner { get { return null; } }
            public void OpenDocument(string path, params string[] args) { }
            public bool OnDragEnter(object sender, DragEventArgs e) { return false; }
            public bool OnDragDrop(object sender, DragEventArgs e) { return false; }
            public bool SimpleInput(string title, string prompt, string defaultValue, bool acceptDefaultValue, bool acceptEmptyString, bool acceptWhiteSpace, out string output) { output = defaultValue; return true; }
        }
    }
}
