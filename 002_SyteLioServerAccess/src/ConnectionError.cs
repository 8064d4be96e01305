/*
 * Defines a fixed, topmost wait dialog centred on screen with no control box. It shows an icon
 * from the form's resources beside a connecting message, and it only lays out controls, with no
 * logic of its own.
 */
namespace SyteLio.ServerAccess
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class ConnectionError : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label imgLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ConnectionError()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConnectionError));
			this.label1 = new System.Windows.Forms.Label();
			this.imgLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(48, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(240, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "EvnoRex Client: Trying to connect to server ...";
			// 
			// imgLabel
			// 
			this.imgLabel.Image = ((System.Drawing.Image)(resources.GetObject("imgLabel.Image")));
			this.imgLabel.Location = new System.Drawing.Point(0, 0);
			this.imgLabel.Name = "imgLabel";
			this.imgLabel.Size = new System.Drawing.Size(40, 40);
			this.imgLabel.TabIndex = 3;
			// 
			// ConnectionError
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(302, 36);
			this.ControlBox = false;
			this.Controls.Add(this.imgLabel);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConnectionError";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Please Wait";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.ConnectionError_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Hooked to Load in InitializeComponent; its body is empty.
		/// </summary>
		private void ConnectionError_Load(object sender, System.EventArgs e)
		{
		}
	}
}
