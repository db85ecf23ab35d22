/*
 * Builds a thumbnail list from one folder's image files, lets the user pick an index folder, and
 * writes the form's options into application settings before applying them to any open MainForm2
 * windows. LoadImages fills fileList and imageIcons in step, so each item's ImageIndex is its
 * picture's position, and each item's Tag holds the file's full path; OnSelectionChanged relies on
 * both. RunButton_Click copies control states into Settings.Default, confirms a change of view
 * mode, and on decline or failure reverts that mode and returns before saving. Otherwise it saves,
 * hides the form, updates sorting and timers on the main windows, and closes.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using PictureBrowser.Properties;

namespace App
{
    public sealed partial class BatchRenameForm : Form
    {
        private void LoadImages(string folder)
        {
            // Both lists are cleared together because item image indexes start again from zero;
            // clearing only one would point items at the wrong thumbnails.
            this.fileList.Items.Clear();
            this.imageIcons.Images.Clear();

            // A missing folder leaves both lists empty and returns before LargeImageList is
            // assigned.
            if (!Directory.Exists(folder)) return;

            // Only files directly in the folder are listed, not those in subfolders.
            string[] files = Directory.GetFiles(folder);
            // Counts only thumbnails actually added, so it always equals the index the next added
            // image gets in imageIcons.
            int counter = 0;

            // The exclusion list is filled from the setting (split on string 1807) only while it is
            // empty, so later loads reuse it; empty entries are dropped.
            if (CatalogScanner.ExcludedNames.Count == 0)
            {
                CatalogScanner.ExcludedNames.AddRange(Settings.Default.DelSysTags.Split(new string[] { ResourceLookup.GetString(1807) }, StringSplitOptions.RemoveEmptyEntries));
            }

            foreach (string f in files)
            {
                // Lets queued window messages run between files so the form keeps repainting while
                // a large folder loads.
                Application.DoEvents();
                // The bare file name is whatever follows the last backslash, so "C:\Pics\a.jpg" is
                // checked as "a.jpg".
                if (!CatalogScanner.ExcludedNames.Contains(f.Substring(f.LastIndexOf(@"\") + 1)))
                {
                    // Files not ending in either of the two resource strings are skipped, compared
                    // with pathComparison.
                    if (!f.EndsWith(ResourceLookup.GetString(1810), pathComparison) && !f.EndsWith(ResourceLookup.GetString(1819), pathComparison))
                    {
                        continue;
                    }
                    Image image = null;
                    // A file that cannot be loaded leaves image null and is skipped without using
                    // an index.
                    CatalogScanner.TryLoadImage(out image, f);
                    if (image != null)
                    {
                        // Any exception while building the thumbnail or item skips that file
                        // silently.
                        try
                        {
                            // The list keeps an ImageSize copy, so the full-size picture is freed.
                            imageIcons.Images.Add(new Bitmap(image, imageIcons.ImageSize));
                            image.Dispose();
                            ListViewItem lvi = new ListViewItem(CatalogScanner.GetFileStem(f), counter);
                            // If the third file fails, counter is still 2, so the next good file
                            // takes index 2 and indexes stay gapless.
                            counter++;
                            lvi.Tag = f;
                            fileList.Items.Add(lvi);
                        }
                        catch
                        {
                        }
                    }
                }
            }

            fileList.LargeImageList = imageIcons;
        }


        /// <summary>
        /// Only updates the label; the chosen folder reaches DatabasePath when RunButton_Click
        /// runs.
        /// </summary>
        private void BrowseIndexButton_Click(object sender, EventArgs e)
        {
            folderDialog.Description = "Select the directory that you want to use as the default.";
            // Cancelling or an empty selection leaves the label as it was.
            if (folderDialog.ShowDialog() == DialogResult.Cancel ||
                folderDialog.SelectedPath == "") return;
            string dirPath = folderDialog.SelectedPath;
            if (!Directory.Exists(dirPath))
            {
                MessageBox.Show("Directory does not exist.", "Error", MessageBoxButtons.OK);
                return;
            }
            // A trailing backslash is added because DatabasePath is later joined directly with a
            // subfolder name, so "C:\Pics" is stored as "C:\Pics\".
            indexFolderLabel.Text = dirPath + ((!dirPath.EndsWith(@"\")) ? @"\" : "");
        }


        private void RunButton_Click(object sender, EventArgs e)
        {
            // With the button reading "Cancel", the click only returns to tab 1 and resets the
            // caption, saving nothing.
            if (this.runButton.Text == "Cancel")
            {
                this.mainTabs.SelectedIndex = 1;
                this.runButton.Text = "Go";
                return;
            }

            // The favorite is stored here only when exactly one exists, in the form the library
            // folders editor writes and LoadLibraryFolders reads.
            if (CatalogScanner.LibraryFolders.Count == 1)
            {
                Settings settings = Settings.Default;
                CatalogScanner.DriveEntry entry = CatalogScanner.LibraryFolders[0];
                // Any earlier Favorites value is replaced whole.
                settings.Favorites = string.Concat(entry.Code, ResourceLookup.GetString(1807), CatalogScanner.LibraryFolders[0].Name, ResourceLookup.GetString(21805));
            }

            //save checkbox settings
            Settings.Default.RandomizeTitles = shuffleTitlesCheck.Checked;
            Settings.Default.RandomizeGalleries = shuffleGalleriesCheck.Checked;
            Settings.Default.ShufflingConfirm = confirmShuffleCheck.Checked;
            Settings.Default.ShowRandomImage = randomPictureCheck.Checked;
            Settings.Default.DeleteConfirmation = confirmDeleteCheck.Checked;
            Settings.Default.OpenStart = openAtStartCheck.Checked;
            // The label text is stored as is, including the trailing backslash added when
            // browsing.
            Settings.Default.DatabasePath = indexFolderLabel.Text;
            Settings.Default.GraphicsLocation = graphicsFolderLabel.Text;
            Settings.Default.TitlesOnlyView = titlesOnlyRadio.Checked;

            // Scrolling is 0 when option A is off and 1 to 3 by the chosen radio; with none
            // checked the old value stays.
            if (!this.cyclePreviewsCheck.Checked)
            {
                Settings.Default.Scrolling = 0;
            }
            else if (this.fastRadio.Checked)
            {
                Settings.Default.Scrolling = 1;
            }
            else if (this.mediumRadio.Checked)
            {
                Settings.Default.Scrolling = 2;
            }
            else if (this.slowRadio.Checked)
            {
                Settings.Default.Scrolling = 3;
            }

            // previousTitlesOnly holds the TitlesOnlyView read on load; a change needs confirmation
            // unless the prompt is suppressed.
            if (previousTitlesOnly != Settings.Default.TitlesOnlyView)
            {
                // When Agreement is set, the prompt is skipped and the change is treated as
                // accepted.
                if (!Settings.Default.Agreement)
                {
                    // Button2 is the default, so pressing Enter declines.
                    if (MessageBox.Show(ResourceLookup.GetString(2052), ResourceLookup.GetString(2266),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        // Selecting the other radio undoes the mode change on screen, matching the
                        // restored setting.
                        this.mainTabs.SelectedIndex = 1;
                        if (titlesOnlyRadio.Checked)
                        {
                            this.fullViewRadio.Checked = true;
                        }
                        else
                        {
                            this.titlesOnlyRadio.Checked = true;
                        }
                        Settings.Default.TitlesOnlyView = previousTitlesOnly;
                        // Returns before Save, so nothing is written to disk, though the other
                        // values assigned above stay changed in Settings.Default in memory.
                        return;
                    }
                }

                try
                {
                    // This throws if the index folder is missing, and the catch reverts the mode
                    // the same way as declining does.
                    Directory.SetCurrentDirectory(Settings.Default.DatabasePath);
                    // Every open MainForm2 rebuilds its menu for the new mode.
                    foreach (Form currForm in Application.OpenForms)
                    {
                        if (currForm is MainForm2 frm)
                        {
                            frm.RefreshMenu();
                        }
                    }
                }
                catch
                {
                    // Same revert as declining: back to tab 1, flip the radio, restore the old
                    // mode, return unsaved.
                    MessageBox.Show("Directory seems invalid!\nPhotoTask Failed.", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.mainTabs.SelectedIndex = 1;
                    if (titlesOnlyRadio.Checked)
                    {
                        this.fullViewRadio.Checked = true;
                    }
                    else
                    {
                        this.titlesOnlyRadio.Checked = true;
                    }
                    Settings.Default.TitlesOnlyView = previousTitlesOnly;
                    return;
                }
            }

            // Marked false on every successful run, so later starts can tell the settings were
            // saved once.
            Settings.Default.FirstTimeRun = false;
            Settings.Default.Save();
            // Hidden first so it does not show while the main windows are re-sorted and retimed.
            this.Hide();

            // For example, Scrolling 2 sorts each main window and sets both timers to 1000 ms;
            // Scrolling 0 leaves them disabled.
            foreach (Form openForm in Application.OpenForms)
            {
                if (openForm is MainForm2 frm)
                {
                    frm.SortEntries();
                    frm.LeftTimer.Enabled = true;
                    frm.RightTimer.Enabled = true;
                    // Scrolling 1, 2 and 3 map to 700, 1000 and 1500 ms; any other value stops
                    // both timers.
                    switch (Settings.Default.Scrolling)
                    {
                        case 1:
                            frm.LeftTimer.Interval = 700;
                            frm.RightTimer.Interval = 700;
                            break;

                        case 2:
                            frm.LeftTimer.Interval = 1000;
                            frm.RightTimer.Interval = 1000;
                            break;

                        case 3:
                            frm.LeftTimer.Interval = 1500;
                            frm.RightTimer.Interval = 1500;
                            break;

                        default:
                            frm.LeftTimer.Enabled = false;
                            frm.RightTimer.Enabled = false;
                            break;
                    }
                }
            }

            this.Close();
        }

        /// <summary>
        /// Opens the fixed address with the system's default handler.
        /// </summary>
        private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://picturebrowser.example/category/programming/c-sharp/Picture-Viewer/");
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            // With nothing selected, the preview and name box keep their last contents.
            if (fileList.SelectedItems.Count > 0)
            {
                // Tag holds the full path set in LoadImages. Each read of Images gives a new copy,
                // so the previous preview is disposed.
                previewBox.Image?.Dispose();
                // ImageIndex matches the thumbnail's position because LoadImages assigned it from
                // counter.
                previewBox.Image = imageIcons.Images[fileList.SelectedItems[0].ImageIndex];
                // Shows the full path from Tag, not the stem shown as the item's text.
                nameBox.Text = fileList.SelectedItems[0].Tag.ToString();
            }
        }
    }
}
