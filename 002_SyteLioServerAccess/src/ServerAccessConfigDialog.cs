/*
 * Shows a login dialog that collects user name, password and domain, lets the user pick a server
 * configuration, and checks the credentials against a JobControl web service before handing out a
 * ServerAccess. The Server, CustomerDisplayName, Login, Password and Domain setters take
 * '*'-separated lists and prepend three fixed entries, and the combo box selection indexes them
 * all. OK, Enter or doOk run credentialVerifier, which tries two URL layouts and records the one
 * that works. On success it saves login, domain and server index in the current user's registry,
 * which the setters read back on the next start.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using EvnoRex.ConfigurationManager;
using System.Net;
using Microsoft.Win32;

using SyteLio.ErrorReporting;

namespace SyteLio.ServerAccess
{
    public class ServerAccessConfigDialog : Form
    {
        /// <summary>
        /// Department ids listed under the customer, filled on the first GetDepartmentSetIDs call
        /// and returned from then on.
        /// </summary>
        private ObjectId [] departmentSetId_;

        private ObjectId[] transcriberSetId_ = new ObjectId[0];
        private string[] transcriberSetIdDesc_ = new string[0];

        private System.Windows.Forms.Label                    label1;
        /// <summary>
        /// Defaults to 180000 and is only stored and returned through UpdateFrequency in this
        /// class.
        /// </summary>
        private int                                           UpdateFrequency_ = 180000;

        private Janus.Windows.UI.Tab.UITab                    uiTab1;
        private Janus.Windows.UI.Tab.UITabPage                uiTabPage1;
        private Janus.Windows.EditControls.UIButton           okBtn_;
        private Janus.Windows.EditControls.UIButton           cancelBtn_;
        private System.Windows.Forms.PictureBox                pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TextBox message;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label domainLabel;

        /// <summary>
        /// Replaced by setPassword and by every credentialVerifier run. It is null until one of
        /// those has run.
        /// </summary>
        private ServerAccess serverAccess_;
        /// <summary>
        /// Customer id text, looked up lazily on the first Customer read and kept afterwards.
        /// </summary>
        private string customer_;
        private System.Windows.Forms.Label LabelLogin;
        private System.Windows.Forms.TextBox txtLogin;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.ComboBox cmbServerSelector;
        private System.Windows.Forms.TextBox txtDomain;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// The following arrays are parallel per-configuration lists indexed by
        /// SelectedConfiguration. After their setters run, slots 0 to 2 belong to the fixed servers
        /// and caller entries start at 3, so callers must give each setter the same number of '*'
        /// items in the same order.
        /// </summary>
        private string[] server_ = new string[0];
        private string[] domain_ = new string[0];
        private string[] customerDisplayName_ = new string[0];
        private string[] userName_ = new string[0];
        private string[] passwords_ = new string[0];
        private string[] reportingURL_ = new string[0];
        private string[] accountJobDefs_ = new string[0];

        /// <summary>
        /// Shared instance handed out by getSingleton; the constructor is private, so this is the
        /// only way to get one.
        /// </summary>
        private static ServerAccessConfigDialog singleton_;

        /// <summary>
        /// Write-only; it shows or hides the login label and text box together.
        /// </summary>
        public bool LoginNameVisible
        {
            set
            {
                LabelLogin.Visible = value;
                txtLogin.Visible = value;
            }
        }

        /// <summary>
        /// Index into the parallel arrays. It is 0 while the combo box is still empty, otherwise
        /// the current selection.
        /// </summary>
        private int SelectedConfiguration
        {
            get
            {
                if (cmbServerSelector.Items.Count == 0) return 0;
                return cmbServerSelector.SelectedIndex;
            }
        }


        public int SelectedServerIndex
        {
            get { return cmbServerSelector.SelectedIndex; }
            set { cmbServerSelector.SelectedIndex = value;  }
        }

        /// <summary>
        /// The URL of the selected configuration, trimmed. It is concatenated directly with path
        /// segments in credentialVerifier, so it is expected to end with a slash.
        /// </summary>
        public string Server
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                if (server_.Length == 0)
                    return "";

                return server_[SelectedConfiguration].Trim();
            }

            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (value != null)
                    server_ = value.Split('*');
                else
                    server_ = new string[1]{""};
                
                ArrayList HelpArray = new ArrayList();
                
                HelpArray.Add("https://Production.cds.example/");
                HelpArray.Add("https://Integration.cds.example/"); 
                HelpArray.Add("https://Demo.cds.example/");    

                try
                {
                    if (value != null)
                        HelpArray.AddRange(server_);
                }
                catch { }

                server_ = (string[])HelpArray.ToArray(typeof(string));

                // Recomputes whether OK can be enabled, since the selected server may now be
                // non-empty.
                updateButtons();
            }
        }

        public int UpdateFrequency
        {
            get { return UpdateFrequency_; }
            set { UpdateFrequency_ = value; }
        }

        /// <summary>
        /// Optional reporting address per configuration, split on '*'. No fixed entries are
        /// prepended here; the split items are indexed by the selection as they are.
        /// </summary>
        public string ReportingURL
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // A null list and an empty list both read as "", which makes UseReporting false.
                if (reportingURL_ == null) return "";
                if (reportingURL_.Length == 0) return "";

                return reportingURL_[SelectedConfiguration].Trim();
            }
            
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (value == null) {
                    reportingURL_=null;
                    return;
                }
                reportingURL_=value.Split('*');
            }
        }

        /// <summary>
        /// Reading returns whatever is in the domain text box, not the stored list entry.
        /// </summary>
        public string Domain
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return txtDomain.Text;
            }
            
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                // The value must not be null, because Split is called on it directly.
                domain_ = value.Split('*');
                ArrayList HelpArray1 = new ArrayList();
                string test;
                try
                {
                    // If the registry key or value is missing, OpenSubKey returns null or GetValue
                    // returns null. The first case throws inside the try and the catch falls back
                    // to "".
                    RegistryKey baseKey = Registry.CurrentUser;
                    RegistryKey systemKey = baseKey.OpenSubKey(@"Software\WelreVan\EvnoRex_Console");
                    test = (string)systemKey.GetValue("domain");
                }
                catch { test = "";}
                // The remembered domain fills the three fixed slots, so switching between fixed
                // servers keeps it.
                HelpArray1.Add(test);
                
                HelpArray1.Add(test); 
                HelpArray1.Add(test);    

                try
                {
                    HelpArray1.AddRange(domain_);
                }
                catch { }

                domain_ = (string[])HelpArray1.ToArray(typeof(string));

               
                // Slot 0 is the first fixed server, so the box starts with the remembered domain,
                // or "" if none was saved.
                txtDomain.Text = domain_[0].Trim();
                updateButtons();
            }
        }

        /// <summary>
        /// Besides storing names, the setter fills the server combo box and restores the last used
        /// selection. The getter returns the display name of the current choice.
        /// </summary>
        public string CustomerDisplayName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                if (customerDisplayName_.Length == 0) return "";
                return customerDisplayName_[SelectedConfiguration].Trim();
            }
            
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (value != null)
                    customerDisplayName_ = value.Split('*');
                else
                    customerDisplayName_ = new string[]{""};

                
                // The three fixed names line up with the three fixed server URLs prepended in the
                // Server setter.
                ArrayList HelpArray = new ArrayList();
                
                HelpArray.Add("Production");
                HelpArray.Add("Integration"); 
                HelpArray.Add("Demo");    

                try
                {
                    if (value != null)
                        HelpArray.AddRange(customerDisplayName_);
                }
                catch { }

                customerDisplayName_ = (string[])HelpArray.ToArray(typeof(string));

                // Items are appended without clearing the combo box, so each call adds another
                // full set.
                foreach (string sel in customerDisplayName_)
                {
                    cmbServerSelector.Items.Add(sel.Trim());
                }

                int iDefaultSelectedIndex = 0;
                try
                {
                    RegistryKey baseKey = Registry.CurrentUser;
                    RegistryKey systemKey = baseKey.OpenSubKey(@"Software\WelreVan\EvnoRex_Console");
                    // The stored value must be an integer; a missing key or value makes the cast
                    // or the call throw, and the catch falls back to 0.
                    iDefaultSelectedIndex = (int)systemKey.GetValue("serverIndex");
                   
                }
                catch { iDefaultSelectedIndex = 0;}
                finally
                {
                    // An index past the last item, for example a saved 4 when only four items
                    // exist, falls back to 0. Setting SelectedIndex raises SelectedIndexChanged,
                    // which may copy that configuration's credentials into the text boxes.
                    if (iDefaultSelectedIndex > cmbServerSelector.Items.Count - 1)
                    {
                        iDefaultSelectedIndex = 0;
                    }
                    cmbServerSelector.SelectedIndex = iDefaultSelectedIndex;
                }
            }
        }

        /// <summary>
        /// Reading returns the login text box contents; the setter fills the per-configuration user
        /// list and shows slot 0.
        /// </summary>
        public string Login
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return txtLogin.Text;
            }
            
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                // The value must not be null. Slots 0 to 2 get the remembered user name from the
                // registry, or "" when none is stored.
                userName_ = value.Split('*');

                ArrayList HelpArray = new ArrayList();
                string test;
                try
                {
                    RegistryKey baseKey = Registry.CurrentUser;
                    RegistryKey systemKey = baseKey.OpenSubKey(@"Software\WelreVan\EvnoRex_Console");
                    test = (string)systemKey.GetValue("username");
                }
                catch { test = ""; }
                HelpArray.Add(test);
                HelpArray.Add(test); 
                HelpArray.Add(test);    

                try
                {
                    HelpArray.AddRange(userName_);
                }
                catch { }

                userName_ = (string[])HelpArray.ToArray(typeof(string));

                txtLogin.Text = userName_[0].Trim();
                updateButtons();
            }
        }

        /// <summary>
        /// Only the typed text is returned. Passwords come from the caller's list and are never
        /// read from the registry.
        /// </summary>
        public string Password
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return txtPassword.Text;
            }
            
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                passwords_ = value.Split('*');
                ArrayList HelpArray = new ArrayList();
                // The fixed servers start with blank passwords, so the user must type one for
                // them.
                HelpArray.Add("");
                HelpArray.Add("");
                HelpArray.Add("");      
                try
                {
                    HelpArray.AddRange(passwords_);
                }
                catch { }

                passwords_ = (string[])HelpArray.ToArray(typeof(string));

                txtPassword.Text = passwords_[0].Trim();
                updateButtons();
            }
        }



        /// <summary>
        /// Needs a ServerAccess on the shared instance, normally set by a successful
        /// credentialVerifier run or by setPassword.
        /// </summary>
        public string Customer
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                if (customer_ == null)
                {
                    try
                    {
                        ServerAccess access = getSingleton().getServerAccess();
                        ServiceCatalogServiceCache scsc = access.getServiceCatalog();
                        ObjectId companyObjectId = scsc.getCompanyObjectId();
                        customer_ = ObjectIdTools.toString( companyObjectId );
                    }
                    catch (Exception e)
                    {
                        // Any failure in the catalog lookup is rethrown with the typed login in
                        // the message and the cause kept as the inner exception. customer_ stays
                        // null, so the next read tries again.
                        throw new Exception("An error occurred while looking up '" + 
                            txtLogin.Text + "' on the selected server", e);
                    }
                }

                return customer_;
            }
        }

        public bool UseReporting
        {
            get { return ReportingURL.Length > 0; }
        }

        /// <summary>
        /// The catalog is asked only once; later calls return the same array, even if the login
        /// changes afterwards.
        /// </summary>
        public ObjectId [] GetDepartmentSetIDs()
        {
            if (departmentSetId_ == null)
            {
                ServerAccess access = getSingleton().getServerAccess();
                ServiceCatalogServiceCache scsc = access.getServiceCatalog();
                departmentSetId_ = 
                    scsc.listServicesBelow("Department", 
                        ObjectIdTools.construct(this.Customer));
            }

            return departmentSetId_; 
        }

        private ServerAccessConfigDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The Expect100Continue setting is read from configuration, defaulting to false.
            // ServicePointManager applies it process-wide to later HTTP requests.
            System.Net.ServicePointManager.Expect100Continue = Convert.ToBoolean(ConfigReader.GetValue("Expect100Continue", "False"));

            serverAccess_ = null;
            
            updateButtons();
            // Starts polling to move focus to the login box once the form can accept it; see
            // timer1_Tick.
            timer1.Enabled = true;
        }

        private ServerAccess newServerAccessFromTextBoxValues()
        {
            // Built from the typed login, password and domain plus the selected server URL.
            return new ServerAccess(txtLogin.Text, txtPassword.Text, Server, txtDomain.Text);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerAccessConfigDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.txtLogin = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.uiTab1 = new Janus.Windows.UI.Tab.UITab();
            this.uiTabPage1 = new Janus.Windows.UI.Tab.UITabPage();
            this.txtDomain = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.LabelLogin = new System.Windows.Forms.Label();
            this.domainLabel = new System.Windows.Forms.Label();
            this.cmbServerSelector = new System.Windows.Forms.ComboBox();
            this.message = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cancelBtn_ = new Janus.Windows.EditControls.UIButton();
            this.okBtn_ = new Janus.Windows.EditControls.UIButton();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.uiTab1)).BeginInit();
            this.uiTab1.SuspendLayout();
            this.uiTabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(16, 92);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 16);
            this.label1.TabIndex = 0;
            this.label1.Tag = "98";
            this.label1.Text = "Password:";
            // 
            // txtLogin
            // 
            this.txtLogin.Location = new System.Drawing.Point(72, 64);
            this.txtLogin.Name = "txtLogin";
            this.txtLogin.Size = new System.Drawing.Size(128, 20);
            this.txtLogin.TabIndex = 0;
            this.txtLogin.TextChanged += new System.EventHandler(this.textboxes_TextChanged);
            this.txtLogin.KeyPress += new KeyPressEventHandler(TextBoxPassword_KeyPress);
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(72, 88);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(128, 20);
            this.txtPassword.TabIndex = 1;
            this.txtPassword.TextChanged += new System.EventHandler(this.textboxes_TextChanged);
            this.txtPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(TextBoxPassword_KeyPress);
            // 
            // uiTab1
            // 
            this.uiTab1.Controls.Add(this.uiTabPage1);
            this.uiTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiTab1.Location = new System.Drawing.Point(0, 0);
            this.uiTab1.Name = "uiTab1";
            this.uiTab1.ShowTabs = false;
            this.uiTab1.Size = new System.Drawing.Size(332, 221);
            this.uiTab1.TabIndex = 11;
            this.uiTab1.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.uiTabPage1});
            this.uiTab1.TabStop = false;
            this.uiTab1.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.VS2005;
            // 
            // uiTabPage1
            // 
            this.uiTabPage1.Controls.Add(this.txtDomain);
            this.uiTabPage1.Controls.Add(this.label2);
            this.uiTabPage1.Controls.Add(this.LabelLogin);
            this.uiTabPage1.Controls.Add(this.domainLabel);
            this.uiTabPage1.Controls.Add(this.cmbServerSelector);
            this.uiTabPage1.Controls.Add(this.message);
            this.uiTabPage1.Controls.Add(this.panel1);
            this.uiTabPage1.Controls.Add(this.cancelBtn_);
            this.uiTabPage1.Controls.Add(this.okBtn_);
            this.uiTabPage1.Controls.Add(this.txtPassword);
            this.uiTabPage1.Controls.Add(this.label1);
            this.uiTabPage1.Controls.Add(this.txtLogin);
            this.uiTabPage1.Location = new System.Drawing.Point(1, 1);
            this.uiTabPage1.Name = "uiTabPage1";
            this.uiTabPage1.Size = new System.Drawing.Size(330, 219);
            this.uiTabPage1.TabIndex = 0;
            this.uiTabPage1.Text = "New Tab";
            // 
            // txtDomain
            // 
            this.txtDomain.Location = new System.Drawing.Point(72, 112);
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new System.Drawing.Size(128, 20);
            this.txtDomain.TabIndex = 2;
            this.txtDomain.TextChanged += new System.EventHandler(this.textboxes_TextChanged);
            this.txtDomain.KeyPress += new System.Windows.Forms.KeyPressEventHandler(TextBoxPassword_KeyPress);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(16, 116);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 16);
            this.label2.TabIndex = 104;
            this.label2.Tag = "98";
            this.label2.Text = "Domain:";
            // 
            // LabelLogin
            // 
            this.LabelLogin.BackColor = System.Drawing.Color.Transparent;
            this.LabelLogin.Location = new System.Drawing.Point(16, 68);
            this.LabelLogin.Name = "LabelLogin";
            this.LabelLogin.Size = new System.Drawing.Size(56, 16);
            this.LabelLogin.TabIndex = 103;
            this.LabelLogin.Tag = "98";
            this.LabelLogin.Text = "Login:";
            // 
            // domainLabel
            // 
            this.domainLabel.BackColor = System.Drawing.Color.Transparent;
            this.domainLabel.Location = new System.Drawing.Point(16, 140);
            this.domainLabel.Name = "domainLabel";
            this.domainLabel.Size = new System.Drawing.Size(52, 16);
            this.domainLabel.TabIndex = 102;
            this.domainLabel.Text = "Server:";
            // 
            // cmbServerSelector
            // 
            this.cmbServerSelector.Location = new System.Drawing.Point(72, 136);
            this.cmbServerSelector.Name = "cmbServerSelector";
            this.cmbServerSelector.Size = new System.Drawing.Size(128, 21);
            this.cmbServerSelector.TabIndex = 3;
            this.cmbServerSelector.SelectedIndexChanged += new System.EventHandler(this.cmbServerSelector_SelectedIndexChanged);
            this.cmbServerSelector.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.domainSelector_KeyPress);
            this.cmbServerSelector.KeyUp += new System.Windows.Forms.KeyEventHandler(this.domainSelector_KeyUp);
            // 
            // message
            // 
            this.message.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.message.Location = new System.Drawing.Point(0, 171);
            this.message.Multiline = true;
            this.message.Name = "message";
            this.message.ReadOnly = true;
            this.message.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.message.Size = new System.Drawing.Size(330, 48);
            this.message.TabIndex = 7;
            this.message.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(330, 48);
            this.panel1.TabIndex = 15;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(104, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(144, 32);
            this.pictureBox1.TabIndex = 14;
            this.pictureBox1.TabStop = false;
            // 
            // cancelBtn_
            // 
            this.cancelBtn_.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn_.Location = new System.Drawing.Point(216, 88);
            this.cancelBtn_.Name = "cancelBtn";
            this.cancelBtn_.TabIndex = 5;
            this.cancelBtn_.Text = "Cancel";
            this.cancelBtn_.Size = new System.Drawing.Size(104, 20);
            this.cancelBtn_.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.cancelBtn_.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // okBtn_
            // 
            this.okBtn_.Location = new System.Drawing.Point(216, 64);
            this.okBtn_.Name = "okBtn";
            this.okBtn_.TabIndex = 4;
            this.okBtn_.Text = "OK";
            this.okBtn_.Size = new System.Drawing.Size(104, 20);
            this.okBtn_.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.okBtn_.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ServerAccessConfigDialog
            // 
            this.AcceptButton = this.okBtn_;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelBtn_;
            this.ClientSize = new System.Drawing.Size(332, 221);
            this.ControlBox = false;
            this.Controls.Add(this.uiTab1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(340, 220);
            this.Name = "ServerAccessConfigDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "User Login";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.uiTab1)).EndInit();
            this.uiTab1.ResumeLayout(false);
            this.uiTabPage1.ResumeLayout(false);
            this.uiTabPage1.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Creates the dialog on first use and returns the same instance on every call afterwards.
        /// </summary>
        public static ServerAccessConfigDialog getSingleton()
        {
            if ( singleton_ == null )
            {
                singleton_ = new ServerAccessConfigDialog();
            }
            return singleton_;
        }

        public ServerAccess getServerAccess()
        {
            return serverAccess_;
        }

        /// <summary>
        /// Verifies the typed credentials by calling getServiceVersion on the JobControl service
        /// and returns true only on success. It re-enables the inputs that doOkInternal disabled
        /// and writes the outcome into the message box. On success it sets DialogResult to OK.
        /// </summary>
        public bool credentialVerifier()
        {
            Exception exception = null;
            try
            {
                // A login equal to the domain text is refused when the server URL matches one of
                // the two markers, before any network call is made.
                if (txtLogin.Text==Domain)
                {
                    if (Server.IndexOf("production") > -1 || Server.IndexOf("integration") > 1)
                    {
                        EvnoRex.Controls.TopMostOkMessageBox topMostDialog = new EvnoRex.Controls.TopMostOkMessageBox();
                        topMostDialog.Text = "Invalid Login";
                        topMostDialog.Message = "The B2B account can't be used for login into the Client Tools";
                        topMostDialog.ShowDialog();
                        // These are the controls doOkInternal disabled, so they must be re-enabled
                        // on this early return.
                        okBtn_.Enabled = true;
                        cancelBtn_.Enabled = true;
                        this.txtLogin.Enabled = true;
                        return false;
                    }
                }
                message.Text = "Connecting to server ...";
                // Forces a repaint so the status shows during the blocking network calls that
                // follow.
                message.Update();

                ServerAccess newServerAccess = newServerAccessFromTextBoxValues();
               
                DateTime firstTime = DateTime.Now;
              
                try 
                {
                    ErrorUtil.ReportSilentMsg( Server + "cds/services/JobControl?ID=" + txtDomain.Text);
                    WSJobControlImplService server = 
                        new WSJobControlImplService(Server + "cds/services/JobControl?ID=" + txtDomain.Text);
                    server.Credentials = new NetworkCredential(txtLogin.Text, txtPassword.Text);
                    server.PreAuthenticate = true;
                    // The timeout comes from the "Timeout" setting. The default is 3000 here and
                    // 10000 in the later attempts, but a configured value applies to all of them.
                    server.Timeout = Convert.ToInt32(ConfigReader.GetValue("Timeout", "3000"));
					newServerAccess.setServiceVersion(server.getServiceVersion());

                    // urlStyle is static on ServerAccess, so the layout that answers here applies
                    // to every ServerAccess from now on.
                    ServerAccess.urlStyle = ServerAccess.URLStyle.NEW;
                    ErrorUtil.ReportSilentMsg("Check for new URL style SUCEEDED.");

                } 
                catch (Exception oldEx)
                {
                    ErrorUtil.ReportSilentMsg("Check for new URL style FAILED.");
                    ErrorUtil.ReportException(oldEx);
                    try
                    {
                        ErrorUtil.ReportSilentMsg(Server + txtDomain.Text + "/services/JobControl");
                        WSJobControlImplService server = 
                            new WSJobControlImplService(Server + txtDomain.Text + "/services/JobControl");
                        server.Credentials = new NetworkCredential(txtLogin.Text, txtPassword.Text);
                        server.PreAuthenticate = true;
                        server.Timeout = Convert.ToInt32(ConfigReader.GetValue("Timeout", "10000"));
					    newServerAccess.setServiceVersion(server.getServiceVersion());
						
                        ServerAccess.urlStyle = ServerAccess.URLStyle.OLD;
                        ErrorUtil.ReportSilentMsg("Check for old URL style SUCEEDED.");
                    } 
                    catch (Exception newEx)
                    {
                        ErrorUtil.ReportSilentMsg("Check for old URL style FAILED.");
						ErrorUtil.ReportException(newEx);
                        // When both attempts fail, this chooses which error to report. If both are
                        // not WebExceptions, the second attempt's error is reported.
                        if (oldEx is WebException && newEx is WebException)
                        {
                            WebException oldWEx = (WebException)oldEx;
                            WebException newWEx = (WebException)newEx;

                        // A 401 from the new layout combined with a 404 from the old one reports
                        // the 401. The new layout was reached, so the credentials are what failed.
                        if(((oldWEx.Message.Contains("401"))  && (newWEx.Message.Contains("404"))))
                            {
                                exception = oldEx;
                            }
                            else if (oldWEx.Status == WebExceptionStatus.Timeout  &&  newWEx.Status == WebExceptionStatus.Timeout)
                            {
                                // If both attempts timed out, the new layout is tried once more,
                                // with the larger default timeout.
                                try 
                                {
                                    ErrorUtil.ReportSilentMsg(Server + "cds/services/JobControl?ID=" + txtDomain.Text);
                                    WSJobControlImplService server = 
                                    new WSJobControlImplService(Server + "cds/services/JobControl?ID=" + txtDomain.Text);
                                    server.Credentials = new NetworkCredential(txtLogin.Text, txtPassword.Text);
                                    server.PreAuthenticate = true;
                                    server.Timeout = Convert.ToInt32(ConfigReader.GetValue("Timeout", "10000"));
					                newServerAccess.setServiceVersion(server.getServiceVersion());

                                    ServerAccess.urlStyle = ServerAccess.URLStyle.NEW;
                                    ErrorUtil.ReportSilentMsg("Check for new URL style SUCEEDED.");

                                } 
                                catch (Exception ntOutOldMethod)
                                {
                                    ErrorUtil.ReportSilentMsg("Check for new URL style failed again." + (exception is WebException));
                                    exception = ntOutOldMethod;
                                }
                            }
                            else
                            {
                                exception = newEx;
                            }
                        }
                        else
                        {
                            exception = newEx;
                        }
                    }
                }
               
                // Logs the typed login and domain that were used for verification.
                ErrorUtil.ReportSilentMsg("User " + txtLogin.Text + "@" + txtDomain.Text);
                DateTime secondTime = DateTime.Now;

                TimeSpan span = secondTime - firstTime;
                ErrorUtil.ReportSilentMsg("time to verify credentials: " + span);

                // Set once the attempts above finish, whether or not one of them succeeded;
                // getServerAccess then returns this object.
                serverAccess_ = newServerAccess;

            }
            catch (Exception e )
            {
                // Catches anything thrown outside the nested attempts, for example by the
                // constructor call or the logging calls.
                ErrorUtil.ReportSilentException(e);
                exception = e;
            }

            // Appends the server, domain and user to the status text. The failure branch below
            // replaces the whole text.
            message.Text += "  [Server=" + Server;
            message.Text += " Domain=" + Domain;
            message.Text += " User=" + Login + "]";
            message.Update();
            message.Select(0, 0);

            okBtn_.Enabled      = true;
            cancelBtn_.Enabled  = true;
            this.txtLogin.Enabled = true;

            this.txtPassword.Enabled = true;

            if(exception != null)
            {
                // The form is hidden while the error is reported and shown again afterwards.
                this.Visible = false;
                 if (exception is WebException)
                {
                    WebException wex = (WebException)exception;
                    // DNS failure means the server name could not be resolved. A protocol error,
                    // such as an HTTP 401, is reported as bad credentials. Any other status is
                    // shown by name.
                    if (wex.Status == WebExceptionStatus.NameResolutionFailure)
                    {
                        ErrorUtil.ReportError("Server not found. You may have lost network connection, or typed the wrong server name (Details: " + exception.Message + ")");
                        message.Text ="Server not found. You may have lost network connection, or typed the wrong server name (Details: " + exception.Message + ")";
                    }
                    else if (wex.Status ==  WebExceptionStatus.ProtocolError)
                    {
                        ErrorUtil.ReportError("Wrong login or password or domain. (Details: " + exception.Message + ")");
                        message.Text ="Wrong login or password or domain. (Details: " + exception.Message + ")";
                    }
                    else
                    {
                        ErrorUtil.ReportError("Connection problem" + wex.Status.ToString());
                        message.Text = "Connection problem (" + wex.Status.ToString() + ")";
                    }
                }
                else
                {
                    message.Text = "Login failedReason:" + exception.Message;
                    ErrorUtil.ReportError("Failed to connect to server. (Details: " + exception.Message + ")");
                }
                this.Visible = true;
            }
            else
            {
                message.Text = "Login was successful";
                // Setting DialogResult on a modally shown form closes it and returns OK to the
                // ShowDialog caller.
                DialogResult = DialogResult.OK;
                try
                {
                    RegistryKey baseKey = Registry.CurrentUser;
                    // CreateSubKey opens the key, creating it if needed. The three values written
                    // here are what the Domain, Login and CustomerDisplayName setters read on the
                    // next start. The password is not stored.
                    RegistryKey systemKey = baseKey.CreateSubKey(@"Software\WelreVan\EvnoRex_Console");
                    systemKey.SetValue("username", txtLogin.Text);
                    systemKey.SetValue("domain", txtDomain.Text);
                    systemKey.SetValue("serverIndex", cmbServerSelector.SelectedIndex);
                    
                }
                catch (Exception e) { ErrorUtil.ReportSilentException(e); }
                return true;
            }
            return false;
        }

        public void setLogin(String s)
        {
            txtLogin.Text = s;
        }

        public void setPassword(String s)
        {
            txtPassword.Text = s;
            // Rebuilds serverAccess_ from the current text boxes without contacting the server.
            // Call it after the login, server and domain are set, because their current values are
            // what get used.
            serverAccess_ = newServerAccessFromTextBoxValues();
        }

        public void setServer(String s)
        {
            // Goes through the Server setter, so the three fixed URLs are prepended again.
            Server = s;
        }

        public void setDomain(String s)
        {
            // Goes through the Domain setter, which resets the text box to slot 0 (the remembered
            // domain).
            Domain = s;
        }

        public String getLogin()
        {
            return txtLogin.Text;
        }

        public String getPassword()
        {
            return txtPassword.Text;
        }

        public String getServer()
        {
            return Server;
        }

        public String getDomain()
        {
            return Domain;
        }

        #region File: ServerAccessConfigDialog.cs  Class: ServerAccessConfigDialog
        private void okBtn_Click(object sender, System.EventArgs e)
        {
            doOkInternal();          
        }

        public String getMessage()
        {
            return message.Text;
        }

        /// <summary>
        /// Runs the verification for a caller that does not show the dialog. The form is kept
        /// hidden before and after, even though the failure path in credentialVerifier shows it for
        /// a moment.
        /// </summary>
        public bool doOk()
        {
            this.Visible = false;
            bool result = doOkInternal();
            this.Visible = false;
            return result;
        }


        /// <summary>
        /// Disables OK, Cancel, login and password so the same verification cannot start twice;
        /// credentialVerifier enables them again on every path it returns through.
        /// </summary>
        private bool doOkInternal()
        {
           
            okBtn_.Enabled          = false;
            cancelBtn_.Enabled      = false;
            this.txtLogin.Enabled   = false;

           
            this.txtPassword.Enabled   = false;

            return credentialVerifier();
        }

        private void cancelBtn_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult closes a modal dialog with Cancel; serverAccess_ keeps whatever
            // value it had.
            ErrorUtil.ReportSilentMsg("logged canceled by User");
            DialogResult = DialogResult.Cancel;
        }
        #endregion

        

        /// <summary>
        /// Handles key presses in the login, password and domain boxes. KeyPress fires before the
        /// character reaches the text, so this updateButtons call sees the old text; TextChanged
        /// corrects it afterwards. Enter starts the login only if OK is already enabled.
        /// </summary>
        private void TextBoxPassword_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            updateButtons();
            if (e.KeyChar=='\r' && okBtn_.Enabled==true)
                doOkInternal();
        }
        /// <summary>
        /// OK is enabled only when login, password, server URL and domain are all non-blank after
        /// trimming. Whitespace-only input counts as empty.
        /// </summary>
        private void updateButtons()
        {
            if  ((txtLogin.Text.Trim().Length      > 0) &&
                 (txtPassword.Text.Trim().Length      > 0) &&
                 (Server.Trim().Length > 0) && (txtDomain.Text.Trim().Length > 0))
            {
               
                okBtn_.Enabled      = true;
            }
            else
            {
                okBtn_.Enabled      = false;
            }
        }

        /// <summary>
        /// Focus returns false until the control can take focus, for example before the form is
        /// shown, so the timer keeps retrying at its default interval and stops after the first
        /// success.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            bool visible = txtLogin.Focus();
            if (visible) timer1.Enabled=false;
        }

        private void domainSelector_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            
            e.Handled = true;
        }

        /// <summary>
        /// Marking the key handled stops typed characters from reaching the combo box. That keeps
        /// the selection limited to the list, so the index always matches the parallel arrays.
        /// </summary>
        private void domainSelector_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
          
            e.Handled = true;
        }

        private void domainSelector_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
          
            e.Handled = true;
        }

        /// <summary>
        /// Same logic as cmbServerSelector_SelectedIndexChanged below.
        /// </summary>
        private void domainSelector_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cmbServerSelector.SelectedIndex > 2)
            {
                txtLogin.Text= userName_[SelectedConfiguration].Trim();
                txtPassword.Text = passwords_[SelectedConfiguration].Trim();
                txtDomain.Text = domain_[SelectedConfiguration].Trim();
            }
            updateButtons();
        }



        /// <summary>
        /// Clears any old status or error text as soon as the user edits a field.
        /// </summary>
        private void textboxes_TextChanged(object sender, System.EventArgs e)
        {
            updateButtons();
            message.Text = "";
        }

        public void setTitle(string title)
        {
            this.Text = title;
        }

        /// <summary>
        /// For caller-supplied configurations (index 3 and up), it copies that configuration's
        /// login, password and domain into the text boxes. Choosing one of the fixed servers (0 to
        /// 2) leaves the typed values in place.
        /// </summary>
        private void cmbServerSelector_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cmbServerSelector.SelectedIndex > 2)
            {
                txtLogin.Text= userName_[SelectedConfiguration].Trim();
                txtPassword.Text = passwords_[SelectedConfiguration].Trim();
                txtDomain.Text = domain_[SelectedConfiguration].Trim();
            }
           
            updateButtons();
        }


    }
}
