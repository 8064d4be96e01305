/*
 * Keeps one process-wide logger that writes timestamped lines to a per-session text file under the
 * local application data folder, echoes them to the console, and raises NewLogEntry for each
 * write. startLogging should run first: it fixes the application name that getTmpFileRoot caches
 * and builds the singleton. Any static write before that makes getSingleton create one named
 * "xxx". Every static write overload ends in writeLogLine_, which holds the instance lock while
 * appending to the file and to the in-memory list of Event entries.
 */
using System;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Threading;

namespace SyteLio.ErrorReporting
{
	public class Logging
	{
		public delegate void NewLogEntryEventHandler(object sender, NewLogEntryEventArgs e);

		/// <summary>
		/// Raised synchronously on the caller's thread, before the entry is locked, stored or
		/// written.
		/// </summary>
		public event NewLogEntryEventHandler NewLogEntry;

		protected virtual void OnNewLogEntry(NewLogEntryEventArgs e) 
		{
			// Check if event has been hooked; if not do nothing.
			if (NewLogEntry != null) 
			{            
				// Execute event handers.
				NewLogEntry(this, e);
			}
		}
	
		/// <summary>
		/// Sets appName_ before anything reaches getTmpFileRoot, so the cached root includes it.
		/// The discarded getLogFileName result only serves to create the logs folder.
		/// </summary>
		public static void startLogging(string appName, string version)
		{
			appName_ = appName;
			getLogFileName(appName);
			singleton_ = new Logging(appName);
			writeLogLine("All times in UTC");
			writeLogLine(appName + " version " + version);
			writeLogLine(LogLvl.Event, "application started", null, null);
			deleteOldLogs();
		}

		public static void writeLogLine(LogLvl logLvl, string line, string details, Exception ex)
		{
			getSingleton().writeLogLine_(logLvl, line, details, ex);
		}

		/// <summary>
		/// writes output both to the console via Console.WriteLine and to a log file
		/// </summary>
		/// <param name="details">string to be logged</param>
		public static void writeLogLine(string details)
		{
			getSingleton().writeLogLine_(LogLvl.Debug, null, details, null);
		}

		public static void writeLogLine(Exception ex)
		{
			getSingleton().writeLogLine_(LogLvl.Debug, null, null, ex);
		}

		public static ArrayList getLogEntries()
		{
			return getSingleton().getLogEntries_();
		}
		/// <summary>
		/// Logging.getLogFileName
		/// </summary>
		// returns full path ending in .txt
		// creates path if necessary
		public static string getLogFileName(string appname)
		{
			// Each call stamps the name with DateTime.Now, so two calls can return names that
			// differ by milliseconds.
			string fileName = getTmpFileRoot()
				+ "logs/"
				+ time2fileName(DateTime.Now)
				+ ".txt";
			createParentDirs(fileName);
			return fileName;
		}

		public static void closeAndRenameLogFile()
		{
			if(singleton_!=null)
				singleton_.closeAndRenameLogFile_(appName_);
		}

		// clean up old log files
		public static void deleteOldLogs()
		{
			ArrayList fileList = listFilesRec(getTmpFileRoot()
				+ "logs",
				"*.txt");
			foreach (string fileName in fileList)
			{
				FileInfo fi = new FileInfo(fileName);
				TimeSpan timeDiff = DateTime.Now - fi.LastWriteTime;
				// Only files last written more than 7 days ago are removed; the current session's
				// file is recent and survives.
				if (timeDiff.TotalDays > 7)
					File.Delete(fileName);
			}
		}

		public static Logging getSingleton()
		{
			if (singleton_ == null)
			{
				// Fallback used when nothing called startLogging first.
				singleton_ = new Logging("xxx");
			}
			return singleton_;
		}

		private ArrayList logEntries_ = new ArrayList();
		//logWriter_ == null -->writeLogLine just writes to Trace
		//thought this would be a way to halt logging
		private Logging(string appName)
		{
			createParentDirs(getLogFileName(appName));
			bool success=false;
			int nTrys=0;
			// Makes up to five attempts. Each name is recomputed from the clock, and attempts
			// after the first append "_retry" and the attempt count after ".txt". If all five
			// fail, logWriter_ stays null and writes go to Trace only.
			while (!success && nTrys<5)
			{
				try
				{
					if (nTrys==0)
					{
						logWriter_ = new StreamWriter(getLogFileName(appName));
						success = true;
					}
					else
					{
						logWriter_ = new StreamWriter(getLogFileName(appName)
							+"_retry"+nTrys);
						success = true;
					}
				}
				catch (Exception ex)
				{
					++nTrys;
					Thread.Sleep(100);
					Console.WriteLine(ex.ToString());
				}
			}
			appName_ = appName;
			deleteOldLogs();
		}


		// logs the string by writing it to all the desired progress monitors
		private void writeLogLine_(LogLvl logLvl, string line, string details, Exception ex)
		{
			// Handlers receive only details and the exception, not line or level.
			OnNewLogEntry(new NewLogEntryEventArgs(details, ex));
			if (line!=null)
				Console.WriteLine(line);
			if (details!=null)
				Console.WriteLine(details);
			try
			{
				if (ex!=null)
					Console.WriteLine(ex.ToString());
			}
			catch (Exception ex_)
			{
				Console.WriteLine(ex_.ToString());
			}
			lock(this)
			{
				DateTime t = DateTime.UtcNow;
				// Only Event entries are kept for getLogEntries. Debug, the lower enum value,
				// reaches only the console and the file.
				if (logLvl>=LogLvl.Event)
                {
					LogEntry e = new LogEntry();
					e.lvl = logLvl;
					e.time = t;
					e.message = line;
					e.details = details;
					e.ex = ex;
					logEntries_.Add(e);
				}
				if (logWriter_ == null)
                {
					// Without a file only line reaches Trace, so calls carrying just details or an
					// exception pass null here.
					Trace.WriteLine(line);
					return;
				}
				else
                {
                    // Hour is unpadded, minutes and seconds pad to two digits, and milliseconds
                    // pad to three. For example, 9:05:07.042 is written as "9:05:07:042" after the
                    // date.
                    logWriter_.Write(t.ToShortDateString() + " " + t.Hour + ":"
						+ (t.Minute < 10 ? "0" : "") + t.Minute + ":"
						+ (t.Second < 10 ? "0" : "") + t.Second + ":"
						+ (t.Millisecond < 100 ? "0" : "")
						+ (t.Millisecond < 10 ? "0" : "") + t.Millisecond);
				}
				logWriter_.Write(" ");
				logWriter_.Write(logLvl.ToString());
				if (line!=null)
                {
					logWriter_.Write(" ");
					logWriter_.Write(line);
				}
				if (details!=null)
                {
					logWriter_.Write(" ");
					logWriter_.Write(details);
				}
				if (ex!=null)
                {
					logWriter_.Write(" ");
					logWriter_.Write(ex.ToString());
				}
				logWriter_.Write(Environment.NewLine);
				// Flushing after every line keeps the file complete even if it is never closed.
				logWriter_.Flush();
			}
		}

		private ArrayList getLogEntries_()
		{
			ArrayList l;
			lock(this)
			{
				// A shallow copy taken under the lock gives callers a snapshot they can enumerate
				// while logging continues.
				l = (ArrayList)logEntries_.Clone();
			}
			return l;
		}

		private void closeAndRenameLogFile_(string appName)
		{
			lock(this)
			{
				if (logWriter_!=null)
				{
					string nameFrom = ((FileStream)logWriter_.BaseStream).Name;
					logWriter_.Close();
					// With the writer cleared, later lines go to Trace instead of the closed file.
					logWriter_=null;
					string nameTo =nameFrom+"_"+time2fileName(DateTime.Now);
					File.Move(nameFrom, nameTo);
				}
			}
		}

		// {x:\Documents and Settings\{user}\Local Settings\Application Data\{AppName}\
		public static string getTmpFileRoot()
		{
			// Computed once and cached, so later changes to appName_ do not move the root.
			if (tmpFileRoot_==null)
				tmpFileRoot_ = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
					+ "\\"
					+ appName_+ "\\";
			return tmpFileRoot_;
		}

		// creates all the parent directories of a fileName
		// does nothing if the parent directory already exists
		public static void createParentDirs(string fileName)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(fileName));
		}

		// returns an ArrayList of file names as strings
		public static ArrayList listFilesRec(string rootDir, string fileName)
		{
			ArrayList list = new ArrayList();
			if (!Directory.Exists(rootDir))
				return list;
			ArrayList dirStack = new ArrayList();
			dirStack.Add(rootDir);
			while (dirStack.Count>0)
			{
				// The list is used as a stack, so directories are walked depth-first without
				// recursion.
				string curDir=(string)dirStack[dirStack.Count-1];
				dirStack.RemoveAt(dirStack.Count-1);
				string [] fileArray = Directory.GetFiles(curDir, fileName);
				foreach (string curFileName in fileArray)
					list.Add(curFileName);
				string [] dirArray = Directory.GetDirectories(curDir, @"*");
				foreach (string curDir1 in dirArray)
					dirStack.Add(curDir1);
			}
			return list;
		}

		// converts a DateTime into a filename string
		// this will mess up if there is ever two logging sessions
		// in the same millisecond
		public static string time2fileName(DateTime t)
		{
			// No field is padded: month 3, day 5, 14:07:09.042 gives "m3d5h14m7s9ms42" after the
			// year part.
			return "y" + t.Year + "m" + t.Month + "d" + t.Day
				+ "h" + t.Hour + "m" + t.Minute + "s" + t.Second
				+ "ms" + t.Millisecond;
		}

		public static void DeleteFileIfExists(string file)
		{
			if (File.Exists(file))
			{
				File.Delete(file);
			}
		}

		private StreamWriter logWriter_;
		private static string appName_;
		private static string tmpFileRoot_;

		private static Logging singleton_;
	}
}
