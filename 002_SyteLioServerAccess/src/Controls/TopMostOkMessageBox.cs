using System.Drawing;
using System.Windows.Forms;

namespace EvnoRex.Controls
{
	/// <summary>
	/// A message box that stays on top of every other window: the message, an OK button and, for a
	/// warning, the warning sign.
	/// </summary>
	public class TopMostOkMessageBox : Form
	{
		private readonly Label message_ = new Label();
		private readonly PictureBox sign_ = new PictureBox();

		public TopMostOkMessageBox()
		{
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point(256, 88);
			ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			sign_.Image = SystemIcons.Warning.ToBitmap();
			sign_.Location = new Point(12, 12);
			sign_.Size = new Size(32, 32);
			sign_.Visible = false;

			message_.Location = new Point(52, 12);
			message_.Size = new Size(280, 70);
			message_.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			ClientSize = new Size(344, 120);
			Controls.Add(sign_);
			Controls.Add(message_);
			Controls.Add(ok);
			AcceptButton = ok;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			TopMost = true;
		}

		public string Message
		{
			get { return message_.Text; }
			set { message_.Text = value; }
		}

		/// <summary>Shows the warning sign beside the message.</summary>
		public bool Warning
		{
			get { return sign_.Visible; }
			set { sign_.Visible = value; }
		}

		/// <summary>Shows the message until OK is pressed.</summary>
		public static void Show(string message)
		{
			Show("", message, false);
		}

		public static void Show(string title, string message, bool warning)
		{
			using (TopMostOkMessageBox box = new TopMostOkMessageBox())
			{
				box.Text = title;
				box.Message = message;
				box.Warning = warning;
				box.ShowDialog();
			}
		}
	}
}
