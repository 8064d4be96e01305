/*
 * Tests three helpers from RequirementsAuthoringUIHelper: ProgressIndicator,
 * UIUtility.IsOrphanNode and UIUtility.IsDescendentOrSelfFocused. ProgressIndicator is given a
 * stub IUIHandler, and its progress calls are checked afterwards. IsOrphanNode is checked on XML
 * nodes that are attached, removed or never inserted. Focus is checked on a shown form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using RequirementsAuthoringUIHelper;
using Xunit;

namespace Tests
{
    // 013: the host application implements IUIHandler; this one records the progress calls.
    public class UIHelperTests
    {
        /// <summary>
        /// Only ProgressInit and ProgressSetValues1 add to Calls. Every other member returns null,
        /// false or DialogResult.OK and leaves no trace, so the assertions see only those two
        /// calls.
        /// </summary>
        class RecordingHandler : IUIHandler
        {
            /// <summary>
            /// Entries are kept in call order, and the test compares the whole list, so any extra,
            /// missing or reordered call fails.
            /// </summary>
            public List<string> Calls = new List<string>();
            public string GetAppTitle() { return "t"; }
            public string GetSaveFilePath(string a, string b) { return null; }
            public string GetSaveFilePath(string a, string b, params string[] c) { return null; }
            public string GetOpenFilePath(string a, params string[] b) { return null; }
            public void SetProgressStatusBar(bool a, string b, ProgressBarStyle c, int d, int e, int f) { }
            /// <summary>
            /// Builds entries such as "init Loading 0..2 0"; header, status and style are not
            /// recorded.
            /// </summary>
            public void ProgressInit(string title, string header, string status, ProgressBarStyle style, int min, int max, int value) { Calls.Add("init " + title + " " + min + ".." + max + " " + value); }
            /// <summary>
            /// Records only the value and max, for example "set 1/2".
            /// </summary>
            public void ProgressSetValues1(string header, string status, ProgressBarStyle style, int min, int max, int value) { Calls.Add("set " + value + "/" + max); }
            public void ProgressSetValues2(string header, string status, ProgressBarStyle style, int min, int max, int value) { }
            public void ProgressIdle() { }
            public void ProgressDispose() { }
            public void DisplayError(IWin32Window owner, string text, Exception ex) { }
            public void DisplayError(IWin32Window owner, string text, Exception ex, bool onlyDisplayForDebug) { }
            public void DisplayMessage(IWin32Window owner, string text) { }
            public DialogResult DisplayMessage(IWin32Window owner, string text, string caption, MessageBoxButtons b, MessageBoxIcon i) { return DialogResult.OK; }
            public DialogResult DisplayMessage(IWin32Window owner, string text, string caption, MessageBoxButtons b, MessageBoxIcon i, MessageBoxDefaultButton d) { return DialogResult.OK; }
            public void DisplayStatusBarMessage(string text) { }
            public ToolStripStatusLabel AddStatusBarMessage(string text) { return null; }
            public Control DefaultOwner { get { return null; } }
            public void OpenDocument(string path, params string[] args) { }
            public bool OnDragEnter(object sender, DragEventArgs e) { return false; }
            public bool OnDragDrop(object sender, DragEventArgs e) { return false; }
            public bool SimpleInput(string title, string prompt, string defaultValue, bool acceptDefaultValue, bool acceptEmptyString, bool acceptWhiteSpace, out string output) { output = null; return false; }
        }

        [Fact]
        public void ProgressIndicatorStepsFromZeroToMax()
        {
            var handler = new RecordingHandler();
            // The expected first entry shows that the constructor itself must call ProgressInit
            // with min 0, max 2 and value 0.
            var progress = new ProgressIndicator(handler, "Loading", 2);
            progress.Step();
            progress.Step();
            // Each Step moves the value up by one, 0 to 1 to 2, with one set call per step.
            Assert.Equal(new[] { "init Loading 0..2 0", "set 1/2", "set 2/2" }, handler.Calls);
        }

        [Fact]
        public void IsOrphanNodeTellsAttachedFromDetachedNodes()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<root><a><b>text</b></a></root>");
            XmlNode b = doc.SelectSingleNode("/root/a/b");
            // Both the root element and the text node inside b are reached through parents from
            // the document, so neither counts as an orphan.
            Assert.False(UIUtility.IsOrphanNode(doc.DocumentElement));
            Assert.False(UIUtility.IsOrphanNode(b.FirstChild));
            // RemoveChild returns the detached a. It still holds b, but it no longer has a parent
            // in the document.
            XmlNode a = doc.DocumentElement.RemoveChild(b.ParentNode);
            Assert.True(UIUtility.IsOrphanNode(a));
            // Nodes created by the document but never inserted are orphans, both elements and
            // text.
            Assert.True(UIUtility.IsOrphanNode(doc.CreateElement("c")));
            Assert.True(UIUtility.IsOrphanNode(doc.CreateTextNode("t")));
        }

        [Fact]
        public void IsDescendentOrSelfFocusedFindsAFocusedChild()
        {
            using (var form = new Form())
            {
                var box = new TextBox();
                var panel = new Panel();
                panel.Controls.Add(box);
                form.Controls.Add(panel);
                // The form is shown so its controls can take focus. DoEvents lets the focus
                // messages be handled before Focused is read.
                form.Show();
                // A null control gives false instead of throwing.
                Assert.False(UIUtility.IsDescendentOrSelfFocused(null));
                box.Focus();
                Application.DoEvents();
                Assert.True(box.Focused);
                // The panel itself is not focused, so true here comes from its focused child.
                Assert.True(UIUtility.IsDescendentOrSelfFocused(panel));
                Assert.False(UIUtility.IsDescendentOrSelfFocused(new Panel()));
            }
        }
    }
}
