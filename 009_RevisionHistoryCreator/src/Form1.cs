/*
 * Collects a line of business, revision level and release month and year, saves each choice to
 * user settings as it changes, and keeps the output filename label current. The Create button
 * checks the inputs against the placeholder texts set at load and refuses to overwrite an existing
 * file. It then copies everything into static GlobalVariables and starts BackgroundWorker1, which
 * runs the external generator with quoted arguments and waits for it to exit. At load, a simulated
 * click on the status label starts a timer-driven progress bar. When the bar reaches 100,
 * CheckForUpdates compares a downloaded version file with the product version and can hand an
 * installer link to the hidden WebBrowser.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Revision_History_Creator.My;

namespace Revision_History_Creator
{
    public partial class Form1
    {
        private void Form1_Load(object sender, EventArgs e)
        {
            this.Text = GlobalVariables.AppName;

            // Equal minimum and maximum sizes fix the window at 590x380 and hide the wider
            // designer layout to the right.
            this.Size = new Size(590, 380);
            this.MinimumSize = new Size(590, 380);
            this.MaximumSize = new Size(590, 380);
            this.BackColor = Color.LightSteelBlue;
            pnlCreating.Visible = false;
            // Both panels share this spot, and the handlers show at most one of them at a time.
            pnlCreating.Location = new Point(0, 193);
            pnlSuccess.Visible = false;
            pnlSuccess.Location = new Point(0, 193);
            this.Icon = My.Resources.Resources.RevHst;
            btnOpenContainingFolder.Visible = false;


            var dudMnth = dudMonth;
            dudMnth.Items.Add("January");
            dudMnth.Items.Add("February");
            dudMnth.Items.Add("March");
            dudMnth.Items.Add("April");
            dudMnth.Items.Add("May");
            dudMnth.Items.Add("June");
            dudMnth.Items.Add("July");
            dudMnth.Items.Add("August");
            dudMnth.Items.Add("September");
            dudMnth.Items.Add("October");
            dudMnth.Items.Add("November");
            dudMnth.Items.Add("December");

            var dudYr = dudYear;
            // Only this fixed list of years can be chosen with the arrows; a saved year outside it
            // is still shown as text.
            dudYr.Items.Add("2016");
            dudYr.Items.Add("2017");
            dudYr.Items.Add("2018");
            dudYr.Items.Add("2019");
            dudYr.Items.Add("2020");
            dudYr.Items.Add("2021");

            var dropDown = cboLOB;
            dropDown.Items.Add("Commercial");
            dropDown.Items.Add("Customer Direct Lending");
            dropDown.Items.Add("Deposit");
            dropDown.Items.Add("HECDL");
            dropDown.Items.Add("DocPrep");
            dropDown.Items.Add("Mortgage");
            dropDown.Items.Add("Pre-foreclosure");
            dropDown.Items.Add("Residential Lending");
            dropDown.Items.Add("Residential Servicing");


            // The label starts as the root alone; the LOB and revision handlers append their
            // parts.
            lblFilename.Text = GlobalVariables.FilenameRoot;
            ToolStripStatusLabel1.Text = "Current Version: " + Application.ProductVersion;

            cboLOB.Text = MySettingsProperty.Settings.LineOfBusiness;
            // Assigning txtRevLevel.Text raises TextChanged, so txtRevLevel_TextChanged runs here,
            // rebuilds the filename and writes the value back to settings.
            txtRevLevel.Text = MySettingsProperty.Settings.RevisionLevel;
            dudMonth.Text = MySettingsProperty.Settings.Month;
            dudYear.Text = MySettingsProperty.Settings.Year;

            // An empty saved value is replaced by a placeholder. btnCreateRevisionHistory_Click
            // rejects exactly these strings, so both places must change together.
            if (Operators.CompareString(cboLOB.Text, "", false) == 0)
            {
                cboLOB.Text = "Select a Line of Business...";
            }


            if (Operators.CompareString(txtRevLevel.Text, "", false) == 0)
            {
                txtRevLevel.Text = "Example: 2016.3.4";
            }

            if (Operators.CompareString(dudMonth.Text, "", false) == 0)
            {
                dudMonth.Text = "Select Month";
            }

            if (Operators.CompareString(dudYear.Text, "", false) == 0)
            {
                dudYear.Text = "Select Year";
            }

            // Raises the label's Click, which starts Timer1. The real update check happens on the
            // tick that fills the bar.
            ToolStripStatusLabel2.PerformClick();

            CenterToScreen();
        }


        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ends the whole application rather than just closing this form.
            ProjectData.EndApp();
        }

        private void cboLOB_SelectedIndexChanged(object sender, EventArgs e)
        {
            GlobalVariables.FilenameLOB = cboLOB.Text;
            // With LOB "Deposit" and revision text 2016.3.4, this gives FilenameRoot + "Deposit
            // (2016.3.4).xls", with two spaces before the parenthesis. FilenameRevLevel keeps
            // whatever value it last had, so it depends on txtRevLevel_TextChanged having run.
            lblFilename.Text = GlobalVariables.FilenameRoot + GlobalVariables.FilenameLOB + "  " + GlobalVariables.FilenameRevLevel + ".xls";
            // Stores the full path by joining PathToOutput and the label text with a backslash.
            MySettingsProperty.Settings.XSLFileName = MySettingsProperty.Settings.PathToOutput + @"\" + lblFilename.Text;

            // Save user selections to settings
            MySettingsProperty.Settings.LineOfBusiness = GlobalVariables.FilenameLOB;
            // Saving on every change makes the selection persist even if the app is ended through
            // ProjectData.EndApp.
            MySettingsProperty.Settings.Save();
        }

        private void txtRevLevel_TextChanged(object sender, EventArgs e)
        {
            // Wraps the revision in parentheses for the filename. Settings keep the bare text.
            GlobalVariables.FilenameRevLevel = "(" + txtRevLevel.Text + ")";
            lblFilename.Text = GlobalVariables.FilenameRoot + GlobalVariables.FilenameLOB + "  " + GlobalVariables.FilenameRevLevel + ".xls";
            MySettingsProperty.Settings.XSLFileName = MySettingsProperty.Settings.PathToOutput + @"\" + lblFilename.Text;

            // Save user selections to settings
            MySettingsProperty.Settings.RevisionLevel = txtRevLevel.Text;
            MySettingsProperty.Settings.Save();
        }

        private void dudMonth_SelectedItemChanged(object sender, EventArgs e)
        {
            GlobalVariables.RelMonth = dudMonth.Text;

            // Save user selections to settings
            MySettingsProperty.Settings.Month = GlobalVariables.RelMonth;
            MySettingsProperty.Settings.Save();
        }

        private void dudYear_SelectedItemChanged(object sender, EventArgs e)
        {
            GlobalVariables.RelYear = dudYear.Text;

            // Save user selections to settings
            MySettingsProperty.Settings.Year = GlobalVariables.RelYear;
            MySettingsProperty.Settings.Save();
        }

        private void ToolStripStatusLabel2_Click(object sender, EventArgs e)
        {
            // On the first click the bar is below 100, so the CheckForUpdates call below does
            // nothing and resets the cursor at once. The check then happens on a later timer tick.
            Cursor = Cursors.WaitCursor;
            ToolStripStatusLabel2.Text = "Checking for update...";
            ToolStripProgressBar1.Visible = true;
            Timer1.Start();
            // Shows the bar's current value, which is 0 before the first tick.
            ToolStripStatusLabel2.Text = "Checking for update... " + ToolStripProgressBar1.Value;

            CheckForUpdates();

        }

        private void Timer1_Tick(object sender, EventArgs e)
        {
            // The bar fills by its Step (10) a tick; when it reaches 100 the timer stops and the
            // check runs. A later click finds it full and checks at once, so the tick only stops.
            bool wasFull = ToolStripProgressBar1.Value == 100;
            ToolStripProgressBar1.PerformStep();
            if (ToolStripProgressBar1.Value < 100)
            {
                ToolStripStatusLabel2.Text = "Checking for update... " + ToolStripProgressBar1.Value;
                return;
            }
            Timer1.Stop();
            if (!wasFull)
                CheckForUpdates();
        }

        public void CheckForUpdates()
        {
            // Only runs once the bar is full, either from the tick that fills it or from any click
            // after that.
            if (ToolStripProgressBar1.Value == 100)
            {
                string content;
                // A version file that can't be read is shown in the status strip, whether the
                // check runs on its own at startup or from a click on it.
                try
                {
                    // The version file's address comes from GlobalVariables.RevHstVersion, and the
                    // whole response body is read as text.
                    var request = (HttpWebRequest)WebRequest.Create(GlobalVariables.RevHstVersion);
                    var response = (HttpWebResponse)request.GetResponse();
                    content = new StreamReader(response.GetResponseStream()).ReadToEnd();
                }
                catch (WebException ex)
                {
                    // Only WebException is caught here; the method returns early and resets the
                    // cursor itself.
                    ToolStripStatusLabel2.Text = "Could not check for update: " + ex.Message;
                    Cursor = Cursors.Default;
                    return;
                }

                string strCurrVersion = Application.ProductVersion;
                if (content.Contains(strCurrVersion))
                {
                    ToolStripStatusLabel2.Text = "You have the latest version!";
                }
                else
                {
                    DialogResult result = MessageBox.Show("An update is available. Do you wish to download now?", "Revision History Update Available", MessageBoxButtons.YesNo);

                    if (result == DialogResult.No)
                    {
                        Cursor = Cursors.Default;
                        return;


                    }
                    else if (result == DialogResult.Yes)
                    {
                        ToolStripStatusLabel2.Text = "Downloading update!";
                        // Navigating the hidden browser to the installer address leaves the
                        // download to the browser control.
                        WebBrowser1.Navigate(GlobalVariables.RevHistSetupMSI);

                        Cursor = Cursors.Default;
                    }
                }
            }
            // Reached on every path except the early returns, which reset the cursor themselves.
            Cursor = Cursors.Default;
        }

        private void btnCreateRevisionHistory_Click(object sender, EventArgs e)
        {
            // Values are copied into globals on the UI thread because BackgroundWorker1_DoWork
            // reads only globals from its worker thread.
            GlobalVariables.ExecFile = MySettingsProperty.Settings.PathToExecutable;
            // The trailing space travels into the argument, so "Deposit" is passed as "Deposit ".
            GlobalVariables.LOB = cboLOB.Text + " ";
            GlobalVariables.RevLevel = txtRevLevel.Text;
            GlobalVariables.RelMonth = dudMonth.Text;
            GlobalVariables.RelYear = dudYear.Text;
            // PubDate carries its own quotes, for example "March 2017", so DoWork passes it
            // without QuoteArgument.
            GlobalVariables.PubDate = "\"" + GlobalVariables.RelMonth + " " + GlobalVariables.RelYear + "\"";
            GlobalVariables.PrevLoc = MySettingsProperty.Settings.PathToPreviousRepository;
            GlobalVariables.NewLoc = MySettingsProperty.Settings.PathToNewRepository;
            GlobalVariables.OutLoc = MySettingsProperty.Settings.PathToOutput;

            // The existence check runs before validation and uses OutLoc plus the label text, the
            // same path built in the change handlers.
            pnlSuccess.Visible = false;
            // Prevent creation of file if it already exists
            if (File.Exists(GlobalVariables.OutLoc + @"\" + lblFilename.Text))
            {
                Interaction.MsgBox("The spreadsheet already exists. Please remove or rename the existing spreadsheet and try again.", MsgBoxStyle.Exclamation, GlobalVariables.AppName);
                return;
            }

            Cursor = Cursors.WaitCursor;

            btnOpenContainingFolder.Visible = false;

            // check for proper validation

            if (Operators.CompareString(cboLOB.Text, "Select a Line of Business...", false) == 0)
            {
                Interaction.MsgBox("You must select a valid Line of Business", MsgBoxStyle.Exclamation, "Cannot create file - Line of Business required.");
                cboLOB.Focus();
                Cursor = Cursors.Default;
                return;
            }

            if (Operators.CompareString(txtRevLevel.Text, "Example: 2016.3.4", false) == 0)
            {
                Interaction.MsgBox("You must enter a Revision Level", MsgBoxStyle.Exclamation, "Cannot create file - Revision Level required.");
                txtRevLevel.Focus();
                Cursor = Cursors.Default;
                return;
            }

            if (Operators.CompareString(dudMonth.Text, "Select Month", false) == 0)
            {
                Interaction.MsgBox("You must select a month", MsgBoxStyle.Exclamation, "Cannot create file - Release Month required.");
                dudMonth.Focus();
                Cursor = Cursors.Default;
                return;
            }

            if (Operators.CompareString(dudYear.Text, "Select Year", false) == 0)
            {
                Interaction.MsgBox("You must select a year", MsgBoxStyle.Exclamation, "Cannot create file - Release Year required.");
                dudYear.Focus();
                Cursor = Cursors.Default;
                return;
            }

            // An empty executable path from settings stops the run before any process is started.
            if (Operators.CompareString(GlobalVariables.ExecFile, "", false) == 0)
            {
                Interaction.MsgBox("I need to know where the executable (RevisionHistory.exe) is located. Select the Settings menu to access.", MsgBoxStyle.Exclamation, "Cannot create file - Executable Path required.");
                Cursor = Cursors.Default;
                return;
            }

            // all checks out, proceed to creation...

            // Show "Creating..." animated icon
            picAnimatedWait.Visible = true;
            // Disabling the button keeps RunWorkerAsync from being called again while the worker
            // is busy, which would throw.
            btnCreateRevisionHistory.Enabled = false;
            pnlCreating.Visible = true;
            BackgroundWorker1.RunWorkerAsync();
        }

        private void OptionsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            var optForm = new Options();
            // Shown modally. Settings changed there are read again on the next Create.
            optForm.ShowDialog();
        }

        private void BackgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The argument order is LOB, revision, date, previous repository, new repository,
            // output folder. For example: "Deposit " "2016.3.4" "March 2017" "C:\prev" "C:\new"
            // "C:\out".
            string excellArg = string.Format("{0} {1} {2} {3} {4} {5}", QuoteArgument(GlobalVariables.LOB), QuoteArgument(GlobalVariables.RevLevel), GlobalVariables.PubDate, QuoteArgument(GlobalVariables.PrevLoc), QuoteArgument(GlobalVariables.NewLoc), QuoteArgument(GlobalVariables.OutLoc));
            var excellApp = new Process();
            var excellInfo = new ProcessStartInfo(GlobalVariables.ExecFile, excellArg);
            excellApp.StartInfo = excellInfo;
            // The window is hidden. WaitForExit blocks only the worker thread, so the UI stays
            // responsive.
            excellInfo.WindowStyle = ProcessWindowStyle.Hidden;
            excellApp.Start();
            // The exit code is not read, so completion counts as success whenever Start and
            // WaitForExit do not throw. An exception, such as a missing executable, arrives in
            // e.Error.
            excellApp.WaitForExit();
        }

        /// <summary>
        /// Builds one argument by the usual Windows command-line rules. A backslash run before a
        /// quote becomes 2n+1 backslashes plus the quote, and a trailing run is doubled because the
        /// closing quote follows it. Other backslashes stay as they are. Example: C:\Out\ becomes
        /// "C:\Out\\", a"b becomes "a\"b", and null becomes "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            var sb = new StringBuilder("\"");
            int slashes = 0;
            foreach (char ch in value ?? string.Empty)
            {
                if (ch == '\\')
                {
                    slashes++;
                    continue;
                }
                // Pending backslashes are written only when a non-backslash character ends the
                // run.
                sb.Append('\\', ch == '"' ? slashes * 2 + 1 : slashes);
                sb.Append(ch);
                slashes = 0;
            }
            sb.Append('\\', slashes * 2);
            return sb.Append('"').ToString();
        }


        private void BackgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // On failure the button comes back and the waiting panel is hidden, but the Open
            // Folder button stays hidden.
            if (e.Error != null)
            {
                btnCreateRevisionHistory.Enabled = true;
                pnlCreating.Visible = false;
                Cursor = Cursors.Default;
                Interaction.MsgBox(e.Error.Message, MsgBoxStyle.Exclamation, GlobalVariables.AppName);
                return;
            }

            // On success the waiting panel is swapped for the success panel in the same spot.
            btnOpenContainingFolder.Visible = true;
            btnOpenContainingFolder.Enabled = true;
            btnCreateRevisionHistory.Enabled = true;
            pnlCreating.Visible = false;
            pnlSuccess.Visible = true;
            Cursor = Cursors.Default;
        }

        private void BackgroundWorker2_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Nothing starts this worker; it runs the generator as BackgroundWorker1 does.
            BackgroundWorker1_DoWork(sender, e);
        }

        private void BackgroundWorker2_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Unlike BackgroundWorker1's handler, this one leaves both panels and the cursor
            // unchanged.
            btnOpenContainingFolder.Visible = true;
            btnOpenContainingFolder.Enabled = true;
            btnCreateRevisionHistory.Enabled = true;
        }

        private void btnOpenContainingFolder_Click(object sender, EventArgs e)
        {
            // Opens the output folder from settings, not the folder of the file that was just
            // created.
            Process.Start(ShellStart(MySettingsProperty.Settings.PathToOutput));
        }

        // Mono's shell start runs programs only, so elsewhere than on Windows a folder or a URL is
        // handed to xdg-open.
        private static ProcessStartInfo ShellStart(string target)
        {
            // On Windows, UseShellExecute lets a folder or URL open in its default handler. For
            // xdg-open the target is wrapped in quotes as a single argument.
            return Environment.OSVersion.Platform == PlatformID.Unix
                ? new ProcessStartInfo("xdg-open", "\"" + target + "\"")
                : new ProcessStartInfo(target) { UseShellExecute = true };
        }

        private void AboutReleaseNotesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var relNotes = new ReleaseNotes();
            relNotes.ShowDialog();
        }

        private void GiveYourFeedbackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // FeedbackURL is set in the constructor and opened through the same platform switch.
            var proc =
                    new Process
                    {
                        StartInfo = ShellStart(FeedbackURL)
                    };


            proc.Start();
            // Dispose frees only this Process object; the launched browser keeps running.
            proc.Dispose();
        }
    }
}
