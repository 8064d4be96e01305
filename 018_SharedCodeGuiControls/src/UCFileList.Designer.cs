namespace SharedCodeGuiControls
{
    public partial class UCFileList : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ListBox listFiles;
        private System.Windows.Forms.Button pbAdd;
        private System.Windows.Forms.Button pbRemove;
        private System.Windows.Forms.Button pbSelectAll;
        private System.Windows.Forms.OpenFileDialog dialogFileOpen;
        private System.Windows.Forms.GroupBox gbFiles;
        private System.Windows.Forms.Button pbProcess;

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
            this.listFiles = new System.Windows.Forms.ListBox();
            this.pbAdd = new System.Windows.Forms.Button();
            this.pbRemove = new System.Windows.Forms.Button();
            this.pbSelectAll = new System.Windows.Forms.Button();
            this.dialogFileOpen = new System.Windows.Forms.OpenFileDialog();
            this.gbFiles = new System.Windows.Forms.GroupBox();
            this.pbProcess = new System.Windows.Forms.Button();
            this.gbFiles.SuspendLayout();
            this.SuspendLayout();
            // 
            // listFiles
            // 
            this.listFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listFiles.FormattingEnabled = true;
            this.listFiles.Location = new System.Drawing.Point(6, 19);
            this.listFiles.Name = "listFiles";
            this.listFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listFiles.Size = new System.Drawing.Size(410, 173);
            this.listFiles.TabIndex = 0;
            this.listFiles.SelectedIndexChanged += new System.EventHandler(this.listFiles_SelectedIndexChanged);
            // 
            // pbAdd
            // 
            this.pbAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbAdd.Location = new System.Drawing.Point(421, 19);
            this.pbAdd.Name = "pbAdd";
            this.pbAdd.Size = new System.Drawing.Size(83, 23);
            this.pbAdd.TabIndex = 1;
            this.pbAdd.Text = "Add...";
            this.pbAdd.UseVisualStyleBackColor = true;
            this.pbAdd.Click += new System.EventHandler(this.pbAdd_Click);
            // 
            // pbRemove
            // 
            this.pbRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbRemove.Location = new System.Drawing.Point(421, 48);
            this.pbRemove.Name = "pbRemove";
            this.pbRemove.Size = new System.Drawing.Size(83, 23);
            this.pbRemove.TabIndex = 2;
            this.pbRemove.Text = "Remove";
            this.pbRemove.UseVisualStyleBackColor = true;
            this.pbRemove.Click += new System.EventHandler(this.pbRemove_Click);
            // 
            // pbSelectAll
            // 
            this.pbSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbSelectAll.Location = new System.Drawing.Point(421, 109);
            this.pbSelectAll.Name = "pbSelectAll";
            this.pbSelectAll.Size = new System.Drawing.Size(83, 23);
            this.pbSelectAll.TabIndex = 3;
            this.pbSelectAll.Text = "Select All";
            this.pbSelectAll.UseVisualStyleBackColor = true;
            this.pbSelectAll.Click += new System.EventHandler(this.pbSelectAll_Click);
            // 
            // dialogFileOpen
            // 
            this.dialogFileOpen.FileName = "openFileDialog1";
            this.dialogFileOpen.Multiselect = true;
            // 
            // gbFiles
            // 
            this.gbFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbFiles.Controls.Add(this.pbProcess);
            this.gbFiles.Controls.Add(this.listFiles);
            this.gbFiles.Controls.Add(this.pbSelectAll);
            this.gbFiles.Controls.Add(this.pbAdd);
            this.gbFiles.Controls.Add(this.pbRemove);
            this.gbFiles.Location = new System.Drawing.Point(0, 0);
            this.gbFiles.Name = "gbFiles";
            this.gbFiles.Size = new System.Drawing.Size(510, 199);
            this.gbFiles.TabIndex = 4;
            this.gbFiles.TabStop = false;
            this.gbFiles.Text = "Files:";
            // 
            // pbProcess
            // 
            this.pbProcess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pbProcess.Location = new System.Drawing.Point(421, 170);
            this.pbProcess.Name = "pbProcess";
            this.pbProcess.Size = new System.Drawing.Size(83, 23);
            this.pbProcess.TabIndex = 4;
            this.pbProcess.Text = "Process...";
            this.pbProcess.UseVisualStyleBackColor = true;
            this.pbProcess.Click += new System.EventHandler(this.pbProcess_Click);
            // 
            // UCFileList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbFiles);
            this.Name = "UCFileList";
            this.Size = new System.Drawing.Size(512, 201);
            this.Load += new System.EventHandler(this.UCFileList_Load);
            this.gbFiles.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
