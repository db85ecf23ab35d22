/*
 * Shows the entries of CatalogScanner.ExcludedFolders in two check-box lists, available entries in
 * the primary list and unavailable ones in a secondary list that appears only when needed. Add and
 * remove change that shared list in memory and the matching list view together, and each item's
 * Tag holds the entry's Code so a row can be matched back to its entry. A new folder is rejected
 * if it equals, contains or lies inside an existing entry. On close the window position is always
 * stored, and the list is written into settings.Exceptions only when Save set saveRequested.
 */
namespace App
{
    public sealed partial class FolderSelectionForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Used both for overlap checks and for matching a list row's Tag to an entry, so paths
        /// differing only in letter case count as the same.
        /// </summary>
        private const System.StringComparison PathComparison = System.StringComparison.OrdinalIgnoreCase;
        /// <summary>
        /// Column 0 is kept at the list width minus this margin, for example 268 - 21 = 247 for
        /// both designer lists.
        /// </summary>
        private const int ColumnWidthMargin = 21;
        private const int MaxDisplayLength = 40;
        private bool saveRequested;
        public FolderSelectionForm()
        {
            InitializeComponent();
        }
        private void FolderSelectionForm_Load(object sender, System.EventArgs e)
        {
            // If the system font can't be read, the exception is ignored and the designer font
            // stays.
            try
            {
                Font = System.Drawing.SystemFonts.MessageBoxFont;
            }
            catch { }
            PictureBrowser.Properties.Settings settings = PictureBrowser.Properties.Settings.Default;
            // A stored value of 0 or -1 on either axis counts as unset and leaves placement to
            // Windows; FormClosing writes -1 for a window near the right or bottom edge.
            if (settings.Form3Top > 0 && settings.Form3Left > 0)
            {
                Top = settings.Form3Top;
                Left = settings.Form3Left;
            }
            else
            {
                StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultLocation;
            }
            // The shared list is loaded only while it is empty, so entries changed in an earlier
            // opening of the form are kept.
            if (CatalogScanner.ExcludedFolders.Count == 0)
            {
                CatalogScanner.LoadExcludedFolders();
            }
            System.Windows.Forms.ColumnHeader column = new System.Windows.Forms.ColumnHeader();
            column.Text = ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(27604);
            column.Width = primaryListView.Width - ColumnWidthMargin;
            primaryListView.Columns.Add(column);
            for (int i = 0; i < CatalogScanner.ExcludedFolders.Count; i++)
            {
                CatalogScanner.DriveEntry entry = CatalogScanner.ExcludedFolders[i];
                System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(ShortenPath(entry.Code).Replace(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1586), ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1586)));
                item.Tag = entry.Code;
                item.ToolTipText = item.Tag.ToString();
                if (entry.IsAvailable)
                {
                    primaryListView.Items.Add(item);
                }
                else
                {
                    // The secondary list is set up once, on the first unavailable entry; with none
                    // it stays hidden and the primary list keeps its full height.
                    if (!secondaryListView.Visible)
                    {
                        ShowSecondaryList();
                    }
                    secondaryListView.Items.Add(item);
                }
            }
        }
        private void ShowSecondaryList()
        {
            // Shrinks the primary list from 212 to 118 pixels so it ends at 5 + 118 = 123, just
            // above the secondary list placed at y = 127.
            primaryListView.Height = 118;
            secondaryListView.Visible = true;
            System.Windows.Forms.ColumnHeader column = new System.Windows.Forms.ColumnHeader();
            column.Text = ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(27637);
            column.Width = secondaryListView.Width - ColumnWidthMargin;
            secondaryListView.Columns.Add(column);
        }
        private void FolderSelectionForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            PictureBrowser.Properties.Settings settings = PictureBrowser.Properties.Settings.Default;
            System.Drawing.Rectangle workingArea = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
            // For example, with a 1040-pixel working area and a 295-pixel form, Top 745 or more is
            // stored as -1, so the next Load falls back to the default location.
            settings.Form3Top = Top >= workingArea.Height - Height ? -1 : Top;
            settings.Form3Left = Left < workingArea.Width - Width ? Left : -1;
            if (saveRequested)
            {
                // Exceptions is rebuilt only after Save, but the window position is written on every
                // close. Additions and removals change ExcludedFolders in memory at once, whether or
                // not Save is clicked.
                settings.Exceptions = "";
                foreach (CatalogScanner.DriveEntry entry in CatalogScanner.ExcludedFolders)
                {
                    settings.Exceptions = settings.Exceptions + entry.Code + ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1807) + entry.Name + ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(21805);
                }
            }
            // Runs on every close, so the window position is saved even when the user closes
            // without Save.
            settings.Save();
        }
        private bool PathsOverlap(string first, string second)
        {
            string separator = ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1586);
            // Appending the separator to both paths makes a folder a prefix only of its own
            // subfolders, not of a sibling whose name merely starts with the same letters.
            first = !first.EndsWith(separator) ? first + separator : first;
            second = !second.EndsWith(separator) ? second + separator : second;
            // Each of the three cases shows its own message box before returning true, so callers
            // only need to stop.
            if (string.Equals(first, second, PathComparison))
            {
                System.Windows.Forms.MessageBox.Show(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(27674), ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(27747), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
                return true;
            }
            if (first.StartsWith(second, PathComparison))
            {
                System.Windows.Forms.MessageBox.Show(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(27796), ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(27747), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
                return true;
            }
            if (second.StartsWith(first, PathComparison))
            {
                System.Windows.Forms.MessageBox.Show(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(27893), ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(27747), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
                return true;
            }
            return false;
        }
        private void addButton_Click(object sender, System.EventArgs e)
        {
            folderBrowserDialog.Description = ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(28407);
            // An empty selected path is treated like Cancel.
            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel || folderBrowserDialog.SelectedPath == "")
            {
                return;
            }
            // Stored codes always end with the separator, which keeps them in the same form as the
            // ones compared in PathsOverlap and matched in RemoveSelected.
            string suffix = !folderBrowserDialog.SelectedPath.EndsWith(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1586)) ? ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1586) : "";
            // Stops at the first overlapping entry; the list then stays unchanged and PathsOverlap
            // has already told the user why.
            foreach (CatalogScanner.DriveEntry existing in CatalogScanner.ExcludedFolders)
            {
                if (PathsOverlap(folderBrowserDialog.SelectedPath, existing.Code))
                {
                    return;
                }
            }
            // Added folders are always marked as available and so always go to the primary list.
            CatalogScanner.DriveEntry entry = default(CatalogScanner.DriveEntry);
            entry.Code = folderBrowserDialog.SelectedPath + suffix;
            entry.Name = CatalogScanner.GetDriveLabel(folderBrowserDialog.SelectedPath);
            entry.IsAvailable = true;
            CatalogScanner.ExcludedFolders.Add(entry);
            System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(ShortenPath(folderBrowserDialog.SelectedPath + suffix).Replace(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1586), ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1586)));
            item.Tag = folderBrowserDialog.SelectedPath + suffix;
            item.ToolTipText = item.Tag.ToString();
            primaryListView.Items.Add(item);
        }
        private void removeButton_Click(object sender, System.EventArgs e)
        {
            // Each list is handled on its own, so a selection in each list removes one entry from
            // each.
            RemoveSelected(primaryListView);
            RemoveSelected(secondaryListView);
        }
        private void RemoveSelected(System.Windows.Forms.ListView listView)
        {
            // MultiSelect is off in both lists, so SelectedItems[0] is the only selected row.
            if (listView.SelectedItems.Count > 0)
            {
                for (int i = 0; i < CatalogScanner.ExcludedFolders.Count; i++)
                {
                    CatalogScanner.DriveEntry entry = CatalogScanner.ExcludedFolders[i];
                    // Removes only the first entry whose Code matches the row's Tag; the row is
                    // removed from the list even if no entry matched.
                    if (string.Equals(entry.Code, listView.SelectedItems[0].Tag.ToString(), PathComparison))
                    {
                        CatalogScanner.ExcludedFolders.RemoveAt(i);
                        break;
                    }
                }
                listView.Items.RemoveAt(listView.SelectedItems[0].Index);
            }
        }
        private string ShortenPath(string path)
        {
            if (path.Length <= MaxDisplayLength)
            {
                return path;
            }
            // Trimming the trailing backslash keeps Split from producing an empty last part.
            if (path.EndsWith(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1586)))
            {
                path = path.TrimEnd('\\');
            }
            string[] parts = path.Split('\\');
            // A drive plus a single long folder name can't be shortened part by part, so only
            // parts[0] is kept with a fixed string after it.
            if (parts.Length <= 2)
            {
                return parts[0] + ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(28100);
            }
            // Starts at the second-to-last part so the last folder name stays visible, and moves
            // toward the root, never replacing parts[0]. For example, a 46-character path with
            // five parts first replaces parts[3], then parts[2] if the rebuilt path is still
            // longer than 40.
            int index = parts.Length - 2;
            while (index > 0 && path.Length > MaxDisplayLength)
            {
                path = "";
                parts[index] = ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(20595);
                foreach (string part in parts)
                {
                    // The rebuilt path ends with the separator after its last part, even when the
                    // input didn't.
                    path = path + part + ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1586);
                }
                index--;
            }
            return path;
        }
        private void secondaryListView_Click(object sender, System.EventArgs e)
        {
            // Clearing the other list's selection makes Remove act on the list just clicked.
            primaryListView.SelectedIndices.Clear();
            primaryListView.Refresh();
        }
        private void primaryListView_Click(object sender, System.EventArgs e)
        {
            secondaryListView.SelectedIndices.Clear();
            secondaryListView.Refresh();
        }
        private void listView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Delete)
            {
                // The handler ignores its arguments, so passing nulls is enough to remove the
                // selected rows of both lists.
                removeButton_Click(null, null);
            }
        }
        private void listView_ColumnWidthChanging(object sender, System.Windows.Forms.ColumnWidthChangingEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                // Cancelling stops the user from dragging column 0 to a new width.
                e.Cancel = true;
            }
        }
        private void primaryListView_ColumnWidthChanged(object sender, System.Windows.Forms.ColumnWidthChangedEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                // Setting Width raises ColumnWidthChanged again; this check makes that second call
                // do nothing, so the handler doesn't keep calling itself.
                if (primaryListView.Columns[e.ColumnIndex].Width != primaryListView.Width - ColumnWidthMargin)
                {
                    primaryListView.Columns[e.ColumnIndex].Width = primaryListView.Width - ColumnWidthMargin;
                }
            }
        }
        private void secondaryListView_ColumnWidthChanged(object sender, System.Windows.Forms.ColumnWidthChangedEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                if (secondaryListView.Columns[e.ColumnIndex].Width != secondaryListView.Width - ColumnWidthMargin)
                {
                    secondaryListView.Columns[e.ColumnIndex].Width = secondaryListView.Width - ColumnWidthMargin;
                }
            }
        }
        private void saveButton_Click(object sender, System.EventArgs e)
        {
            // The flag has to be set before Close, because FormClosing reads it to decide whether
            // to rewrite settings.Exceptions.
            saveRequested = true;
            Close();
        }
    }
}
