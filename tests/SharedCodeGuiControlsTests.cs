/*
 * Tests the SharedCodeGuiControls helpers. CLog writes log files, CTimer counts down and fires
 * callbacks, UCFileList gathers files from folders and list files, and CDragDrop filters dropped
 * files. UCPath, UCFileList and frmProgress are also run while hosted on a shown Form. DropTarget
 * makes the protected drag handlers callable without a real drag. Each test that touches disk
 * works in its own new temp folder from NewDir, which is not deleted afterwards.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SharedCodeGuiControls;
using Xunit;

namespace Tests
{
    public class SharedCodeGuiControlsTests
    {
        static string NewDir()
        {
            // A new GUID in the name keeps folders from separate runs and tests apart.
            string dir = Path.Combine(Path.GetTempPath(), "scgc_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void CLogWritesToAFileOrToAFolderOnClose()
        {
            string dir = NewDir();
            string file = Path.Combine(dir, "a.log");
            // With a path given, close leaves a start header, each line indented with one tab per
            // indent level, and a closing marker.
            var log = new CLog(file);
            log.indent = 1;
            log.WriteLine("line");
            log.close();
            string text = File.ReadAllText(file);
            Assert.StartsWith("---Starting Log:", text);
            Assert.Contains("\tline\r\n", text);
            Assert.Contains("---Closing Log:", text);

            // A bare name keeps the text in memory until close writes it into the folder in path.
            var memory = new CLog("b.log");
            memory.WriteLine("kept");
            // path has to be set before close, because that is the folder the buffered text is
            // written into.
            memory.path = dir;
            memory.close();
            Assert.Contains("kept", File.ReadAllText(Path.Combine(dir, "b.log")));
            // A closed log refuses further writes with its own exception type.
            Assert.Throws<CLog.ExceptionCLog>(() => memory.WriteLine("after close"));
        }

        [Fact]
        public void CTimerFiresOnceAndCountsDown()
        {
            var fired = new ManualResetEvent(false);
            var timer = new CTimer(o => fired.Set(), null, 0, Timeout.Infinite);
            // 90500 ms is 90 whole seconds, so the remaining time shows as 1:30 and nothing has
            // elapsed yet.
            timer.startTimer(90500);
            Assert.True(timer.running);
            Assert.Equal("1:30", timer.getTimeRemaining());
            Assert.Equal("00:00", timer.getTimeElapsed());
            timer.stopTimer();
            // Restarting with 10 ms lets the callback fire. After a short wait the timer no longer
            // reports running.
            timer.startTimer(10);
            Assert.True(fired.WaitOne(5000));
            Thread.Sleep(50);
            Assert.False(timer.running);
            // The monitor's callback gets the state it was created with.
            object state = null;
            var ticked = new ManualResetEvent(false);
            // The monitor callback is expected within the 5-second wait, though the countdown is
            // 60 s long.
            timer.monintorCreate(o => { state = o; ticked.Set(); }, "monitor");
            timer.startTimer(60000);
            Assert.True(ticked.WaitOne(5000));
            Assert.Equal("monitor", state);
            timer.Dispose();
        }

        [Fact]
        public void UCFileListLoadsFilesFoldersAndLists()
        {
            string dir = NewDir();
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "a.xml"), "");
            File.WriteAllText(Path.Combine(dir, "sub", "b.xml"), "");
            File.WriteAllText(Path.Combine(dir, "c.txt"), "");
            string list = Path.Combine(dir, "files.list");
            // The list holds one existing file, a blank line and a name that doesn't exist.
            File.WriteAllText(list, "c.txt\n\nmissing.txt\n");
            var log = new CLog(Path.Combine(dir, "load.log"));

            var files = new UCFileList("XML", "*.xml", new[] { dir }, true, null, null, new[] { list }, log);
            Assert.Equal(3, files.fileCount);
            Assert.Contains(Path.Combine(dir, "sub", "b.xml"), files.files);
            Assert.Contains(Path.Combine(dir, "c.txt"), files.files);

            // Without recursion, only a.xml in the top folder is found.
            var flat = new UCFileList("XML", "*.xml", new[] { dir }, false, null, null, null, log);
            Assert.Single(flat.files);
            // A folder that doesn't exist makes loadFiles throw.
            Assert.ThrowsAny<Exception>(() => flat.loadFiles("XML", "*.xml", new[] { Path.Combine(dir, "none") }, false, null, null, null, log));
        }

        class DropTarget : Panel
        {
            /// <summary>
            /// Calls the drop handler only when the enter handler left an effect other than None,
            /// as a real drag would.
            /// </summary>
            public DragEventArgs Drop(params string[] files)
            {
                var data = new DataObject(DataFormats.FileDrop, files);
                var e = new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
                OnDragEnter(e);
                if (e.Effect != DragDropEffects.None)
                    OnDragDrop(e);
                return e;
            }
        }

        [Fact]
        public void CDragDropFiltersByExtensionAndCount()
        {
            var target = new DropTarget();
            string[] got = null;
            var drop = new CDragDrop(target, (CDragDrop._multipleFileDrop)(f => got = f));
            drop.filterExtension = ".txt";
            drop.filterFileLimit = 2;
            // The extension check is case-sensitive, so a.TXT is refused.
            target.Drop("a.TXT");
            Assert.Null(got);
            // Three files exceed the limit of two, so the whole drop is refused.
            target.Drop("a.txt", "b.txt", "c.txt");
            Assert.Null(got);
            target.Drop("a.txt", "b.txt");
            Assert.Equal(new[] { "a.txt", "b.txt" }, got);

            var single = new DropTarget();
            string first = null;
            // With the single-file delegate, only the first dropped file is passed on.
            new CDragDrop(single, (CDragDrop._singleFileDrop)(f => first = f));
            single.Drop("x.doc", "y.doc");
            Assert.Equal("x.doc", first);
        }

        [Fact]
        public void ControlsOnAFormReportPathsProgressAndCancel()
        {
            string dir = NewDir();
            using (var form = new Form())
            {
                var path = new UCPath();
                var list = new UCFileList();
                form.Controls.Add(path);
                form.Controls.Add(list);
                // The form is shown so the controls have handles and behave as they do on screen.
                form.Show();
                string changed = null;
                // Setting _Path raises _PathChanged with the new path.
                path._PathChanged += p => changed = p;
                path._BrowseType = UCPath.BrowseType.Folder;
                path._Path = dir;
                Assert.Equal(dir, changed);
                Assert.True(path.Exists);
                // Save with a missing folder and the Always rule creates it.
                path._BrowseType = UCPath.BrowseType.Save;
                path._CreateDirectory = UCPath.CreateDirectory.Always;
                // With the Always rule, setting a save path creates the missing folder new.
                path._Path = Path.Combine(dir, "new", "out.txt");
                Assert.True(Directory.Exists(Path.Combine(dir, "new")));

                File.WriteAllText(Path.Combine(dir, "f.txt"), "");
                File.WriteAllText(Path.Combine(dir, "g.xml"), "");
                // A folder that can't be created, under a file, is reported in a message.
                bool shown = false;
                // The folder under a file can't be created and a message box opens. The timer
                // closes any other open form, so the assignment below can return.
                var closer = new System.Windows.Forms.Timer { Interval = 200 };
                closer.Tick += (s, e) =>
                {
                    foreach (Form open in new System.Collections.ArrayList(Application.OpenForms))
                        if (open != form) { shown = true; open.Close(); }
                };
                closer.Start();
                path._Path = Path.Combine(dir, "f.txt", "sub", "out.txt");
                closer.Stop();
                Assert.True(shown);
                // Only *.txt entries are taken from the folder, so g.xml is left out.
                list._FileFilter = "*.txt";
                list.filesAdd(new[] { dir });
                Assert.Equal(new[] { Path.Combine(dir, "f.txt") }, list.files);
                // A list's missing entry is skipped with no log set; the entries after it are added.
                File.WriteAllText(Path.Combine(dir, "more.list"), "missing.txt\ng.xml\n");
                // The list's missing entry is skipped. g.xml is then added even though the filter
                // is *.txt.
                list.filesAdd(new[] { Path.Combine(dir, "more.list") });
                Assert.Equal(new[] { Path.Combine(dir, "f.txt"), Path.Combine(dir, "g.xml") }, list.files);
                // loadFiles replaces the list, shown entries included.
                list.loadFiles("Text", "*.txt", new[] { dir }, false, null, null, null, new CLog(Path.Combine(dir, "load.log")));
                Assert.Equal(1, list.fileCount);
                Assert.Single(((ListBox)list.Controls.Find("listFiles", true)[0]).Items);

                var progress = new frmProgress(form, "Work", "header", "text", 3);
                progress.Show();
                // Two steps out of three gives 66%, the fraction cut down to a whole number.
                progress.increment(2, "h", "step");
                Assert.Equal("Work - 66%", progress.Text);
                Assert.False(progress.abort);
                var cancel = progress.Controls.Find("pbCancel", true);
                ((Button)cancel[0]).PerformClick();
                Assert.True(progress.abort);
                progress.Close();
            }
        }
    }
}
