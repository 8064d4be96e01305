using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace SharedCodeGuiControls
{
    public partial class UCFileList : UserControl
    {
        private string mFileDescription;
        private string mFileFilter;
        private bool mProcessButtonEnable;
        private string mGroupBoxText;

        /// <summary>
        /// Filter for file open dialogs to find only the specified file type.
        /// The description only appears in the file dialog. Should have file extenstion in it, or else can
        /// show files that should not be there.
        /// </summary>
        [Category("Custom"), Description("Description of the file filter (ie. Excel (*.xls)")]
        public string _FileDescription
        {
            get { return mFileDescription; }
            set { mFileDescription = value; }
        }

        /// <summary>
        /// Filter associated with FileDescription.
        /// </summary>
        [Category("Custom"), Description("File filter (ie. *.xls).")]
        public string _FileFilter
        {
            get { return mFileFilter; }
            set { mFileFilter = value; }
        }

        /// <summary>
        /// Indicates whether to show the process button.
        /// </summary>
        [Category("Custom"), Description("Show the process button.")]
        public bool _ProcessButton
        {
            get { return pbProcess.Visible; }
            set { pbProcess.Visible = value; }
        }
        /// <summary>
        /// Text for the Process button.
        /// </summary>
        [Category("Custom"), Description("Text for the Process button.")]
        public string _ProcessButtonText
        {
            get { return pbProcess.Text; }
            set { pbProcess.Text = value; }
        }
        /// <summary>
        /// Indicates whether the button is enabled.
        /// </summary>
        [Category("Custom"), Description("Indicates whether the button is enabled.")]
        public bool _ProcessButtonEnable
        {
            // Returns the button's actual state, so it can read false for an empty list even after
            // being set true.
            get { return pbProcess.Enabled; }
            set 
            { 
                mProcessButtonEnable = value; 
                updateControls(); 
            }
        }
        /// <summary>
        /// Text for the group box.
        /// </summary>
        [Category("Custom"), Description("Text for the group box.")]
        public string _GroupBoxText 
        { 
            get { return mGroupBoxText; } 
            set 
            { 
                mGroupBoxText = value; 
                // At run time the text is applied in Load and by updateControls instead.
                if (DesignMode) gbFiles.Text = value;  
            } 
        }
        /// <summary>
        /// Log to write errors to.
        /// </summary>
        [Browsable(false)]
        public CLog log 
        {
            get { return mLog; }
            set { mLog = value; }
        }
        private CLog mLog;

        /// <summary>
        /// Delegate for method to call when files are added or removed from the list.
        /// </summary>
        public delegate void FileListChangedDelegate();
        /// <summary>
        /// Delegate for the method to call when the Process button is pressed.
        /// </summary>
        public delegate void ProcessButtonClickedDelegate();

        private CArrayList<string> mFiles;

        /// <summary>
        /// The full paths of the files specified.
        /// </summary>
        [Browsable(false)]
        public string[] files
        {
            // Null when the list is empty, not an empty array.
            get { return mFiles.getFixedArray(); }
        }
        /// <summary>
        /// The number of files specified.
        /// </summary>
        [Browsable(false)]
        public int fileCount
        {
            get { return mFiles.Count; }
        }
        /// <summary>
        /// Gets the File for the specified index.
        /// </summary>
        [Browsable(false)]
        public string this[int index]
        {
            get { return mFiles[index]; }
            set { mFiles[index] = value; }
        }

        private bool mRecurse;
        private bool mRecurseAsk;
        private bool mGuiMode;

        /// <summary>
        /// Event for when files are added or removed from the list.
        /// </summary>
        public event FileListChangedDelegate _FileListChanged;
        /// <summary>
        /// Event for when the Process button is pressed.
        /// </summary>
        public event ProcessButtonClickedDelegate _ProcessButtonClicked;

        /// <summary>
        /// Creates an empty UCFileList instance.
        /// </summary>
        public UCFileList()
        {
            InitializeComponent();
            mGuiMode = true;
            CDragDrop dd = new CDragDrop(listFiles, new CDragDrop._multipleFileDrop(filesAddFromDrop));
            mFiles = new CArrayList<string>();
            mProcessButtonEnable = true;
        }
        /// <summary>
        /// Creates a UCFileList instance from the specified args.
        /// </summary>
        /// <param name="fileType">Description of the file types (ie. Excel (*.xls).</param>
        /// <param name="fileExtension">File extension in the description (ie. *.xls).</param>
        /// <param name="dirPaths">Full paths to directories to include all files from.</param>
        /// <param name="recurseDirectories">Indicate whether any specified directories should include all files in any subdirectories.</param>
        /// <param name="searchPattern">Search pattern files in directories should be searched by.</param>
        /// <param name="filePaths">Full paths to individual files.</param>
        /// <param name="fileListPaths">Full paths to files that have lists of files from them.</param>
        /// <param name="log">Log component to write message to.</param>
        public UCFileList(string fileType, string fileExtension, string[] dirPaths, bool recurseDirectories, string searchPattern, string[] filePaths, string[] fileListPaths, CLog log)
        {
            // InitializeComponent is not called here, so every control stays null. That is why the
            // add and update paths check for null controls.
            mGuiMode = false;
            loadFiles(fileType, fileExtension, dirPaths, recurseDirectories, searchPattern, filePaths, fileListPaths, log);
        }

        private void UCFileList_Load(object sender, EventArgs e)
        {
            if (DesignMode && _GroupBoxText == null)
                _GroupBoxText = "Files:";
            gbFiles.Text = _GroupBoxText;

            // Bottom-aligns the Process button with the list, whose final height may differ from
            // the designer size.
            pbProcess.Top = listFiles.Bottom - pbProcess.Height;

            updateControls();
        }

        /// <summary>
        /// Loads the files specified into the list.
        /// </summary>
        /// <param name="fileType">Description of the file types (ie. Excel (*.xls).</param>
        /// <param name="fileExtension">File extension in the description (ie. *.xls).</param>
        /// <param name="dirPaths">Full paths to directories to include all files from.</param>
        /// <param name="recurseDirectories">Indicate whether any specified directories should include all files in any subdirectories.</param>
        /// <param name="searchPattern">Search pattern files in directories should be searched by.</param>
        /// <param name="filePaths">Full paths to individual files.</param>
        /// <param name="fileListPaths">Full paths to files that have lists of files from them.</param>
        /// <param name="log">Log component to write message to.</param>
        public void loadFiles(string fileType, string fileExtension, string[] dirPaths, bool recurseDirectories, string searchPattern, string[] filePaths, string[] fileListPaths, CLog log)
        {
            mFileDescription = fileType;
            mFileFilter = fileExtension;
            mLog = log;
            // Replaces the list, so files added before this call are dropped from mFiles.
            mFiles = new CArrayList<string>();
            if (listFiles != null)
                listFiles.Items.Clear();
            string[] curDir = new string[1];
            // Relative paths are made absolute against the working directory. "in\a.xls" under
            // "C:\work" becomes "C:\work\in\a.xls". The caller's arrays are rewritten in place.
            string currentWorkingDirectory = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar;
            int oldFilesCount = 0;
            if (dirPaths != null)
            {
                for (int i = 0; i < dirPaths.Length; i++)
                {
                    if (!Path.IsPathRooted(dirPaths[i]))
                        dirPaths[i] = currentWorkingDirectory + dirPaths[i];
                    // log must be non-null here; it is written before any check.
                    mLog.WriteLine("ADDING DIR: " + dirPaths[i]);
                    if (!Directory.Exists(dirPaths[i]))
                        throw (new Exception("Directory doesn't exist!"));
                    oldFilesCount = mFiles.Count;
                    curDir[0] = dirPaths[i];
                    // Once filled from the filter, the pattern is reused for every later folder.
                    if (searchPattern == null)
                        searchPattern = mFileFilter;
                    // Results go through filesAdd(string[]) with fromDirectory false, so any found
                    // path containing ".list" is expanded as a file list rather than added.
                    filesAdd(Directory.GetFiles(dirPaths[i], searchPattern, recurseDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly));
                    mLog.WriteLine("  FOUND " + (mFiles.Count - oldFilesCount) + " files.");
                }
            }
            if (filePaths != null)
            {
                for (int i = 0; i < filePaths.Length; i++)
                {
                    if (!Path.IsPathRooted(filePaths[i]))
                        filePaths[i] = currentWorkingDirectory + filePaths[i];
                    mLog.WriteLine("ADDING FILE: " + filePaths[i]);
                    if (!File.Exists(filePaths[i]))
                        throw (new Exception("File doesn't exist!"));
                    filesAdd(filePaths[i]);
                }
            }
            if (fileListPaths != null)
            {
                for (int i = 0; i < fileListPaths.Length; i++)
                {
                    if (!Path.IsPathRooted(fileListPaths[i]))
                        fileListPaths[i] = currentWorkingDirectory + fileListPaths[i];
                    mLog.WriteLine("ADDING FILE LIST: " + fileListPaths[i]);
                    if (!File.Exists(fileListPaths[i]))
                        throw (new Exception("File doesn't exist!"));
                    oldFilesCount = mFiles.Count;
                    fileListAdd(fileListPaths[i]);
                    mLog.WriteLine("  FOUND " + (mFiles.Count - oldFilesCount) + " files.");
                }
            }
        }

        private void pbRemove_Click(object sender, EventArgs e)
        {
            ListBox.SelectedIndexCollection selIndexes = listFiles.SelectedIndices;
            // Remove from the highest selected index down so the lower indices still to be removed
            // keep their positions. mFiles and listFiles.Items must stay index-aligned.
            for (int i = selIndexes.Count - 1; i >= 0; i--)
            {
                mFiles.RemoveAt(selIndexes[i]);
                listFiles.Items.RemoveAt(selIndexes[i]);
            }
            if (_FileListChanged != null)
                _FileListChanged();
            updateControls();
        }
        private void pbSelectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < listFiles.Items.Count; i++)
                listFiles.SetSelected(i, true);
        }
        private void pbAdd_Click(object sender, EventArgs e)
        {
            try
            {
                dialogFileOpen.Filter = mFileDescription + "|" + mFileFilter + "|All Files (*.*)|*.*";
                // Clears the designer default name so the dialog opens with an empty name box.
                dialogFileOpen.FileName = "";
                if (dialogFileOpen.ShowDialog(this) == DialogResult.OK)
                {
                    filesAdd(dialogFileOpen.FileNames);
                    if (_FileListChanged != null)
                        _FileListChanged();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred adding the file: " + ex.Message + "\r\n" + ex.StackTrace);
            }
        }
        private void filesAddFromDrop(string[] files)
        {
            CArrayList<string> sortedList = new CArrayList<string>();
            for (int i = 0; i < files.Length; i++)
                sortedList.Add(files[i]);
            // Dropped paths are sorted with the ArrayList default comparer before adding, so list
            // order does not depend on drop order.
            sortedList.Sort();
            // A drop always requests recursion, so dropping a folder with subfolders prompts in
            // GUI mode.
            filesAdd(sortedList.getFixedArray(), mFileFilter, true);
        }
        /// <summary>
        /// Adds the file specified to the list of files.
        /// </summary>
        /// <param name="files">Files to add.</param>
        public void filesAdd(string[] files)
        {
            filesAdd(files, mFileFilter, false);
        }
        /// <summary>
        /// Adds the files specified to the list of files, recursing depending on the boolean specified.
        /// </summary>
        /// <param name="files">Files to add.</param>
        /// <param name="searchPattern">Search pattern to use when finding files in directories.</param>
        /// <param name="recurse">Indicates whether to recurse through subdirectories.</param>
        public void filesAdd(string[] files, string searchPattern, bool recurse)
        {
            mRecurse = recurse;
            // Headless mode counts as already asked, so no message box is shown.
            mRecurseAsk = !mGuiMode;
            if (searchPattern == null)
                searchPattern = mFileFilter;
            filesAdd(files, false, searchPattern);
        }
        private void filesAdd(string[] files, bool fromDirectory, string searchPattern)
        {
            for (int i = 0; i < files.Length; i++)
            {
                if (Directory.Exists(files[i]))
                {
                    // In GUI mode the user is asked once per add call, on the first folder found
                    // inside a folder and only if recursion was requested (drops always request
                    // it). OK keeps recursing and Cancel stops it. Headless mode never asks
                    // because mRecurseAsk is already true.
                    if (fromDirectory && mRecurse && !mRecurseAsk)
                    {
                        mRecurse = MessageBox.Show(this, "Subdirectories have been found!\n\nRecurse through them?", this.Text,
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK;
                        mRecurseAsk = true;
                    }
                    // Files of a folder passed in directly are always added. Files of subfolders
                    // are added only while mRecurse holds.
                    if (!fromDirectory || mRecurse)
                        filesAdd(Directory.GetFiles(files[i], searchPattern), true, searchPattern);
                    if (mRecurse)
                        filesAdd(Directory.GetDirectories(files[i]), true, searchPattern);
                }
                else if (files[i].IndexOf(".list") != -1)
                {
                    // Paths found while walking folders are never read as lists. Only a path
                    // passed in directly is expanded. The ".list" test matches anywhere in the
                    // path, so "a.list.txt" counts too.
                    if (!fromDirectory)
                        fileListAdd(files[i]);
                }
                else
                    filesAdd(files[i]);
            }
        }
        private void filesAdd(string file)
        {
             mFiles.Add(file);
            updateControls();
            if (listFiles != null)
                listFiles.Items.Add(file.Substring(0, 3) 
                    + "..." + file.Substring(file.LastIndexOf(Path.DirectorySeparatorChar)));
            // A log with no file of its own is given the folder of the first file added.
            if (mLog != null && !mLog.hasFile && mFiles.Count == 1)
                mLog.path = Path.GetDirectoryName(file);
            if (mLog != null)
                mLog.WriteLine("  " + file, false);
            // Fires once per file, and the dialog path fires once more after the batch.
            if (_FileListChanged != null)
                _FileListChanged();
        }
        private void fileListAdd(string file)
        {
            StreamReader str = null;
            try
            {
                str = new StreamReader(file);
                while (str.Peek() != -1)
                {
                    string text = str.ReadLine();
                    // Blank lines are skipped.
                    if (text != "")
                    {
                        if (!Path.IsPathRooted(text))
                            text = Path.GetDirectoryName(file) + Path.DirectorySeparatorChar + text;
                        // A missing entry is logged and skipped rather than thrown, unlike in
                        // loadFiles. It is logged only when a log is set.
                        if (!File.Exists(text))
                        {
                            if (mLog != null)
                            {
                                mLog.WriteLine("  File doesn't exist.");
                                mLog.WriteLine("    " + text);
                            }
                            continue;
                        }
                        filesAdd(text);
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // The reader is closed whether the read ends normally or throws.
                if (str != null)
                    str.Close();
            }
        }

        private void updateControls()
        {
            if (gbFiles != null)
            {
                if (mGroupBoxText == null) mGroupBoxText = "Files:";
                bool hasColon = mGroupBoxText.EndsWith(":");
                string text = "";
                if (!hasColon) text = mGroupBoxText;
                else text = mGroupBoxText.Trim(':');
                // The count goes before a trailing colon, so "Files:" with 3 files shows
                // "Files(3):". With no files the text stays "Files:". Trim drops colons at both
                // ends.
                gbFiles.Text = text + (mFiles.Count > 0 ? "(" + mFiles.Count + ")" : "") + (hasColon ? ":" : "");
            }
            if (pbProcess != null)
                pbProcess.Enabled = mProcessButtonEnable && mFiles.Count > 0;
            if (pbSelectAll != null)
                pbSelectAll.Enabled = mFiles.Count > 0;
            if (pbRemove != null)
                pbRemove.Enabled = listFiles.SelectedIndices.Count > 0;
        }

        private void pbProcess_Click(object sender, EventArgs e)
        {
            if (_ProcessButtonClicked != null)
                _ProcessButtonClicked();
        }
        /// <summary>
        /// Sets the focus to the Process button.
        /// </summary>
        public void _ProcessButtonSetFocus()
        {
            pbProcess.Focus();
        }

        private void listFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateControls();
        }
    }


    /// <summary>
    /// CArrayList is an extension of the .NET ArrayList to avoid constantly casting,
    /// and provide methods for accesssing an array without exposing the underlying
    /// ArrayList handling (so you can derive from CArrayList).
    /// </summary>
    public class CArrayList<T> : System.Collections.ArrayList
    {
        /// <summary>
        /// Gets or sets the array item for the specified index.
        /// </summary>
        new public T this[int index]
        {
            get { return (T)base[index]; }
            set { base[index] = value; }
        }
        /// <summary>
        /// Adds a new item to the array without a cast.
        /// </summary>
        new public int Add(T item)
        {
            return base.Add(item);
        }

        /// <summary>
        /// Returns the underlying array in a type safe manner.
        /// </summary>
        public T[] getFixedArray()
        {
            // An empty list yields null, not an empty array.
            if (base.Count == 0) 
                return null;
            // A new array, so changes to it do not affect the list.
            T[] ret = new T[base.Count];
            for (int i = 0; i < base.Count; i++)
                ret[i] = (T)this[i];
            return ret;
        }
    }
}
