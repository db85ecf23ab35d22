/*
 * Moves or copies a folder picked from a context menu into a destination picked in a folder
 * dialog, then brings the in-memory state and the menus in line with the result.
 * OnTitleTransferClick collects the source and destination, rejects a name clash or a destination
 * equal to the source's parent, and disables the six delete, move and copy commands until it
 * finishes. TransferFolder does the disk work through the Visual Basic file-system helpers. On a
 * move it rewrites the shared filePaths list, entries2, the CatalogScanner record lists and the
 * history-menu tags; on a copy it appends new paths and a new entry. Only when it returns true
 * does PlaceFolderMenuItem reuse or build a menu item for the folder and insert it in sorted order
 * under the destination. skipEntries, true when IsInCollection rejects the source and target pair,
 * makes a copy disk-only and limits a move to the disk work, tile removal, history tags and
 * removal of the old menu item.
 */
using Microsoft.VisualBasic.Devices;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace App
{
    public sealed partial class MainForm2 : Form
    {
        /// <summary>
        /// Moves or copies the folder named in the context menu's Tag into a destination chosen in
        /// titleTransferDialog. Both early returns happen before any command is disabled, so nothing needs
        /// restoring on those paths.
        /// </summary>
        private void OnTitleTransferClick(object sender, EventArgs e)
        {
            // On first use the dialog starts at the collection folder that holds the entry.
            if (titleTransferDialog.SelectedPath == "")
            {
                titleTransferDialog.SelectedPath = FindCollectionRoot(titleContextMenu.Tag.ToString());
            }
            // The description ends with the last path segment of SelectedPath: "C:\Pics\Trips"
            // gives "Trips". A path with no backslash gives LastIndexOf -1, so Substring(0) keeps
            // the whole path.
            titleTransferDialog.Description = ResourceLookup.GetString(23633) + titleTransferDialog.SelectedPath.Substring(titleTransferDialog.SelectedPath.LastIndexOf('\\') + 1);
            // Any dialog result other than Cancel goes on. A cancelled dialog falls straight to
            // the reset at the end, which re-enables commands that were never disabled.
            if (titleTransferDialog.ShowDialog() != DialogResult.Cancel)
            {
                // An empty selection also skips the transfer but still reaches the flag reset and
                // re-enabling below.
                if (titleTransferDialog.SelectedPath != "")
                {
                    // The context menu's Tag holds the full path of the source folder, and the
                    // dialog's selection is the directory that will receive it.
                    string folder = titleContextMenu.Tag.ToString();
                    string target = titleTransferDialog.SelectedPath;
                    // When FolderNameExists reports true for this source and target, an error
                    // status is shown and nothing on disk or in memory changes.
                    if (FolderNameExists(folder, target))
                    {
                        SetStatusMessage(ResourceLookup.GetString(24829), errorIcon);
                        return;
                    }
                    // The source's parent is everything before its last backslash, compared
                    // without case. Example: source "C:\Pics\Trips" has parent "C:\Pics", so
                    // picking "c:\pics" returns silently because the folder is already there.
                    if (string.Equals(folder.Substring(0, folder.LastIndexOf('\\')), target, StringComparison.OrdinalIgnoreCase))
                    {
                        return;
                    }
                    // The three loading flags are cleared, and the command items stay disabled
                    // until the reset at the end of the method, which every remaining path
                    // reaches. The loops in TransferFolder and PlaceFolderMenuItem call
                    // Application.DoEvents, so clicks can be handled while the work runs.
                    isTitleLoading = false;
                    isGalleryFolderLoading = false;
                    isPictureLoading = false;
                    titleDeleteMenuItem.Enabled = false;
                    titleMoveToMenuItem.Enabled = false;
                    titleCopyToMenuItem.Enabled = false;
                    folderDeleteMenuItem.Enabled = false;
                    folderMoveToMenuItem.Enabled = false;
                    folderCopyToMenuItem.Enabled = false;
                    // FindEntry looks up entries2 by the full source path. The returned entry
                    // gives the folder on disk (Name) and the range of filePaths indices that
                    // belong to it.
                    ImageEntry entry = FindEntry(ref entries2, folder);
                    // IsInCollection must run before folder is overwritten on the next line,
                    // because it takes the full source path.
                    bool skipEntries = !IsInCollection(folder, target);
                    // folder now holds only the last segment of entry.Name, for example "Trips"
                    // for "C:\Pics\Trips". It is used in status text and to match menu item texts.
                    folder = entry.Name.Substring(entry.Name.LastIndexOf('\\') + 1);
                    // The destination path is the target, then the string from resource 1586, then
                    // the folder name. The disk call and every re-pointed path use this value.
                    string newPath = target + ResourceLookup.GetString(1586) + folder;
                    // sender is passed on because its Text chooses between move and copy in both
                    // callees. A false result, from a failed transfer or a copy with skipEntries
                    // set, leaves the menus untouched.
                    if (TransferFolder(sender, entry, folder, target, newPath, skipEntries))
                    {
                        PlaceFolderMenuItem(sender, entry, folder, target, newPath, skipEntries);
                    }
                }
            }
            // Every path except the two early returns ends here, including a failed transfer. The
            // flags are cleared again even if TransferFolder already cleared them, and
            // UpdateLeftArrows runs before the commands are enabled.
            isMoving = false;
            isCopying = false;
            UpdateLeftArrows();
            titleDeleteMenuItem.Enabled = true;
            titleMoveToMenuItem.Enabled = true;
            titleCopyToMenuItem.Enabled = true;
            folderDeleteMenuItem.Enabled = true;
            folderMoveToMenuItem.Enabled = true;
            folderCopyToMenuItem.Enabled = true;
        }

        /// <summary>
        /// The menu item's Text chooses the action: titleMoveToMenuItem moves and titleCopyToMenuItem copies. A
        /// true result lets the caller update the folder menus. If the text matches neither,
        /// nothing is transferred and true is still returned.
        /// </summary>
        private bool TransferFolder(object sender, ImageEntry entry, string folder, string target, string newPath, bool skipEntries)
        {
            // The cast requires sender to be a ToolStripMenuItem. The choice rests on Text alone,
            // so any item with the same text as the move item triggers a move.
            if (((ToolStripMenuItem)sender).Text == titleMoveToMenuItem.Text)
            {
                SetStatusMessage(ResourceLookup.GetString(23901), busyIcon);
                isMoving = true;
                try
                {
                    // UIOption.AllDialogs shows the system progress and error dialogs. A cancel in
                    // one of them, or any other failure, throws, and the catch turns it into a
                    // false result before any in-memory state changes.
                    new Computer().FileSystem.MoveDirectory(entry.Name, newPath, UIOption.AllDialogs);
                }
                catch
                {
                    isMoving = false;
                    SetStatusMessage(ResourceLookup.GetString(24932) + folder, errorIcon);
                    return false;
                }
                // The tile removal and the counter update run for every successful move, whether
                // or not the collection state below is rewritten.
                RemoveTitleTile(entry.Name);
                removedTitleCount++;
                if (!skipEntries)
                {
                    // The entry covers filePaths indices FirstIndex through LastIndex, inclusive. The
                    // Count check stops early if the list is shorter than the range.
                    for (int index = entry.FirstIndex; index <= entry.LastIndex; index++)
                    {
                        // Application.DoEvents in these loops keeps the window responsive during
                        // long lists, which is why the click handler disables the transfer
                        // commands first.
                        Application.DoEvents();
                        if (index >= filePaths.Count)
                        {
                            break;
                        }
                        // Only the folder path gets a trailing separator, so a sibling with a
                        // shared prefix does not match. With entry "C:\Pics\Trip", the path
                        // "C:\Pics\Trips\a.jpg" is skipped and "C:\Pics\Trip\a.jpg" matches.
                        if (filePaths[index].StartsWith(EnsureTrailingSeparator(entry.Name), StringComparison.OrdinalIgnoreCase))
                        {
                            // Replace rewrites each case-sensitive occurrence of the old folder
                            // path. With newPath "D:\Archive\Trip", "C:\Pics\Trip\a.jpg" becomes
                            // "D:\Archive\Trip\a.jpg". Indices do not change, so the entry's range
                            // stays valid.
                            filePaths[index] = filePaths[index].Replace(entry.Name, newPath);
                        }
                    }
                    // filePaths now holds changed strings, so both flags are raised. This method
                    // does not sort the list itself.
                    indexOutdated = true;
                    pathsNeedSorting = true;
                    // Only the first entry whose Name equals the old path, without case, is
                    // renamed. Other entries are not touched here.
                    for (int index = 0; index < entries2.Count; index++)
                    {
                        Application.DoEvents();
                        if (string.Equals(entries2[index].Name, entry.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            // ImageEntry is built with default(...) and then given fields, so it
                            // is a value type. The element is copied out, changed and written
                            // back, because changing the copy alone would not reach the list.
                            ImageEntry moved = entries2[index];
                            moved.Name = moved.Name.Replace(entry.Name, newPath);
                            entries2[index] = moved;
                            break;
                        }
                    }
                    // Both Code and the folder path get a trailing separator before the prefix
                    // test. The folder's own record, whose Code equals entry.Name, therefore
                    // matches as well as the records below it.
                    for (int index = 0; index < CatalogScanner.ScanRecords.Count; index++)
                    {
                        Application.DoEvents();
                        if (EnsureTrailingSeparator(CatalogScanner.ScanRecords[index].Code).StartsWith(EnsureTrailingSeparator(entry.Name), StringComparison.OrdinalIgnoreCase))
                        {
                            CatalogScanner.ScanRecord record = CatalogScanner.ScanRecords[index];
                            // The old prefix is cut from Code and newPath is put in its place.
                            // With entry "C:\Pics\Trips" and newPath "D:\Archive\Trips", Code
                            // "C:\Pics\Trips\2020" becomes "D:\Archive\Trips\2020".
                            record.Code = newPath + record.Code.Substring(entry.Name.Length);
                            // Inserting the changed record after the old one and then removing the
                            // old one leaves it at the same index, so the loop index stays valid.
                            CatalogScanner.ScanRecords.Insert(index + 1, record);
                            CatalogScanner.ScanRecords.RemoveAt(index);
                            // RenameMenuEntries is called once for each matching record, each time
                            // with the same old and new folder paths.
                            RenameMenuEntries(entry.Name, newPath);
                        }
                    }
                    // TitleRecords use the same prefix test and rewrite as ScanRecords, but each
                    // changed record is written back in place at its own index.
                    for (int index = 0; index < CatalogScanner.TitleRecords.Count; index++)
                    {
                        Application.DoEvents();
                        if (EnsureTrailingSeparator(CatalogScanner.TitleRecords[index].Code).StartsWith(EnsureTrailingSeparator(entry.Name), StringComparison.OrdinalIgnoreCase))
                        {
                            CatalogScanner.ScanRecord record = CatalogScanner.TitleRecords[index];
                            record.Code = newPath + record.Code.Substring(entry.Name.Length);
                            CatalogScanner.TitleRecords[index] = record;
                        }
                    }
                }
                // Folder and right-hand menu tags are re-pointed on every successful move,
                // whatever skipEntries holds.
                for (int index = 0; index < historyBackMenu.Items.Count; index++)
                {
                    // Only tags that start with the folder path plus a separator change. The rest
                    // of each tag after the old prefix is kept, as for the records above.
                    if (historyBackMenu.Items[index].Tag.ToString().StartsWith(EnsureTrailingSeparator(entry.Name), StringComparison.OrdinalIgnoreCase))
                    {
                        historyBackMenu.Items[index].Tag = newPath + historyBackMenu.Items[index].Tag.ToString().Substring(entry.Name.Length);
                    }
                }
                // The forward history menu gets the same rewrite as the back menu.
                for (int index = 0; index < historyForwardMenu.Items.Count; index++)
                {
                    if (historyForwardMenu.Items[index].Tag.ToString().StartsWith(EnsureTrailingSeparator(entry.Name), StringComparison.OrdinalIgnoreCase))
                    {
                        historyForwardMenu.Items[index].Tag = newPath + historyForwardMenu.Items[index].Tag.ToString().Substring(entry.Name.Length);
                    }
                }
                // The moving flag is cleared before the status shows the folder name and the
                // target directory.
                isMoving = false;
                SetStatusMessage(string.Concat(ResourceLookup.GetString(24003), folder, ResourceLookup.GetString(24044), target), doneIcon);
            }
            else if (((ToolStripMenuItem)sender).Text == titleCopyToMenuItem.Text)
            {
                SetStatusMessage(ResourceLookup.GetString(24053), busyIcon);
                isCopying = true;
                try
                {
                    // CopyDirectory uses the same dialogs and failure handling as the move. The
                    // source folder and its in-memory state stay as they are.
                    new Computer().FileSystem.CopyDirectory(entry.Name, newPath, UIOption.AllDialogs);
                }
                catch
                {
                    isCopying = false;
                    SetStatusMessage(ResourceLookup.GetString(24979) + folder, errorIcon);
                    return false;
                }
                // When skipEntries is set, the copy is reported as done. Returning false skips the
                // menu placement, and no paths or entry are added.
                if (skipEntries)
                {
                    isCopying = false;
                    SetStatusMessage(string.Concat(ResourceLookup.GetString(25024), folder, ResourceLookup.GetString(24044), target), doneIcon);
                    return false;
                }
                // The new paths come only from the source entry's range, and the source strings in
                // filePaths are not changed.
                List<string> copiedPaths = new List<string>();
                for (int index = entry.FirstIndex; index <= entry.LastIndex; index++)
                {
                    Application.DoEvents();
                    if (index >= filePaths.Count)
                    {
                        break;
                    }
                    if (filePaths[index].StartsWith(EnsureTrailingSeparator(entry.Name), StringComparison.OrdinalIgnoreCase))
                    {
                        copiedPaths.Add(filePaths[index].Replace(entry.Name, newPath));
                    }
                }
                // Example: with 100 paths and 5 copied, the new entry spans 100 to 104. If nothing
                // was copied, LastIndex is firstIndex - 1, which is an empty range.
                int firstIndex = filePaths.Count;
                filePaths.AddRange(copiedPaths);
                indexOutdated = true;
                pathsNeedSorting = true;
                // The new entry is named with the new folder path and covers exactly the appended
                // block, so the copy has its own range in filePaths.
                ImageEntry copy = default(ImageEntry);
                copy.FirstIndex = firstIndex;
                copy.LastIndex = filePaths.Count - 1;
                copy.Name = newPath;
                entries2.Add(copy);
                isCopying = false;
                SetStatusMessage(string.Concat(ResourceLookup.GetString(25024), folder, ResourceLookup.GetString(24044), target), doneIcon);
            }
            // Reached after a successful move, after a copy that added paths and an entry, or for
            // a sender whose Text matches neither item.
            return true;
        }

        /// <summary>
        /// Finds the menu item for the transferred folder, then places it or a copy in sorted
        /// position under the destination. The branch chosen by the view mode (SettingsTitlesOnlyView) decides the
        /// layout searched. The first layout nests folders under the item named 19349, by parent
        /// name. The second lists them directly under the item named 19334.
        /// </summary>
        private void PlaceFolderMenuItem(object sender, ImageEntry entry, string folder, string target, string newPath, bool skipEntries)
        {
            // menuItem ends up as the existing item on a move, as a new item on a copy, or as
            // null. If it is null when the search ends, nothing is placed.
            ToolStripMenuItem menuItem = null;
            bool isMove = ((ToolStripMenuItem)sender).Text == titleMoveToMenuItem.Text;
            // entry is the copy taken before the transfer, so entry.Name is still the source path
            // even after a move. parentName is the last segment of what FindEntryPath returns for
            // it, and it is matched against the first-level item texts in the nested layout.
            string parentName = FindEntryPath(entry.Name);
            parentName = parentName.Substring(parentName.LastIndexOf('\\') + 1);
            // A false result from the view-mode delegate, called with the default settings value,
            // selects the nested layout. A true result selects the flat one.
            if (!SettingsTitlesOnlyView.Invoke(SettingsDefault.Invoke()))
            {
                for (int menuIndex = 0; menuIndex < mainMenu.Items.Count; menuIndex++)
                {
                    // Only the first top-level item whose text equals resource 19349 is handled.
                    // The method returns after it, whatever the outcome.
                    if (mainMenu.Items[menuIndex].Text == ResourceLookup.GetString(19349))
                    {
                        ToolStripMenuItem group = (ToolStripMenuItem)mainMenu.Items[menuIndex];
                        if (!group.HasDropDownItems)
                        {
                            return;
                        }
                        for (int parentIndex = 0; parentIndex < group.DropDownItems.Count; parentIndex++)
                        {
                            // The parent search ends at the first separator or at the item with
                            // text 19372, so parents listed after that point are never searched.
                            if (group.DropDownItems[parentIndex] is ToolStripSeparator || group.DropDownItems[parentIndex].Text == ResourceLookup.GetString(19372))
                            {
                                break;
                            }
                            if (string.Equals(group.DropDownItems[parentIndex].Text, parentName, StringComparison.OrdinalIgnoreCase))
                            {
                                ToolStripMenuItem parent = (ToolStripMenuItem)group.DropDownItems[parentIndex];
                                if (!parent.HasDropDownItems)
                                {
                                    break;
                                }
                                // Each child is either the folder itself or a submenu that is
                                // searched one level deeper. The null check at the top of the loop
                                // ends it once a grandchild match has set menuItem.
                                for (int childIndex = 0; childIndex < parent.DropDownItems.Count; childIndex++)
                                {
                                    Application.DoEvents();
                                    if (menuItem != null)
                                    {
                                        break;
                                    }
                                    if (string.Equals(parent.DropDownItems[childIndex].Text, folder, StringComparison.OrdinalIgnoreCase))
                                    {
                                        if (isMove)
                                        {
                                            // A move with skipEntries set drops the old menu item.
                                            // menuItem stays null, so nothing is placed
                                            // afterwards.
                                            if (skipEntries)
                                            {
                                                parent.DropDownItems.RemoveAt(childIndex);
                                                break;
                                            }
                                            menuItem = (ToolStripMenuItem)parent.DropDownItems[childIndex];
                                            menuItem.Tag = newPath;
                                            break;
                                        }
                                        // For a copy, a new item is built with the same text, the
                                        // new path and the same click handler, and the original
                                        // item stays where it is.
                                        menuItem = new ToolStripMenuItem();
                                        menuItem.Text = parent.DropDownItems[childIndex].Text;
                                        menuItem.Tag = newPath;
                                        menuItem.Click += new EventHandler(ShowGalleryFolderPage);
                                        break;
                                    }
                                    // A child that is not the folder is cast and, if it has items,
                                    // searched for the folder one level down with the same move,
                                    // copy and remove rules.
                                    ToolStripMenuItem sub = (ToolStripMenuItem)parent.DropDownItems[childIndex];
                                    if (sub.HasDropDownItems)
                                    {
                                        for (int grandchildIndex = 0; grandchildIndex < sub.DropDownItems.Count; grandchildIndex++)
                                        {
                                            Application.DoEvents();
                                            if (string.Equals(sub.DropDownItems[grandchildIndex].Text, folder, StringComparison.OrdinalIgnoreCase))
                                            {
                                                if (isMove)
                                                {
                                                    if (skipEntries)
                                                    {
                                                        // Here only the grandchild loop breaks. The child
                                                        // loop runs on with menuItem still null, and the
                                                        // null check after the search then returns.
                                                        sub.DropDownItems.RemoveAt(grandchildIndex);
                                                        break;
                                                    }
                                                    menuItem = (ToolStripMenuItem)sub.DropDownItems[grandchildIndex];
                                                    menuItem.Tag = newPath;
                                                    break;
                                                }
                                                menuItem = new ToolStripMenuItem();
                                                menuItem.Text = sub.DropDownItems[grandchildIndex].Text;
                                                menuItem.Tag = newPath;
                                                menuItem.Click += new EventHandler(ShowGalleryFolderPage);
                                                break;
                                            }
                                        }
                                    }
                                }
                                // Only the first parent whose text matches is searched, whether or
                                // not the folder was found under it.
                                break;
                            }
                        }
                        if (menuItem == null)
                        {
                            return;
                        }
                        // The destination's parent name comes from FindEntryPath of the target,
                        // cut to its last segment. The first group item with that text is the one
                        // used.
                        for (int targetIndex = 0; targetIndex < group.DropDownItems.Count; targetIndex++)
                        {
                            string targetParent = FindEntryPath(target);
                            if (string.Equals(group.DropDownItems[targetIndex].Text, targetParent.Substring(targetParent.LastIndexOf('\\') + 1), StringComparison.OrdinalIgnoreCase))
                            {
                                // A match that is a separator or the 19372 item ends the method.
                                // On a move, the reused item is then still in its old menu, with
                                // its new Tag.
                                if (group.DropDownItems[targetIndex] is ToolStripSeparator || group.DropDownItems[targetIndex].Text == ResourceLookup.GetString(19372))
                                {
                                    return;
                                }
                                ToolStripMenuItem destination = (ToolStripMenuItem)group.DropDownItems[targetIndex];
                                if (!destination.HasDropDownItems)
                                {
                                    return;
                                }
                                for (int itemIndex = 0; itemIndex < destination.DropDownItems.Count; itemIndex++)
                                {
                                    Application.DoEvents();
                                    // An item without a Tag is taken as a letter group. Its Text,
                                    // split at the resource 10344 string, gives a lower and an
                                    // upper bound, and the first character of the new item is
                                    // tested against them.
                                    if (destination.DropDownItems[itemIndex].Tag == null)
                                    {
                                        string[] range = destination.DropDownItems[itemIndex].Text.Split(new string[] { ResourceLookup.GetString(10344) }, StringSplitOptions.None);
                                        string initial = menuItem.Text.Substring(0, 1);
                                        // The group is skipped unless the initial lies in [lower,
                                        // upper) or in (lower, upper]. With bounds "A" and "F",
                                        // the initials "A", "C" and "F" are taken and "G" is
                                        // skipped. When both bounds equal the initial, the group
                                        // is skipped too.
                                        if ((string.Compare(range[0], initial) > 0 || string.Compare(range[1], initial) <= 0) && (string.Compare(range[0], initial) >= 0 || string.Compare(range[1], initial) < 0))
                                        {
                                            continue;
                                        }
                                        ToolStripMenuItem letterGroup = (ToolStripMenuItem)destination.DropDownItems[itemIndex];
                                        for (int letterIndex = 0; letterIndex < letterGroup.DropDownItems.Count; letterIndex++)
                                        {
                                            // Insert before the first item that sorts at or after
                                            // the new text. A last item that sorts before it gets
                                            // the new item after it instead. An empty group leaves
                                            // the item unplaced.
                                            if (string.Compare(letterGroup.DropDownItems[letterIndex].Text, menuItem.Text) >= 0 || letterIndex >= letterGroup.DropDownItems.Count - 1)
                                            {
                                                if (string.Compare(letterGroup.DropDownItems[letterIndex].Text, menuItem.Text) < 0)
                                                {
                                                    letterGroup.DropDownItems.Insert(letterIndex + 1, menuItem);
                                                    return;
                                                }
                                                letterGroup.DropDownItems.Insert(letterIndex, menuItem);
                                                return;
                                            }
                                        }
                                        // Returning after the chosen group means later groups are
                                        // not tried, even if the item was not placed.
                                        return;
                                    }
                                    // Items with a Tag are sorted into place directly. With items
                                    // "Beach" and "Trips" and new text "Lake", "Beach" sorts
                                    // before it and is not last, so the loop goes on, and "Lake"
                                    // is inserted at index 1, before "Trips".
                                    if (string.Compare(destination.DropDownItems[itemIndex].Text, menuItem.Text) >= 0 || itemIndex >= destination.DropDownItems.Count - 1)
                                    {
                                        // At the last item, a text that sorts before the new one
                                        // puts the new item after it, at the end.
                                        if (string.Compare(destination.DropDownItems[itemIndex].Text, menuItem.Text) < 0)
                                        {
                                            destination.DropDownItems.Insert(itemIndex + 1, menuItem);
                                            return;
                                        }
                                        destination.DropDownItems.Insert(itemIndex, menuItem);
                                        return;
                                    }
                                }
                                // A destination that holds only letter groups whose ranges reject
                                // the initial leaves the item unplaced.
                                return;
                            }
                        }
                        // When no item in the group matches the destination parent's name, the
                        // method returns and the item is not placed.
                        return;
                    }
                }
            }
            else
            {
                // Only the first top-level item is examined. A text other than resource 19334
                // returns at once, and the end of the loop body returns too.
                for (int menuIndex = 0; menuIndex < mainMenu.Items.Count; menuIndex++)
                {
                    if (mainMenu.Items[menuIndex].Text != ResourceLookup.GetString(19334))
                    {
                        return;
                    }
                    ToolStripMenuItem group = (ToolStripMenuItem)mainMenu.Items[menuIndex];
                    if (!group.HasDropDownItems)
                    {
                        return;
                    }
                    for (int itemIndex = 0; itemIndex < group.DropDownItems.Count; itemIndex++)
                    {
                        Application.DoEvents();
                        // Separators and the item named 19295 are passed over. The search stops at
                        // the 19372 item, or on the first pass after menuItem is set.
                        if (!(group.DropDownItems[itemIndex] is ToolStripSeparator))
                        {
                            if (!string.Equals(group.DropDownItems[itemIndex].Text, ResourceLookup.GetString(19295), StringComparison.OrdinalIgnoreCase))
                            {
                                if (group.DropDownItems[itemIndex].Text == ResourceLookup.GetString(19372) || menuItem != null)
                                {
                                    break;
                                }
                                // A first-level item that matches the folder is handled as in the
                                // nested layout. For a move with skipEntries set it is removed;
                                // for any other move it is reused with its Tag re-pointed; for a
                                // copy it is duplicated.
                                if (string.Equals(group.DropDownItems[itemIndex].Text, folder, StringComparison.OrdinalIgnoreCase))
                                {
                                    if (isMove)
                                    {
                                        if (skipEntries)
                                        {
                                            group.DropDownItems.RemoveAt(itemIndex);
                                            break;
                                        }
                                        // As in the first layout, the item is reused and its Tag
                                        // re-pointed.
                                        menuItem = (ToolStripMenuItem)group.DropDownItems[itemIndex];
                                        menuItem.Tag = newPath;
                                        break;
                                    }
                                    menuItem = new ToolStripMenuItem();
                                    menuItem.Text = group.DropDownItems[itemIndex].Text;
                                    menuItem.Tag = newPath;
                                    menuItem.Click += new EventHandler(ShowGalleryFolderPage);
                                    break;
                                }
                                // Any other item is cast and, when it has items, searched one
                                // level down with the same rules. A removal there breaks only the
                                // inner loop.
                                ToolStripMenuItem sub = (ToolStripMenuItem)group.DropDownItems[itemIndex];
                                if (sub.HasDropDownItems)
                                {
                                    for (int subIndex = 0; subIndex < sub.DropDownItems.Count; subIndex++)
                                    {
                                        Application.DoEvents();
                                        if (string.Equals(sub.DropDownItems[subIndex].Text, folder, StringComparison.OrdinalIgnoreCase))
                                        {
                                            if (isMove)
                                            {
                                                if (skipEntries)
                                                {
                                                    sub.DropDownItems.RemoveAt(subIndex);
                                                    break;
                                                }
                                                menuItem = (ToolStripMenuItem)sub.DropDownItems[subIndex];
                                                menuItem.Tag = newPath;
                                                break;
                                            }
                                            menuItem = new ToolStripMenuItem();
                                            menuItem.Text = sub.DropDownItems[subIndex].Text;
                                            menuItem.Tag = newPath;
                                            menuItem.Click += new EventHandler(ShowGalleryFolderPage);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // When no item was found, or after a removal, nothing is placed.
                    if (menuItem == null)
                    {
                        return;
                    }
                    // Placement skips separators and the 19295 item and gives up at the 19372
                    // item, so folders are only inserted among the items before it.
                    for (int index = 0; index < group.DropDownItems.Count; index++)
                    {
                        Application.DoEvents();
                        if (!(group.DropDownItems[index] is ToolStripSeparator))
                        {
                            if (!string.Equals(group.DropDownItems[index].Text, ResourceLookup.GetString(19295), StringComparison.OrdinalIgnoreCase))
                            {
                                if (group.DropDownItems[index].Text == ResourceLookup.GetString(19372))
                                {
                                    return;
                                }
                                // Letter groups are recognised and tested by their bounds exactly
                                // as in the nested layout. The item goes into the first group
                                // whose range admits its initial.
                                if (group.DropDownItems[index].Tag == null)
                                {
                                    string[] range = group.DropDownItems[index].Text.Split(new string[] { ResourceLookup.GetString(10344) }, StringSplitOptions.None);
                                    string initial = menuItem.Text.Substring(0, 1);
                                    if ((string.Compare(range[0], initial) > 0 || string.Compare(range[1], initial) <= 0) && (string.Compare(range[0], initial) >= 0 || string.Compare(range[1], initial) < 0))
                                    {
                                        continue;
                                    }
                                    ToolStripMenuItem letterGroup = (ToolStripMenuItem)group.DropDownItems[index];
                                    for (int letterIndex = 0; letterIndex < letterGroup.DropDownItems.Count; letterIndex++)
                                    {
                                        Application.DoEvents();
                                        // The new item goes before the first text that sorts at or
                                        // after it, or after a last item that sorts before it.
                                        if (string.Compare(letterGroup.DropDownItems[letterIndex].Text, menuItem.Text) >= 0 || letterIndex >= letterGroup.DropDownItems.Count - 1)
                                        {
                                            if (string.Compare(letterGroup.DropDownItems[letterIndex].Text, menuItem.Text) < 0)
                                            {
                                                letterGroup.DropDownItems.Insert(letterIndex + 1, menuItem);
                                                return;
                                            }
                                            letterGroup.DropDownItems.Insert(letterIndex, menuItem);
                                            return;
                                        }
                                    }
                                    return;
                                }
                                // Tagged items use the same sorted-insert rule. At the last item,
                                // a smaller text puts the new item after it.
                                if (string.Compare(group.DropDownItems[index].Text, menuItem.Text) >= 0 || index >= group.DropDownItems.Count - 1)
                                {
                                    if (string.Compare(group.DropDownItems[index].Text, menuItem.Text) < 0)
                                    {
                                        group.DropDownItems.Insert(index + 1, menuItem);
                                        return;
                                    }
                                    group.DropDownItems.Insert(index, menuItem);
                                    return;
                                }
                            }
                        }
                    }
                    // The single top-level item examined ends the method, whether or not the
                    // folder was placed.
                    return;
                }
            }
        }
    }
}
