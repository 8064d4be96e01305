/*
 * The constructor builds the menus, the fixed output and XML tabs, and one tab per configured
 * script, then labels everything through SetLanguage. Every menu item stores a text id, so a
 * language change relabels all of them and reloads the stylesheet names from XSLConfig. Opening a
 * file builds a fresh DDI and replaces ddi only on success. ShowDocument then refills the XML tab
 * and each script tab, and ShowStylesheet refills the output tab, all through Transform. ddi stays
 * null until the first open, which HasDocument and ShowStylesheet check. Settings.Default keeps
 * the Saxon choice and the language and is saved when the window closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GarlaVik.Properties;

namespace GarlaVik
{
    /// <summary>
    /// The main window: opens a DDI file, with the Dublin Core of an RDF file merged in, shows it
    /// through the stylesheets and script tabs of the configuration, saves their output and makes
    /// its PDF through FOP, in the language the user picks.
    /// </summary>
    public class Main : Form
    {
        /// <summary>
        /// Taken from the executable's path, so the xslt, fop and lang folders, the configuration
        /// and the help file are found beside the program whatever the current folder is.
        /// </summary>
        static readonly string programFolder = Path.GetDirectoryName(Application.ExecutablePath);
        // ProgressDialog appends the stylesheet's name to the XSLT folder and "\fop.bat" to the FOP folder.
        readonly string xsltFolder = Path.Combine(programFolder, "xslt") + Path.DirectorySeparatorChar;
        readonly string fopFolder = Path.Combine(programFolder, "fop");
        readonly XSLConfig config = new XSLConfig(Path.Combine(programFolder, "XSLConfig.txt"));
        /// <summary>
        /// Null until the first successful Open; the Saxon handler, ShowStylesheet and HasDocument
        /// check it before use.
        /// </summary>
        DDI ddi;
        string currentLanguage;
        Language languageProvider;

        readonly MenuStrip menu = new MenuStrip();
        readonly ListBox stylesheets = new ListBox();
        readonly TabControl tabs = new TabControl();
        readonly TabPage outputTab;
        readonly TabPage xmlTab;
        // The script tabs the configuration shows; each one's Tag is its stylesheet.
        readonly List<TabPage> scriptTabs = new List<TabPage>();
        // The menu items, each with the id of its text in the language file as its Tag.
        readonly List<ToolStripMenuItem> menuItems = new List<ToolStripMenuItem>();
        readonly ToolStripMenuItem languageMenu;

        public Main(KeyboardMsgFilter kmf)
        {
            Text = "GarlaVik";
            ClientSize = new Size(900, 600);

            // Text ids 1 to 12 are numbered in creation order, and every item stays without text
            // until SetLanguage runs.
            ToolStripMenuItem fileMenu = MenuItem(menu.Items, 1, null);
            // ShortcutKeyDisplayString only shows the text; Ctrl+O itself is handled by the
            // KeyPressed handler further down.
            MenuItem(fileMenu.DropDownItems, 2, delegate { OpenFile(false); }).ShortcutKeyDisplayString = "Ctrl+O";
            MenuItem(fileMenu.DropDownItems, 3, delegate { OpenFile(true); });
            MenuItem(fileMenu.DropDownItems, 4, delegate { SaveOutput(); });
            MenuItem(fileMenu.DropDownItems, 5, delegate { MakePdf(); });
            MenuItem(fileMenu.DropDownItems, 6, delegate { Close(); });
            ToolStripMenuItem optionsMenu = MenuItem(menu.Items, 7, null);
            ToolStripMenuItem saxonItem = MenuItem(optionsMenu.DropDownItems, 8, null);
            saxonItem.CheckOnClick = true;
            saxonItem.Checked = Settings.Default.UseSaxon;
            // The setting changes even with no document open; with one open, the flag is copied
            // into it and every tab is transformed again.
            saxonItem.CheckedChanged += delegate
            {
                Settings.Default.UseSaxon = saxonItem.Checked;
                if (ddi != null)
                {
                    ddi.useSaxon = saxonItem.Checked;
                    ShowDocument();
                }
            };
            languageMenu = MenuItem(optionsMenu.DropDownItems, 9, null);
            foreach (string file in Directory.GetFiles(Path.Combine(programFolder, "lang"), "*.txt"))
            {
                string code = Path.GetFileNameWithoutExtension(file);
                // code is declared inside the loop, so each delegate captures its own language.
                languageMenu.DropDownItems.Add(code, null, delegate { SetLanguage(code); });
            }
            ToolStripMenuItem helpMenu = MenuItem(menu.Items, 10, null);
            MenuItem(helpMenu.DropDownItems, 11, delegate { ShowHelp(); });
            MenuItem(helpMenu.DropDownItems, 12, delegate { MessageBox.Show(this, config.getDescription(currentLanguage), Text); });

            outputTab = TextTab();
            xmlTab = TextTab();
            foreach (string script in config.getTargetScripts())
            {
                // Entries must have the form name=stylesheet. For example, "Summary = summary.xsl"
                // gives the tab text "Summary" and the Tag "summary.xsl".
                string[] nameAndStylesheet = script.Split('=');
                string name = nameAndStylesheet[0].Trim();
                if (config.DisplayScriptTab(name))
                {
                    TabPage tab = TextTab();
                    tab.Text = name;
                    tab.Tag = nameAndStylesheet[1].Trim();
                    scriptTabs.Add(tab);
                }
            }
            tabs.Dock = DockStyle.Fill;
            stylesheets.Dock = DockStyle.Left;
            stylesheets.Width = 220;
            stylesheets.SelectedIndexChanged += delegate { ShowStylesheet(); };
            // Docking is laid out from the last-added control back: the menu takes the top, the
            // list takes the left, and the Fill tabs take what remains.
            Controls.Add(tabs);
            Controls.Add(stylesheets);
            Controls.Add(menu);
            MainMenuStrip = menu;

            // Runs after every item and tab exists, because it labels them and fills the
            // stylesheet list.
            SetLanguage(Settings.Default.Language);

            // Ctrl+O opens a file while this window, not one of its dialogs, can take the focus (a modal
            // dialog disables the window until it closes).
            kmf.KeyPressed += delegate(object source, string keyVal)
            {
                // Ctrl must be the only modifier. BeginInvoke queues OpenFile on the window's
                // thread, so it runs after this handler returns.
                if (keyVal == "O" && ModifierKeys == Keys.Control && CanFocus)
                {
                    BeginInvoke((MethodInvoker)delegate { OpenFile(false); });
                }
            };
            FormClosed += delegate { Settings.Default.Save(); };
        }

        /// <summary>
        /// Opens the DDI file args[0] once the window shows, with the Dublin Core of the RDF file
        /// args[1] when given.
        /// </summary>
        public Main(string[] args, KeyboardMsgFilter kmf)
            : this(kmf)
        {
            // The caller must pass at least one argument. Opening on Shown lets any error box
            // appear over a visible window.
            Shown += delegate { Open(args[0], args.Length > 1 ? args[1] : null); };
        }

        ToolStripMenuItem MenuItem(ToolStripItemCollection parent, int textId, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Tag = textId;
            if (click != null)
            {
                item.Click += click;
            }
            parent.Add(item);
            menuItems.Add(item);
            return item;
        }

        TabPage TextTab()
        {
            TextBox text = new TextBox();
            text.Multiline = true;
            text.ReadOnly = true;
            text.ScrollBars = ScrollBars.Both;
            text.Font = new Font(FontFamily.GenericMonospace, 9);
            text.Dock = DockStyle.Fill;
            TabPage tab = new TabPage();
            tab.Controls.Add(text);
            tabs.TabPages.Add(tab);
            return tab;
        }

        void SetLanguage(string language)
        {
            currentLanguage = language;
            Settings.Default.Language = language;
            languageProvider = new Language(language);
            foreach (ToolStripMenuItem item in menuItems)
            {
                item.Text = languageProvider.Text((int)item.Tag);
            }
            foreach (ToolStripMenuItem item in languageMenu.DropDownItems)
            {
                item.Checked = item.Text == language;
            }
            outputTab.Text = languageProvider.Text(13);
            xmlTab.Text = languageProvider.Text(14);

            // The index is kept across the reload, so every language must list the same
            // stylesheets in the same order. Restoring it raises SelectedIndexChanged and
            // transforms the output again.
            int selected = stylesheets.SelectedIndex;
            stylesheets.Items.Clear();
            stylesheets.Items.AddRange(config.getXSLFriendlynames(language).ToArray());
            stylesheets.SelectedIndex = selected;
        }

        void OpenFile(bool withDublinCore)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = languageProvider.Text(15);
            if (dialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            string rdfPath = null;
            // Cancelling the second dialog cancels the whole open.
            if (withDublinCore)
            {
                OpenFileDialog rdfDialog = new OpenFileDialog();
                rdfDialog.Filter = languageProvider.Text(16);
                if (rdfDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                rdfPath = rdfDialog.FileName;
            }
            Open(dialog.FileName, rdfPath);
        }

        /// <summary>
        /// Opens a DDI file; one that fails keeps the open document and shows why.
        /// </summary>
        void Open(string path, string rdfPath)
        {
            DDI opened = new DDI();
            opened.useSaxon = Settings.Default.UseSaxon;
            try
            {
                // A false return carries its reason in lastErrorMessage, and an IOException
                // carries it in its message. Any other exception leaves this method.
                if (!opened.Open(path, rdfPath))
                {
                    MessageBox.Show(this, opened.lastErrorMessage, path);
                    return;
                }
            }
            catch (IOException ex)
            {
                MessageBox.Show(this, ex.Message, path);
                return;
            }
            ddi = opened;
            ShowDocument();
        }

        void ShowDocument()
        {
            Text = "GarlaVik - " + ddi.Title;
            // Controls[0] is the TextBox that TextTab put on each tab.
            xmlTab.Controls[0].Text = ddi.ddiText;
            foreach (TabPage tab in scriptTabs)
            {
                tab.Controls[0].Text = Transform(xsltFolder + tab.Tag, null);
            }
            ShowStylesheet();
        }

        void ShowStylesheet()
        {
            int index = stylesheets.SelectedIndex;
            if (ddi != null && index >= 0)
            {
                // The list index is also the stylesheet's index in the configuration.
                outputTab.Controls[0].Text = Transform(xsltFolder + config.getXSLfilename(index), config.getXSLParameters(index));
                tabs.SelectedTab = outputTab;
            }
        }

        /// <summary>
        /// The output of a stylesheet, or why it failed: Saxon writes its errors into the output,
        /// System.Xml throws them.
        /// </summary>
        string Transform(string xsltPath, Hashtable parameters)
        {
            try
            {
                return ddi.TransformToString(xsltPath, parameters);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        bool HasDocument()
        {
            if (ddi == null)
            {
                MessageBox.Show(this, languageProvider.Text(18), Text);
            }
            return ddi != null;
        }

        /// <summary>
        /// Saves the output of the script tab shown, else of the stylesheet picked.
        /// </summary>
        void SaveOutput()
        {
            int index = stylesheets.SelectedIndex;
            // With the XML tab shown or no stylesheet picked, nothing is saved, but the XML tab
            // with a stylesheet picked saves that stylesheet's output.
            if (!HasDocument() || (!scriptTabs.Contains(tabs.SelectedTab) && index < 0))
            {
                return;
            }
            SaveFileDialog dialog = new SaveFileDialog();
            if (dialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            try
            {
                if (scriptTabs.Contains(tabs.SelectedTab))
                {
                    ddi.TransformToFile(xsltFolder + tabs.SelectedTab.Tag, null, dialog.FileName);
                }
                else
                {
                    ddi.TransformToFile(xsltFolder + config.getXSLfilename(index), config.getXSLParameters(index), dialog.FileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, dialog.FileName);
            }
        }

        void MakePdf()
        {
            if (!HasDocument())
            {
                return;
            }
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = languageProvider.Text(17);
            if (dialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            // The values go in this order: the PDF path, the XSLT folder, the FOP folder, null,
            // the document and the language. Reordering changes what ProgressDialog finds at each
            // position.
            ProgressDialog progress = new ProgressDialog(new ArrayList { dialog.FileName, xsltFolder, fopFolder, null, ddi, currentLanguage });
            progress.Location = new Point(Left + 40, Top + 80);
            progress.ShowDialog(this);
        }

        void ShowHelp()
        {
            try
            {
                // The help file is named in the configuration relative to the program folder, and
                // any failure to open it is shown.
                ProcessUtility.Open(Path.Combine(programFolder, config.getHelpFile()));
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text);
            }
        }
    }
}
