/*
 * Provides WinForms helpers for the authoring UI: a step counter that drives a progress display
 * supplied by the host, an exception that marks a process cancelled by the user, focus and
 * XML-tree checks, and the interfaces the host implements for dialogs, progress, messages,
 * drag-drop and text input. ProgressIndicator draws nothing itself. It forwards each update to
 * IUIHandler, opening the display in its constructor and advancing it with each Step.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using System.ComponentModel;


namespace RequirementsAuthoringUIHelper
{
public class ProgressIndicator
{
	private readonly IUIHandler mUIHandler;
	private readonly int mMaxSteps;
	private int mCurrentStep;

	public ProgressIndicator(IUIHandler uiHandler, string title, int maxSteps)
	{
		mUIHandler = uiHandler;
		mMaxSteps = maxSteps;
		mCurrentStep = 0;
		// Post-increment passes 0 and then sets the counter to 1, so the first Step shows 1. With
		// maxSteps 3, three Step calls show 1, 2 and 3.
		mUIHandler.ProgressInit(title, "", "", ProgressBarStyle.Blocks, 0, mMaxSteps, mCurrentStep++);
	}

	public void Step()
	{
		// Passes the current count and then advances it. Header and status are passed as empty
		// strings on every step.
		mUIHandler.ProgressSetValues1("", "", ProgressBarStyle.Blocks, 0, mMaxSteps, mCurrentStep++);
	}
}
}




namespace RequirementsAuthoringUIHelper
{
public class ExceptionCancelProcess : Exception
{
	/// <summary>
	/// The text is fixed, and the class has no constructor that takes a message, so every instance
	/// reports the same wording.
	/// </summary>
	public override string Message
	{
		get { return "Process cancelled by user.";  }
	}
}
}




namespace RequirementsAuthoringUIHelper
{
public class UIUtility
{
	/// <summary>
	/// Searches the control tree depth-first and returns true at the first focused control. A null
	/// control gives false.
	/// </summary>
	public static bool IsDescendentOrSelfFocused(Control control)
	{
		if (control == null)
			return false;

		if (control.Focused)
			return true;

		foreach (Control control2 in control.Controls)
		{
			if (IsDescendentOrSelfFocused(control2))
				return true;
		}

		return false;
	}

	/// <summary>
	/// A node counts as orphan when its document has no root element, when it is a text node with
	/// no parent, or when the ancestor element found is not the document root. The root element
	/// itself is never an orphan.
	/// </summary>
	public static bool IsOrphanNode(XmlNode node)
	{
		// if node has been marked as removed:
		if (node.OwnerDocument.DocumentElement == null) return true;

		// A text node is judged by its parent element, so text placed directly under the root
		// resolves to the root and is not an orphan.
		if (node is XmlText) node = node.ParentNode;
		if (node == null) return true;

		// if node is the root element:
		if (node == node.OwnerDocument.DocumentElement) return false;

		// get the closest ancestor element:
		XmlNode ancestorElement = node.SelectSingleNode("ancestor::*");

		// return true if the closest ancestor element is not the root element.
		return (ancestorElement != node.OwnerDocument.DocumentElement);
	}
}


public interface IDirtyPropertyProvider : INotifyPropertyChanged
{
	bool Dirty { get; set; }
}
}




namespace RequirementsAuthoringUIHelper
{
public interface IProgressInfo
{
	string Message { get; }
	bool Cancel { get; set; }
}

public interface IUIHandler
{
	string GetAppTitle();
	string GetSaveFilePath(string currentPath, string defaultFileName);
	string GetSaveFilePath(string currentPath, string defaultFileName, params string[] filters);
	string GetOpenFilePath(string currentPath, params string[] filters);

	void SetProgressStatusBar(bool visible, string label, ProgressBarStyle style, int min, int max, int value);
	void ProgressInit(string title, string header, string statusMsg, ProgressBarStyle style, int min, int max, int value);
	/// <summary>
	/// ProgressIndicator calls ProgressInit once and then this method once per step.
	/// </summary>
	void ProgressSetValues1(string header, string statusMsg, ProgressBarStyle style, int min, int max, int value);
	void ProgressSetValues2(string header, string statusMsg, ProgressBarStyle style, int min, int max, int value);
	void ProgressIdle();
	void ProgressDispose();

	void DisplayError(IWin32Window owner, string errorDescription, Exception ex);
	void DisplayError(IWin32Window owner, string errorDescription, Exception ex, bool onlyDisplayForDebug);
	void DisplayMessage(IWin32Window owner, string msg);
	DialogResult DisplayMessage(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
	DialogResult DisplayMessage(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton);
	void DisplayStatusBarMessage(string text);
	ToolStripStatusLabel AddStatusBarMessage(string text);

	Control DefaultOwner { get; }

	void OpenDocument(string path, params string[] args);

	bool OnDragEnter(object sender, DragEventArgs args);
	bool OnDragDrop(object sender, DragEventArgs args);

	bool SimpleInput(string title, string prompt, string defaultValue, bool acceptDefaultValue, bool acceptEmptyString, bool acceptWhiteSpace, out string output);
}
}




namespace RequirementsAuthoringUIHelper
{
public enum NodeImageType
{
	None = 0,
	Element = 1,
	Attribute = 2,
	Leaf = 3,
	Text = 4,
	Comment = 5,
	PI = 6,
	OpenElement = 7,
	CData = 8,
}
}
