/*
 * Exports a report in two stages while a progress window is shown. Once the form has loaded, a
 * BackgroundWorker transforms the metadata object with an XSLT stylesheet into an FO file in the
 * temp folder. It then launches an external renderer batch file that turns that FO file into a
 * PDF. The renderer's stdout and stderr are copied line by line into a hidden details box, whose
 * text is saved to fop.log when the dialog closes. A userCancelled flag is set by the Cancel
 * button and polled by the worker; it stops the run and kills the renderer's process tree.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using GarlaVik.Properties;
using System.Threading;
using System.Collections;
using Saxon.Api;

namespace GarlaVik
{
    public partial class ProgressDialog : Form
    {
        /// <summary>
        /// Positional inputs: 0 PDF path, 1 stylesheet folder prefix, 2 renderer folder, 3
        /// Hashtable of transform parameters, 4 the DDI metadata, 5 language code.
        /// </summary>
        ArrayList arguments;
        /// <summary>
        /// Written by the UI thread (Cancel) and read by the worker loop. It also decides whether
        /// FormClosing writes the log, so the log is written only once.
        /// </summary>
        bool userCancelled = false;
        /// <summary>
        /// Shared with the two reader methods, which read its redirected streams on their own
        /// threads.
        /// </summary>
        Process fop;
        Language languageProvider;
        string currentLanguage;

        /// <summary>
        /// Leaves arguments and languageProvider unset; the run and the localized texts are
        /// prepared only by the ArrayList overload.
        /// </summary>
        public ProgressDialog()
        {
            InitializeComponent();
        }

        public ProgressDialog(ArrayList args)
        {
            arguments = args;
            InitializeComponent();
            // Index 5 must hold the language code before any Text(n) lookup below.
            currentLanguage = arguments[5].ToString();
            languageProvider = new Language(currentLanguage);

            buttonCancelPDF.Text = languageProvider.Text(99);
            buttonShowDetails.Text = languageProvider.Text(101);
            checkBoxCloseOnFinish.Text = languageProvider.Text(103);
            labelPhase.Text = "Initializing";

            fop = new Process();
            
            // Tag records the current state of the details box; "Hide" matches the box starting
            // hidden.
            buttonShowDetails.Tag = "Hide";
            textBoxResults.Visible = false;


            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);

            this.SizeChanged += new EventHandler(ProgressDialog_SizeChanged);
            FormClosing += new FormClosingEventHandler(ProgressDialog_FormClosing);
        }

        private void ProgressDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Logging the result
            if (!userCancelled)
            {
                WriteLog();
            }
        }

        private void ProgressDialog_SizeChanged(object sender, EventArgs e)
        {
            
        }


        private void buttonCancelPDF_Click(object sender, EventArgs e)
        {
            userCancelled = true;
            // Besides CancelAsync, the worker's polling loop sees userCancelled on its next pass
            // and kills the renderer.
            backgroundWorker1.CancelAsync();
            Thread.Sleep(100);
            // The log is written here because FormClosing skips it once userCancelled is true.
            WriteLog();
            Close();
        }

        void WriteLog()
        {
            string filepath = Application.UserAppDataPath + "\\fop.log";
            // The default StreamWriter constructor overwrites any earlier fop.log.
            StreamWriter logger = new StreamWriter(filepath);
            logger.Write(textBoxResults.Text);
            logger.Close();
        }

        private void ProgressDialog_Load(object sender, EventArgs e)
        {
            //Loading the following setting
            checkBoxCloseOnFinish.Checked = Properties.Settings.Default.CloseProgressWhenFinished;
            // Starting from Load means the window handle exists, which the worker's Invoke calls
            // need.
            backgroundWorker1.RunWorkerAsync(arguments);
        }



        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // DoWork runs on a pool thread, so every control update is marshaled with Invoke.
            this.labelPhase.Invoke(
            (MethodInvoker)delegate {
                labelPhase.Text = "Initializing";
            });

            userCancelled = false;
            this.Invoke(
            (MethodInvoker)delegate {
                buttonCancelPDF.Enabled = true;
                progressBar1.Value = 0;
            });
            // Must be set before the first ReportProgress, which throws when progress reporting is
            // off.
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.WorkerSupportsCancellation = true;

            string tempFolder = Path.GetTempPath();
            string tempXSLTFile = tempFolder + "GARMERIXReport.fo.xslt";


            ArrayList args = (ArrayList)e.Argument;

            string pdfFilename = args[0].ToString();
            string xsltFilename = args[1].ToString();
            string fopFolder = args[2].ToString();

            
            Hashtable parameters = (Hashtable)args[3];
            DDI metadata = (DDI)args[4];

            backgroundWorker1.ReportProgress(1);

            if (userCancelled) return;

            this.labelPhase.Invoke((MethodInvoker)
                    delegate { this.labelPhase.Text = "Generating FO file"; });

            // The stylesheet path is the prefix plus a fixed name, e.g. "C:\xslt\" gives
            // "C:\xslt\ddi_documentation.fop.xslt".
            metadata.TransformToFile(xsltFilename + "ddi_documentation.fop.xslt", parameters, tempXSLTFile);

            
            backgroundWorker1.ReportProgress(2);

            fop.StartInfo.FileName = fopFolder + "\\fop.bat";
            fop.StartInfo.Arguments = "-v -c \"" + fopFolder + "/userconfig.xml " + "\" -fo \"" + tempXSLTFile + "\" -pdf \"" + pdfFilename + "\" ";

            fop.StartInfo.CreateNoWindow = true;
            // Redirecting the output streams requires UseShellExecute to be false.
            fop.StartInfo.UseShellExecute = false;
            fop.StartInfo.RedirectStandardOutput = true;
            fop.StartInfo.RedirectStandardError = true;
            if (userCancelled) return;

            this.labelPhase.Invoke(
            (MethodInvoker)delegate {
            this.labelPhase.Text = "Generating PDF file";
            });

            fop.Start();
            
            //We need to invoke the reading routines right after the processes started
            new MethodInvoker(ReadStdOut).BeginInvoke(null, null);
            // Both pipes are drained at once, so the renderer cannot stall on a full output
            // buffer.
            new MethodInvoker(ReadStdErr).BeginInvoke(null, null);

            long counter = 0;
            // Busy polling with no sleep; counter counts polls, not time.
            while (!fop.HasExited)
            {

                if (userCancelled)
                {
                    try
                    {
                        // Errors here are ignored, for example when the process has already exited
                        // between the check and the kill.
                        ProcessUtility.KillTree(fop.Id);
                    }
                    catch (Exception)
                    {}
                    
                    fop.Close();
                    break;
                }

                counter++;
                // Long division by 900, then modulo 100. For example, counter 45000 gives 50, and
                // counter 90000 gives 0 again, so the bar wraps and never leaves 0–99.
                int PercValue = (int)(counter/900 % 100);

                // Reported when it changes: a report on every poll floods the window's queue, and
                // it then answers no click, Cancel included, until the renderer ends.
                if (counter % 900 == 0) backgroundWorker1.ReportProgress(PercValue);
            }


            this.labelPhase.Invoke(
            (MethodInvoker)delegate {
                this.labelPhase.Text = "Completed";
            });

            //Opening the PDF
            if (!userCancelled)
            {
                fop.Close();

                //Need to wait so PDf file is created
                System.Threading.Thread.Sleep(500);

                // The PDF is opened with the program its type is associated with, and only if the
                // renderer produced it.
                if (File.Exists(pdfFilename))
                {
                    ProcessUtility.Open(pdfFilename);
                }
            }

            // Closing triggers FormClosing, which writes the log when the run was not cancelled.
            if (checkBoxCloseOnFinish.Checked)
            {
                try
                {
                    // Close must run on the UI thread. A failing Invoke, such as after the form
                    // has been disposed, is swallowed.
                    MethodInvoker action = delegate
                    {
                        this.Close();
                    };
                    this.Invoke(action);
                    
                }
                catch(Exception)
                {}                
            }

        }

        /// <summary>
        /// Reads the process' stdout asynchronously in a background thread
        /// </summary>
        void ReadStdOut()
        {
            try
            {
                string str;
                // ReadLine returns null at end of stream, which ends the loop once the renderer
                // closes its output.
                while ((str = fop.StandardOutput.ReadLine()) != null)
                {
                    textBoxResults.Invoke((MethodInvoker)delegate
                    {
                        textBoxResults.AppendText(str + System.Environment.NewLine);
                    });
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Same pump as ReadStdOut but for stderr. Lines from both streams interleave in the box in
        /// arrival order.
        /// </summary>
        void ReadStdErr()
        {

            try
            {
                string str;
                while ((str = fop.StandardError.ReadLine()) != null)
                {
                    textBoxResults.Invoke((MethodInvoker)delegate
                    {
                        textBoxResults.AppendText(str + System.Environment.NewLine);
                    });
                }
            }
            catch
            { }
        }

        void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread. The worker only reports 1, 2 and 0–99, all within the bar's
            // range.
            this.progressBar1.Value = e.ProgressPercentage;
        }

        void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Set when DoWork threw. The message is appended to the details box so that the
            // closing log contains it.
            if (e.Error != null)
            {
                labelPhase.Text = "Error";
                textBoxResults.AppendText(e.Error.Message + System.Environment.NewLine);
                buttonCancelPDF.Text = languageProvider.Text(100);
                MessageBox.Show(this, e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Fills the bar on success, since the polling loop may stop at any lower value.
            progressBar1.Value = 100;
            buttonCancelPDF.Text = languageProvider.Text(100);

        }

        private void buttonShowDetails_Click(object sender, EventArgs e)
        {
            // Toggles between the two states, keeping Tag, button text and box visibility in step.
            if (buttonShowDetails.Tag.ToString() == "Show")
            {
                buttonShowDetails.Tag = "Hide";
                buttonShowDetails.Text = languageProvider.Text(101);
                textBoxResults.Visible = false;
            }
            else
            {
                buttonShowDetails.Tag = "Show";
                buttonShowDetails.Text = languageProvider.Text(102);
                textBoxResults.Visible = true;
            }
        }

        private void checkBoxCloseOnFinish_CheckedChanged(object sender, EventArgs e)
        {
            //Storing the result to user settings
            Properties.Settings.Default.CloseProgressWhenFinished = checkBoxCloseOnFinish.Checked;
        }

    }
}
