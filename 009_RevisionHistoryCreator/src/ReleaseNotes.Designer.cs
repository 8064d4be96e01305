using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;

namespace Revision_History_Creator
{
	[DesignerGenerated]
	public class ReleaseNotes : global::System.Windows.Forms.Form
	{
		private global::System.ComponentModel.IContainer components;

		[AccessedThroughProperty("panelAbout")]
		private global::System.Windows.Forms.Panel _panelAbout;

		[AccessedThroughProperty("txtAbout")]
		private global::System.Windows.Forms.TextBox _txtAbout;

		[AccessedThroughProperty("pictureBox1")]
		private global::System.Windows.Forms.PictureBox _pictureBox1;

		[AccessedThroughProperty("WebBrowser1")]
		private global::System.Windows.Forms.WebBrowser _WebBrowser1;

		public ReleaseNotes()
		{
			base.Load += new global::System.EventHandler(ReleaseNotes_Load);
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
			panelAbout = new System.Windows.Forms.Panel();
			txtAbout = new System.Windows.Forms.TextBox();
			pictureBox1 = new System.Windows.Forms.PictureBox();
			WebBrowser1 = new System.Windows.Forms.WebBrowser();
			panelAbout.SuspendLayout();
			((global::System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
			SuspendLayout();
			panelAbout.Controls.Add(txtAbout);
			panelAbout.Controls.Add(pictureBox1);
			panelAbout.Location = new System.Drawing.Point(0, 0);
			panelAbout.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			panelAbout.Name = "panelAbout";
			panelAbout.Size = new System.Drawing.Size(200, 327);
			panelAbout.TabIndex = 3;
			txtAbout.BackColor = System.Drawing.Color.LightSteelBlue;
			txtAbout.BorderStyle = System.Windows.Forms.BorderStyle.None;
			txtAbout.Font = new System.Drawing.Font("Segoe UI", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			txtAbout.Location = new System.Drawing.Point(10, 250);
			txtAbout.Multiline = true;
			txtAbout.Name = "txtAbout";
			txtAbout.ReadOnly = true;
			txtAbout.Size = new System.Drawing.Size(163, 72);
			txtAbout.TabIndex = 1;
			pictureBox1.Image = global::Revision_History_Creator.My.Resources.Resources.RevHst_icon_512;
			pictureBox1.Location = new System.Drawing.Point(-92, -88);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new System.Drawing.Size(256, 256);
			pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			pictureBox1.TabIndex = 0;
			pictureBox1.TabStop = false;
			WebBrowser1.Location = new System.Drawing.Point(302, 20);
			WebBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			WebBrowser1.Name = "WebBrowser1";
			WebBrowser1.Size = new System.Drawing.Size(383, 300);
			WebBrowser1.TabIndex = 2;
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(721, 332);
			Controls.Add(panelAbout);
			Controls.Add(WebBrowser1);
			Name = "ReleaseNotes";
			Text = "ReleaseNotes";
			panelAbout.ResumeLayout(false);
			panelAbout.PerformLayout();
			((global::System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
			ResumeLayout(false);
		}

		private global::System.Windows.Forms.Panel panelAbout
		{
			get
			{
				return _panelAbout;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_panelAbout = value;
			}
		}

		private global::System.Windows.Forms.TextBox txtAbout
		{
			get
			{
				return _txtAbout;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_txtAbout = value;
			}
		}

		private global::System.Windows.Forms.PictureBox pictureBox1
		{
			get
			{
				return _pictureBox1;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_pictureBox1 = value;
			}
		}

		internal virtual global::System.Windows.Forms.WebBrowser WebBrowser1
		{
			get
			{
				return _WebBrowser1;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_WebBrowser1 = value;
			}
		}

		private void ReleaseNotes_Load(object sender, global::System.EventArgs e)
		{
			base.Icon = global::Revision_History_Creator.My.Resources.Resources.RevHst;
			Text = "Revision History Release Notes";
			global::System.Windows.Forms.Panel p = this.panelAbout;
			p.Left = 0;
			p.Top = 0;
			p.Height = checked(base.Height - 10);
			p.Width = 200;
			p.BackColor = System.Drawing.Color.LightSteelBlue;
			global::System.Windows.Forms.WebBrowser wb = this.WebBrowser1;
			wb.Top = 0;
			wb.Left = checked(panelAbout.Width + 2);
			wb.Height = checked(panelAbout.Height - 20);
			wb.Width = checked(base.Width - panelAbout.Width - 20);
			wb.Navigate("https://documentation.example/Help/InfoDev/InfoDev_Tools/ReleaseNotes.html?option=revhist");
			txtAbout.Text = "InfoDev Revision History" + "\r\nVersion " + global::System.Windows.Forms.Application.ProductVersion + "\r\n© 2016 Example Publishing" + "\r\nAll rights reserved.";
			CenterToParent();
		}
	}
}
