using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace App
{
    public sealed partial class MainForm2 : Form
    {
        private void MoveSelectedToEnd(object sender, EventArgs e)
        {
            string path = this.galleryFolderContextMenu.Tag.ToString();

            var info = new DirectoryInfo(path);

            // Specified folder
            if ((info.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
            {
                var section = this.FindEntry(ref this.galleryFolderEntries, path);
                var entry = this.FindEntry(ref this.entries2, this.GetRelativePath(path));
                // Both the section and the catalogue entry must resolve; otherwise an error is
                // shown and nothing is moved.
                if (this.IsBlankPath(section.Name) || this.IsBlankPath(entry.Name))
                {
                    this.SetStatusMessage(ResourceLookup.GetString(25536), this.errorIcon);
                    return;
                }

                // If the remainder after the entry root still contains resource 1586, movedFolder is
                // rebuilt from entry.Name and the remainder's text before its first occurrence;
                // otherwise the whole path is moved.
                string movedFolder = path.Replace(this.EnsureTrailingSeparator(entry.Name), "");
                if (movedFolder.Contains(ResourceLookup.GetString(1586)))
                    movedFolder = entry.Name + ResourceLookup.GetString(1586) + movedFolder.Substring(0, movedFolder.IndexOf(ResourceLookup.GetString(1586)));
                else
                    movedFolder = path;

                // Folders
                var folders = new List<string>();
                folders.AddRange(Directory.GetDirectories(entry.Name));
                folders.Sort(new PathComparer());

                // Discard invalid folders
                int lastValidIndex = 0;
                // The scan runs from the sorted end and stops at the first valid folder. Only
                // trailing invalid entries are removed, and lastValidIndex points at the last valid
                // one.
                for (int i = folders.Count - 1; i >= 0; i -= 1)
                {
                    var folder = new DirectoryInfo(folders[i]);
                    if ((folder.Attributes & FileAttributes.Directory) != FileAttributes.Directory || (folder.Attributes & FileAttributes.System) == FileAttributes.System || (folder.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                        folders.RemoveAt(i);
                    else
                    {
                        lastValidIndex = i;
                        break;
                    }
                }

                // Name
                char[] folderChars = folders.Count > 0 ? folders[lastValidIndex].Substring(folders[lastValidIndex].LastIndexOf(ResourceLookup.GetString(1586)) + 1).ToCharArray() : new char[] { };

                string folderNumber = "", folderTitle = "", folderMarks = "";

                bool afterNumber = false;
                // Leading 'z' marks go to folderMarks only while no digit has been seen, and digits
                // and dots go to folderNumber. The first other character ends the scan. For example,
                // "zz012_Title" gives folderMarks "zz" and folderNumber "012".
                for (int i = 0; i < folderChars.Length; i += 1)
                {
                    if (char.IsDigit(folderChars[i]) || (folderChars[i] == '.' && !folderNumber.Contains(ResourceLookup.GetString(2804))))
                        folderNumber += folderChars[i];
                    else
                    {
                        if (folderChars[i] != 'z')
                            break;
                        if (!this.IsBlankPath(folderNumber))
                            break;
                        folderMarks += folderChars[i];
                    }
                }

                // Create name
                string name = movedFolder.Substring(movedFolder.LastIndexOf('\\') + 1);

                string folderLead = "";

                folderChars = name.ToCharArray();

                // Digits and dots before the title are dropped, and a 'z' run only survives if it
                // comes after the number. For example, "0005_Beach" gives "_Beach", and "3z_Beach"
                // gives folderLead "z" with folderTitle "_Beach".
                for (int i = 0; i < folderChars.Length; i += 1)
                {
                    if (!afterNumber)
                    {
                        if (char.IsDigit(folderChars[i]) || folderChars[i] == '.')
                        {
                            folderLead = "";
                            continue;
                        }
                    }
                    if (!afterNumber && folderChars[i] == 'z')
                        folderLead += folderChars[i];
                    else
                    {
                        afterNumber = true;
                        folderTitle += folderChars[i];
                    }
                }

                // The underscore trim is applied before folderLead is prepended, so "z" + "Beach"
                // gives "zBeach".
                folderTitle = folderLead + folderTitle.TrimStart('_');

                // When no number is found, including when no valid folder exists, an extra 'z'
                // mark is added and numbering starts from resource 26296.
                if (this.IsBlankPath(folderNumber))
                {
                    folderMarks += 'z';
                    folderNumber = ResourceLookup.GetString(26296);
                }

                // The width is captured before incrementing, so PadLeft keeps the old zero
                // padding. For example, "012" becomes "013", while "99" becomes "100" and is never
                // cut.
                int length = folderNumber.Length;

                if (Conversions.ToDouble(folderNumber.Trim('.')) == 0d)
                    folderNumber = ResourceLookup.GetString(26303);
                else
                {
                    double incremented = Conversions.ToDouble(folderNumber.Trim('.')) + 1d;
                    folderNumber = incremented.ToString();
                }

                // This probes upward until no folder with the candidate name exists. TrimEnd('_')
                // removes trailing underscores, for example when folderTitle is empty.
                while (Directory.Exists(entry.Name + ResourceLookup.GetString(1586) + folderMarks + (folderNumber.PadLeft(length, '0') + ResourceLookup.GetString(26210) + folderTitle).TrimEnd('_')))
                {
                    double incremented = Conversions.ToDouble(folderNumber) + 1d;
                    folderNumber = incremented.ToString();
                }

                string targetFolder = entry.Name + ResourceLookup.GetString(1586) + folderMarks + (folderNumber.PadLeft(length, '0') + ResourceLookup.GetString(26210) + folderTitle).TrimEnd('_');
                // Only the movedFolder part of path is replaced, so a path below the moved folder keeps
                // its tail.
                string newPath = path.Replace(movedFolder, targetFolder);

                // Rename folder
                try
                {
                    // On failure the method returns before any list, control or record is touched,
                    // so the in-memory state still matches the disk.
                    Directory.Move(movedFolder, targetFolder);
                }
                catch (Exception)
                {
                    this.SetStatusMessage(ResourceLookup.GetString(26213), this.errorIcon);
                    return;
                }

                var movedPaths = new List<string>();
                // This copies the section's paths, FirstIndex..LastIndex inclusive, rewritten to
                // newPath, and stops at the end of filePaths.
                for (int j = section.FirstIndex; j <= section.LastIndex; j += 1)
                {
                    Application.DoEvents();
                    if (j >= this.filePaths.Count)
                    {
                        break;
                    }
                    movedPaths.Add(this.filePaths[j].Replace(section.Name, newPath));
                }

                // Refresh the File View
                try
                {
                    // The insert index is taken after the removal has shifted later items down.
                    // For example, section 10..14 with entry.LastIndex 30 removes 5 paths and inserts
                    // the copies at 26.
                    this.filePaths.RemoveRange(section.FirstIndex, section.LastIndex - section.FirstIndex + 1);
                    this.filePaths.InsertRange(entry.LastIndex - (section.LastIndex - section.FirstIndex), movedPaths);
                }
                catch (Exception)
                {
                    this.SetStatusMessage(ResourceLookup.GetString(26213), this.errorIcon);
                }

                this.indexOutdated = true;

                this.FindRepeatedEntries(out this.galleryFolderEntries, entry);
                this.removedGalleryFolderCount += 1;

                int renamedIndex = -1, lastChildIndex = -1;
                // lastChildIndex ends at the last child index, and renamedIndex is the last visible
                // control tagged with path. SetChildIndex below therefore moves the renamed folder
                // to the end, matching its new highest number.
                for (int i = 0; i <= this.rightPanel.Controls.Count - 1; i += 1)
                {
                    Application.DoEvents();
                    lastChildIndex += 1;
                    var control = this.rightPanel.Controls[i];
                    if (control.Visible && control.Tag != null)
                    {
                        if (string.Equals(control.Tag.ToString(), path, StringComparison.OrdinalIgnoreCase))
                            renamedIndex = i;
                    }
                }

                // The control is renamed in place only for up to 100 sections or when galleryFolderPageEnd
                // equals the section count; otherwise its tile is removed.
                if (this.galleryFolderEntries.Count <= 100 || this.galleryFolderPageEnd == this.galleryFolderEntries.Count)
                {
                    // If refreshing worked then rename directly
                    if (renamedIndex != -1 && lastChildIndex != -1)
                    {
                        this.rightPanel.Controls[renamedIndex].Tag = newPath;
                        this.HoverTips.SetToolTip(this.rightPanel.Controls[renamedIndex], newPath);
                        this.rightPanel.Controls.SetChildIndex(this.rightPanel.Controls[renamedIndex], lastChildIndex);
                        this.UpdateRightArrows();
                    }
                    else
                        this.RemoveFolderEntry(path, false);
                }
                else
                    this.RemoveFolderEntry(path, false);

                for (int i = 0; i <= CatalogScanner.TitleRecords.Count - 1; i += 1)
                {
                    Application.DoEvents();
                    var item = CatalogScanner.TitleRecords[i];
                    if (this.EnsureTrailingSeparator(item.Code).StartsWith(this.EnsureTrailingSeparator(movedFolder), StringComparison.OrdinalIgnoreCase))
                    {
                        item.Code = item.Code.Replace(movedFolder, targetFolder);
                        CatalogScanner.TitleRecords[i] = item;
                    }
                }

                for (int i = 0; i <= CatalogScanner.ScanRecords.Count - 1; i += 1)
                {
                    Application.DoEvents();
                    var item = CatalogScanner.ScanRecords[i];
                    if (this.EnsureTrailingSeparator(item.Code).StartsWith(this.EnsureTrailingSeparator(movedFolder), StringComparison.OrdinalIgnoreCase))
                    {
                        item.Code = item.Code.Replace(movedFolder, targetFolder);
                        // Inserting the updated copy after i and then removing i leaves it at
                        // index i with the count unchanged, so the loop index stays valid.
                        CatalogScanner.ScanRecords.Insert(i + 1, item);
                        CatalogScanner.ScanRecords.RemoveAt(i);
                        this.RenameMenuEntries(movedFolder, targetFolder);
                    }
                }

                for (int i = 0; i <= this.historyBackMenu.Items.Count - 1; i += 1)
                {
                    // Every drop-down item must carry a Tag, since Tag.ToString() throws on null.
                    if (this.EnsureTrailingSeparator(this.historyBackMenu.Items[i].Tag.ToString()).StartsWith(this.EnsureTrailingSeparator(movedFolder), StringComparison.OrdinalIgnoreCase))
                        this.historyBackMenu.Items[i].Tag = this.historyBackMenu.Items[i].Tag.ToString().Replace(movedFolder, targetFolder);
                }

                for (int i = 0; i <= this.historyForwardMenu.Items.Count - 1; i += 1)
                {
                    if (this.EnsureTrailingSeparator(this.historyForwardMenu.Items[i].Tag.ToString()).StartsWith(this.EnsureTrailingSeparator(movedFolder), StringComparison.OrdinalIgnoreCase))
                        this.historyForwardMenu.Items[i].Tag = this.historyForwardMenu.Items[i].Tag.ToString().Replace(movedFolder, targetFolder);
                }

                // Select the renamed folder
                this.ApplyToPrimaryPanel(entry, true);
                return;
            }

            // Specified File
            string parent = this.GetParentFolder(path);

            // If the parent is not among the current sections, sections are rebuilt into a local
            // list, leaving galleryFolderEntries unchanged.
            var parentSection = this.FindEntry(ref this.galleryFolderEntries, parent);
            if (this.IsBlankPath(parentSection.Name))
            {
                List<ImageEntry> results;
                this.FindRepeatedEntries(out results, this.FindEntry(ref this.entries2, this.GetRelativePath(path)));
                parentSection = this.FindEntry(ref results, parent);
                if (this.IsBlankPath(parentSection.Name))
                {
                    this.SetStatusMessage(ResourceLookup.GetString(25536), this.errorIcon);
                    return;
                }
            }

            // Files
            var files = new List<string>();
            files.AddRange(Directory.GetFiles(parentSection.Name));
            files.Sort(new PathComparer());

            // Discard invalid files
            int lastValidFile = 0;
            for (int i = files.Count - 1; i >= 0; i -= 1)
            {
                var file = new FileInfo(files[i]);
                if ((file.Attributes & FileAttributes.Directory) == FileAttributes.Directory || (file.Attributes & FileAttributes.System) == FileAttributes.System || (file.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                    files.RemoveAt(i);
                else
                {
                    lastValidFile = i;
                    break;
                }
            }

            // Name
            string neighbourName = files.Count > 0 ? files[lastValidFile].Substring(files[lastValidFile].LastIndexOf(ResourceLookup.GetString(1586)) + 1) : path;
            string extension = neighbourName.Contains(".") ? neighbourName.Substring(neighbourName.LastIndexOf('.')) : "";
            neighbourName = neighbourName.Substring(0, neighbourName.Length - extension.Length);

            // With no valid file in the folder, no characters are scanned, so number stays blank
            // and the 26296 start below applies.
            char[] chars = files.Count > 0 ? neighbourName.ToCharArray() : new char[] { };

            string number = "", marks = "";

            for (int i = 0; i < chars.Length; i += 1)
            {
                if (char.IsDigit(chars[i]) || (chars[i] == '.' && !number.Contains(ResourceLookup.GetString(2804))))
                    number += chars[i];
                else
                {
                    if (chars[i] != 'z')
                        break;
                    if (!this.IsBlankPath(number))
                        break;
                    marks += chars[i];
                }
            }

            // Create name
            string fileName = path.Substring(path.LastIndexOf(ResourceLookup.GetString(1586)) + 1);
            // A name without '.' has no extension.
            string ext = fileName.Contains(".") ? fileName.Substring(fileName.LastIndexOf('.')) : "";
            // The extension is cut off by length and appended again to the new name, so the file
            // keeps its type.
            fileName = fileName.Substring(0, fileName.Length - ext.Length);

            char[] nameChars = fileName.ToCharArray();

            string title = "", lead = "";

            bool pastNumber = false;
            for (int i = 0; i < nameChars.Length; i += 1)
            {
                if (!pastNumber)
                {
                    if (char.IsDigit(nameChars[i]) || nameChars[i] == '.')
                    {
                        lead = "";
                        continue;
                    }
                }
                if (!pastNumber && nameChars[i] == 'z')
                    lead += nameChars[i];
                else
                {
                    pastNumber = true;
                    title += nameChars[i];
                }
            }

            title = lead + title.TrimStart('_');

            if (this.IsBlankPath(number))
            {
                marks += 'z';
                number = ResourceLookup.GetString(26296);
            }

            int width = number.Length;

            if (Conversions.ToDouble(number.Trim('.')) == 0d)
                number = ResourceLookup.GetString(26303);
            else
            {
                double incremented = Conversions.ToDouble(number.Trim('.')) + 1d;
                number = incremented.ToString();
            }

            // This probes upward until no file with the candidate name and the same extension
            // exists.
            while (File.Exists(parentSection.Name + ResourceLookup.GetString(1586) + marks + (number.PadLeft(width, '0') + ResourceLookup.GetString(26210) + title).TrimEnd('_') + ext))
            {
                double incremented = Conversions.ToDouble(number) + 1d;
                number = incremented.ToString();
            }

            string newFile = parentSection.Name + ResourceLookup.GetString(1586) + marks + (number.PadLeft(width, '0') + ResourceLookup.GetString(26210) + title).TrimEnd('_') + ext;

            // Move the file
            try
            {
                File.Move(path, newFile);
            }
            catch
            {
                this.SetStatusMessage(ResourceLookup.GetString(26259), this.errorIcon);
                return;
            }

            for (int i = parentSection.FirstIndex; i <= parentSection.LastIndex; i += 1)
            {
                Application.DoEvents();
                if (i >= this.filePaths.Count) break;
                if (string.Equals(this.filePaths[i], path, StringComparison.OrdinalIgnoreCase))
                {
                    this.filePaths.RemoveAt(i);
                    break;
                }
            }

            // After one path is removed from the section, parentSection.LastIndex is the slot just past
            // the section's last file, so the new file is listed last. For example, section 10..14
            // with path at 11 puts newFile at 14.
            this.filePaths.Insert(parentSection.LastIndex, newFile);

            this.indexOutdated = true;

            this.removedPictureCount += 1;

            int lastThumbIndex = -1, renamedThumbIndex = -1;
            // As with folders, lastThumbIndex ends at the last child index, so the renamed thumbnail is
            // moved to the end.
            for (int i = 0; i <= this.thumbnailPanel.Controls.Count - 1; i += 1)
            {
                Application.DoEvents();
                lastThumbIndex += 1;
                var control = this.thumbnailPanel.Controls[i];
                if (control.Visible && control.Tag != null)
                {
                    if (string.Equals(control.Tag.ToString(), path, StringComparison.OrdinalIgnoreCase))
                        renamedThumbIndex = i;
                }
            }

            // The thumbnail is renamed in place only when the section has at most 50 files or
            // picturePage * 50 covers them; otherwise it is removed.
            if (this.picturePage * 50 >= parentSection.LastIndex - parentSection.FirstIndex + 1 || parentSection.LastIndex - parentSection.FirstIndex + 1 <= 50)
            {
                // If refreshing worked then rename directly
                if (lastThumbIndex != -1 && renamedThumbIndex != -1)
                {
                    this.thumbnailPanel.Controls[renamedThumbIndex].Tag = newFile;
                    this.HoverTips.SetToolTip(this.thumbnailPanel.Controls[renamedThumbIndex], newFile);
                    this.thumbnailPanel.Controls.SetChildIndex(this.thumbnailPanel.Controls[renamedThumbIndex], lastThumbIndex);
                }
                else
                    this.RemoveThumbnail(path);
            }
            else
                this.RemoveThumbnail(path);

            for (int i = 0; i <= CatalogScanner.TitleRecords.Count - 1; i += 1)
            {
                Application.DoEvents();
                var item = CatalogScanner.TitleRecords[i];
                // Only the first title record matching path is updated.
                if (string.Equals(item.Code, path, StringComparison.OrdinalIgnoreCase))
                {
                    var record = CatalogScanner.TitleRecords[i];
                    record.Code = newFile;
                    CatalogScanner.TitleRecords[i] = record;
                    break;
                }
            }

            if (!SettingsShowRandomImage.Invoke(SettingsDefault.Invoke()))
                this.ApplyToSecondaryPanel(parentSection, true);

            // Select the renamed file
            if (this.galleryFolderEntries.Count > 0)
            {
                // The primary panel is re-applied only when the file's folder is the first
                // section.
                if (string.Equals(parentSection.Name, this.galleryFolderEntries[0].Name, StringComparison.OrdinalIgnoreCase))
                    this.ApplyToPrimaryPanel(this.FindEntry(ref this.entries2, this.GetRelativePath(parentSection.Name)), true);
            }
        }
    }
}
