/*
 * Renames the file or folder whose path the gallery folder context menu holds in its Tag, then
 * rewrites every cached copy of that path so the form keeps pointing at the renamed item. For a
 * folder, it moves the directory on disk, rebuilds that entry's slice of filePaths, and updates
 * the right panel, the thumbnails, the scan and title records, and the back and forward history
 * menus. When only one gallery folder entry is found, it also renames the matching item in
 * entries2 and the left panel. For a file, it keeps the extension, moves the file, fixes the
 * matching thumbnail, and splices the renamed path into its section of filePaths. A failed move
 * shows a message box and returns before any cached path is changed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace App
{
    public sealed partial class MainForm2 : Form
    {
        private void RenameSelected(object sender, EventArgs e)
        {
            string path = galleryFolderContextMenu.Tag.ToString();
            string newName = "";
            if (IsBlankPath(path))
            {
                SetStatusMessage(ResourceLookup.GetString(26315), NewPictureBox.Invoke());
                return;
            }
            // DirectoryInfo is used here only to read Attributes; a path without the Directory
            // flag goes to the file branch below.
            DirectoryInfo info = new DirectoryInfo(path);
            if ((info.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
            {
                ImageEntry entry = FindEntry(ref entries2, GetRelativePath(path));
                // oldFolder starts as path with entry.Name and its separator removed. If that
                // remainder holds the marker string, oldFolder becomes entry.Name, a separator and
                // the text before the marker; otherwise it is the full path.
                string oldFolder = path.Replace(EnsureTrailingSeparator(entry.Name), "");
                if (oldFolder.Contains(ResourceLookup.GetString(1586)))
                    oldFolder = EnsureTrailingSeparator(entry.Name) + oldFolder.Substring(0, oldFolder.IndexOf(ResourceLookup.GetString(1586)));
                else
                    oldFolder = path;
                if (InputDialog.ShowInputDialog(ResourceLookup.GetString(26350) + oldFolder.Substring(oldFolder.LastIndexOf('\\') + 1) + ResourceLookup.GetString(24617), ResourceLookup.GetString(26373), ref newName) == DialogResult.Cancel)
                    return;
                // Only the last segment is replaced: oldFolder C:\photos\trip with newName beach
                // gives C:\photos\beach.
                string newFolder = oldFolder.Substring(0, oldFolder.LastIndexOf('\\') + 1) + newName;
                ImageEntry found;
                found = default(ImageEntry);
                SetStatusMessage(ResourceLookup.GetString(26418), busyIcon);
                try
                {
                    // Any exception from the move ends the method here, so no list or control has
                    // been changed yet.
                    Directory.Move(oldFolder, newFolder);
                }
                catch
                {
                    MessageBox.Show(ResourceLookup.GetString(26481) + newName, ResourceLookup.GetString(2419), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                List<string> movedPaths = new List<string>();
                int index;
                // FirstIndex..LastIndex is an inclusive range of filePaths that belongs to this
                // entry. The loop stops early if the range runs past the list's end.
                for (index = entry.FirstIndex; index <= entry.LastIndex; index++)
                {
                    // DoEvents handles pending window messages on each pass, so the form stays
                    // responsive and other handlers can run between iterations; the later loops do
                    // the same.
                    Application.DoEvents();
                    if (index >= filePaths.Count)
                        break;
                    // Example: C:\photos\trip\a.jpg becomes C:\photos\beach\a.jpg.
                    movedPaths.Add(filePaths[index].Replace(oldFolder, newFolder));
                }
                // Re-sorting with PathComparer puts the renamed paths back in order before they
                // are spliced into the same slot.
                movedPaths.Sort(new PathComparer());
                try
                {
                    // The count is inclusive. FirstIndex 10 and LastIndex 14 replace 5 paths. If the
                    // range exceeds the list, RemoveRange throws before removing anything, and the
                    // list keeps its old paths.
                    filePaths.RemoveRange(entry.FirstIndex, entry.LastIndex - entry.FirstIndex + 1);
                    filePaths.InsertRange(entry.FirstIndex, movedPaths);
                }
                catch
                {
                }
                // Set once filePaths has been rewritten, even if the splice above threw.
                indexOutdated = true;
                int rightIndex = 0;
                while (rightIndex < rightPanel.Controls.Count)
                {
                    Application.DoEvents();
                    if (rightPanel.Controls[rightIndex].Tag != null)
                    {
                        // Both sides go through EnsureTrailingSeparator, so the renamed folder's
                        // own tag matches, and a sibling such as C:\photos\trip2 does not match
                        // C:\photos\trip.
                        if (EnsureTrailingSeparator(rightPanel.Controls[rightIndex].Tag.ToString()).StartsWith(EnsureTrailingSeparator(oldFolder), StringComparison.OrdinalIgnoreCase))
                        {
                            rightPanel.Controls[rightIndex].Tag = rightPanel.Controls[rightIndex].Tag.ToString().Replace(oldFolder, newFolder);
                            ((EntryControl)rightPanel.Controls[rightIndex]).Text = rightPanel.Controls[rightIndex].Tag.ToString().Substring(rightPanel.Controls[rightIndex].Tag.ToString().LastIndexOf('\\') + 1);
                            HoverTips.SetToolTip(rightPanel.Controls[rightIndex], rightPanel.Controls[rightIndex].Tag.ToString());
                        }
                    }
                    rightIndex++;
                }
                int thumbIndex = 0;
                while (thumbIndex < thumbnailPanel.Controls.Count)
                {
                    Application.DoEvents();
                    if (thumbnailPanel.Controls[thumbIndex].Tag != null)
                    {
                        // Here only the folder side gets the separator, so only thumbnails of
                        // paths inside the renamed folder match.
                        if (thumbnailPanel.Controls[thumbIndex].Tag.ToString().StartsWith(EnsureTrailingSeparator(oldFolder), StringComparison.OrdinalIgnoreCase))
                        {
                            thumbnailPanel.Controls[thumbIndex].Tag = thumbnailPanel.Controls[thumbIndex].Tag.ToString().Replace(oldFolder, newFolder);
                            HoverTips.SetToolTip(thumbnailPanel.Controls[thumbIndex], thumbnailPanel.Controls[thumbIndex].Tag.ToString());
                        }
                    }
                    thumbIndex++;
                }
                // This refills galleryFolderEntries from entry, and its Count decides below
                // whether entries2 and the left panel are renamed.
                FindRepeatedEntries(out galleryFolderEntries, entry);
                int scanIndex = 0;
                CatalogScanner.ScanRecord scanRecord;
                while (scanIndex < CatalogScanner.ScanRecords.Count)
                {
                    Application.DoEvents();
                    CatalogScanner.ScanRecord current = CatalogScanner.ScanRecords[scanIndex];
                    if (EnsureTrailingSeparator(current.Code).StartsWith(EnsureTrailingSeparator(oldFolder), StringComparison.OrdinalIgnoreCase))
                    {
                        scanRecord = CatalogScanner.ScanRecords[scanIndex];
                        scanRecord.Code = scanRecord.Code.Replace(oldFolder, newFolder);
                        // The edited copy goes in right after the original, and removing the
                        // original shifts it back to scanIndex. The list length stays the same,
                        // and the next pass reads the following record.
                        CatalogScanner.ScanRecords.Insert(scanIndex + 1, scanRecord);
                        CatalogScanner.ScanRecords.RemoveAt(scanIndex);
                        // This runs once for each matching scan record, always with the same two
                        // folder paths.
                        RenameMenuEntries(oldFolder, newFolder);
                    }
                    scanIndex++;
                }
                int titleIndex = 0;
                CatalogScanner.ScanRecord titleRecord;
                while (titleIndex < CatalogScanner.TitleRecords.Count)
                {
                    Application.DoEvents();
                    CatalogScanner.ScanRecord currentTitle = CatalogScanner.TitleRecords[titleIndex];
                    if (EnsureTrailingSeparator(currentTitle.Code).StartsWith(EnsureTrailingSeparator(oldFolder), StringComparison.OrdinalIgnoreCase))
                    {
                        titleRecord = CatalogScanner.TitleRecords[titleIndex];
                        titleRecord.Code = titleRecord.Code.Replace(oldFolder, newFolder);
                        // The changed copy is written back into the same slot, so the title list
                        // keeps its order.
                        CatalogScanner.TitleRecords[titleIndex] = titleRecord;
                    }
                    titleIndex++;
                }
                int folderIndex = 0;
                while (folderIndex < historyBackMenu.Items.Count)
                {
                    // The back and forward menus use the same folder-boundary match, so history
                    // items point at the renamed folder.
                    if (EnsureTrailingSeparator(historyBackMenu.Items[folderIndex].Tag.ToString()).StartsWith(EnsureTrailingSeparator(oldFolder), StringComparison.OrdinalIgnoreCase))
                    {
                        historyBackMenu.Items[folderIndex].Tag = historyBackMenu.Items[folderIndex].Tag.ToString().Replace(oldFolder, newFolder);
                    }
                    folderIndex++;
                }
                int rightMenuIndex = 0;
                while (rightMenuIndex < historyForwardMenu.Items.Count)
                {
                    if (EnsureTrailingSeparator(historyForwardMenu.Items[rightMenuIndex].Tag.ToString()).StartsWith(EnsureTrailingSeparator(oldFolder), StringComparison.OrdinalIgnoreCase))
                    {
                        historyForwardMenu.Items[rightMenuIndex].Tag = historyForwardMenu.Items[rightMenuIndex].Tag.ToString().Replace(oldFolder, newFolder);
                    }
                    rightMenuIndex++;
                }
                // found still holds the default set before the move, so whether this block runs
                // depends on how IsBlankPath treats that default name.
                if (IsBlankPath(found.Name))
                {
                    List<ImageEntry> repeated;
                    // The fallback looks up entries repeated for the original path's relative
                    // entry, then the exact path among them.
                    FindRepeatedEntries(out repeated, FindEntry(ref entries2, GetRelativePath(path)));
                    found = FindEntry(ref repeated, path);
                    found.Name = newFolder;
                    if (IsBlankPath(found.Name))
                    {
                        SetStatusMessage(ResourceLookup.GetString(25536), NewPictureBox.Invoke());
                        return;
                    }
                }
                // The single-entry case also renames the entries2 item whose Name equals the old
                // path and the left panel control that shows it.
                if (galleryFolderEntries.Count == 1)
                {
                    int entryIndex = 0;
                    while (entryIndex < entries2.Count)
                    {
                        Application.DoEvents();
                        ImageEntry candidate = entries2[entryIndex];
                        // Names are compared to the full original path, ignoring case, and only
                        // the first match is changed, because of the break below.
                        if (string.Equals(candidate.Name, path, StringComparison.OrdinalIgnoreCase))
                        {
                            found = entries2[entryIndex];
                            found.Name = found.Name.Replace(oldFolder, newFolder);
                            entries2[entryIndex] = found;
                            int leftIndex = 0;
                            while (leftIndex < leftPanel.Controls.Count)
                            {
                                Application.DoEvents();
                                if (leftPanel.Controls[leftIndex].Tag != null)
                                {
                                    if (string.Equals(leftPanel.Controls[leftIndex].Tag.ToString(), path, StringComparison.OrdinalIgnoreCase))
                                    {
                                        leftPanel.Controls[leftIndex].Tag = leftPanel.Controls[leftIndex].Tag.ToString().Replace(oldFolder, newFolder);
                                        HoverTips.SetToolTip(leftPanel.Controls[leftIndex], leftPanel.Controls[leftIndex].Tag.ToString());
                                        ((PageControl)leftPanel.Controls[leftIndex]).Text = leftPanel.Controls[leftIndex].Tag.ToString().Substring(leftPanel.Controls[leftIndex].Tag.ToString().LastIndexOf('\\') + 1);
                                        break;
                                    }
                                }
                                leftIndex++;
                            }
                            // RenameMenuItemPath runs only after the entries2 item and its left
                            // panel control have been updated.
                            RenameMenuItemPath(oldFolder, newFolder);
                            break;
                        }
                        entryIndex++;
                    }
                }
                // The completion message replaces the busy status shown before the move.
                SetStatusMessage(ResourceLookup.GetString(26568), NewPictureBox.Invoke());
                return;
            }
            else
            {
                // The extension is taken only if the last segment has a dot: C:\pics\a.b.jpg gives
                // .jpg, and C:\pics\notes gives an empty string.
                string extension = path.Substring(path.LastIndexOf('\\') + 1).Contains(".") ? path.Substring(path.LastIndexOf('.')) : "";
                if (InputDialog.ShowInputDialog(ResourceLookup.GetString(26350) + path.Substring(path.LastIndexOf('\\') + 1) + ResourceLookup.GetString(24617), ResourceLookup.GetString(26597), ref newName) == DialogResult.Cancel)
                    return;
                // The extension is appended unless newName already ends with it, ignoring case:
                // holiday becomes holiday.jpg, and holiday.JPG is kept as typed. An empty
                // extension never adds anything, since every string ends with the empty string.
                string newPath = path.Substring(0, path.LastIndexOf('\\') + 1) + newName + (!newName.EndsWith(extension, StringComparison.OrdinalIgnoreCase) ? extension : "");
                ImageEntry section;
                section = default(ImageEntry);
                try
                {
                    File.Move(path, newPath);
                }
                catch
                {
                    MessageBox.Show(ResourceLookup.GetString(26638) + newName + ResourceLookup.GetString(24617), ResourceLookup.GetString(2419), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // Only the first thumbnail whose Tag equals the old path is updated, and then the
                // loop stops.
                int thumbIndex = 0;
                while (thumbIndex < thumbnailPanel.Controls.Count)
                {
                    Application.DoEvents();
                    if (thumbnailPanel.Controls[thumbIndex].Tag != null)
                    {
                        if (string.Equals(thumbnailPanel.Controls[thumbIndex].Tag.ToString(), path, StringComparison.OrdinalIgnoreCase))
                        {
                            thumbnailPanel.Controls[thumbIndex].Tag = newPath;
                            HoverTips.SetToolTip(thumbnailPanel.Controls[thumbIndex], newPath);
                            break;
                        }
                    }
                    thumbIndex++;
                }
                // The file's section is looked up first by its parent folder among
                // galleryFolderEntries, then through repeated entries.
                section = FindEntry(ref galleryFolderEntries, GetParentFolder(path));
                List<ImageEntry> repeated;
                if (IsBlankPath(section.Name))
                {
                    FindRepeatedEntries(out repeated, FindEntry(ref entries2, GetRelativePath(path)));
                    section = FindEntry(ref repeated, path);
                    if (IsBlankPath(section.Name))
                    {
                        SetStatusMessage(ResourceLookup.GetString(25536), NewPictureBox.Invoke());
                        return;
                    }
                }
                List<string> sectionPaths = new List<string>();
                int index;
                for (index = section.FirstIndex; index <= section.LastIndex; index++)
                {
                    Application.DoEvents();
                    if (index >= filePaths.Count)
                        break;
                    // The path is renamed in place before it is collected, so it keeps its new
                    // name even if the splice below throws.
                    if (string.Equals(filePaths[index], path, StringComparison.OrdinalIgnoreCase))
                        filePaths[index] = newPath;
                    sectionPaths.Add(filePaths[index]);
                }
                // Sorting again lets the renamed file move to its new place within the section.
                sectionPaths.Sort(new PathComparer());
                try
                {
                    filePaths.RemoveRange(section.FirstIndex, section.LastIndex - section.FirstIndex + 1);
                    filePaths.InsertRange(section.FirstIndex, sectionPaths);
                }
                catch
                {
                }
                indexOutdated = true;
                int titleIndex = 0;
                // Only the first title record that matches is updated, and the method returns
                // there. The file branch sets no completion status message.
                while (titleIndex < CatalogScanner.TitleRecords.Count)
                {
                    Application.DoEvents();
                    CatalogScanner.ScanRecord current = CatalogScanner.TitleRecords[titleIndex];
                    if (string.Equals(current.Code, path, StringComparison.OrdinalIgnoreCase))
                    {
                        CatalogScanner.ScanRecord updated = CatalogScanner.TitleRecords[titleIndex];
                        updated.Code = newPath;
                        CatalogScanner.TitleRecords[titleIndex] = updated;
                        return;
                    }
                    titleIndex++;
                }
            }
        }
    }
}
