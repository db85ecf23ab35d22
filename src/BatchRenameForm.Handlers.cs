/*
 * Event handlers for a batch-rename form. Choosing a folder loads its images here and passes the
 * folder to every open MainForm2. Other handlers re-sort the file list by the clicked column,
 * block characters typed into file-name fields, relabel the run button on the second tab, and
 * reset exclusions before reloading from Temp_Thumbs.
 */
using System;
using System.Windows.Forms;
namespace App {
public sealed partial class BatchRenameForm : Form
{
	private void BrowseGraphicsButtonClick(object sender, EventArgs e)
	{
		folderDialog.Description = ResourceLookup.GetString(2810);
		// Cancelling the dialog or leaving the path empty exits without changing anything.
		if (folderDialog.ShowDialog() == DialogResult.Cancel || string.Equals(folderDialog.SelectedPath, ""))
		{
			return;
		}
		string folder = folderDialog.SelectedPath;
		if (!System.IO.Directory.Exists(folder))
		{
			MessageBox.Show("Please select an existing picture file", "File Not Found", MessageBoxButtons.OK, MessageBoxIcon.None);
			return;
		}
		else
		{
			// The resource 1586 string is appended only when the path lacks it as a suffix, so the
			// label always ends with it before being passed on.
			graphicsFolderLabel.Text = folder + (!folder.EndsWith(ResourceLookup.GetString(1586)) ? ResourceLookup.GetString(1586) : "");
		}
		LoadImages(graphicsFolderLabel.Text);
		// The finally block disposes the enumerator only if it implements IDisposable.
		System.Collections.IEnumerator enumerator = Application.OpenForms.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				Form form = (Form)enumerator.Current;
				if (form is MainForm2)
				{
					((MainForm2)form).LoadFolder(graphicsFolderLabel.Text);
				}
			}
		}
		finally
		{
			System.IDisposable disposable = enumerator as System.IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
	}
	private void FileListColumnClick(object sender, ColumnClickEventArgs e)
	{
		// Each click installs a new comparer for the clicked column before sorting.
		fileList.ListViewItemSorter = new ListViewItemComparer(e.Column);
		fileList.Sort();
	}
	public void FilterInvalidFileNameKeys(object sender, KeyPressEventArgs e)
	{
		if (e.KeyChar == '|' || (e.KeyChar == '\\' || (e.KeyChar == '/' || (e.KeyChar == ':' || (e.KeyChar == '*' || (e.KeyChar == '?' || (e.KeyChar == '"' || (e.KeyChar == ';' || (e.KeyChar == '<' || e.KeyChar == '>')))))))))
		{
			// Marking the key handled stops the character from being entered; other keys pass
			// through.
			e.Handled = true;
			System.Media.SystemSounds.Beep.Play();
		}
	}
	private void MainTabsSelected(object sender, TabControlEventArgs e)
	{
		if (mainTabs.SelectedIndex == 1)
		{
			// The text changes only when the second tab opens and the button still shows the 1743
			// text.
			if (string.Equals(runButton.Text, ResourceLookup.GetString(1743)))
			{
				runButton.Text = ResourceLookup.GetString(2037);
			}
		}
	}
	private void RestoreButtonClick(object sender, EventArgs e)
	{
		// No is the default button, so pressing Enter leaves everything unchanged.
		if (DialogResult.Yes == MessageBox.Show("Are you sure you want to remove the direcotry were your pictures are located?", "Are You Sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
		{
			CatalogScanner.ExcludedNames.Clear();
			PictureBrowser.Properties.Settings.Default.DelSysTags = "";
			PictureBrowser.Properties.Settings.Default.Save();
			LoadImages(Environment.CurrentDirectory + "\\Temp_Thumbs");
			restoreButton.Enabled = false;
		}
	}
	private void UpdateSpeedGroup(object sender, EventArgs e)
	{
		if (cyclePreviewsCheck.Checked)
		{
			groupSpeed.Enabled = true;
		}
		else
		{
			groupSpeed.Enabled = false;
		}
		// If none of the three speeds is checked, medium is checked, so one speed stays selected.
		if (!fastRadio.Checked)
		{
			if (!mediumRadio.Checked)
			{
				if (!slowRadio.Checked)
				{
					mediumRadio.Checked = true;
				}
			}
		}
	}
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}
}
}
