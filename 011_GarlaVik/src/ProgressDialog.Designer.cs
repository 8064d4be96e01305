namespace GarlaVik
{
    partial class ProgressDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCancelPDF = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.textBoxResults = new System.Windows.Forms.TextBox();
            this.buttonShowDetails = new System.Windows.Forms.Button();
            this.checkBoxCloseOnFinish = new System.Windows.Forms.CheckBox();
            this.labelPhase = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonCancelPDF
            // 
            this.buttonCancelPDF.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancelPDF.Location = new System.Drawing.Point(130, 84);
            this.buttonCancelPDF.Name = "buttonCancelPDF";
            this.buttonCancelPDF.Size = new System.Drawing.Size(75, 23);
            this.buttonCancelPDF.TabIndex = 0;
            this.buttonCancelPDF.Text = "Cancel";
            this.buttonCancelPDF.UseVisualStyleBackColor = true;
            this.buttonCancelPDF.Click += new System.EventHandler(this.buttonCancelPDF_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 39);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(614, 23);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 1;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            // 
            // textBoxResults
            // 
            this.textBoxResults.Location = new System.Drawing.Point(12, 125);
            this.textBoxResults.Multiline = true;
            this.textBoxResults.Name = "textBoxResults";
            this.textBoxResults.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxResults.Size = new System.Drawing.Size(615, 167);
            this.textBoxResults.TabIndex = 2;
            // 
            // buttonShowDetails
            // 
            this.buttonShowDetails.Location = new System.Drawing.Point(13, 84);
            this.buttonShowDetails.Name = "buttonShowDetails";
            this.buttonShowDetails.Size = new System.Drawing.Size(97, 23);
            this.buttonShowDetails.TabIndex = 3;
            this.buttonShowDetails.Text = "Show Details";
            this.buttonShowDetails.UseVisualStyleBackColor = true;
            this.buttonShowDetails.Click += new System.EventHandler(this.buttonShowDetails_Click);
            // 
            // checkBoxCloseOnFinish
            // 
            this.checkBoxCloseOnFinish.AutoSize = true;
            this.checkBoxCloseOnFinish.Location = new System.Drawing.Point(228, 88);
            this.checkBoxCloseOnFinish.Name = "checkBoxCloseOnFinish";
            this.checkBoxCloseOnFinish.Size = new System.Drawing.Size(139, 17);
            this.checkBoxCloseOnFinish.TabIndex = 4;
            this.checkBoxCloseOnFinish.Text = "Close this when finished";
            this.checkBoxCloseOnFinish.UseVisualStyleBackColor = true;
            this.checkBoxCloseOnFinish.CheckedChanged += new System.EventHandler(this.checkBoxCloseOnFinish_CheckedChanged);
            // 
            // labelPhase
            // 
            this.labelPhase.AutoSize = true;
            this.labelPhase.Location = new System.Drawing.Point(13, 13);
            this.labelPhase.Name = "labelPhase";
            this.labelPhase.Size = new System.Drawing.Size(35, 13);
            this.labelPhase.TabIndex = 5;
            this.labelPhase.Text = "label1";
            // 
            // ProgressDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancelPDF;
            this.ClientSize = new System.Drawing.Size(639, 303);
            this.ControlBox = false;
            this.Controls.Add(this.labelPhase);
            this.Controls.Add(this.checkBoxCloseOnFinish);
            this.Controls.Add(this.buttonShowDetails);
            this.Controls.Add(this.textBoxResults);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.buttonCancelPDF);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.ProgressDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonCancelPDF;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.TextBox textBoxResults;
        private System.Windows.Forms.Button buttonShowDetails;
        private System.Windows.Forms.CheckBox checkBoxCloseOnFinish;
        private System.Windows.Forms.Label labelPhase;
    }
}
