/*
 * A reusable path picker: a caption, a text box holding a file or folder path, a Browse button,
 * and a second label under the box that shows either a shortened copy of a long path or a prompt
 * to create a missing directory. Text reaches tbPath from typing, drag and drop, the browse
 * dialogs or the _Path setter. Every change runs tbFilePath_TextChanged, which refreshes the short
 * label, tries to complete a partly typed name from a cached directory listing, and then raises
 * _PathChanged. Missing directories are created by createDirPath under the _CreateDirectory rule
 * when focus leaves the box, when Enter is pressed, or when _Path is set. _GroupBoxBorder and
 * _ButtonOnly rearrange the same four child controls, and mDeletePressed carries the last
 * keystroke from KeyDown into the TextChanged it causes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace SharedCodeGuiControls
{
    //===========================================================
    //===========================================================
    //===========================================================
    public class UCPath : UserControl
    {
        //===========================================================
        //===========================================================
        //===========================================================
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Caption to the left of the box. It is hidden in group box mode, where the GroupBox
        /// header carries the same text.
        /// </summary>
        private Label lDescription;
        /// <summary>
        /// Holds the path itself. _Path reads and writes its Text directly, so every write raises
        /// TextChanged.
        /// </summary>
        private TextBox tbPath;
        /// <summary>
        /// Opens the dialog chosen by _BrowseType. In button-only mode it is the only visible child
        /// and fills the whole control.
        /// </summary>
        private Button pbBrowse;
        /// <summary>
        /// Line under the box. It is hidden when the full path fits its width; otherwise it shows a
        /// shortened path or the create-directory prompt set by updateLabelPathString.
        /// </summary>
        private Label lPath;
        //===========================================================
        //===========================================================
        //===========================================================
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only base.Dispose
            // does any work here.
            if( disposing && ( components != null ))
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }
        //===========================================================
        //===========================================================
        //===========================================================
        private void InitializeComponent()
        {
            this.lDescription = new System.Windows.Forms.Label();
            this.tbPath = new System.Windows.Forms.TextBox();
            this.pbBrowse = new System.Windows.Forms.Button();
            this.lPath = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this.lDescription.Location = new System.Drawing.Point(7, 5);
            this.lDescription.Name = "lDescription";
            this.lDescription.Size = new System.Drawing.Size(100, 13);
            this.lDescription.TabIndex = 0;
            this.lDescription.Text = "File Desc:";
            this.lDescription.TextAlign = System.Drawing.ContentAlignment.TopRight;

            this.tbPath.AcceptsReturn = true;
            this.tbPath.AcceptsTab = true;
            this.tbPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPath.Location = new System.Drawing.Point(109, 1);
            this.tbPath.Multiline = true;
            this.tbPath.Name = "tbPath";
            this.tbPath.Size = new System.Drawing.Size(243, 20);
            this.tbPath.TabIndex = 1;
            this.tbPath.WordWrap = false;
            this.tbPath.Leave += new System.EventHandler(this.tbPath_Leave);
            this.tbPath.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbPath_KeyPress);
            this.tbPath.TextChanged += new System.EventHandler(this.tbFilePath_TextChanged);
            this.tbPath.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbPath_KeyDown);

            this.pbBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbBrowse.Location = new System.Drawing.Point(359, 1);
            this.pbBrowse.Name = "pbBrowse";
            this.pbBrowse.Size = new System.Drawing.Size(75, 21);
            this.pbBrowse.TabIndex = 2;
            this.pbBrowse.Text = "Browse...";
            this.pbBrowse.UseVisualStyleBackColor = true;
            this.pbBrowse.Click += new System.EventHandler(this.pbBrowse_Click);

            this.lPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lPath.Location = new System.Drawing.Point(106, 22);
            this.lPath.Name = "lPath";
            this.lPath.Size = new System.Drawing.Size(250, 13);
            this.lPath.TabIndex = 3;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lPath);
            this.Controls.Add(this.pbBrowse);
            this.Controls.Add(this.tbPath);
            this.Controls.Add(this.lDescription);
            this.Name = "UCPath";
            this.Size = new System.Drawing.Size(439, 38);
            this.Load += new System.EventHandler(this.UCPath_Load);

            this.ResumeLayout( false );
            this.PerformLayout();
        }
        //===========================================================
        //===========================================================
        //===========================================================
        #region Vars

        private FileFilter[] mFilters;
        /// <summary>
        /// Chooses the dialog shown by Browse and the existence tests in Exists and dirPathExists.
        /// It starts as Open, the first enum value.
        /// </summary>
        private BrowseType mBrowseType;
        /// <summary>
        /// Kept true only while the browse type is Open; both property setters enforce this.
        /// </summary>
        private bool mMultiSelect;
        /// <summary>
        /// Created in the constructor. It is a child of this control only while border mode is on.
        /// </summary>
        private GroupBox mGroupBox;
        private bool mGroupBoxBorder;
        /// <summary>
        /// Original X of tbPath, and on the next line of lPath. -1 means not yet recorded; the
        /// first _GroupBoxBorder change records them.
        /// </summary>
        private int mTbPathOriginalX;
        private int mLPathOriginalX;
        /// <summary>
        /// Stored creation rule. The _CreateDirectory getter overrides it with Never for Open.
        /// </summary>
        private CreateDirectory mCreateDirectory;
        private bool mButtonOnly;
        private bool mAutoComplete;
        /// <summary>
        /// True only while tbFilePath_TextChanged is writing a completion into the box, so that the
        /// nested TextChanged returns at once.
        /// </summary>
        private bool mAutoCompleteInProcess;
        /// <summary>
        /// Directory whose names are cached in mAutoCompleteDirFiles. It is compared on every
        /// keystroke so that a directory is listed only once.
        /// </summary>
        private string mAutoCompleteDirPath;
        /// <summary>
        /// Text as it was just before the last completion was appended. It is used to stop offering
        /// a suggestion again for the same typed text.
        /// </summary>
        private string mAutoCompletePreviousPath;
        /// <summary>
        /// Whether the last key handled by tbPath_KeyDown's final branch was Backspace.
        /// </summary>
        private bool mDeletePressed;
        private string[] mAutoCompleteDirFiles;
        /// <summary>
        /// Read only in UCPath_Load.
        /// </summary>
        private bool mDragAndDropEnable;
        /// <summary>
        /// File names from the last OK in a multiselect Open dialog; null after an OK without
        /// multiselect.
        /// </summary>
        private string[] mPaths;

        #endregion
        //===========================================================
        //===========================================================
        //===========================================================
        #region Props

        //===========================================================
        [Category("Custom"),
        Description("Text describing the path. This text appears to the left of the text box or in the group box header.")]
        public string _Description
        {
            get{ return this.lDescription.Text; }
            // Keeps the caption label and the group box header in step, so either layout shows the
            // same text.
            set
            {
                this.lDescription.Text = value;
                if( mGroupBox != null )
                { this.mGroupBox.Text = value; }
            }
        }
        //===========================================================
        [Category("Custom"),
        Description("Path of the file or folder.")]
        public string _Path
        {
            get{ return tbPath.Text; }
            set
            {
                // Writing Text raises TextChanged first, which refreshes the label, may
                // autocomplete and raises _PathChanged. The two calls below then refresh the label
                // again and apply the creation rule without forcing, so the Ask rule may show its
                // prompt.
                tbPath.Text = value;
                updateLabelPathString();
                createDirPath( false );
            }
        }
        //===========================================================
        [Category("Custom"),
        Description("A list of file filters for the 'Open' and 'Save' dialogs.")]
        public FileFilter[] _Filters
        {
            // showBrowseWindow reads this in array order. Null gives the single All Files filter,
            // and an empty array gives an empty filter string.
            get{ return mFilters; }
            set{ mFilters = value; }
        }
        //===========================================================
        [Category("Custom"),
        Description("Type of dialog to display when the user clicks the 'Browse' button.")]
        public BrowseType _BrowseType
        {
            get{ return mBrowseType; }
            set
            {
                // A multiselect flag that was on is applied again after the type changes. It stays
                // on only if the new type is Open; otherwise false is passed, so the design-time
                // exception in _MultiSelect is not raised.
                mBrowseType = value;

                // Make sure that multiselect only applies when BrowseType is Open.
                if( mMultiSelect == true )
                {
                    _MultiSelect = (mBrowseType == BrowseType.Open);
                }
            }
        }
        //===========================================================
        [Category( "Custom" ),
        Description( "Indicates if the user can select multiple files.  Only valid with the 'Open' dialog." )]
        public bool _MultiSelect
        {
            get{ return mMultiSelect; }
            set
            {
                // Example: with _BrowseType Save, setting true stores false. Only in the designer
                // does it then throw, so the property grid shows the message and keeps False.
                if( this._BrowseType == BrowseType.Open ) { mMultiSelect = value; }
                else
                {
                    mMultiSelect = false;
                    if( value == true && this.DesignMode == true )
                    {
                        throw new Exception( "_BrowseType must be 'Open' to use MultiSelect.\r\n" +
                            "Restoring value of 'False'." );
                    }
                }
            }
        }
        //===========================================================
        [Category( "Custom" ),
        Description( "Display a group box as the border." )]
        public bool _GroupBoxBorder
        {
            get{ return mGroupBoxBorder; }
            set
            {
                // Returning on no change matters here, because every real change shifts controls
                // by 13 pixels and resizes them; running the same change twice would move them
                // again.
                if( mGroupBoxBorder == value )
                { return; } // The value hasn't changed.  Do nothing.

                // Border mode can't be turned on while only the button shows; turning it off is
                // always allowed.
                if( value == true && mButtonOnly == true )
                { return; } // You can't display a groupbox if you are displaying only the button

                if( mTbPathOriginalX == -1 )
                { mTbPathOriginalX  = tbPath.Location.X; } // This should be done in the constructor, but you can't get the original values there.

                if( mLPathOriginalX == -1 )
                { mLPathOriginalX = lPath.Location.X; }    // This should be done in the constructor, but you can't get the original values there.

                // The X positions recorded above are needed to undo the move to X 5 when border
                // mode is turned off.
                mGroupBoxBorder = value;

                lDescription.Visible = !mGroupBoxBorder;
                // The right edge stays fixed. Entering border mode with tbPath at X 109 and width
                // 243 gives width 109+243-5 = 347 at X 5, still ending at 352. Leaving gives
                // 347-109+5 = 243, back at X 109.
                tbPath.Size =
                    new System.Drawing.Size( mGroupBoxBorder ?
                    (tbPath.Width + tbPath.Location.X) - 5 : tbPath.Width - mTbPathOriginalX + 5,
                    tbPath.Height );
                tbPath.Location = new System.Drawing.Point( mGroupBoxBorder ? 5 : mTbPathOriginalX, 
                    tbPath.Location.Y );

                // The same rule applies to lPath: X 106 and width 250 become X 5 and width 351,
                // ending at 356 in both layouts.
                lPath.Size = new Size( mGroupBoxBorder ? 
                    (lPath.Width + lPath.Location.X) - 5 : lPath.Width - mLPathOriginalX + 5, lPath.Height );
                lPath.Location = new Point( mGroupBoxBorder ? 5 : mLPathOriginalX, lPath.Location.Y );
                // The 13 extra pixels of height make room for the group box header; the children
                // shift down by the same 13 below.
                this.Size = new Size( this.Width, mGroupBoxBorder ? 51 : 38 );
                // The group box is kept one pixel smaller than the control each way; its four-side
                // anchor keeps it in step after this.
                mGroupBox.Size = new System.Drawing.Size( this.Width - 1, this.Height - 1 );

                // Adding a control to another collection removes it from its old parent. The while
                // loops therefore keep taking index 0 until the source collection is empty, and
                // the for loops then shift every moved child.
                if( mGroupBoxBorder == true )
                {
                    // Move controls to the groupbox.
                    while( this.Controls.Count > 0 )
                    { mGroupBox.Controls.Add( this.Controls[0] ); }

                    // Move all of the controls down 13 pixels
                    for( Int32 i = 0 ; i < mGroupBox.Controls.Count ; i++ )
                    {
                        mGroupBox.Controls[i].Location = new Point( mGroupBox.Controls[i].Location.X,
                            mGroupBox.Controls[i].Location.Y + 13 );
                    }

                    // Added last, the group box is the control's only direct child while border
                    // mode is on.
                    this.Controls.Add( this.mGroupBox );
                }
                else
                {
                    // Move controls off the GroupBox.
                    this.Controls.Clear();
                    // Clear above detached the group box itself; its children now come back one by
                    // one in the same index-0 way.
                    while( this.mGroupBox.Controls.Count > 0 )
                    { this.Controls.Add( this.mGroupBox.Controls[0] ); }

                    // Move all of the controls up 13 pixels
                    for( Int32 i = 0 ; i < this.Controls.Count ; i++ )
                    {
                        this.Controls[i].Location = new Point( this.Controls[i].Location.X,
                            this.Controls[i].Location.Y - 13 );
                    }
                }
            }
        }
        //===========================================================
        [Category( "Custom" ),
        Description( "The rule for creating directories that don't exist." )]
        public CreateDirectory _CreateDirectory
        {
            get
            {
                // Open never creates directories, whatever rule is stored. Every creation check
                // reads this getter, so the stored rule takes effect again if the type changes to
                // Save or Folder.
                return (_BrowseType == BrowseType.Open) ? CreateDirectory.Never : mCreateDirectory;
            }
            set
            {
                mCreateDirectory = value;
            }
        }
        //===========================================================
        [Category("Custom"),
        Description("Text to be displayed on the button.")]
        public string _ButtonText
        {
            get{ return this.pbBrowse.Text; }
            set{ this.pbBrowse.Text = value; }
        }
        //===========================================================
        [Category( "Custom" ),
        Description( "Only display the button." )]
        public bool _ButtonOnly
        {
            get{ return mButtonOnly; }
            set
            {
                // Returning on no change avoids resizing the control and registering drag and drop
                // on the button a second time.
                if( mButtonOnly == value )
                { return; }  //  There's nothing to do.

                // Border mode is turned off first, while mButtonOnly still holds its old value, so
                // the border setter's button-only guard doesn't block the change. The two layouts
                // can't be combined.
                this._GroupBoxBorder = false;

                mButtonOnly = value;

                this.lDescription.Visible = !mButtonOnly;
                this.lPath.Visible = !mButtonOnly;
                this.tbPath.Visible = !mButtonOnly;

                if( mButtonOnly )
                {
                    // The control shrinks to the button's size. The four-side anchor set next
                    // makes the button follow any later resize of the control.
                    this.Size = new System.Drawing.Size( this.pbBrowse.Width, this.pbBrowse.Height );

                    this.pbBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));

                    this.pbBrowse.Location = new System.Drawing.Point(0, 0);

                    // Registers tbFilePath_DragDrop for the button, so a drop writes into the
                    // hidden tbPath and goes through the normal TextChanged work.
                    new CDragDrop( this.pbBrowse, this.tbFilePath_DragDrop );
                }
                else
                {
                    // Turning the mode off restores the designer size of 439 by 38 and the
                    // button's side anchor, place and size.
                    this.Size = new System.Drawing.Size(439, 38);

                    this.pbBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
                    this.pbBrowse.Location = new System.Drawing.Point(361, 1);
                    this.pbBrowse.Size = new System.Drawing.Size(75, 21);
                }
            }
        }
        //===========================================================
        [Category("Custom"),
        Description("Only display the button.")]
        public bool _AutoComplete
        {
            get { return mAutoComplete; }
            set { mAutoComplete = value; }
        }
        //===========================================================
        [Category("Custom"),
        Description("Enable drag and drop.")]
        public bool _DragAndDropEnable
        {
            // Only UCPath_Load reads this, so changing it after Load neither adds nor removes the
            // text box registration.
            get { return mDragAndDropEnable; }
            set { mDragAndDropEnable = value; }
        }
        //===========================================================
        [Browsable( false )]
        public bool Exists
        {
            get
            {
                // Folder checks for a directory, Open and Save check for a file. A Save path to a
                // file not yet written therefore counts as not existing.
                if( this.Empty == true )
                { return false; } // There is no path.  Return false.

                try
                {
                    if( this._BrowseType == BrowseType.Folder )
                    {
                        return Directory.Exists( this._Path );
                    }
                    else
                    {
                        return File.Exists( this._Path );
                    }
                }
                catch
                {
                    // Any exception from the checks, such as one caused by malformed text, is
                    // reported as not existing instead of being thrown.
                    return false;
                }
            }
        }
        //===========================================================
        [Browsable(false)]
        public bool Empty
        {
            // Whitespace-only text counts as empty.
            get { return this._Path == null || this._Path.Trim() == string.Empty; }
        }
        //===========================================================
        [Browsable(false)]
        public string[] _Paths { get { return this.mPaths; } }
        //===========================================================
        #endregion
        //===========================================================
        //===========================================================
        //===========================================================
        #region Events

        public event PathChangedDelegate _PathChanged;
        //===========================================================
        public event DirectoryCreatedDelegate _DirectoryCreated;
        //===========================================================
        // Only works when using show FileDialog (ie. BrowseType.Open and BrowseType.Save)
        public event BrowseResultOK _BrowseResultOK;

        #endregion
        //===========================================================
        //===========================================================
        //===========================================================
        #region Enums

        public enum BrowseType : int
        { Open, Save, Folder };
        //===========================================================
        public enum CreateDirectory : int
        { Never, Ask, Always };

        #endregion
        //===========================================================
        //===========================================================
        //===========================================================
        #region Delegates

        public delegate void PathChangedDelegate( string newPath );
        //===========================================================
        public delegate void DirectoryCreatedDelegate();
        //===========================================================
        public delegate void BrowseResultOK();

        #endregion
        //===========================================================
        //===========================================================
        //===========================================================
        #region Class FileFilter

        // A class for encapsulation ofa file filter used in the browse dialog/window.
        public class FileFilter
        {
            //===========================================================
            public FileFilter()
            {
            }
            //===========================================================
            public FileFilter( string description, string extension )
            {
                mDescription = description;
                mExtension = extension;
            }
            //===========================================================
            private string mDescription;
            [Category( "Filter" ),
            Description( "Brief description of the filter (ie. 'Excel')." )]
            public string Description
            {
                get{ return mDescription; }
                set{ mDescription = value; }
            }

            //===========================================================
            private string mExtension;
            [Category( "Filter" ),
            Description( "Extension for the filter (ie. '*.xls')." )]
            public string Extension
            {
                get{ return mExtension; }
                set{ mExtension = value; }
            }

            //===========================================================
            public override string ToString()
            {
                // Produces "Description|Extension", with placeholders for missing parts; for
                // example, Excel and *.xls give "Excel|*.xls".
                string result = (mDescription == null) ? "No Desc" : mDescription;
                result += "|" + ((mExtension == null) ? "No Extension" : mExtension);
                return result;
            }
        }

        #endregion
        //===========================================================
        //===========================================================
        //===========================================================
        #region Constructor

        public UCPath()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // The group box is created here but not added to Controls; _GroupBoxBorder adds it and
            // removes it.
            this.mGroupBox = new GroupBox();
            this.mGroupBox.Name = "mGroupBox";
            this.mGroupBox.Location = new Point( 0, 0 );
            // Sized from the designer size of 439 by 38, which gives 438 by 37 until the border
            // setter resizes it.
            this.mGroupBox.Size = new System.Drawing.Size( this.Width - 1, this.Height - 1 );
            this.mGroupBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left) | AnchorStyles.Right));
            // Starts with the caption from InitializeComponent; the _Description setter keeps it
            // current afterwards.
            this.mGroupBox.Text = this._Description;

            // Set groupbox related variables to their defaults.
            this.mTbPathOriginalX = -1;
            this.mLPathOriginalX = -1;
            this.mGroupBoxBorder = false;
            // Autocomplete and drag and drop start enabled. The other fields keep their defaults:
            // Open, no multiselect, Never, not button-only.
            this.mAutoComplete = true;
            this.mAutoCompleteInProcess = false;
            this.mDragAndDropEnable = true;
        }

        #endregion
        //===========================================================
        //===========================================================
        //===========================================================
        #region Methods

        private void UCPath_Load( object sender, EventArgs e )
        {
            // Even if the filters are not set, we want to create a default 'All Files' filter.
            if( this.DesignMode == true && this._Filters == null )
            {
                // The default filter is stored only in the designer. At run time a null _Filters
                // is handled by the fallback in showBrowseWindow.
                this._Filters = new FileFilter[] { new FileFilter( "All Files (*.*)", "*.*" ) };
            }

            // The text box is wired for drag and drop only if the flag is on when Load runs.
            if( mDragAndDropEnable)
            { new CDragDrop( this.tbPath, this.tbFilePath_DragDrop ); }
        }
        //===========================================================
        private void pbBrowse_Click( object sender, EventArgs e )
        {
            // The Browse button passes no default file name, and its result is ignored.
            this.showBrowseWindow();
        }
        //===========================================================
        public DialogResult showBrowseWindow()
        {
            return this.showBrowseWindow( null );
        }
        //===========================================================
        public DialogResult showBrowseWindow( string defaultFileName )
        {
            // Cancel is returned if the dialog never returns a result, for example when an
            // exception is raised before it is shown.
            DialogResult result = DialogResult.Cancel;
            try
            {
                if( this.mBrowseType == BrowseType.Folder )
                {
                    FolderBrowserDialog ofd = new FolderBrowserDialog();
                    ofd.Description = this._Description;

                    if( this._Path != null && this._Path.Trim() != "" )
                    {
                        string dirPath = this._Path;

                        // If I find a directory that exists, set it to the select path for the dialog.  
                        // If a directory isn't found, just "Desktop" folder is assumed.
                        while( dirPath != null && Directory.Exists( dirPath ) == false )
                        { dirPath = Path.GetDirectoryName( dirPath ); }

                        // Example: for "C:\data\new\sub" with only "C:\data" on disk, the loop
                        // tries "C:\data\new" and then stops at "C:\data". If no level exists,
                        // GetDirectoryName finally returns null and that null is assigned.
                        ofd.SelectedPath = dirPath;
                    }

                    // The dialog is owned by the parent form. Only OK writes the choice into
                    // tbPath, which raises TextChanged just as typing does.
                    if( (result = ofd.ShowDialog( this.ParentForm )) == DialogResult.OK )
                    {
                        tbPath.Text = ofd.SelectedPath;
                    }

                    ofd.Dispose();
                }
                else
                {
                    FileDialog dialog;

                    // Create a new dialog of the correct type.
                    if( this.mBrowseType == BrowseType.Open )
                    {
                        // Multiselect is applied only to the Open dialog, matching the rule
                        // enforced by _MultiSelect.
                        dialog = new OpenFileDialog();
                        ((OpenFileDialog)dialog).Multiselect = this.mMultiSelect;
                    }
                    else
                    {
                        dialog = new SaveFileDialog();
                    }

                    // Set up the intital directory to be the path directory.
                    if( Directory.Exists( this._Path ) )
                    { dialog.InitialDirectory = this._Path; }

                    else if( string.IsNullOrEmpty( this._Path ) == false )
                    { dialog.InitialDirectory = Path.GetDirectoryName( this._Path ); }

                    // A default file name pre-fills the dialog's name box; a null one leaves it
                    // blank.
                    if( defaultFileName != null )
                    {
                        dialog.FileName = defaultFileName;
                    }

                    // Create a string for the filter to be passed to the dialog.
                    string filter = "";
                    if( this.mFilters != null )
                    {
                        for( int i = 0 ; i < this.mFilters.Length ; i++ )
                        {
                            // Description and extension pairs are joined with "|" between every
                            // part. Example: two filters give "Excel|*.xls|All Files (*.*)|*.*".
                            filter +=
                                ((i > 0) ? "|" : "") +
                                    mFilters[i].Description +
                                    "|" +
                                    mFilters[i].Extension;
                        }
                    }
                    else
                    {
                        // Used only when _Filters is null; an empty array gives an empty string
                        // instead.
                        filter = "All Files (*.*)|*.*";
                    }
                    dialog.Filter = filter;

                    // Show the dialog.
                    if( (result = dialog.ShowDialog( this.ParentForm )) == DialogResult.OK )
                    {
                        // With several files selected, FileName holds the first one; the full list
                        // goes to _Paths.
                        tbPath.Text = dialog.FileName;

                        // A multiselect OK replaces mPaths and any other OK sets it to null.
                        // Cancel and the folder branch leave it as it was.
                        this.mPaths = this.mMultiSelect == true ?
                            ((OpenFileDialog)dialog).FileNames : null;

                        // Raised only after OK from the Open or Save dialog, once tbPath and
                        // mPaths are set.
                        if( this._BrowseResultOK != null )
                            this._BrowseResultOK();
                    }

                    dialog.Dispose();
                }
            }
            catch( Exception e )
            {
                // Errors are shown in a message box captioned with the executable's name instead
                // of being rethrown, including errors from handlers of the events raised above.
                MessageBox.Show( this.ParentForm,
                    "An error occurred: " + e.Message,
                    System.IO.Path.GetFileNameWithoutExtension(Application.ExecutablePath ));
            }

            return result;
        }
        //===========================================================
        // Checks the current path.  Determines if you need to show any warnings or not.
        private void updateLabelPathString()
        {
            Graphics graphics = null;
            try
            {
                // Check to see if the filePath exists and 
                // should be created.
                if( this._CreateDirectory != CreateDirectory.Never && this._BrowseType != BrowseType.Open &&
                    this.dirPathExists() == false && Path.IsPathRooted( this._Path ) )
                {
                    // The create prompt takes priority over the shortened path whenever a creation
                    // rule applies, the path is rooted and its directory portion is missing. Open
                    // is already excluded by the _CreateDirectory getter.
                    this.lPath.Text = "(Path doesn't exist; Press ENTER to Create.)";
                    this.lPath.Visible = true;
                    return;
                }

                // graphics is disposed in the finally block, which also runs on the early returns
                // below.
                graphics = this.CreateGraphics();
                SizeF size;

                //----------------------
                // Caluclate how many characters should be used to diplay the pathname, attempting to be, friendly.
                size = graphics.MeasureString( tbPath.Text, this.lPath.Font );

                // When the whole path fits, the label keeps a copy but is hidden, because the text
                // box already shows all of it.
                if( size.Width <= lPath.Width )
                {
                    lPath.Text = tbPath.Text;
                    lPath.Visible = false;
                    return;
                }

                lPath.Visible = true;
                // The text is split into a drive or share root and the separated segments after
                // it.
                string root = Path.GetPathRoot( tbPath.Text );
                string trunk = tbPath.Text.Substring( root.Length );
                string[] parts = trunk.Split( Path.DirectorySeparatorChar );
                // bottom starts as the last segment, the file or last folder name, and it is
                // always shown even if it alone doesn't fit.
                string bottom = parts[ parts.Length - 1 ];

                if( root.LastIndexOf(Path.DirectorySeparatorChar) > 2 )
                {
                    // Only roots with a separator past index 2 are cut, which leaves "C:\" alone.
                    // A share root like "\\srv\share" becomes "\\srv\", so the share name drops
                    // out of the display.
                    root = root.Substring( 0, root.LastIndexOf( Path.DirectorySeparatorChar ) + 1 );
                }

                // Walks back from the segment before bottom, prepending each one while the
                // candidate still fits, and stops at the first that doesn't. Example: for
                // "C:\data\projects\archive\report.txt" it tries "C:\...\archive\report.txt", then
                // "C:\...\projects\archive\report.txt", and keeps the longest tail that fits.
                for( int i = parts.Length - 2 ; i >= 0 ; i-- )
                {
                    size = graphics.MeasureString(
                        root + "..." + Path.DirectorySeparatorChar + parts[i] + Path.DirectorySeparatorChar + bottom,
                        lPath.Font );

                    if( size.Width > lPath.Width ) break;

                    bottom = parts[i] + Path.DirectorySeparatorChar + bottom;
                }
                lPath.Text = root + "..." + Path.DirectorySeparatorChar + bottom;
            }
            catch
            {
                // If measuring or splitting fails, the label falls back to the raw text.
                lPath.Text = tbPath.Text;
            }
            finally
            {
                if( graphics != null ) { graphics.Dispose(); }
            }
        }
        //===========================================================
        private void tbFilePath_TextChanged( object sender, EventArgs e )
        {
            // The nested TextChanged raised by a completion write returns here. Completion
            // therefore runs once, and _PathChanged is raised once, by the outer call, with the
            // completed text.
            if( this.mAutoCompleteInProcess == true )
            { return; }

            // The label is refreshed before completion; the completion write refreshes it again
            // through the _Path setter.
            this.updateLabelPathString();

            // Do some lazy-man's autocompletion.
            if( this.mAutoComplete == true && string.IsNullOrEmpty(this._Path) == false &&
                this.Exists == false )
            {
                // Completion is tried only when the text doesn't name an existing item of the
                // browse type, and when it isn't an existing directory unless it ends with a
                // space.
                if( Directory.Exists( this._Path ) == false || this._Path.EndsWith( " " ) == true )
                {
                    // Text with invalid path characters is skipped before the Path calls below can
                    // reject it.
                    if( this._Path.IndexOfAny(Path.GetInvalidPathChars()) == -1 )
                    {
                        // After Backspace nothing is completed, so the selected suggestion can be
                        // deleted. Clearing the previous path lets the next typed character
                        // complete again.
                        if( this.mDeletePressed == true ) { this.mAutoCompletePreviousPath = ""; }
                        else
                        {
                            // For "C:\data\Re", the directory is "C:\data" and the partial name,
                            // taken below, is "Re".
                            string dirPath = Path.GetDirectoryName( this._Path );
                            if( Directory.Exists( dirPath ) )
                            {
                                if( this.mAutoCompleteDirPath != dirPath )
                                {
                                    // The cache key is stored before listing, so a directory that
                                    // can't be listed is not retried until the typed directory
                                    // changes.
                                    this.mAutoCompleteDirPath = dirPath;
                                    // A directory that can't be listed offers no names.
                                    this.mAutoCompleteDirFiles = null;

                                    CArrayList< string > array = new CArrayList<string>();

                                    try
                                    {
                                        // Subdirectory names are added before file names, so a
                                        // matching folder is offered ahead of a matching file.
                                        string[] names = Directory.GetDirectories( dirPath );
                                        foreach( string name in names )
                                        { array.Add( Path.GetFileName( name ) ); }

                                        names = Directory.GetFiles( dirPath );
                                        foreach( string name in names )
                                        { array.Add( Path.GetFileName( name ) ); }

                                        this.mAutoCompleteDirFiles = array.getFixedArray();
                                    }
                                    catch( UnauthorizedAccessException ) { }
                                }

                                // Comparing with the text from before the last completion stops a
                                // second suggestion for the same typed text. For example, Delete
                                // removes the selected suffix and leaves "C:\data\Re" again.
                                if( this.mAutoCompleteDirFiles != null && this._Path != this.mAutoCompletePreviousPath )
                                {
                                    string base_File = Path.GetFileName( this._Path );

                                    for( int i = 0 ; i < this.mAutoCompleteDirFiles.Length ; i++ )
                                    {
                                        // A case-insensitive prefix match; the first matching
                                        // entry wins.
                                        if( this.mAutoCompleteDirFiles[i].StartsWith( base_File, true, null ) )
                                        {
                                            // Avoid the recursion.
                                            this.mAutoCompleteInProcess = true;
                                            int selectionStart = this._Path.Length;
                                            this.mAutoCompletePreviousPath = this._Path;
                                            // Example: "C:\data\Re" with "Reports" listed becomes
                                            // "C:\data\Reports", with "ports" selected so the next
                                            // typed character replaces it. The _Path setter also
                                            // refreshes the label and applies the creation rule
                                            // without forcing.
                                            this._Path = this._Path + this.mAutoCompleteDirFiles[i].Substring( base_File.Length );
                                            this.tbPath.SelectionStart = selectionStart;
                                            this.tbPath.SelectionLength = this._Path.Length - selectionStart;
                                            this.mAutoCompleteInProcess = false;
                                            break;
                                        }
                                    }
                                }
                            }
                        }   
                    }
                }
            }

            // this code is at the end so other objects can act on "path changed" properly,
            // in addition to the directory creation stuff.
            if( this._PathChanged != null ) this._PathChanged( tbPath.Text );
        }
        //=====================================
        private void tbFilePath_DragDrop( string path )
        {
            // Writes through tbPath.Text, so a dropped path gets the same TextChanged work as
            // typing, autocomplete included.
            tbPath.Text = path;
        }
        //===========================================================
        private void tbPath_Leave( object sender, EventArgs e )
        {
            // Leaving the box applies the rule without forcing, so Ask shows its prompt here.
            this.createDirPath( false );
        }
        //===========================================================
        private void createDirPath( bool force )
        {
            // The getter returns Never for Open, so this also ends the call for Open dialogs.
            if( this._CreateDirectory == CreateDirectory.Never )
            { return; }            // No dir will be created, don't even bother.

            if( Path.IsPathRooted( this._Path ) == false )
            { return; }            // Path is relative, can't create.

            string dirPath = "";
            // dirPathExists sets dirPath to the directory it tested, and that directory is then
            // named in the prompt and created.
            if( this.dirPathExists( ref dirPath ) == true )  // No need to create.
            { return; }

            // So path is rooted and doesn't exist, we're going to prompt if they should be created, unless told not to.
            if( force == false && this._CreateDirectory == CreateDirectory.Ask &&
                MessageBox.Show( this.ParentForm, "The directory '" + dirPath + "' does not exist.\r\n\r\n" +
                "Would you like to create it?", "Create Directory",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 ) == DialogResult.No )
            {
                // With force or the Always rule there is no question; under Ask, an answer of No
                // leaves the path as typed.
                return;
            }

            // Directory.CreateDirectory creates every missing level of the path, not just the last
            // one. A directory that can't be created is reported, as a failed browse is.
            try
            {
                Directory.CreateDirectory( dirPath );
            }
            catch( Exception e )
            {
                MessageBox.Show( this.ParentForm,
                    "An error occurred: " + e.Message,
                    System.IO.Path.GetFileNameWithoutExtension( Application.ExecutablePath ) );
                // After a failure the label refresh and _DirectoryCreated are skipped.
                return;
            }
            // The refresh replaces the create prompt now that the directory exists.
            this.updateLabelPathString();

            // Raised only after a successful create.
            if( this._DirectoryCreated != null )
                this._DirectoryCreated();
        }
        //===========================================================
        private bool dirPathExists()
        {
            string dirPath = "";
            // For callers that need only the answer and not the directory that was tested.
            return this.dirPathExists( ref dirPath );
        }
        //===========================================================
        // Determine if the directory portion of the path exists.
        private bool dirPathExists( ref string dirPath )
        {
            if( String.IsNullOrEmpty( this._Path ) == true )
            {
                // if the path is null or empty, why bother.
                return false;
            }

            if( Path.IsPathRooted( this._Path ) == false )
            {
                // Don't try to evaluate relative paths.
                return false;
            }

            try
            {
                // Example with Save: "C:\out\report.csv" tests "C:\out", while "C:\out\new" has no
                // extension and is tested as a directory itself. Folder always tests the whole
                // path.
                if( this._BrowseType == BrowseType.Folder )
                {
                    dirPath = this._Path;
                }
                else if( Path.HasExtension( this._Path ) == false )
                {
                    dirPath = this._Path;
                }
                else
                {
                    dirPath = Path.GetDirectoryName( this._Path );
                }

                // Exceptions from the Path calls fall to the catch below and report false.
                return Directory.Exists( dirPath );
            }
            catch
            {
                // Just to protect against invalid filepaths.
                return false;
            }
        }
        //===========================================================
        private void tbPath_KeyPress( object sender, KeyPressEventArgs e )
        {
            // The same Return rule as in tbPath_KeyDown, applied to Return characters that reach
            // KeyPress.
            if( this._CreateDirectory != CreateDirectory.Never && this._BrowseType != BrowseType.Open &&
                e.KeyChar == (char)Keys.Return )
            {
                // Force the creation of the directory, because the user is 
                // looking to confirm!
                createDirPath( true );
            }
        }
        //===========================================================
        private void tbPath_KeyDown( object sender, KeyEventArgs e )
        {
            // The box accepts Tab, so without suppression Tab would insert a tab character. With
            // autocomplete on, Tab instead accepts the selected suggestion by moving the caret to
            // the end.
            if( this.mAutoComplete == true && e.KeyCode == Keys.Tab )
            {
                this.tbPath.SelectionStart = this.tbPath.Text.Length;
                this.tbPath.SelectionLength = 0;
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if( e.KeyCode == Keys.Return )
            {
                // The box is multiline and accepts Return, so suppression keeps a line break out
                // of the path.
                e.Handled = true;
                e.SuppressKeyPress = true;


                // Enter counts as confirmation, so creation is forced and the Ask prompt is
                // skipped.
                if( this._CreateDirectory != CreateDirectory.Never && this._BrowseType != BrowseType.Open )
                {
                    // Force the creation of the directory, because the user is 
                    // looking to confirm!
                    createDirPath( true );
                }

            }
            else
            {
                // Any other key records whether it was Backspace, for the TextChanged it may
                // cause; Tab and Return leave the flag unchanged.
                this.mDeletePressed = e.KeyCode == Keys.Back;
            }
        }
        //===========================================================
        #endregion
    }
}
