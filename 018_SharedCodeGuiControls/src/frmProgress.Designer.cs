namespace SharedCodeGuiControls
{
    partial class frmProgress
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.progress = new System.Windows.Forms.ProgressBar();
            this.lHeader = new System.Windows.Forms.Label();
            this.lProgress = new System.Windows.Forms.Label();
            this.pbCancel = new System.Windows.Forms.Button();
            this.lTimeElapsed = new System.Windows.Forms.Label();
            this.progress2 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // progress
            // 
            this.progress.Location = new System.Drawing.Point(12, 30);
            this.progress.Name = "progress";
            this.progress.Size = new System.Drawing.Size(326, 14);
            this.progress.TabIndex = 0;
            // 
            // lHeader
            // 
            this.lHeader.AutoSize = true;
            this.lHeader.Location = new System.Drawing.Point(12, 12);
            this.lHeader.Name = "lHeader";
            this.lHeader.Size = new System.Drawing.Size(0, 13);
            this.lHeader.TabIndex = 1;
            // 
            // lProgress
            // 
            this.lProgress.AutoSize = true;
            this.lProgress.Location = new System.Drawing.Point(12, 47);
            this.lProgress.Name = "lProgress";
            this.lProgress.Size = new System.Drawing.Size(0, 13);
            this.lProgress.TabIndex = 2;
            // 
            // pbCancel
            // 
            this.pbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.pbCancel.Location = new System.Drawing.Point(263, 84);
            this.pbCancel.Name = "pbCancel";
            this.pbCancel.Size = new System.Drawing.Size(75, 23);
            this.pbCancel.TabIndex = 3;
            this.pbCancel.Text = "&Cancel";
            this.pbCancel.UseVisualStyleBackColor = true;
            this.pbCancel.Click += new System.EventHandler(this.pbCancel_Click);
            // 
            // lTimeElapsed
            // 
            this.lTimeElapsed.AutoSize = true;
            this.lTimeElapsed.Location = new System.Drawing.Point(12, 89);
            this.lTimeElapsed.Name = "lTimeElapsed";
            this.lTimeElapsed.Size = new System.Drawing.Size(10, 13);
            this.lTimeElapsed.TabIndex = 4;
            this.lTimeElapsed.Text = " ";
            // 
            // progress2
            // 
            this.progress2.Location = new System.Drawing.Point(12, 65);
            this.progress2.Name = "progress2";
            this.progress2.Size = new System.Drawing.Size(326, 14);
            this.progress2.TabIndex = 5;
            this.progress2.Visible = false;
            // 
            // frmProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.pbCancel;
            this.ClientSize = new System.Drawing.Size(350, 119);
            this.ControlBox = false;
            this.Controls.Add(this.progress2);
            this.Controls.Add(this.lTimeElapsed);
            this.Controls.Add(this.pbCancel);
            this.Controls.Add(this.lProgress);
            this.Controls.Add(this.lHeader);
            this.Controls.Add(this.progress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmProgress";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmProgress";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar progress;
        private System.Windows.Forms.Label lHeader;
        private System.Windows.Forms.Label lProgress;
        private System.Windows.Forms.Button pbCancel;
        private System.Windows.Forms.Label lTimeElapsed;
        private System.Windows.Forms.ProgressBar progress2;
    }
}
