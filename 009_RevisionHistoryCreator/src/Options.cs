/*
 * Loads saved path settings into the location boxes and builds a sample command line from them. A
 * list box switches between two panels, and the Quick Setup button overwrites the saved paths with
 * fixed defaults. Load copies four settings into GlobalVariables before composing the command, so
 * the command needs both those values and the filled boxes.
 */
using Revision_History_Creator.My;
using System;
using System.Drawing;
using Microsoft.VisualBasic;
using System.Windows.Forms;


namespace Revision_History_Creator
{
	public partial class Options
	{
		public Options()
		{
			// Load is only raised when the form is first shown, after InitializeComponent has
			// built every control it touches.
			Load += Options_Load;

			InitializeComponent();
		}
		private void Options_Load(object sender, System.EventArgs e)
		{
			this.Height = 388;
			this.Width = 492;
			// Equal minimum and maximum sizes lock the form at 492 by 388, wide enough for the
			// list box plus one 320-wide panel placed at x 154.
			MaximumSize = new System.Drawing.Size(492, 388);
			MinimumSize = new System.Drawing.Size(492, 388);
			Icon = My.Resources.Resources.RevHst;

			GlobalVariables.LOB = MySettingsProperty.Settings.LineOfBusiness;
			GlobalVariables.RevLevel = MySettingsProperty.Settings.RevisionLevel;
			GlobalVariables.RelMonth = MySettingsProperty.Settings.Month;
			GlobalVariables.RelYear = MySettingsProperty.Settings.Year;

			txtPrevLoc.Text = MySettingsProperty.Settings.PathToPreviousRepository;
			txtNewLoc.Text = MySettingsProperty.Settings.PathToNewRepository;
			txtOutLoc.Text = MySettingsProperty.Settings.PathToOutput;
			txtPathToExec.Text = MySettingsProperty.Settings.PathToExecutable;
		   // This runs after the four boxes are filled so it reflects saved values; only the month
		   // and year pair is quoted, so it forms one argument.
		   txtExecutableCommand.Text = "RevisionHistory.exe " + GlobalVariables.LOB + " " + GlobalVariables.RevLevel + " \"" + GlobalVariables.RelMonth + " " + GlobalVariables.RelYear + "\" " + txtPrevLoc.Text + " " + txtNewLoc.Text + " " + txtOutLoc.Text;

			CenterToParent();
		}

		private void ListBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Both panels are moved to the same spot so whichever is shown sits beside the list;
			// index -1 matches no case and changes nothing.
			switch (ListBox1.SelectedIndex)
			{
				case 0:
				pnlQuickSetup.Visible = true;
				pnlQuickSetup.Location = new System.Drawing.Point(154, 4);
				pnlLocations.Visible = false;
				break;
				case 1:
				pnlLocations.Visible = true;
				pnlLocations.Location = new System.Drawing.Point(154, 4);
				pnlQuickSetup.Visible = false;
				break;
			}
		}

		private void btnQuickSetup_Click(object sender, System.EventArgs e)
		{
			MySettingsProperty.Settings.PathToNewRepository = @"C:\Bririzo_RevHst\NewBuild";
			MySettingsProperty.Settings.PathToPreviousRepository = @"C:\Bririzo_RevHst\PreviousRelease";
			MySettingsProperty.Settings.PathToOutput = @"C:\Bririzo_RevHst\Output";
			MySettingsProperty.Settings.PathToExecutable = @"C:\Bririzo_RevHst\RevisionHistory.exe";

			MySettingsProperty.Settings.PathToCERepository = @"C:\ContentGuideExtractor\Repository";
			MySettingsProperty.Settings.PathToCEOutputLocation = @"C:\ContentGuideExtractor\Output";
			// These three paths have no box on this form, so they are saved without any visible
			// feedback.
			MySettingsProperty.Settings.PathToCEExecutable = @"C:\ContentGuideExtractor\ContentGuideExtract.exe";

			txtPrevLoc.Text = MySettingsProperty.Settings.PathToPreviousRepository;
			txtNewLoc.Text = MySettingsProperty.Settings.PathToNewRepository;
			txtOutLoc.Text = MySettingsProperty.Settings.PathToOutput;
			txtPathToExec.Text = MySettingsProperty.Settings.PathToExecutable;
			// Save persists the new paths, but the command text built at load is not rebuilt here.
			MySettingsProperty.Settings.Save();

			txtQuickSetupStatus.Visible = true;

		}

	}
}
