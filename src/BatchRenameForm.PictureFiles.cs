/*
 * Handles the rename, delete and import actions of the batch rename form for picture files. Each
 * action first changes the file on disk, or the excluded-name set, and then brings the list view,
 * the preview and the shared CatalogScanner.TitleRecords list in line with that change. Every open
 * MainForm2 is told about the change last. TitleRecords and ExcludedNames are static state shared
 * with other forms, so the order is disk first, then the list, then the records, then the other
 * windows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace App
{
    public sealed partial class BatchRenameForm : Form
    {
        /// <summary>
        /// Builds the new path from the folder part of the selected item's Tag, the trimmed text
        /// and the old extension: for example, "C:\pics\cat.png" renamed to "dog" becomes
        /// "C:\pics\dog.png". Nothing happens if no item is selected or the text is empty.
        /// </summary>
        private void RenameSelectedFile(object sender, EventArgs e)
        {
            string newName = nameBox.Text.Trim();

            if (fileList.SelectedItems.Count > 0)
            {
                if (newName != "")
                {
                    string sourcePath = Convert.ToString(fileList.Items[fileList.SelectedItems[0].Index].Tag);
                    string extension = sourcePath.Substring(sourcePath.LastIndexOf('.'));
                    string newPath = string.Concat(sourcePath.Substring(0, sourcePath.LastIndexOf('\\') + 1), newName, extension);
                    // Keeping the same name is a no-op, so this check returns before the duplicate
                    // check below can report a clash with the item's own text.
                    if (sourcePath == newPath)
                        return;

                    for (int i = 0; i < fileList.Items.Count; i++)
                    {
                        // Only the display texts in the list are compared here, which means names
                        // without extension and letter case per pathComparison.
                        if (string.Equals(fileList.Items[i].Text, newName, this.pathComparison))
                        {
                            MessageBox.Show("Another Similar Filename was found", "Skipping");
                            nameBox.Focus();
                            return;
                        }
                    }
                    if (CatalogScanner.ExcludedNames.Contains(newName + extension))
                    {
                        MessageBox.Show("There is an Existing File with the Same Path", "Skipping");
                        nameBox.Focus();
                        return;
                    }
                    // If the move fails, the method returns silently and the list and records stay
                    // as they were.
                    try
                    {
                        File.Move(sourcePath, newPath);
                    }
                    catch { return; }

                    // The Tag is rebuilt from its own folder part, so it ends up equal to newPath.
                    fileList.Items[fileList.SelectedItems[0].Index].Text = newName;
                    string currentPath = Convert.ToString(fileList.Items[fileList.SelectedItems[0].Index].Tag);
                    fileList.Items[fileList.SelectedItems[0].Index].Tag = string.Concat(currentPath.Substring(0, currentPath.LastIndexOf('\\') + 1), newName, extension);

                    // Rename all matching records
                    for (int i = 0; i < CatalogScanner.TitleRecords.Count; i++)
                    {
                        // DoEvents keeps the window responsive while the shared record list is
                        // walked.
                        Application.DoEvents();
                        CatalogScanner.ScanRecord record = CatalogScanner.TitleRecords[i];
                        // Records hold bare file names rather than full paths, so only the part
                        // after the last backslash is compared.
                        if (string.Equals(record.Path, sourcePath.Substring(sourcePath.LastIndexOf('\\') + 1), this.pathComparison))
                        {
                            // The record is read, changed and stored back at index i, which keeps
                            // the change whether ScanRecord is a struct or a class.
                            CatalogScanner.ScanRecord renamedRecord = CatalogScanner.TitleRecords[i];
                            renamedRecord.Path = newPath.Substring(newPath.LastIndexOf('\\') + 1);
                            CatalogScanner.TitleRecords[i] = renamedRecord;
                        }
                    }
                    // Calls the column-click handler as if column 0 were clicked.
                    FileListColumnClick(fileList, new ColumnClickEventArgs(0));
                    foreach (Form form in Application.OpenForms)
                    {
                        if (form is MainForm2)
                        {
                            ((MainForm2)form).RenameMatchingItem(sourcePath, newPath);
                            ((MainForm2)form).SortEntries();
                        }
                    }
                }
            }
        }

        private void DeleteSelectedFile(object sender, EventArgs e)
        {
            // Delete Pressed
            if (fileList.SelectedItems.Count > 0)
            {
                string selectedPath = Convert.ToString(fileList.SelectedItems[0].Tag);
                // fileName is the text after the first occurrence of the looked-up resource string
                // in the path.
                string fileName = selectedPath.Substring(selectedPath.IndexOf(ResourceLookup.GetString(1586)) + 1);
                // A name found in SupportedExtensions is not deleted from disk. It is added to
                // ExcludedNames and appended, with a resource separator, to the saved DelSysTags
                // setting.
                if (Array.Exists(CatalogScanner.SupportedExtensions, (p => p == fileName)))
                {
                    CatalogScanner.ExcludedNames.Add(fileName);

                    PictureBrowser.Properties.Settings settings = PictureBrowser.Properties.Settings.Default;
                    settings.DelSysTags = string.Concat(settings.DelSysTags, fileName, ResourceLookup.GetString(1807));
                    PictureBrowser.Properties.Settings.Default.Save();
                }
                else
                {
                    // If File.Delete throws, the method returns before the list item or any record
                    // is removed.
                    try
                    {
                        File.Delete(selectedPath);
                    }
                    catch { return; }
                }
                fileList.Items.RemoveAt(fileList.SelectedItems[0].Index);
                fileList.Refresh();
                // The preview image is disposed before it is cleared so its handle is released.
                previewBox.Image?.Dispose();
                previewBox.Image = null;
                nameBox.Clear();
                restoreButton.Enabled = true;

                for (var i = 0; i < CatalogScanner.TitleRecords.Count; i++)
                {
                    Application.DoEvents();
                    var item = CatalogScanner.TitleRecords[i];
                    if (string.Equals(item.Path, selectedPath.Substring(selectedPath.LastIndexOf('\\') + 1), this.pathComparison))
                    {
                        CatalogScanner.TitleRecords.RemoveAt(i);
                        // Stepping back after RemoveAt rechecks index i, which now holds the next
                        // record. With records [a, a, b], both a entries are removed.
                        i--;
                    }
                }

                foreach (Form form in Application.OpenForms)
                {
                    if (form is MainForm2)
                    {
                        ((MainForm2)form).RemoveMatchingItem(selectedPath);
                    }
                }
            }
        }

        private void ImportImages(object sender, EventArgs e)
        {
            // A single existing file is picked. Cancel or an empty name ends the method with
            // nothing copied.
            fileDialog.CheckFileExists = true;
            fileDialog.CheckPathExists = true;
            fileDialog.RestoreDirectory = true;
            fileDialog.Multiselect = false;
            fileDialog.Title = ResourceLookup.GetString(2626);
            fileDialog.Filter = ResourceLookup.GetString(2717);
            if (fileDialog.ShowDialog() == DialogResult.Cancel || fileDialog.FileName == "")
            {
                return;
            }
            // The extension starts at the file name's last mark, so a mark in a folder name is
            // no part of it.
            string extension = fileDialog.FileName.Substring(fileDialog.FileName.LastIndexOf(ResourceLookup.GetString(2804)));
            string baseName = fileDialog.FileName.Substring(fileDialog.FileName.LastIndexOf('\\') + 1);
            baseName = baseName.Substring(0, baseName.LastIndexOf(ResourceLookup.GetString(2804)));
            // The folder label text is joined to the name directly, so it must carry its own
            // trailing separator.
            string targetPath = string.Concat(graphicsFolderLabel.Text, baseName, extension);
            // Get list of all existing files
            List<string> existingFiles = new List<string>();
            // targetPath must be built the same way GetFiles returns paths; letter case is ignored,
            // as the file system does.
            existingFiles.AddRange(Directory.GetFiles(graphicsFolderLabel.Text));

            // The loop runs until the name is free both on disk and in ExcludedNames, bumping the
            // trailing number each time.
            while (existingFiles.Exists(p => string.Equals(p, targetPath, pathComparison)) || CatalogScanner.ExcludedNames.Contains(string.Concat(baseName, extension)))
            {
                //Split
                char[] nameChars = baseName.ToCharArray();
                string digits = "";
                string prefix = "";
                bool inPrefix = false;
                // The name is scanned from its end. Digits are collected until the first
                // non-digit, and everything from there back is the prefix: "img12" gives "img" and
                // "12", and "a1b2" gives "a1b" and "2".
                for (int i = nameChars.Length - 1; i >= 0; i--)
                {
                    if (inPrefix || !char.IsDigit(nameChars[i]))
                    {
                        prefix = string.Concat(nameChars[i], prefix);
                        inPrefix = true;
                    }
                    else
                        digits = string.Concat(nameChars[i], digits);
                }
                if (digits == "") digits = ResourceLookup.GetString(2807);
                // The digits are parsed as a decimal and incremented, so "img12" becomes "img13".
                // Leading zeros are dropped, so "img007" becomes "img8". The fallback string used
                // when there are no digits must itself parse as a number.
                decimal number = decimal.Parse(digits) + 1;
                digits = number.ToString();
                baseName = string.Concat(prefix, digits);
                targetPath = string.Concat(graphicsFolderLabel.Text, baseName, extension);
            }
            try
            {
                File.Copy(fileDialog.FileName, targetPath);
                Image image = null;

                // If the copied file cannot be loaded as an image, the method returns with the
                // copy left in place and no list item added.
                CatalogScanner.TryLoadImage(out image, targetPath);
                if (image == null)
                    return;
                imageIcons.Images.Add(new Bitmap(image, imageIcons.ImageSize));
                image.Dispose();
                // The icon index Count - 1 ties the new item to the thumbnail added just above.
                ListViewItem newItem = new ListViewItem(CatalogScanner.GetFileStem(targetPath), imageIcons.Images.Count - 1);
                newItem.Tag = targetPath;
                fileList.Items.Add(newItem);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error");
                return;
            }
            // After the list is re-sorted, the new item's position is unknown, so it is found
            // again by its Tag and then selected and scrolled into view.
            FileListColumnClick(fileList, new ColumnClickEventArgs(0));
            // Check To Make Current

            for (int j = 0; j < fileList.Items.Count; j++)
            {
                if (string.Equals(Convert.ToString(fileList.Items[j].Tag), targetPath, pathComparison))
                {
                    fileList.Items[j].Selected = true;
                    fileList.EnsureVisible(j);
                    break;
                }
            }

            // Each open MainForm2 is passed the copied file's path.
            foreach (Form form in Application.OpenForms)
            {
                if (form is MainForm2)
                {
                    ((MainForm2)form).AddImageItems(targetPath);
                }
            }
        }
    }
}
