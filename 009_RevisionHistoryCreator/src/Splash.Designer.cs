using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;

namespace Revision_History_Creator
{
	[DesignerGenerated]
	public class Splash : global::System.Windows.Forms.Form
	{
		private global::System.ComponentModel.IContainer components;

		[AccessedThroughProperty("DetailsLayoutPanel")]
		private global::System.Windows.Forms.TableLayoutPanel _DetailsLayoutPanel;

		[AccessedThroughProperty("Version")]
		private global::System.Windows.Forms.Label _Version;

		[AccessedThroughProperty("Copyright")]
		private global::System.Windows.Forms.Label _Copyright;

		[AccessedThroughProperty("ApplicationTitle")]
		private global::System.Windows.Forms.Label _ApplicationTitle;

		[AccessedThroughProperty("PictureBox1")]
		private global::System.Windows.Forms.PictureBox _PictureBox1;

		public Splash()
		{
			base.Load += new global::System.EventHandler(Splash_Load);
			InitializeComponent();
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		[global::System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			DetailsLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			Version = new System.Windows.Forms.Label();
			Copyright = new System.Windows.Forms.Label();
			ApplicationTitle = new System.Windows.Forms.Label();
			PictureBox1 = new System.Windows.Forms.PictureBox();
			DetailsLayoutPanel.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)PictureBox1).BeginInit();
			SuspendLayout();
			DetailsLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
			DetailsLayoutPanel.BackColor = System.Drawing.Color.Transparent;
			DetailsLayoutPanel.ColumnCount = 1;
			DetailsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 247f));
			DetailsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 142f));
			DetailsLayoutPanel.Controls.Add(Version, 0, 0);
			DetailsLayoutPanel.Controls.Add(Copyright, 0, 1);
			DetailsLayoutPanel.Location = new System.Drawing.Point(176, 67);
			DetailsLayoutPanel.Name = "DetailsLayoutPanel";
			DetailsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33f));
			DetailsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33f));
			DetailsLayoutPanel.Size = new System.Drawing.Size(323, 64);
			DetailsLayoutPanel.TabIndex = 5;
			Version.Anchor = System.Windows.Forms.AnchorStyles.None;
			Version.BackColor = System.Drawing.Color.Transparent;
			Version.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			Version.ForeColor = System.Drawing.Color.White;
			Version.Location = new System.Drawing.Point(41, 6);
			Version.Name = "Version";
			Version.Size = new System.Drawing.Size(241, 20);
			Version.TabIndex = 1;
			Version.Text = "Version {0}.{1:00}";
			Copyright.Anchor = System.Windows.Forms.AnchorStyles.None;
			Copyright.BackColor = System.Drawing.Color.Transparent;
			Copyright.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			Copyright.ForeColor = System.Drawing.Color.White;
			Copyright.Location = new System.Drawing.Point(41, 32);
			Copyright.Name = "Copyright";
			Copyright.Size = new System.Drawing.Size(241, 32);
			Copyright.TabIndex = 2;
			Copyright.Text = "Copyright";
			ApplicationTitle.Anchor = System.Windows.Forms.AnchorStyles.None;
			ApplicationTitle.BackColor = System.Drawing.Color.Transparent;
			ApplicationTitle.Font = new System.Drawing.Font("Segoe UI Semibold", 18f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			ApplicationTitle.ForeColor = System.Drawing.Color.White;
			ApplicationTitle.Location = new System.Drawing.Point(170, -5);
			ApplicationTitle.Name = "ApplicationTitle";
			ApplicationTitle.Size = new System.Drawing.Size(329, 69);
			ApplicationTitle.TabIndex = 4;
			ApplicationTitle.Text = "Application Title";
			ApplicationTitle.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			PictureBox1.Image = global::Revision_History_Creator.My.Resources.Resources.RevHst_icon_512;
			PictureBox1.Location = new System.Drawing.Point(-32, -22);
			PictureBox1.Name = "PictureBox1";
			PictureBox1.Size = new System.Drawing.Size(180, 180);
			PictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			PictureBox1.TabIndex = 3;
			PictureBox1.TabStop = false;
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(483, 137);
			Controls.Add(DetailsLayoutPanel);
			Controls.Add(ApplicationTitle);
			Controls.Add(PictureBox1);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			Name = "Splash";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "Splash";
			DetailsLayoutPanel.ResumeLayout(false);
			((global::System.ComponentModel.ISupportInitialize)PictureBox1).EndInit();
			ResumeLayout(false);
		}

		internal virtual global::System.Windows.Forms.TableLayoutPanel DetailsLayoutPanel
		{
			get
			{
				return _DetailsLayoutPanel;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_DetailsLayoutPanel = value;
			}
		}

		internal virtual global::System.Windows.Forms.Label Version
		{
			get
			{
				return _Version;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Version = value;
			}
		}

		internal virtual global::System.Windows.Forms.Label Copyright
		{
			get
			{
				return _Copyright;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Copyright = value;
			}
		}

		internal virtual global::System.Windows.Forms.Label ApplicationTitle
		{
			get
			{
				return _ApplicationTitle;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_ApplicationTitle = value;
			}
		}

		internal virtual global::System.Windows.Forms.PictureBox PictureBox1
		{
			get
			{
				return _PictureBox1;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_PictureBox1 = value;
			}
		}

		private void Splash_Load(object sender, global::System.EventArgs e)
		{
			base.Icon = global::Revision_History_Creator.My.Resources.Resources.RevHst;
			BackColor = System.Drawing.Color.FromArgb(34, 102, 147);
			if (Operators.CompareString(global::Revision_History_Creator.My.MyProject.Application.Info.Title, "", false) != 0)
			{
				ApplicationTitle.Text = global::Revision_History_Creator.My.MyProject.Application.Info.Title;
			}
			else
			{
				ApplicationTitle.Text = global::System.IO.Path.GetFileNameWithoutExtension(global::Revision_History_Creator.My.MyProject.Application.Info.AssemblyName);
			}
			Version.Text = global::System.Windows.Forms.Application.ProductVersion;
			Copyright.Text = global::Revision_History_Creator.My.MyProject.Application.Info.Copyright;
		}
	}
}
