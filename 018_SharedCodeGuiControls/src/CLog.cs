/*
 * Writes indented text lines to a log, optionally echoing each write to the console. A rooted path
 * sends output straight to that file, while any other path (or none) buffers everything in memory
 * and keeps the path as a file name. The WriteLine overloads add indentation and all pass through
 * Write. close must be called last: it writes a closing banner, then either closes the file or
 * copies the memory buffer to a file if path has by then been set to an existing directory. After
 * close, every write throws ExceptionCLog.
 */
using System;

namespace SharedCodeGuiControls
{
    public class CLog
    {
        /// <summary>
        /// Thrown by Write once close has set the writer to null; Message returns the text given to
        /// the constructor.
        /// </summary>
        public class ExceptionCLog : System.Exception 
        {
            String mMessage;
            public ExceptionCLog(String msg)
            {
                mMessage = msg;
            }
            public override string Message
            {
                get
                {
                    return mMessage;
                }
            }
        }

        #region Variable Declarations

        /// <summary>
        /// Either a file writer or a writer over a MemoryStream; close sets it to null, which is
        /// what Write checks.
        /// </summary>
        System.IO.StreamWriter mLog; //log file handle

        private String mFileName;
        private String mPath;
        /// <summary>
        /// True only when the constructor got a rooted path and opened a real file.
        /// </summary>
        private bool mHasFile;

        private bool mPrintToConsole;

        /// <summary>
        /// Depth in levels; each level expands to mIndentNumCharsPerIndent copies of mIndentChar,
        /// by default one tab.
        /// </summary>
        int mIndent;
        char mIndentChar;
        int mIndentNumCharsPerIndent;
        #endregion

        #region Variable Access

        /// <summary>
        /// For a memory-backed log this starts as the bare file name; set it to an existing
        /// directory before close so the buffer is saved as that directory plus the name.
        /// </summary>
        public String path
        {
            get
            {
                return mPath;
            }
            set
            {
                mPath = value;
            }
        }
        public bool hasFile
        {
            get
            {
                return mHasFile;
            }
        }

        public bool printToConsole
        {
            get
            {
                return mPrintToConsole;
            }
            set
            {
                mPrintToConsole = value;
            }
        }

        public int indent
        {
            get
            {
                return mIndent;
            }
            set
            {
                mIndent = value;
            }
        }
        public char indentChar
        {
            get
            {
                return mIndentChar;
            }
            set
            {
                mIndentChar = value;
            }
        }
        public int indentNumCharsPerIndent
        {
            get
            {
                return mIndentNumCharsPerIndent;
            }
            set
            {
                mIndentNumCharsPerIndent = value;
            }
        }
        #endregion

        #region Public Helper Functions

        public CLog()
            : this(null)
        {
        }
        public CLog(String path)
            : this(path, false)
        {
        }
        public CLog(String path, bool printToConsole)
            : this(path, printToConsole, false)
        {
        }
        /// <summary>
        /// IsPathRooted is false for a relative name such as "run.log", so that case is buffered in
        /// memory; append only affects a rooted path, where it keeps existing file content.
        /// </summary>
        public CLog(String path, bool printToConsole, bool append)
        {
            mPath = path;

            if (System.IO.Path.IsPathRooted(path))
            {
                mHasFile = true;
                mLog = new System.IO.StreamWriter(path, append);
            }
            else
            {
                mHasFile = false;
                mFileName = path;
                mLog = new System.IO.StreamWriter(new System.IO.MemoryStream());
            }

            mPrintToConsole = printToConsole;

            mIndent = 0;
            mIndentChar = '\t';
            mIndentNumCharsPerIndent = 1;

            // On append, a blank line separates this session's banner from earlier content.
            if (append)
            {
                WriteLine();
            }
            // The start banner is never echoed to the console, whatever printToConsole says.
            WriteLine("---Starting Log: " + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToLongTimeString(), false);
            WriteLine("");
        }
        #endregion

        #region Public Input/Output/Manipulation Functions

        public void close()
        {
            // Indent is reset so the closing banner starts at column zero.
            mIndent = 0;
            WriteLine();
            WriteLine("---Closing Log: " + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToLongTimeString(), false);
            if (mHasFile)
            {
                mLog.Close();
            }
            else if(mPath != null)
            {//If it has a file name but not path, it is a memory stream. Create the file for the memory stream.
                // Flush pushes the writer's buffered text into the MemoryStream before it is read
                // back.
                mLog.Flush();
                // If the directory is missing, the buffered text is dropped when the writer closes
                // below.
                if (System.IO.Directory.Exists(mPath))
                {
                    System.IO.StreamReader log = new System.IO.StreamReader(mLog.BaseStream);
                    // The writer left the position at the end, so without this rewind ReadToEnd
                    // would return nothing.
                    log.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
                    
                    // "C:\logs" has its last separator at index 2, below 6, so one is added;
                    // "C:\logs\" is left as is.
                    if (mPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) < mPath.Length - 1)
                    {
                        mPath += System.IO.Path.DirectorySeparatorChar;
                    }
                    mPath += mFileName;

                    System.IO.File.WriteAllText(mPath, log.ReadToEnd());
                }
            }
            mLog.Close();
            mLog = null;
        }

        public void WriteLine()
        {
            WriteLine("");
        }
        public void WriteLine(String line)
        {
            WriteLine(line, mPrintToConsole);
        }
        public void WriteLine(String line, bool printToConsole)
        {
            WriteLine(line, printToConsole, 0);
        }
        public void WriteLine(String line, bool printToConsole, int indentAddition)
        {
            // Prefix length is (indent + indentAddition) * indentNumCharsPerIndent: indent 2,
            // addition 1, four spaces per level gives 12 spaces. A negative total makes the String
            // constructor throw.
            Write(new System.String(mIndentChar, (mIndent + indentAddition)*mIndentNumCharsPerIndent) + line + "\r\n", printToConsole);
        }
        
        public void Write(String line)
        {
            Write(line, mPrintToConsole);
        }
        /// <summary>
        /// No indent or line ending is added here; text goes to the log first, then to the console
        /// if asked.
        /// </summary>
        public void Write(String line, bool printToConsole)
        {
            if (mLog == null)
            {
                throw new ExceptionCLog("File reference is invalid.");
            }
            mLog.Write(line);
            if (printToConsole)
            {
                Console.Write(line);
            }
        }
        #endregion
    }

}
