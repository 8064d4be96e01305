/*
 * Drives the Form1 window of Revision_History_Creator in this process, with its version file
 * served locally. The constructor starts an HttpListener on a free local port and a background
 * thread that answers every request with "Latest version: " plus version_. It then points
 * GlobalVariables.RevHstVersion at that listener, so the update check the window starts on load
 * reads from it. Pump runs the message loop until a condition holds, and Show opens a window and
 * waits for the start-up check to report the latest version. Tests then set choices, click buttons
 * and read the saved settings back. Dispose closes the listener, which ends the serving thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Revision_History_Creator;
using Revision_History_Creator.My;
using Xunit;

namespace Tests
{
    /// <summary>009's main window as the program runs it, with the version file served on 127.0.0.1.</summary>
    public class RevisionHistoryCreatorTests : IDisposable
    {
        /// <summary>
        /// Status text the window shows when the served version equals its own; Show waits for it
        /// before handing the window to a test.
        /// </summary>
        private const string Latest = "You have the latest version!";
        /// <summary>
        /// Started in the constructor and closed in Dispose, or earlier by the test that needs the
        /// version file to be unreachable.
        /// </summary>
        private readonly HttpListener listener_ = new HttpListener();
        // The version the window shows (Application.ProductVersion of the program).
        private string version_ = typeof(Form1).Assembly.GetName().Version.ToString();
        /// <summary>
        /// Incremented on the serving thread and read on the test thread, hence Interlocked; a test
        /// compares it before and after a click to count the requests made.
        /// </summary>
        private int requests_;

        public RevisionHistoryCreatorTests()
        {
            // ClosedPortUrl builds a server on port 0 and disposes it at once, so it gives an
            // address whose port was just free; this listener takes that address.
            string url = SyteLioServerAccessTests.ClosedPortUrl();
            listener_.Prefixes.Add(url);
            listener_.Start();
            // A background thread, so the GetContext call blocked on it does not keep the test
            // process alive after the tests end.
            new Thread(Serve) { IsBackground = true }.Start();
            // Set before any Form1 is built, because the window's Load already fetches this file.
            GlobalVariables.RevHstVersion = url + "RevHstVersion.txt";
        }

        public void Dispose()
        {
            // Closing makes the blocked GetContext throw; Serve catches that exception and its
            // thread ends.
            listener_.Close();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    // Blocks until a request arrives; each request gets exactly one answer and one
                    // count.
                    HttpListenerContext context = listener_.GetContext();
                    Interlocked.Increment(ref requests_);
                    byte[] body = Encoding.UTF8.GetBytes("Latest version: " + version_);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    // Closing the response sends the body and ends the request.
                    context.Response.Close();
                }
            }
            catch (HttpListenerException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Waits on the UI thread: DoEvents lets timers, completions and the form's handlers run,
        /// checking every 20 ms for up to 20,000 ms. The final assert makes a timeout fail the test
        /// instead of letting it go on.
        /// </summary>
        private static void Pump(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 20000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        private static Form1 Show()
        {
            var form = new Form1();
            form.Show();
            // Load starts the update check; let it finish, as the window does before the user acts.
            Pump(() => form.ToolStripStatusLabel2.Text == Latest);
            return form;
        }

        /// <summary>
        /// Month and year are chosen by list index: index 4 gives "May" and index 3 gives "2019",
        /// as the saved settings in the first test show.
        /// </summary>
        private static void Choose(Form1 form, string lob, string level, int month, int year)
        {
            form.txtRevLevel.Text = level;
            form.cboLOB.SelectedItem = lob;
            form.dudMonth.SelectedIndex = month;
            form.dudYear.SelectedIndex = year;
        }

        [Fact]
        public void ChoicesAreSavedAndRestoredAndNameTheWorkbookAs016Writes()
        {
            Form1 form = Show();
            Choose(form, "Deposit", "2018.2", 4, 3);
            // The line of business chosen last still gives the name RevisionHistory.exe writes for
            // the LOB that Create passes ("Deposit ").
            Assert.Equal("Bririzo Knowledge Base Document Revision History-" + "Deposit " + " (2018.2).xls", form.lblFilename.Text);
            // Closing the window must leave the four choices saved in the settings.
            form.Close();

            // Reload drops the in-memory values and rereads the stored settings, so the next
            // assertion proves the choices were saved and not merely held in memory.
            MySettingsProperty.Settings.Reload();
            Assert.Equal(new[] { "Deposit", "2018.2", "May", "2019" }, new[] { MySettingsProperty.Settings.LineOfBusiness, MySettingsProperty.Settings.RevisionLevel, MySettingsProperty.Settings.Month, MySettingsProperty.Settings.Year });
            // A second window must restore the same four values into its controls at start.
            Form1 again = Show();
            Assert.Equal(new[] { "Deposit", "2018.2", "May", "2019" }, new[] { again.cboLOB.Text, again.txtRevLevel.Text, again.dudMonth.Text, again.dudYear.Text });
            again.Close();
        }

        [Fact]
        public void CreateRunsTheExecutableWithTheSixArguments()
        {
            // A unique folder per run, so runs never share the script or its .args file.
            string dir = Path.Combine(Path.GetTempPath(), "rhc_" + Guid.NewGuid().ToString("N"));
            // Only the output folder is created; the previous and incoming paths are only passed
            // on as arguments and need not exist.
            string previous = Path.Combine(dir, "previous release"), incoming = Path.Combine(dir, "new build"), output = Path.Combine(dir, "out");
            Directory.CreateDirectory(output);
            // A stand-in for RevisionHistory.exe that writes each argument on a line; it stays a
            // second, as Mono's WaitForExit at times misses a child that ends at once.
            string fake = Path.Combine(dir, "RevisionHistory.exe");
            File.WriteAllText(fake, "#!/bin/sh\nfor a in \"$@\"; do printf '%s\\n' \"$a\"; done > \"$0.args\"\nsleep 1\n");
            // The script must be executable before the window can start it; WaitForExit makes sure
            // chmod has finished first.
            Process.Start("chmod", "+x \"" + fake + "\"").WaitForExit();
            // The window takes the executable and the three folder paths from these settings when
            // Create is clicked.
            MySettingsProperty.Settings.PathToExecutable = fake;
            MySettingsProperty.Settings.PathToPreviousRepository = previous;
            MySettingsProperty.Settings.PathToNewRepository = incoming;
            MySettingsProperty.Settings.PathToOutput = output;
            // The last choices, which the window restores at its start.
            MySettingsProperty.Settings.LineOfBusiness = "Mortgage";
            MySettingsProperty.Settings.RevisionLevel = "2017.1.2";
            MySettingsProperty.Settings.Month = "March";
            MySettingsProperty.Settings.Year = "2017";

            Form1 form = Show();
            // PerformClick starts the run, and the success panel appears once it ends, so the test
            // pumps until then.
            form.btnCreateRevisionHistory.PerformClick();
            Pump(() => form.pnlSuccess.Visible);
            Assert.True(form.btnOpenContainingFolder.Visible);
            // Expected arguments, one per line as the script wrote them: LOB with a trailing space
            // ("Mortgage "), level, month and year joined ("March 2017"), then previous, incoming
            // and output paths.
            Assert.Equal(new[] { "Mortgage ", "2017.1.2", "March 2017", previous, incoming, output }, File.ReadAllLines(fake + ".args"));
            form.Close();
        }

        [Fact]
        public void UpdateCheckOffersTheDownloadWhenTheVersionFileNamesAnother()
        {
            Form1 form = Show();
            // Once the start-up check has finished, the progress bar stands at 100.
            Assert.Equal(100, form.ToolStripProgressBar1.Value);
            int before = requests_;
            version_ = "0.0.0.1";
            // Answers the question CheckForUpdates asks, from the dialog's own message loop.
            string asked = null;
            // A Forms timer ticks on the message loop that the modal question runs, so it can find
            // the open dialog by its title every 100 ms. Setting its DialogResult to No closes it.
            var answer = new System.Windows.Forms.Timer { Interval = 100 };
            answer.Tick += (sender, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Revision History Update Available");
                if (box != null)
                {
                    asked = box.Text;
                    box.DialogResult = DialogResult.No;
                }
            };
            answer.Start();
            // Returns only after the modal question is closed, so stopping the timer right after
            // is enough.
            form.ToolStripStatusLabel2.PerformClick();
            answer.Stop();
            Assert.Equal("Revision History Update Available", asked);
            Assert.NotEqual(Latest, form.ToolStripStatusLabel2.Text);
            // The click fetched the version file exactly once.
            Assert.Equal(before + 1, requests_);
            form.Close();
        }

        [Fact]
        public void UpdateCheckAtStartAndOnAClickShowsWhyTheVersionFileCannotBeRead()
        {
            // Closing the listener before the window exists makes both the load-time check and the
            // clicked check fail.
            listener_.Close();
            var form = new Form1();
            form.Show();
            Pump(() => form.ToolStripStatusLabel2.Text.StartsWith("Could not check for update: "));
            form.ToolStripStatusLabel2.PerformClick();
            // The clicked check must also show the failure, and not the latest-version text.
            Assert.StartsWith("Could not check for update: ", form.ToolStripStatusLabel2.Text);
            form.Close();
        }
    }
}
