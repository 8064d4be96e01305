/*
 * Lets the user choose where two XML schema files come from: a predefined Internet location, a
 * predefined Xfer share, or custom paths typed or browsed into two path boxes. The locationType
 * property reads the radio buttons and the combo box to decide the mode. The two path properties
 * turn that mode into either a fixed constant or the text of the matching path box. Each user
 * change to a radio button, the combo box or a path box raises OptionChanged with no arguments, so
 * subscribers re-read the properties themselves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SharedCodeGuiControls;

namespace SchemaInterface
{
    public class SchemaLocationControl : UserControl
    {
        /// <summary>
        /// Returned by the path getters whenever locationType is Internet.
        /// </summary>
        public const string kVMPSchemaUrl = "http://schemas.vendor.example/Mortgage/VMP/VMP.xsd";
        public const string kBririzoTxnUrl = "http://schemas.vendor.example/BririzoTxn/BririzoTxn.xsd";


        /// <summary>
        /// Verbatim UNC paths returned by the path getters whenever locationType is Xfer.
        /// </summary>
        public const string kVMPXferPath = @"\\fileserver.example\xfer\xldd\VMP.xsd";
        public const string kBririzoTxnXferPath = @"\\fileserver.example\xfer\xldd\BririzoTXN.xsd";

        /// <summary>
        /// Internet (0) and Xfer (1) are used directly as combo box indexes, so this order must
        /// match the item order added in InitializeComponent; Custom is never used as an index.
        /// </summary>
        public enum LocationType
        {
            Internet,
            Xfer,
            Custom
        }

        public delegate void OptionChangedHandler();
        /// <summary>
        /// Backing field for OptionChanged; it is null while nothing is subscribed, which is why
        /// every raising site checks it first.
        /// </summary>
        private OptionChangedHandler OptionChangedEvent;

        private IContainer components;
        private ComboBox menuLocation;
        private RadioButton rbPreDefined;
        private RadioButton rbCustom;
        private UCPath pathVMP;
        private UCPath pathBririzoTxn;

        /// <summary>
        /// Add and remove retry a compare-and-swap until no other thread changed the field between
        /// the read and the write, so concurrent subscriptions are not lost and no lock is needed.
        /// </summary>
        public event OptionChangedHandler OptionChanged
        {
            add
            {
                OptionChangedHandler preValue;
                OptionChangedHandler subValue = OptionChangedEvent;
                do
                {
                    // 1) assign the current event handler list to a temp variable
                    preValue = subValue;

                    // 2) perform the add operation on the temp variable, and place this new combined
                    //    multicast delegate into another variable
                    OptionChangedHandler fieldValue = (OptionChangedHandler)Delegate.Combine(preValue, value);

                    // 3) interlock the thread, placing the added event into the actual event backup field
                    //    which returns the value that was contained in the variable at the time the 
                    //    interlock identified it, so we can make sure we're assigning a version with
                    //    the correct data.
                    subValue = System.Threading.Interlocked.CompareExchange( ref OptionChangedEvent, fieldValue, preValue);

                    // 4) check to see if we have assigned to the event store the thread safe version of 
                    //    the multicast deletage
                } while (subValue != preValue);
            }
            remove
            {
                OptionChangedHandler preValue;
                OptionChangedHandler subValue = OptionChangedEvent;
                do
                {
                    // 1) assign the current event handler list to a temp variable
                    preValue = subValue;

                    // 2) perform the remove operation on the temp variable, and place this new combined
                    //    multicast delegate into another variable
                    OptionChangedHandler fieldValue = (OptionChangedHandler)Delegate.Remove(preValue, value);

                    // 3) interlock the thread, placing the added event into the actual event backup field
                    //    which returns the value that was contained in the variable at the time the 
                    //    interlock identified it, so we can make sure we're assigning a version with
                    //    the correct data.
                    subValue = System.Threading.Interlocked.CompareExchange(ref OptionChangedEvent, fieldValue, preValue);

                    // 4) check to see if we have assigned to the event store the thread safe version of 
                    //    the multicast deletage
                } while (subValue != preValue);
            }
        } 

        public LocationType locationType
        {
            get
            {
                // Custom takes priority over the combo box, whose selection is kept even while
                // Custom is checked.
                if (rbCustom.Checked)
                    return LocationType.Custom;

                // A null selection casts to null and fails this test, so with nothing selected the
                // result is Xfer; for example, right after construction, when neither radio button
                // is checked, the getter returns Xfer.
                if ((string)menuLocation.SelectedItem == LocationType.Internet.ToString())
                    return LocationType.Internet;

                return LocationType.Xfer;
            }
            set
            {
                switch (value)
                {
                    case LocationType.Internet:
                        rbPreDefined.Checked = true;
                        // The cast gives 0 or 1, selecting "Internet" or "Xfer"; if this differs
                        // from the current index, SelectedIndexChanged runs and raises
                        // OptionChanged.
                        menuLocation.SelectedIndex = (int)value;
                        fillPaths();
                        break;

                    case LocationType.Xfer:
                        rbPreDefined.Checked = true;
                        menuLocation.SelectedIndex = (int)value;
                        fillPaths();
                        break;

                    case LocationType.Custom:
                        // Only the radio button changes; the combo keeps its earlier selection, so
                        // choosing the predefined option again restores it.
                        rbCustom.Checked = true;
                        break;

                    default:
                        break;
                }
            }    
        }

        public string bririzoTxnPath
        {
            get
            {
                switch (locationType)
                {
                    case LocationType.Internet:
                        return kBririzoTxnUrl;
                    case LocationType.Xfer:
                        return kBririzoTxnXferPath;
                    default:
                        // Custom returns the raw box text, which can be an empty string because
                        // both boxes start as "".
                        return pathBririzoTxn._Path;
                }
            }
            set
            {
                // Writes the box in every mode; while a predefined location is active, the getter
                // ignores this value until Custom is chosen.
                pathBririzoTxn._Path = value;
            }
        }

        /// <summary>
        /// Follows the same rule as bririzoTxnPath: constants for Internet and Xfer, and the path
        /// box for Custom.
        /// </summary>
        public string vmpPath
        {
            get
            {
                switch (locationType)
                {
                    case LocationType.Internet:
                        return kVMPSchemaUrl;
                    case LocationType.Xfer:
                        return kVMPXferPath;
                    default:
                        return pathVMP._Path;
                }
            }

            set
            {
                pathVMP._Path = value;
            }
        }
        
        public SchemaLocationControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fires even while Custom is checked, because the combo box is never disabled.
        /// </summary>
        private void menuLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            fillPaths();

            if (OptionChangedEvent != null)
                OptionChangedEvent();
        }

        private void fillPaths()
        {
        }

        /// <summary>
        /// Checking one radio button unchecks the other, so one click can run both handlers and
        /// raise OptionChanged twice.
        /// </summary>
        private void rbPreDefined_CheckedChanged(object sender, EventArgs e)
        {
            checkEnabled();

            if (OptionChangedEvent != null)
                OptionChangedEvent();
        }

        private void rbCustom_CheckedChanged(object sender, EventArgs e)
        {
            checkEnabled();

            if (OptionChangedEvent != null)
                OptionChangedEvent();
        }

        /// <summary>
        /// The path boxes accept input only under Custom; until a radio button first changes, this
        /// never runs, so both boxes stay enabled as created.
        /// </summary>
        private void checkEnabled()
        {
            pathBririzoTxn.Enabled = rbCustom.Checked;
            pathVMP.Enabled = rbCustom.Checked;
        }

        /// <summary>
        /// The new path is not passed on; subscribers read vmpPath instead.
        /// </summary>
        private void pathVMP__PathChanged(string newPath)
        {
            if (OptionChangedEvent != null)
                OptionChangedEvent();
        }

        private void pathBririzoTxn__PathChanged(string newPath)
        {
            if (OptionChangedEvent != null)
                OptionChangedEvent();
        }

        /// <summary>
        /// Disposes the owned component container only on an explicit dispose, then lets the base
        /// class release the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each path box gets its own pair of filters, with the .xsd filter listed before All
        /// Files.
        /// </summary>
        private void InitializeComponent()
        {
            UCPath.FileFilter fileFilter1 = new UCPath.FileFilter();
            UCPath.FileFilter fileFilter2 = new UCPath.FileFilter();
            UCPath.FileFilter fileFilter3 = new UCPath.FileFilter();
            UCPath.FileFilter fileFilter4 = new UCPath.FileFilter();
            this.menuLocation = new System.Windows.Forms.ComboBox();
            this.rbPreDefined = new System.Windows.Forms.RadioButton();
            this.rbCustom = new System.Windows.Forms.RadioButton();
            this.pathVMP = new SharedCodeGuiControls.UCPath();
            this.pathBririzoTxn = new SharedCodeGuiControls.UCPath();
            this.SuspendLayout();
            // 
            // menuLocation
            // 
            this.menuLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.menuLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.menuLocation.FormattingEnabled = true;
            this.menuLocation.Items.AddRange(new object[] {
            "Internet",
            "Xfer"});
            this.menuLocation.Location = new System.Drawing.Point(134, 13);
            this.menuLocation.Name = "menuLocation";
            this.menuLocation.Size = new System.Drawing.Size(276, 21);
            this.menuLocation.TabIndex = 6;
            this.menuLocation.SelectedIndexChanged += new System.EventHandler(this.menuLocation_SelectedIndexChanged);
            // 
            // rbPreDefined
            // 
            this.rbPreDefined.AutoSize = true;
            this.rbPreDefined.Location = new System.Drawing.Point(3, 13);
            this.rbPreDefined.Name = "rbPreDefined";
            this.rbPreDefined.Size = new System.Drawing.Size(125, 17);
            this.rbPreDefined.TabIndex = 20;
            this.rbPreDefined.TabStop = true;
            this.rbPreDefined.Text = "&Pre-Defined Location";
            this.rbPreDefined.UseVisualStyleBackColor = true;
            this.rbPreDefined.CheckedChanged += new System.EventHandler(this.rbPreDefined_CheckedChanged);
            // 
            // rbCustom
            // 
            this.rbCustom.AutoSize = true;
            this.rbCustom.Location = new System.Drawing.Point(3, 36);
            this.rbCustom.Name = "rbCustom";
            this.rbCustom.Size = new System.Drawing.Size(60, 17);
            this.rbCustom.TabIndex = 21;
            this.rbCustom.TabStop = true;
            this.rbCustom.Text = "Custom";
            this.rbCustom.UseVisualStyleBackColor = true;
            this.rbCustom.CheckedChanged += new System.EventHandler(this.rbCustom_CheckedChanged);
            // 
            // pathVMP
            // 
            this.pathVMP._AutoComplete = true;
            this.pathVMP._BrowseType = default(SharedCodeGuiControls.UCPath.BrowseType);
            this.pathVMP._ButtonOnly = false;
            this.pathVMP._ButtonText = "Browse...";
            this.pathVMP._CreateDirectory = default(SharedCodeGuiControls.UCPath.CreateDirectory);
            this.pathVMP._Description = "VMP Schema:";
            this.pathVMP._DragAndDropEnable = true;
            fileFilter1.Description = "Xml Schema (*.xsd)";
            fileFilter1.Extension = "*.xsd";
            fileFilter2.Description = "All Files (*.*)";
            fileFilter2.Extension = "*.*";
            this.pathVMP._Filters = new SharedCodeGuiControls.UCPath.FileFilter[] {
            fileFilter1,
            fileFilter2};
            this.pathVMP._GroupBoxBorder = false;
            this.pathVMP._MultiSelect = false;
            this.pathVMP._Path = "";
            this.pathVMP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pathVMP.Location = new System.Drawing.Point(25, 59);
            this.pathVMP.Name = "pathVMP";
            this.pathVMP.Size = new System.Drawing.Size(467, 38);
            this.pathVMP.TabIndex = 22;
            this.pathVMP._PathChanged += new SharedCodeGuiControls.UCPath.PathChangedDelegate(this.pathVMP__PathChanged);
            // 
            // pathBririzoTxn
            // 
            this.pathBririzoTxn._AutoComplete = true;
            this.pathBririzoTxn._BrowseType = default(SharedCodeGuiControls.UCPath.BrowseType);
            this.pathBririzoTxn._ButtonOnly = false;
            this.pathBririzoTxn._ButtonText = "Browse...";
            this.pathBririzoTxn._CreateDirectory = default(SharedCodeGuiControls.UCPath.CreateDirectory);
            this.pathBririzoTxn._Description = "BririzoTXN:";
            this.pathBririzoTxn._DragAndDropEnable = true;
            fileFilter3.Description = "Xml Schema (*.xsd)";
            fileFilter3.Extension = "*.xsd";
            fileFilter4.Description = "All Files (*.*)";
            fileFilter4.Extension = "*.*";
            this.pathBririzoTxn._Filters = new SharedCodeGuiControls.UCPath.FileFilter[] {
            fileFilter3,
            fileFilter4};
            this.pathBririzoTxn._GroupBoxBorder = false;
            this.pathBririzoTxn._MultiSelect = false;
            this.pathBririzoTxn._Path = "";
            this.pathBririzoTxn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pathBririzoTxn.Location = new System.Drawing.Point(25, 103);
            this.pathBririzoTxn.Name = "pathBririzoTxn";
            this.pathBririzoTxn.Size = new System.Drawing.Size(467, 38);
            this.pathBririzoTxn.TabIndex = 23;
            this.pathBririzoTxn._PathChanged += new SharedCodeGuiControls.UCPath.PathChangedDelegate(this.pathBririzoTxn__PathChanged);
            // 
            // SchemaLocationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pathBririzoTxn);
            this.Controls.Add(this.pathVMP);
            this.Controls.Add(this.rbCustom);
            this.Controls.Add(this.rbPreDefined);
            this.Controls.Add(this.menuLocation);
            this.Name = "SchemaLocationControl";
            this.Size = new System.Drawing.Size(495, 143);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
