/*
 * Lets a Windows Forms control accept files dragged onto it and passes the dropped paths to a
 * delegate supplied by the caller. Construction sets AllowDrop and hooks DragEnter and DragDrop on
 * the control. DragEnter shows the copy cursor only if the whole drag passes the optional count
 * and extension filters. DragDrop then passes either the full path array or just the first path,
 * depending on which constructor was used.
 */
using System.Windows.Forms;

namespace SharedCodeGuiControls
{
    public class CDragDrop
    {
        Control mControl;

        /// <summary>
        /// The constructors set exactly one of these and leave the other null; DragDrop uses
        /// whichever is set to decide how to call back.
        /// </summary>
        _multipleFileDrop mMultipleFileDropEvent;
        _singleFileDrop mSingleFileDropEvent;

        string mFilterExtension;
        /// <summary>
        /// Zero means no limit on how many files may be dragged at once.
        /// </summary>
        int mFilterFileLimit;         

        public delegate void _multipleFileDrop(string[] files);
        public delegate void _singleFileDrop(string file);

        public string filterExtension
        {
            get
            {
                return mFilterExtension;
            }
            set
            {
                mFilterExtension = value;
            }
        }

        public int filterFileLimit
        {
            get
            {
                return mFilterFileLimit;
            }
            set
            {
                mFilterFileLimit = value;
            }
        }

        public CDragDrop(Control c, _multipleFileDrop function)
        {
            mControl = c;
            mMultipleFileDropEvent = function;
            mSingleFileDropEvent = null;
            init();
        }

        public CDragDrop(Control c, _singleFileDrop function)
        {
            mControl = c;
            mMultipleFileDropEvent = null;
            mSingleFileDropEvent = function;
            init();
        }

        private void init()
        {
            mControl.AllowDrop = true;
            mControl.DragEnter += new DragEventHandler(mControl_DragEnter);
            mControl.DragDrop += new DragEventHandler(mControl_DragDrop);

            // Filters start disabled and are reset here, so set filterFileLimit and
            // filterExtension after construction.
            mFilterFileLimit = 0;
            mFilterExtension = null;
        }

        void mControl_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

                // check the amount of files
                if((mFilterFileLimit > 0) && (files.Length > mFilterFileLimit))
                {
                    // For example, with a limit of 2, dragging three files leaves the effect at
                    // None and the drop is refused.
                    return;
                }
                
                // check the extentions
                if (mFilterExtension != null)
                {
                    for (int i = 0; i < files.Length; ++i)
                    {
                        // Path.GetExtension returns the extension with its leading dot, and the
                        // comparison is exact and case-sensitive. So a filter of ".txt" rejects
                        // "a.TXT", a filter of "txt" rejects every file, and a single mismatch
                        // refuses the whole set.
                        if (System.IO.Path.GetExtension(files[i]) != mFilterExtension)
                        {
                            return;
                        }
                    }
                }

                e.Effect = DragDropEffects.Copy;
            }
            

        }

        void mControl_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                // The filters are not checked again here, and any exception thrown by the callback
                // is swallowed.
                try
                {
                    if (mMultipleFileDropEvent != null)
                    {
                        mMultipleFileDropEvent(files);
                    }
                    else if (mSingleFileDropEvent != null && files.Length > 0)
                    {
                        // Only the first path reaches a single-file callback; any other paths in
                        // the drop are ignored.
                        mSingleFileDropEvent(files[0]);
                    }
                }
                catch 
                {
                }
            }
        }

    }
}
