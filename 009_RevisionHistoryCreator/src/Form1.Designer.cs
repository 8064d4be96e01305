using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Revision_History_Creator.My;

namespace Revision_History_Creator
{
    [DesignerGenerated]
    public partial class Form1 : Form
    {
        public string FeedbackURL;

        public Form1()
        {
            Load += Form1_Load;
            FeedbackURL = "https://docs.example/Help/Resources/Feedback/application/index.html?app=RevHst";

            //This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        //Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //Required by the Windows Form Designer
        private IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Revision_History_Creator.Form1));
            this.MenuStrip1 = new System.Windows.Forms.MenuStrip();
            this.FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OptionsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.GiveYourFeedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutReleaseNotesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.GroupBox7 = new System.Windows.Forms.GroupBox();
            this.lblFilename = new System.Windows.Forms.Label();
            this.GroupBox6 = new System.Windows.Forms.GroupBox();
            this.cboLOB = new System.Windows.Forms.ComboBox();
            this.dudYear = new System.Windows.Forms.DomainUpDown();
            this.Label1 = new System.Windows.Forms.Label();
            this.dudMonth = new System.Windows.Forms.DomainUpDown();
            this.Label2 = new System.Windows.Forms.Label();
            this.txtRevLevel = new System.Windows.Forms.TextBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.btnCreateRevisionHistory = new System.Windows.Forms.Button();
            this.BackgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.StatusStrip1 = new System.Windows.Forms.StatusStrip();
            this.ToolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.ToolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.ToolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.ToolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.WebBrowser1 = new System.Windows.Forms.WebBrowser();
            this.BackgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.pnlCreating = new System.Windows.Forms.Panel();
            this.picAnimatedWait = new System.Windows.Forms.PictureBox();
            this.Label4 = new System.Windows.Forms.Label();
            this.pnlSuccess = new System.Windows.Forms.Panel();
            this.Label5 = new System.Windows.Forms.Label();
            this.PictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnOpenContainingFolder = new System.Windows.Forms.Button();
            this.MenuStrip1.SuspendLayout();
            this.GroupBox7.SuspendLayout();
            this.GroupBox6.SuspendLayout();
            this.StatusStrip1.SuspendLayout();
            this.pnlCreating.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAnimatedWait)).BeginInit();
            this.pnlSuccess.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // MenuStrip1
            // 
            this.MenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileToolStripMenuItem,
            this.OptionsToolStripMenuItem,
            this.AboutToolStripMenuItem});
            this.MenuStrip1.Location = new System.Drawing.Point(0, 0);
            this.MenuStrip1.Name = "MenuStrip1";
            this.MenuStrip1.Padding = new System.Windows.Forms.Padding(7, 3, 0, 3);
            this.MenuStrip1.Size = new System.Drawing.Size(1140, 25);
            this.MenuStrip1.TabIndex = 0;
            this.MenuStrip1.Text = "MenuStrip1";
            // 
            // FileToolStripMenuItem
            // 
            this.FileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ExitToolStripMenuItem});
            this.FileToolStripMenuItem.Name = "FileToolStripMenuItem";
            this.FileToolStripMenuItem.Size = new System.Drawing.Size(37, 19);
            this.FileToolStripMenuItem.Text = "File";
            // 
            // ExitToolStripMenuItem
            // 
            this.ExitToolStripMenuItem.Image = global::Revision_History_Creator.My.Resources.Resources.icon_exit;
            this.ExitToolStripMenuItem.Name = "ExitToolStripMenuItem";
            this.ExitToolStripMenuItem.Size = new System.Drawing.Size(92, 22);
            this.ExitToolStripMenuItem.Text = "Exit";
            // 
            // OptionsToolStripMenuItem
            // 
            this.OptionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OptionsToolStripMenuItem1});
            this.OptionsToolStripMenuItem.Name = "OptionsToolStripMenuItem";
            this.OptionsToolStripMenuItem.Size = new System.Drawing.Size(48, 19);
            this.OptionsToolStripMenuItem.Text = "Tools";
            // 
            // OptionsToolStripMenuItem1
            // 
            this.OptionsToolStripMenuItem1.Image = global::Revision_History_Creator.My.Resources.Resources.icon_options;
            this.OptionsToolStripMenuItem1.Name = "OptionsToolStripMenuItem1";
            this.OptionsToolStripMenuItem1.Size = new System.Drawing.Size(116, 22);
            this.OptionsToolStripMenuItem1.Text = "Options";
            // 
            // AboutToolStripMenuItem
            // 
            this.AboutToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.GiveYourFeedbackToolStripMenuItem,
            this.AboutReleaseNotesToolStripMenuItem});
            this.AboutToolStripMenuItem.Name = "AboutToolStripMenuItem";
            this.AboutToolStripMenuItem.Size = new System.Drawing.Size(44, 19);
            this.AboutToolStripMenuItem.Text = "Help";
            // 
            // GiveYourFeedbackToolStripMenuItem
            // 
            this.GiveYourFeedbackToolStripMenuItem.Name = "GiveYourFeedbackToolStripMenuItem";
            this.GiveYourFeedbackToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.GiveYourFeedbackToolStripMenuItem.Text = "Give your feedback";
            // 
            // AboutReleaseNotesToolStripMenuItem
            // 
            this.AboutReleaseNotesToolStripMenuItem.Image = global::Revision_History_Creator.My.Resources.Resources.icon_help;
            this.AboutReleaseNotesToolStripMenuItem.Name = "AboutReleaseNotesToolStripMenuItem";
            this.AboutReleaseNotesToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.AboutReleaseNotesToolStripMenuItem.Text = "About / Release Notes";
            // 
            // GroupBox7
            // 
            this.GroupBox7.Controls.Add(this.lblFilename);
            this.GroupBox7.Font = new System.Drawing.Font("Segoe UI", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupBox7.Location = new System.Drawing.Point(12, 132);
            this.GroupBox7.Name = "GroupBox7";
            this.GroupBox7.Size = new System.Drawing.Size(548, 55);
            this.GroupBox7.TabIndex = 74;
            this.GroupBox7.TabStop = false;
            this.GroupBox7.Text = "Filename of Excel workbook to be created";
            // 
            // lblFilename
            // 
            this.lblFilename.AutoSize = true;
            this.lblFilename.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.lblFilename.Location = new System.Drawing.Point(10, 31);
            this.lblFilename.Name = "lblFilename";
            this.lblFilename.Size = new System.Drawing.Size(40, 13);
            this.lblFilename.TabIndex = 0;
            this.lblFilename.Text = "Label1";
            // 
            // GroupBox6
            // 
            this.GroupBox6.Controls.Add(this.cboLOB);
            this.GroupBox6.Controls.Add(this.dudYear);
            this.GroupBox6.Controls.Add(this.Label1);
            this.GroupBox6.Controls.Add(this.dudMonth);
            this.GroupBox6.Controls.Add(this.Label2);
            this.GroupBox6.Controls.Add(this.txtRevLevel);
            this.GroupBox6.Controls.Add(this.Label3);
            this.GroupBox6.Font = new System.Drawing.Font("Segoe UI", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupBox6.Location = new System.Drawing.Point(12, 45);
            this.GroupBox6.Name = "GroupBox6";
            this.GroupBox6.Size = new System.Drawing.Size(548, 79);
            this.GroupBox6.TabIndex = 73;
            this.GroupBox6.TabStop = false;
            this.GroupBox6.Text = "Required Information";
            // 
            // cboLOB
            // 
            this.cboLOB.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboLOB.FormattingEnabled = true;
            this.cboLOB.Location = new System.Drawing.Point(11, 38);
            this.cboLOB.Name = "cboLOB";
            this.cboLOB.Size = new System.Drawing.Size(174, 25);
            this.cboLOB.TabIndex = 13;
            this.cboLOB.Text = "Select a Line of Business...";
            // 
            // dudYear
            // 
            this.dudYear.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dudYear.Location = new System.Drawing.Point(454, 39);
            this.dudYear.Name = "dudYear";
            this.dudYear.Size = new System.Drawing.Size(82, 25);
            this.dudYear.TabIndex = 26;
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label1.Location = new System.Drawing.Point(8, 22);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(100, 17);
            this.Label1.TabIndex = 12;
            this.Label1.Text = "Line of Business";
            // 
            // dudMonth
            // 
            this.dudMonth.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dudMonth.Location = new System.Drawing.Point(337, 39);
            this.dudMonth.Name = "dudMonth";
            this.dudMonth.Size = new System.Drawing.Size(111, 25);
            this.dudMonth.TabIndex = 25;
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label2.Location = new System.Drawing.Point(188, 22);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(89, 17);
            this.Label2.TabIndex = 14;
            this.Label2.Text = "Revision Level";
            // 
            // txtRevLevel
            // 
            this.txtRevLevel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRevLevel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRevLevel.Location = new System.Drawing.Point(191, 39);
            this.txtRevLevel.Name = "txtRevLevel";
            this.txtRevLevel.Size = new System.Drawing.Size(140, 25);
            this.txtRevLevel.TabIndex = 15;
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label3.Location = new System.Drawing.Point(334, 22);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(84, 17);
            this.Label3.TabIndex = 16;
            this.Label3.Text = "Release Date";
            // 
            // btnCreateRevisionHistory
            // 
            this.btnCreateRevisionHistory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCreateRevisionHistory.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnCreateRevisionHistory.ForeColor = System.Drawing.Color.Black;
            this.btnCreateRevisionHistory.Location = new System.Drawing.Point(454, 264);
            this.btnCreateRevisionHistory.Name = "btnCreateRevisionHistory";
            this.btnCreateRevisionHistory.Size = new System.Drawing.Size(106, 34);
            this.btnCreateRevisionHistory.TabIndex = 77;
            this.btnCreateRevisionHistory.Text = "Create";
            this.btnCreateRevisionHistory.UseVisualStyleBackColor = true;
            // 
            // StatusStrip1
            // 
            this.StatusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.StatusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripStatusLabel1,
            this.ToolStripStatusLabel3,
            this.ToolStripStatusLabel2,
            this.ToolStripProgressBar1});
            this.StatusStrip1.Location = new System.Drawing.Point(0, 478);
            this.StatusStrip1.Name = "StatusStrip1";
            this.StatusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.StatusStrip1.Size = new System.Drawing.Size(1140, 22);
            this.StatusStrip1.TabIndex = 78;
            this.StatusStrip1.Text = "StatusStrip1";
            // 
            // ToolStripStatusLabel1
            // 
            this.ToolStripStatusLabel1.BackColor = System.Drawing.Color.Transparent;
            this.ToolStripStatusLabel1.Name = "ToolStripStatusLabel1";
            this.ToolStripStatusLabel1.Size = new System.Drawing.Size(121, 17);
            this.ToolStripStatusLabel1.Text = "ToolStripStatusLabel1";
            // 
            // ToolStripStatusLabel3
            // 
            this.ToolStripStatusLabel3.BackColor = System.Drawing.Color.Transparent;
            this.ToolStripStatusLabel3.Name = "ToolStripStatusLabel3";
            this.ToolStripStatusLabel3.Size = new System.Drawing.Size(28, 17);
            this.ToolStripStatusLabel3.Text = "       ";
            // 
            // ToolStripStatusLabel2
            // 
            this.ToolStripStatusLabel2.BackColor = System.Drawing.Color.Transparent;
            this.ToolStripStatusLabel2.Name = "ToolStripStatusLabel2";
            this.ToolStripStatusLabel2.Size = new System.Drawing.Size(99, 17);
            this.ToolStripStatusLabel2.Text = "Check for Update";
            // 
            // ToolStripProgressBar1
            // 
            this.ToolStripProgressBar1.Name = "ToolStripProgressBar1";
            this.ToolStripProgressBar1.Size = new System.Drawing.Size(117, 16);
            // 
            // WebBrowser1
            // 
            this.WebBrowser1.Location = new System.Drawing.Point(657, 62);
            this.WebBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.WebBrowser1.Name = "WebBrowser1";
            this.WebBrowser1.Size = new System.Drawing.Size(90, 47);
            this.WebBrowser1.TabIndex = 79;
            this.WebBrowser1.Visible = false;
            // 
            // pnlCreating
            // 
            this.pnlCreating.BackColor = System.Drawing.Color.White;
            this.pnlCreating.Controls.Add(this.picAnimatedWait);
            this.pnlCreating.Controls.Add(this.Label4);
            this.pnlCreating.Location = new System.Drawing.Point(0, 193);
            this.pnlCreating.Name = "pnlCreating";
            this.pnlCreating.Size = new System.Drawing.Size(616, 65);
            this.pnlCreating.TabIndex = 83;
            // 
            // picAnimatedWait
            // 
            this.picAnimatedWait.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picAnimatedWait.Image = global::Revision_History_Creator.My.Resources.Resources._27;
            this.picAnimatedWait.Location = new System.Drawing.Point(14, 8);
            this.picAnimatedWait.Name = "picAnimatedWait";
            this.picAnimatedWait.Size = new System.Drawing.Size(48, 48);
            this.picAnimatedWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picAnimatedWait.TabIndex = 80;
            this.picAnimatedWait.TabStop = false;
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Bold);
            this.Label4.ForeColor = System.Drawing.Color.SteelBlue;
            this.Label4.Location = new System.Drawing.Point(76, 24);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(360, 18);
            this.Label4.TabIndex = 81;
            this.Label4.Text = "Please wait... compiling data and creating your spreadsheet...";
            // 
            // pnlSuccess
            // 
            this.pnlSuccess.BackColor = System.Drawing.Color.White;
            this.pnlSuccess.Controls.Add(this.Label5);
            this.pnlSuccess.Controls.Add(this.PictureBox1);
            this.pnlSuccess.Location = new System.Drawing.Point(318, 391);
            this.pnlSuccess.Name = "pnlSuccess";
            this.pnlSuccess.Size = new System.Drawing.Size(616, 65);
            this.pnlSuccess.TabIndex = 84;
            // 
            // Label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Bold);
            this.Label5.ForeColor = System.Drawing.Color.SteelBlue;
            this.Label5.Location = new System.Drawing.Point(76, 24);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(305, 18);
            this.Label5.TabIndex = 81;
            this.Label5.Text = "Success! Your Revision History workbook is created!";
            // 
            // PictureBox1
            // 
            this.PictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PictureBox1.Image = global::Revision_History_Creator.My.Resources.Resources.SuccessIcon_48_grn;
            this.PictureBox1.Location = new System.Drawing.Point(14, 8);
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.Size = new System.Drawing.Size(48, 48);
            this.PictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PictureBox1.TabIndex = 80;
            this.PictureBox1.TabStop = false;
            // 
            // btnOpenContainingFolder
            // 
            this.btnOpenContainingFolder.BackColor = System.Drawing.SystemColors.Window;
            this.btnOpenContainingFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpenContainingFolder.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.btnOpenContainingFolder.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenContainingFolder.Image")));
            this.btnOpenContainingFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOpenContainingFolder.Location = new System.Drawing.Point(299, 265);
            this.btnOpenContainingFolder.Name = "btnOpenContainingFolder";
            this.btnOpenContainingFolder.Size = new System.Drawing.Size(121, 34);
            this.btnOpenContainingFolder.TabIndex = 75;
            this.btnOpenContainingFolder.Text = "      Open Folder";
            this.btnOpenContainingFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOpenContainingFolder.UseVisualStyleBackColor = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(1140, 500);
            this.Controls.Add(this.pnlSuccess);
            this.Controls.Add(this.pnlCreating);
            this.Controls.Add(this.WebBrowser1);
            this.Controls.Add(this.StatusStrip1);
            this.Controls.Add(this.btnCreateRevisionHistory);
            this.Controls.Add(this.btnOpenContainingFolder);
            this.Controls.Add(this.GroupBox7);
            this.Controls.Add(this.GroupBox6);
            this.Controls.Add(this.MenuStrip1);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.MenuStrip1;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "Form1";
            this.Text = "Form1";
            this.MenuStrip1.ResumeLayout(false);
            this.MenuStrip1.PerformLayout();
            this.GroupBox7.ResumeLayout(false);
            this.GroupBox7.PerformLayout();
            this.GroupBox6.ResumeLayout(false);
            this.GroupBox6.PerformLayout();
            this.StatusStrip1.ResumeLayout(false);
            this.StatusStrip1.PerformLayout();
            this.pnlCreating.ResumeLayout(false);
            this.pnlCreating.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAnimatedWait)).EndInit();
            this.pnlSuccess.ResumeLayout(false);
            this.pnlSuccess.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        internal virtual MenuStrip MenuStrip1
        {
            get
            {
                return _MenuStrip1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _MenuStrip1 = value;
            }
        }

        private MenuStrip _MenuStrip1;
        internal virtual ToolStripMenuItem FileToolStripMenuItem
        {
            get
            {
                return _FileToolStripMenuItem;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _FileToolStripMenuItem = value;
            }
        }

        private ToolStripMenuItem _FileToolStripMenuItem;
        internal virtual ToolStripMenuItem ExitToolStripMenuItem
        {
            get
            {
                return _ExitToolStripMenuItem;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = ExitToolStripMenuItem_Click;
                var withEventsField = _ExitToolStripMenuItem;
                if (withEventsField != null)
                {
                    withEventsField.Click -= handler;
                }
                _ExitToolStripMenuItem = value;
                withEventsField = _ExitToolStripMenuItem;
                if (withEventsField != null)
                {
                    withEventsField.Click += handler;
                }
            }
        }

        private ToolStripMenuItem _ExitToolStripMenuItem;
        internal virtual ToolStripMenuItem OptionsToolStripMenuItem
        {
            get
            {
                return _OptionsToolStripMenuItem;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _OptionsToolStripMenuItem = value;
            }
        }

        private ToolStripMenuItem _OptionsToolStripMenuItem;
        internal virtual ToolStripMenuItem AboutToolStripMenuItem
        {
            get
            {
                return _AboutToolStripMenuItem;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _AboutToolStripMenuItem = value;
            }
        }

        private ToolStripMenuItem _AboutToolStripMenuItem;
        internal virtual GroupBox GroupBox7
        {
            get
            {
                return _GroupBox7;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox7 = value;
            }
        }

        private GroupBox _GroupBox7;
        internal virtual Label lblFilename
        {
            get
            {
                return _lblFilename;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblFilename = value;
            }
        }

        private Label _lblFilename;
        internal virtual GroupBox GroupBox6
        {
            get
            {
                return _GroupBox6;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox6 = value;
            }
        }

        private GroupBox _GroupBox6;
        internal virtual ComboBox cboLOB
        {
            get
            {
                return _cboLOB;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = cboLOB_SelectedIndexChanged;
                var withEventsField = _cboLOB;
                if (withEventsField != null)
                {
                    withEventsField.SelectedIndexChanged -= handler;
                }
                _cboLOB = value;
                withEventsField = _cboLOB;
                if (withEventsField != null)
                {
                    withEventsField.SelectedIndexChanged += handler;
                }
            }
        }

        private ComboBox _cboLOB;
        internal virtual DomainUpDown dudYear
        {
            get
            {
                return _dudYear;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = dudYear_SelectedItemChanged;
                var withEventsField = _dudYear;
                if (withEventsField != null)
                {
                    withEventsField.SelectedItemChanged -= handler;
                }
                _dudYear = value;
                withEventsField = _dudYear;
                if (withEventsField != null)
                {
                    withEventsField.SelectedItemChanged += handler;
                }
            }
        }

        private DomainUpDown _dudYear;
        internal virtual Label Label1
        {
            get
            {
                return _Label1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        private Label _Label1;
        internal virtual DomainUpDown dudMonth
        {
            get
            {
                return _dudMonth;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = dudMonth_SelectedItemChanged;
                var withEventsField = _dudMonth;
                if (withEventsField != null)
                {
                    withEventsField.SelectedItemChanged -= handler;
                }
                _dudMonth = value;
                withEventsField = _dudMonth;
                if (withEventsField != null)
                {
                    withEventsField.SelectedItemChanged += handler;
                }
            }
        }

        private DomainUpDown _dudMonth;
        internal virtual Label Label2
        {
            get
            {
                return _Label2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        private Label _Label2;
        internal virtual TextBox txtRevLevel
        {
            get
            {
                return _txtRevLevel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = txtRevLevel_TextChanged;
                var withEventsField = _txtRevLevel;
                if (withEventsField != null)
                {
                    withEventsField.TextChanged -= handler;
                }
                _txtRevLevel = value;
                withEventsField = _txtRevLevel;
                if (withEventsField != null)
                {
                    withEventsField.TextChanged += handler;
                }
            }
        }

        private TextBox _txtRevLevel;
        internal virtual Label Label3
        {
            get
            {
                return _Label3;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label3 = value;
            }
        }

        private Label _Label3;
        internal virtual Button btnOpenContainingFolder
        {
            get
            {
                return _btnOpenContainingFolder;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnOpenContainingFolder_Click;
                var withEventsField = _btnOpenContainingFolder;
                if (withEventsField != null)
                {
                    withEventsField.Click -= handler;
                }
                _btnOpenContainingFolder = value;
                withEventsField = _btnOpenContainingFolder;
                if (withEventsField != null)
                {
                    withEventsField.Click += handler;
                }
            }
        }

        private Button _btnOpenContainingFolder;
        internal virtual Button btnCreateRevisionHistory
        {
            get
            {
                return _btnCreateRevisionHistory;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnCreateRevisionHistory_Click;
                var withEventsField = _btnCreateRevisionHistory;
                if (withEventsField != null)
                {
                    withEventsField.Click -= handler;
                }
                _btnCreateRevisionHistory = value;
                withEventsField = _btnCreateRevisionHistory;
                if (withEventsField != null)
                {
                    withEventsField.Click += handler;
                }
            }
        }

        private Button _btnCreateRevisionHistory;
        internal virtual BackgroundWorker BackgroundWorker1
        {
            get
            {
                return _BackgroundWorker1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                DoWorkEventHandler handler1 = BackgroundWorker1_DoWork;
                RunWorkerCompletedEventHandler handler2 = BackgroundWorker1_RunWorkerCompleted;
                var withEventsField = _BackgroundWorker1;
                if (withEventsField != null)
                {
                    withEventsField.DoWork -= handler1;
                    withEventsField.RunWorkerCompleted -= handler2;
                }
                _BackgroundWorker1 = value;
                withEventsField = _BackgroundWorker1;
                if (withEventsField != null)
                {
                    withEventsField.DoWork += handler1;
                    withEventsField.RunWorkerCompleted += handler2;
                }
            }
        }

        private BackgroundWorker _BackgroundWorker1;
        internal virtual StatusStrip StatusStrip1
        {
            get
            {
                return _StatusStrip1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _StatusStrip1 = value;
            }
        }

        private StatusStrip _StatusStrip1;
        internal virtual ToolStripStatusLabel ToolStripStatusLabel1
        {
            get
            {
                return _ToolStripStatusLabel1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolStripStatusLabel1 = value;
            }
        }

        private ToolStripStatusLabel _ToolStripStatusLabel1;
        internal virtual ToolStripStatusLabel ToolStripStatusLabel3
        {
            get
            {
                return _ToolStripStatusLabel3;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolStripStatusLabel3 = value;
            }
        }

        private ToolStripStatusLabel _ToolStripStatusLabel3;
        internal virtual ToolStripStatusLabel ToolStripStatusLabel2
        {
            get
            {
                return _ToolStripStatusLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = ToolStripStatusLabel2_Click;
                var withEventsField = _ToolStripStatusLabel2;
                if (withEventsField != null)
                {
                    withEventsField.Click -= handler;
                }
                _ToolStripStatusLabel2 = value;
                withEventsField = _ToolStripStatusLabel2;
                if (withEventsField != null)
                {
                    withEventsField.Click += handler;
                }
            }
        }

        private ToolStripStatusLabel _ToolStripStatusLabel2;
        internal virtual ToolStripProgressBar ToolStripProgressBar1
        {
            get
            {
                return _ToolStripProgressBar1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolStripProgressBar1 = value;
            }
        }

        private ToolStripProgressBar _ToolStripProgressBar1;
        internal virtual Timer Timer1
        {
            get
            {
                return _Timer1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = Timer1_Tick;
                var withEventsField = _Timer1;
                if (withEventsField != null)
                {
                    withEventsField.Tick -= handler;
                }
                _Timer1 = value;
                withEventsField = _Timer1;
                if (withEventsField != null)
                {
                    withEventsField.Tick += handler;
                }
            }
        }

        private Timer _Timer1;
        internal virtual WebBrowser WebBrowser1
        {
            get
            {
                return _WebBrowser1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _WebBrowser1 = value;
            }
        }

        private WebBrowser _WebBrowser1;
        internal virtual PictureBox picAnimatedWait
        {
            get
            {
                return _picAnimatedWait;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _picAnimatedWait = value;
            }
        }

        private PictureBox _picAnimatedWait;
        internal virtual ToolStripMenuItem AboutReleaseNotesToolStripMenuItem
        {
            get
            {
                return _AboutReleaseNotesToolStripMenuItem;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = AboutReleaseNotesToolStripMenuItem_Click;
                var withEventsField = _AboutReleaseNotesToolStripMenuItem;
                if (withEventsField != null)
                {
                    withEventsField.Click -= handler;
                }
                _AboutReleaseNotesToolStripMenuItem = value;
                withEventsField = _AboutReleaseNotesToolStripMenuItem;
                if (withEventsField != null)
                {
                    withEventsField.Click += handler;
                }
            }
        }

        private ToolStripMenuItem _AboutReleaseNotesToolStripMenuItem;
        internal virtual ToolStripMenuItem OptionsToolStripMenuItem1
        {
            get
            {
                return _OptionsToolStripMenuItem1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = OptionsToolStripMenuItem1_Click;
                var withEventsField = _OptionsToolStripMenuItem1;
                if (withEventsField != null)
                {
                    withEventsField.Click -= handler;
                }
                _OptionsToolStripMenuItem1 = value;
                withEventsField = _OptionsToolStripMenuItem1;
                if (withEventsField != null)
                {
                    withEventsField.Click += handler;
                }
            }
        }

        private ToolStripMenuItem _OptionsToolStripMenuItem1;
        internal virtual BackgroundWorker BackgroundWorker2
        {
            get
            {
                return _BackgroundWorker2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                DoWorkEventHandler handler1 = BackgroundWorker2_DoWork;
                RunWorkerCompletedEventHandler handler2 = BackgroundWorker2_RunWorkerCompleted;
                var withEventsField = _BackgroundWorker2;
                if (withEventsField != null)
                {
                    withEventsField.DoWork -= handler1;
                    withEventsField.RunWorkerCompleted -= handler2;
                }
                _BackgroundWorker2 = value;
                withEventsField = _BackgroundWorker2;
                if (withEventsField != null)
                {
                    withEventsField.DoWork += handler1;
                    withEventsField.RunWorkerCompleted += handler2;
                }
            }
        }

        private BackgroundWorker _BackgroundWorker2;
        internal virtual Panel pnlCreating
        {
            get
            {
                return _pnlCreating;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _pnlCreating = value;
            }
        }

        private Panel _pnlCreating;
        internal virtual Label Label4
        {
            get
            {
                return _Label4;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label4 = value;
            }
        }

        private Label _Label4;
        internal virtual Panel pnlSuccess
        {
            get
            {
                return _pnlSuccess;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _pnlSuccess = value;
            }
        }

        private Panel _pnlSuccess;
        internal virtual Label Label5
        {
            get
            {
                return _Label5;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label5 = value;
            }
        }

        private Label _Label5;
        internal virtual PictureBox PictureBox1
        {
            get
            {
                return _PictureBox1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _PictureBox1 = value;
            }
        }

        private PictureBox _PictureBox1;
        internal virtual ToolStripMenuItem GiveYourFeedbackToolStripMenuItem
        {
            get
            {
                return _GiveYourFeedbackToolStripMenuItem;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = GiveYourFeedbackToolStripMenuItem_Click;
                var withEventsField = _GiveYourFeedbackToolStripMenuItem;
                if (withEventsField != null)
                {
                    withEventsField.Click -= handler;
                }
                _GiveYourFeedbackToolStripMenuItem = value;
                withEventsField = _GiveYourFeedbackToolStripMenuItem;
                if (withEventsField != null)
                {
                    withEventsField.Click += handler;
                }
            }
        }

        private ToolStripMenuItem _GiveYourFeedbackToolStripMenuItem;
    }
}
