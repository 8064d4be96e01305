namespace Revision_History_Creator
{
[Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
public partial class Options : System.Windows.Forms.Form
{

    //Form overrides dispose to clean up the component list.
    [System.Diagnostics.DebuggerNonUserCode()]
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
    private System.ComponentModel.IContainer components;

    // NOTE: The following procedure is required by the Windows Form Designer
    // It can be modified using the Windows Form Designer.  
    // Do not modify it using the code editor.
    [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent()
    {
        pnlLocations = new System.Windows.Forms.Panel();
        TextBox2 = new System.Windows.Forms.TextBox();
        pnlQuickSetup = new System.Windows.Forms.Panel();
        TextBox5 = new System.Windows.Forms.TextBox();
        ListBox1 = new System.Windows.Forms.ListBox();
        txtQuickSetupStatus = new System.Windows.Forms.TextBox();
        btnQuickSetup = new System.Windows.Forms.Button();
        Label11 = new System.Windows.Forms.Label();
        btnBrowseOutLoc = new System.Windows.Forms.Button();
        btnBrowseNewLoc = new System.Windows.Forms.Button();
        txtOutLoc = new System.Windows.Forms.TextBox();
        txtNewLoc = new System.Windows.Forms.TextBox();
        Label4 = new System.Windows.Forms.Label();
        Label9 = new System.Windows.Forms.Label();
        btnBrowsePrevLoc = new System.Windows.Forms.Button();
        txtPrevLoc = new System.Windows.Forms.TextBox();
        Label10 = new System.Windows.Forms.Label();
        txtPathToExec = new System.Windows.Forms.TextBox();
        btnPathToExec = new System.Windows.Forms.Button();
        Label2 = new System.Windows.Forms.Label();
        txtExecutableCommand = new System.Windows.Forms.TextBox();
        Label1 = new System.Windows.Forms.Label();
        Label3 = new System.Windows.Forms.Label();
        pnlLocations.SuspendLayout();
        pnlQuickSetup.SuspendLayout();
        this.SuspendLayout();
        //
        //pnlLocations
        //
        pnlLocations.BackColor = System.Drawing.SystemColors.Window;
        pnlLocations.Controls.Add(btnBrowseOutLoc);
        pnlLocations.Controls.Add(Label3);
        pnlLocations.Controls.Add(btnBrowseNewLoc);
        pnlLocations.Controls.Add(Label1);
        pnlLocations.Controls.Add(txtOutLoc);
        pnlLocations.Controls.Add(txtExecutableCommand);
        pnlLocations.Controls.Add(txtNewLoc);
        pnlLocations.Controls.Add(Label2);
        pnlLocations.Controls.Add(Label4);
        pnlLocations.Controls.Add(btnPathToExec);
        pnlLocations.Controls.Add(Label9);
        pnlLocations.Controls.Add(txtPathToExec);
        pnlLocations.Controls.Add(btnBrowsePrevLoc);
        pnlLocations.Controls.Add(TextBox2);
        pnlLocations.Controls.Add(txtPrevLoc);
        pnlLocations.Controls.Add(Label10);
        pnlLocations.Location = new System.Drawing.Point(483, 4);
        pnlLocations.Name = "pnlLocations";
        pnlLocations.Size = new System.Drawing.Size(320, 340);
        pnlLocations.TabIndex = 14;
        //
        //TextBox2
        //
        TextBox2.BackColor = System.Drawing.Color.CornflowerBlue;
        TextBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
        TextBox2.Font = new System.Drawing.Font("Segoe UI", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        TextBox2.ForeColor = System.Drawing.Color.White;
        TextBox2.Location = new System.Drawing.Point(0, 0);
        TextBox2.Name = "TextBox2";
        TextBox2.Size = new System.Drawing.Size(320, 18);
        TextBox2.TabIndex = 8;
        TextBox2.Text = "   Locations";
        //
        //pnlQuickSetup
        //
        pnlQuickSetup.BackColor = System.Drawing.SystemColors.Window;
        pnlQuickSetup.Controls.Add(txtQuickSetupStatus);
        pnlQuickSetup.Controls.Add(btnQuickSetup);
        pnlQuickSetup.Controls.Add(Label11);
        pnlQuickSetup.Controls.Add(TextBox5);
        pnlQuickSetup.Location = new System.Drawing.Point(154, 4);
        pnlQuickSetup.Name = "pnlQuickSetup";
        pnlQuickSetup.Size = new System.Drawing.Size(320, 340);
        pnlQuickSetup.TabIndex = 13;
        //
        //TextBox5
        //
        TextBox5.BackColor = System.Drawing.Color.CornflowerBlue;
        TextBox5.BorderStyle = System.Windows.Forms.BorderStyle.None;
        TextBox5.Font = new System.Drawing.Font("Segoe UI", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        TextBox5.ForeColor = System.Drawing.Color.White;
        TextBox5.Location = new System.Drawing.Point(0, 0);
        TextBox5.Name = "TextBox5";
        TextBox5.Size = new System.Drawing.Size(320, 18);
        TextBox5.TabIndex = 15;
        TextBox5.Text = "   Quick Setup";
        //
        //ListBox1
        //
        ListBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
        ListBox1.FormattingEnabled = true;
        ListBox1.Items.AddRange(new object[] {
            "Quick Setup",
            "Locations"
        });
        ListBox1.Location = new System.Drawing.Point(4, 4);
        ListBox1.Margin = new System.Windows.Forms.Padding(8, 8, 3, 4);
        ListBox1.Name = "ListBox1";
        ListBox1.Size = new System.Drawing.Size(144, 338);
        ListBox1.TabIndex = 12;
        //
        //txtQuickSetupStatus
        //
        txtQuickSetupStatus.BackColor = System.Drawing.SystemColors.Control;
        txtQuickSetupStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
        txtQuickSetupStatus.Font = new System.Drawing.Font("Segoe UI", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        txtQuickSetupStatus.ForeColor = System.Drawing.Color.Firebrick;
        txtQuickSetupStatus.Location = new System.Drawing.Point(14, 168);
        txtQuickSetupStatus.Name = "txtQuickSetupStatus";
        txtQuickSetupStatus.Size = new System.Drawing.Size(292, 20);
        txtQuickSetupStatus.TabIndex = 18;
        txtQuickSetupStatus.Text = "Quick Setup Complete!";
        txtQuickSetupStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        txtQuickSetupStatus.Visible = false;
        //
        //btnQuickSetup
        //
        btnQuickSetup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        btnQuickSetup.Font = new System.Drawing.Font("Segoe UI", 10.0f, System.Drawing.FontStyle.Bold);
        btnQuickSetup.ForeColor = System.Drawing.Color.Black;
        btnQuickSetup.Location = new System.Drawing.Point(90, 123);
        btnQuickSetup.Name = "btnQuickSetup";
        btnQuickSetup.Size = new System.Drawing.Size(129, 29);
        btnQuickSetup.TabIndex = 17;
        btnQuickSetup.Text = "Quick Setup";
        btnQuickSetup.UseVisualStyleBackColor = true;
        //
        //Label11
        //
        Label11.AutoSize = true;
        Label11.Location = new System.Drawing.Point(14, 36);
        Label11.Name = "Label11";
        Label11.Size = new System.Drawing.Size(281, 65);
        Label11.TabIndex = 16;
        Label11.Text = "Click below to populate all locations with those defined by \r" + "\nInfoDev as best practices.\r\n\r\nIMPORTANT:\r\nThis will change all locations you have previously set.";
        //
        //btnBrowseOutLoc
        //
        btnBrowseOutLoc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        btnBrowseOutLoc.Location = new System.Drawing.Point(274, 149);
        btnBrowseOutLoc.Name = "btnBrowseOutLoc";
        btnBrowseOutLoc.Size = new System.Drawing.Size(26, 21);
        btnBrowseOutLoc.TabIndex = 8;
        btnBrowseOutLoc.Text = "...";
        btnBrowseOutLoc.UseVisualStyleBackColor = true;
        //
        //btnBrowseNewLoc
        //
        btnBrowseNewLoc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        btnBrowseNewLoc.Location = new System.Drawing.Point(275, 110);
        btnBrowseNewLoc.Name = "btnBrowseNewLoc";
        btnBrowseNewLoc.Size = new System.Drawing.Size(26, 21);
        btnBrowseNewLoc.TabIndex = 5;
        btnBrowseNewLoc.Text = "...";
        btnBrowseNewLoc.UseVisualStyleBackColor = true;
        //
        //txtOutLoc
        //
        txtOutLoc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        txtOutLoc.Location = new System.Drawing.Point(23, 149);
        txtOutLoc.Name = "txtOutLoc";
        txtOutLoc.Size = new System.Drawing.Size(246, 20);
        txtOutLoc.TabIndex = 7;
        //
        //txtNewLoc
        //
        txtNewLoc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        txtNewLoc.Location = new System.Drawing.Point(24, 110);
        txtNewLoc.Name = "txtNewLoc";
        txtNewLoc.Size = new System.Drawing.Size(245, 20);
        txtNewLoc.TabIndex = 4;
        //
        //Label4
        //
        Label4.AutoSize = true;
        Label4.Location = new System.Drawing.Point(14, 133);
        Label4.Name = "Label4";
        Label4.Size = new System.Drawing.Size(143, 13);
        Label4.TabIndex = 6;
        Label4.Text = "Spreadsheet Ouput Location";
        //
        //Label9
        //
        Label9.AutoSize = true;
        Label9.Location = new System.Drawing.Point(15, 94);
        Label9.Name = "Label9";
        Label9.Size = new System.Drawing.Size(126, 13);
        Label9.TabIndex = 3;
        Label9.Text = "New Repository Location";
        //
        //btnBrowsePrevLoc
        //
        btnBrowsePrevLoc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        btnBrowsePrevLoc.Location = new System.Drawing.Point(275, 72);
        btnBrowsePrevLoc.Name = "btnBrowsePrevLoc";
        btnBrowsePrevLoc.Size = new System.Drawing.Size(26, 21);
        btnBrowsePrevLoc.TabIndex = 2;
        btnBrowsePrevLoc.Text = "...";
        btnBrowsePrevLoc.UseVisualStyleBackColor = true;
        //
        //txtPrevLoc
        //
        txtPrevLoc.BackColor = System.Drawing.SystemColors.Window;
        txtPrevLoc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        txtPrevLoc.Location = new System.Drawing.Point(24, 71);
        txtPrevLoc.Name = "txtPrevLoc";
        txtPrevLoc.Size = new System.Drawing.Size(245, 20);
        txtPrevLoc.TabIndex = 1;
        //
        //Label10
        //
        Label10.AutoSize = true;
        Label10.Location = new System.Drawing.Point(15, 55);
        Label10.Name = "Label10";
        Label10.Size = new System.Drawing.Size(145, 13);
        Label10.TabIndex = 0;
        Label10.Text = "Previous Repository Location";
        //
        //txtPathToExec
        //
        txtPathToExec.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        txtPathToExec.Font = new System.Drawing.Font("Segoe UI", 8.0f);
        txtPathToExec.Location = new System.Drawing.Point(25, 205);
        txtPathToExec.Name = "txtPathToExec";
        txtPathToExec.Size = new System.Drawing.Size(244, 22);
        txtPathToExec.TabIndex = 10;
        //
        //btnPathToExec
        //
        btnPathToExec.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        btnPathToExec.Font = new System.Drawing.Font("Segoe UI", 8.0f);
        btnPathToExec.Location = new System.Drawing.Point(275, 203);
        btnPathToExec.Name = "btnPathToExec";
        btnPathToExec.Size = new System.Drawing.Size(26, 21);
        btnPathToExec.TabIndex = 13;
        btnPathToExec.Text = "...";
        btnPathToExec.UseVisualStyleBackColor = true;
        //
        //Label2
        //
        Label2.AutoSize = true;
        Label2.Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Bold);
        Label2.Location = new System.Drawing.Point(9, 187);
        Label2.Name = "Label2";
        Label2.Size = new System.Drawing.Size(232, 15);
        Label2.TabIndex = 17;
        Label2.Text = "Path to Executable (RevisionHistory.exe)";
        //
        //txtExecutableCommand
        //
        txtExecutableCommand.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        txtExecutableCommand.Location = new System.Drawing.Point(24, 263);
        txtExecutableCommand.Multiline = true;
        txtExecutableCommand.Name = "txtExecutableCommand";
        txtExecutableCommand.Size = new System.Drawing.Size(277, 61);
        txtExecutableCommand.TabIndex = 0;
        //
        //Label1
        //
        Label1.AutoSize = true;
        Label1.Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Bold);
        Label1.Location = new System.Drawing.Point(9, 245);
        Label1.Name = "Label1";
        Label1.Size = new System.Drawing.Size(127, 15);
        Label1.TabIndex = 18;
        Label1.Text = "Executable Command";
        //
        //Label3
        //
        Label3.AutoSize = true;
        Label3.Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Bold);
        Label3.Location = new System.Drawing.Point(9, 35);
        Label3.Name = "Label3";
        Label3.Size = new System.Drawing.Size(217, 15);
        Label3.TabIndex = 19;
        Label3.Text = "Locations for Revision History Creator";
        //
        //Me
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(1136, 483);
        this.Controls.Add(pnlLocations);
        this.Controls.Add(pnlQuickSetup);
        this.Controls.Add(ListBox1);
        this.Name = "Options";
        this.Text = "Options";
        pnlLocations.ResumeLayout(false);
        pnlLocations.PerformLayout();
        pnlQuickSetup.ResumeLayout(false);
        pnlQuickSetup.PerformLayout();
        this.ResumeLayout(false);

    }

    internal virtual System.Windows.Forms.Panel pnlLocations
    {
        get
        {
            return _pnlLocations;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _pnlLocations = value;
        }
    }
    private System.Windows.Forms.Panel _pnlLocations;

    internal virtual System.Windows.Forms.TextBox TextBox2
    {
        get
        {
            return _TextBox2;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _TextBox2 = value;
        }
    }
    private System.Windows.Forms.TextBox _TextBox2;

    internal virtual System.Windows.Forms.Panel pnlQuickSetup
    {
        get
        {
            return _pnlQuickSetup;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _pnlQuickSetup = value;
        }
    }
    private System.Windows.Forms.Panel _pnlQuickSetup;

    internal virtual System.Windows.Forms.TextBox TextBox5
    {
        get
        {
            return _TextBox5;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _TextBox5 = value;
        }
    }
    private System.Windows.Forms.TextBox _TextBox5;

    internal virtual System.Windows.Forms.ListBox ListBox1
    {
        get
        {
            return _ListBox1;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            System.EventHandler eventHandler = ListBox1_SelectedIndexChanged;
            if (_ListBox1 != null)
            {
                _ListBox1.SelectedIndexChanged -= eventHandler;
            }
            _ListBox1 = value;
            if (_ListBox1 != null)
            {
                _ListBox1.SelectedIndexChanged += eventHandler;
            }
        }
    }
    private System.Windows.Forms.ListBox _ListBox1;

    internal virtual System.Windows.Forms.TextBox txtQuickSetupStatus
    {
        get
        {
            return _txtQuickSetupStatus;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _txtQuickSetupStatus = value;
        }
    }
    private System.Windows.Forms.TextBox _txtQuickSetupStatus;

    internal virtual System.Windows.Forms.Button btnQuickSetup
    {
        get
        {
            return _btnQuickSetup;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            System.EventHandler eventHandler = btnQuickSetup_Click;
            if (_btnQuickSetup != null)
            {
                _btnQuickSetup.Click -= eventHandler;
            }
            _btnQuickSetup = value;
            if (_btnQuickSetup != null)
            {
                _btnQuickSetup.Click += eventHandler;
            }
        }
    }
    private System.Windows.Forms.Button _btnQuickSetup;

    internal virtual System.Windows.Forms.Label Label11
    {
        get
        {
            return _Label11;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _Label11 = value;
        }
    }
    private System.Windows.Forms.Label _Label11;

    internal virtual System.Windows.Forms.Button btnPathToExec
    {
        get
        {
            return _btnPathToExec;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _btnPathToExec = value;
        }
    }
    private System.Windows.Forms.Button _btnPathToExec;

    internal virtual System.Windows.Forms.Button btnBrowseOutLoc
    {
        get
        {
            return _btnBrowseOutLoc;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _btnBrowseOutLoc = value;
        }
    }
    private System.Windows.Forms.Button _btnBrowseOutLoc;

    internal virtual System.Windows.Forms.Button btnBrowseNewLoc
    {
        get
        {
            return _btnBrowseNewLoc;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _btnBrowseNewLoc = value;
        }
    }
    private System.Windows.Forms.Button _btnBrowseNewLoc;

    internal virtual System.Windows.Forms.TextBox txtOutLoc
    {
        get
        {
            return _txtOutLoc;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _txtOutLoc = value;
        }
    }
    private System.Windows.Forms.TextBox _txtOutLoc;

    internal virtual System.Windows.Forms.TextBox txtNewLoc
    {
        get
        {
            return _txtNewLoc;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _txtNewLoc = value;
        }
    }
    private System.Windows.Forms.TextBox _txtNewLoc;

    internal virtual System.Windows.Forms.Label Label4
    {
        get
        {
            return _Label4;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _Label4 = value;
        }
    }
    private System.Windows.Forms.Label _Label4;

    internal virtual System.Windows.Forms.Label Label9
    {
        get
        {
            return _Label9;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _Label9 = value;
        }
    }
    private System.Windows.Forms.Label _Label9;

    internal virtual System.Windows.Forms.Button btnBrowsePrevLoc
    {
        get
        {
            return _btnBrowsePrevLoc;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _btnBrowsePrevLoc = value;
        }
    }
    private System.Windows.Forms.Button _btnBrowsePrevLoc;

    internal virtual System.Windows.Forms.TextBox txtPrevLoc
    {
        get
        {
            return _txtPrevLoc;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _txtPrevLoc = value;
        }
    }
    private System.Windows.Forms.TextBox _txtPrevLoc;

    internal virtual System.Windows.Forms.Label Label10
    {
        get
        {
            return _Label10;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _Label10 = value;
        }
    }
    private System.Windows.Forms.Label _Label10;

    internal virtual System.Windows.Forms.TextBox txtPathToExec
    {
        get
        {
            return _txtPathToExec;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _txtPathToExec = value;
        }
    }
    private System.Windows.Forms.TextBox _txtPathToExec;

    internal virtual System.Windows.Forms.Label Label3
    {
        get
        {
            return _Label3;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _Label3 = value;
        }
    }
    private System.Windows.Forms.Label _Label3;

    internal virtual System.Windows.Forms.Label Label1
    {
        get
        {
            return _Label1;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _Label1 = value;
        }
    }
    private System.Windows.Forms.Label _Label1;

    internal virtual System.Windows.Forms.TextBox txtExecutableCommand
    {
        get
        {
            return _txtExecutableCommand;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _txtExecutableCommand = value;
        }
    }
    private System.Windows.Forms.TextBox _txtExecutableCommand;

    internal virtual System.Windows.Forms.Label Label2
    {
        get
        {
            return _Label2;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            _Label2 = value;
        }
    }
    private System.Windows.Forms.Label _Label2;
}
}
