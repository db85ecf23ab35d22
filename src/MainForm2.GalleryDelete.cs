/*
 * Deletes a gallery folder or a single picture picked from the gallery folder context menu, then
 * brings the in-memory gallery state in line with the disk. The handler reads the target path from
 * the menu's Tag, may ask for confirmation, and looks up the owning entry in entries2 and its
 * section in galleryFolderEntries. The item goes to the Recycle Bin through the Visual Basic file
 * system helpers. Once that call returns without an exception, or when a folder is already absent,
 * page ranges in entries2 are shifted, paths leave filePaths, galleryFolderEntries is rebuilt with
 * FindRepeatedEntries and indexOutdated is raised. The folder branch also prunes the history menus
 * and the CatalogScanner record lists, while the file branch refreshes thumbnails, the status
 * count and the panels that show the section.
 */
namespace App {
    using System;
    using System.IO;
    using System.Windows.Forms;
    using System.Collections.Generic;

    public sealed partial class MainForm2 : Form {

        /// <summary>
        /// The sender is cast to ToolStripMenuItem without a check, so the handler expects to be
        /// wired only to menu items.
        /// </summary>
        private void OnFolderDeleteClick(System.Object sender, System.EventArgs e) {
            string targetPath;
            // Whatever opens galleryFolderContextMenu must store the full path in its Tag first;
            // the same string serves as the disk path and, through GetRelativePath, as the lookup
            // key into entries2.
            targetPath = ConversionsToString.Invoke(ControlTag.Invoke(galleryFolderContextMenu));
            DirectoryInfo targetInfo;
            // A DirectoryInfo is built for files too; only its attributes are read, to tell the
            // two kinds apart.
            targetInfo = new DirectoryInfo(targetPath);
            bool isFile;
            // A path counts as a folder when its attributes include Directory, also alongside
            // read-only, hidden or others; anything else takes the file branch.
            isFile = !((FileSystemInfoAttributes.Invoke(targetInfo) & FileAttributes.Directory) == FileAttributes.Directory);
            // The user is asked only for the folderDeleteMenuItem item and only when the confirm option
            // is on. No is the default button, so pressing Enter keeps the item.
            if ((StringCompareEqual.Invoke(ToolStripItemName.Invoke(((ToolStripMenuItem)sender)), ToolStripItemName.Invoke(folderDeleteMenuItem))) && (SettingsDeleteConfirmation.Invoke(SettingsDefault.Invoke())) && (DialogResult.No == MessageBoxShow.Invoke(StringConcat.Invoke(ResourceLookup.GetString(24297), isFile ? ResourceLookup.GetString(24331) : ResourceLookup.GetString(24308), ResourceLookup.GetString(24342)), ResourceLookup.GetString(18125), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2))) {
                // After a No answer the form is brought back to the front and nothing else
                // changes.
                ControlBringToFront.Invoke(this);
                return;
            }
            ImageEntry entry;
            // entries2 is searched by the relative form of the path, while galleryFolderEntries
            // below is searched by full path: the picture's parent folder for a file, the path
            // itself for a folder.
            entry = FindEntry(ref entries2, GetRelativePath(targetPath));
            ImageEntry section;
            section = FindEntry(ref galleryFolderEntries, isFile ? ((GetParentFolder(targetPath))) : (targetPath));
            // If the section is not among galleryFolderEntries, sections are rebuilt for this entry and
            // searched again. If entry or section is still blank, nothing has been deleted yet, so
            // the method just reports and stops.
            if ((IsBlankPath(section.Name))) {
                List<ImageEntry> repeatedEntries;
                // FindRepeatedEntries fills a fresh list of sections for entry; the same builder
                // later replaces galleryFolderEntries once the delete is done.
                FindRepeatedEntries(out repeatedEntries, entry);
                section = FindEntry(ref repeatedEntries, isFile ? ((GetParentFolder(targetPath))) : (targetPath));
                if ((IsBlankPath(section.Name) || (IsBlankPath(entry.Name)))) {
                    SetStatusMessage(ResourceLookup.GetString(24405), errorIcon);
                    return;
                }
            }
            if (!(isFile)) {
                SetStatusMessage(ResourceLookup.GetString(24460), busyIcon);
                // isDeleting stays true while the folder branch runs and is set back to false
                // on both the failure exit and the success exit.
                isDeleting = true;
                string folderPath;
                // folderPath starts as section.Name with the entry's own name plus separator cut
                // out, leaving the part below the entry. Example: entry "C:\A" and section
                // "C:\A\B\C" leave "B\C".
                folderPath = (StringReplace.Invoke(section.Name, EnsureTrailingSeparator(entry.Name), ""));
                // If that remainder contains the looked-up marker string, folderPath becomes the
                // entry path plus the text before the marker's first occurrence; otherwise the
                // whole section name is the folder to delete.
                if ((StringContains.Invoke(folderPath, ResourceLookup.GetString(1586)))) {
                    folderPath = StringConcat.Invoke(EnsureTrailingSeparator(entry.Name), StringSubstring.Invoke(folderPath, 0, StringIndexOf.Invoke(folderPath, ResourceLookup.GetString(1586))));
                } else {
                    folderPath = section.Name;
                }
                bool isFirstSection;
                isFirstSection = false;
                // isFirstSection is computed before galleryFolderEntries is pruned and rebuilt
                // below; it decides at the end whether the primary panel is refreshed.
                if ((ListCount.Invoke(galleryFolderEntries) > 0)) {
                    string sectionName;
                    sectionName = section.Name;
                    ImageEntry firstSection;
                    firstSection = ListItem.Invoke(galleryFolderEntries, 0);
                    isFirstSection = StringEquals.Invoke(sectionName, firstSection.Name, StringComparison.OrdinalIgnoreCase);
                }
                // The rightPanel state set here is restored with CursorsDefault on both exits.
                SetControlCursor.Invoke(rightPanel, CursorsWaitCursor.Invoke());
                // When the directory no longer exists, the delete call is skipped but all the
                // in-memory cleanup below still runs.
                if ((DirectoryExists.Invoke(folderPath))) {
                    try {
                        // AllDialogs shows the shell's progress and confirmation dialogs; by
                        // default a user cancel there raises an exception, which lands in the
                        // catch below and leaves every list untouched.
                        FileSystemDeleteDirectory.Invoke(ComputerFileSystem.Invoke(NewComputer.Invoke()), folderPath, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                    } catch (Exception) {
                        SetControlCursor.Invoke(rightPanel, CursorsDefault.Invoke());
                        isDeleting = false;
                        SetStatusMessage(ResourceLookup.GetString(24523), errorIcon);
                        return;
                    }
                }
                // Only once the folder is gone are its sections removed.
                int sectionIndex;
                sectionIndex = 0;
                // Each section name gets a trailing separator before it is compared with
                // folderPath as computed above.
                while ((sectionIndex < ListCount.Invoke(galleryFolderEntries))) {
                    ImageEntry current;
                    current = ListItem.Invoke(galleryFolderEntries, sectionIndex);
                    if ((StringStartsWith.Invoke(EnsureTrailingSeparator(current.Name), folderPath, StringComparison.OrdinalIgnoreCase))) {
                        ListRemoveAt.Invoke(galleryFolderEntries, sectionIndex);
                    }
                    sectionIndex = (sectionIndex + 1);
                }
                int entryIndex;
                entryIndex = 0;
                ImageEntry shifted;
                ImageEntry shrunk;
                while ((entryIndex < ListCount.Invoke(entries2))) {
                    // DoEvents processes pending window messages on each pass so the window keeps
                    // repainting, which also lets other handlers run while isDeleting is true.
                    ApplicationDoEvents.Invoke();
                    ImageEntry candidate;
                    candidate = ListItem.Invoke(entries2, entryIndex);
                    // Entries after the deleted one move back by the section's page count, LastIndex
                    // - FirstIndex + 1. The owning entry keeps its page number, but its LastIndex
                    // shrinks by the same amount. Example: section pages 10..14 gives 5, so an
                    // entry on page 30 becomes 25.
                    if ((candidate.FirstIndex > entry.FirstIndex)) {
                        shifted = ListItem.Invoke(entries2, entryIndex);
                        shifted.FirstIndex = (shifted.FirstIndex - (section.LastIndex - section.FirstIndex + 1));
                        shifted.LastIndex = (shifted.LastIndex - (section.LastIndex - section.FirstIndex + 1));
                        SetListItem.Invoke(entries2, entryIndex, shifted);
                    } else {
                        ImageEntry current;
                        current = ListItem.Invoke(entries2, entryIndex);
                        if ((current.FirstIndex == entry.FirstIndex)) {
                            shrunk = ListItem.Invoke(entries2, entryIndex);
                            shrunk.LastIndex = (shrunk.LastIndex - (section.LastIndex - section.FirstIndex + 1));
                            SetListItem.Invoke(entries2, entryIndex, shrunk);
                            // entry is reloaded from the list, so FindRepeatedEntries and
                            // ApplyToPrimaryPanel later see the reduced LastIndex; its FirstIndex
                            // is unchanged, so the comparisons in this loop stay the same.
                            entry = ListItem.Invoke(entries2, entryIndex);
                        }
                    }
                    entryIndex = (entryIndex + 1);
                }
                try {
                    // Removes the same page range from filePaths, starting at section.FirstIndex.
                    // A failure here is ignored so the menus and records below are still updated.
                    ListRemoveRange.Invoke(filePaths, section.FirstIndex, ((section.LastIndex - section.FirstIndex) + 1));
                } catch (Exception) {
                }
                // indexOutdated is raised in both branches right after filePaths has changed.
                indexOutdated = true;
                // galleryFolderEntries is replaced by sections rebuilt from the updated entry, so
                // it matches the shrunk page range.
                FindRepeatedEntries(out galleryFolderEntries, entry);
                removedGalleryFolderCount++;
                // removedGalleryFolderCount and galleryFolderPageEnd change by one per deleted
                // folder, however many pages it held.
                galleryFolderPageEnd--;
                int folderIndex;
                folderIndex = 0;
                // Back-history items are matched by their Tag path with a trailing separator on
                // both sides, so "C:\A\B" removes "C:\A\B\C" but not "C:\A\Bx"; stepping the index
                // back after RemoveAt rechecks the item that slid into the freed slot.
                while ((folderIndex < CollectionCount.Invoke(ToolStripItems.Invoke(historyBackMenu)))) {
                    if ((StringStartsWith.Invoke(EnsureTrailingSeparator(ConversionsToString.Invoke(ToolStripItemTag.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(historyBackMenu), folderIndex)))), EnsureTrailingSeparator(folderPath), StringComparison.OrdinalIgnoreCase))) {
                        ToolStripItemCollectionRemoveAt.Invoke(ToolStripItems.Invoke(historyBackMenu), folderIndex);
                        folderIndex = (folderIndex - 1);
                    }
                    folderIndex = (folderIndex + 1);
                }
                int rightIndex;
                rightIndex = 0;
                // The forward-history menu is pruned with the same separator-aware prefix test and
                // index step-back.
                while ((rightIndex < CollectionCount.Invoke(ToolStripItems.Invoke(historyForwardMenu)))) {
                    if ((StringStartsWith.Invoke(EnsureTrailingSeparator(ConversionsToString.Invoke(ToolStripItemTag.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(historyForwardMenu), rightIndex)))), EnsureTrailingSeparator(folderPath), StringComparison.OrdinalIgnoreCase))) {
                        ToolStripItemCollectionRemoveAt.Invoke(ToolStripItems.Invoke(historyForwardMenu), rightIndex);
                        rightIndex = (rightIndex - 1);
                    }
                    rightIndex = (rightIndex + 1);
                }
                // UpdateRemoveButtons runs only after both history menus have been pruned.
                UpdateRemoveButtons();
                int scanIndex;
                scanIndex = 0;
                // CatalogScanner.ScanRecords and TitleRecords below are filtered with the same
                // prefix test on each record's Code, stepping the index back after every removal.
                while ((scanIndex < ListCount.Invoke(CatalogScanner.ScanRecords))) {
                    ApplicationDoEvents.Invoke();
                    CatalogScanner.ScanRecord scanRecord;
                    scanRecord = ListItem.Invoke(CatalogScanner.ScanRecords, scanIndex);
                    if ((StringStartsWith.Invoke(EnsureTrailingSeparator(scanRecord.Code), EnsureTrailingSeparator(folderPath), StringComparison.OrdinalIgnoreCase))) {
                        CatalogScanner.ScanRecord matchRecord;
                        matchRecord = ListItem.Invoke(CatalogScanner.ScanRecords, scanIndex);
                        string code;
                        code = matchRecord.Code;
                        CatalogScanner.ScanRecord pathRecord;
                        pathRecord = ListItem.Invoke(CatalogScanner.ScanRecords, scanIndex);
                        // Each matching scan record is handed to RemoveMenuItem with its code and
                        // path.
                        RemoveMenuItem(code, pathRecord.Path);
                        ListRemoveAt.Invoke(CatalogScanner.ScanRecords, scanIndex);
                        scanIndex = (scanIndex - 1);
                    }
                    scanIndex = (scanIndex + 1);
                }
                int titleIndex;
                titleIndex = 0;
                while ((titleIndex < ListCount.Invoke(CatalogScanner.TitleRecords))) {
                    ApplicationDoEvents.Invoke();
                    CatalogScanner.ScanRecord titleRecord;
                    titleRecord = ListItem.Invoke(CatalogScanner.TitleRecords, titleIndex);
                    if ((StringStartsWith.Invoke(EnsureTrailingSeparator(titleRecord.Code), EnsureTrailingSeparator(folderPath), StringComparison.OrdinalIgnoreCase))) {
                        ListRemoveAt.Invoke(CatalogScanner.TitleRecords, titleIndex);
                        titleIndex = (titleIndex - 1);
                    }
                    titleIndex = (titleIndex + 1);
                }
                // RemoveFolderEntry receives the deleted folder path together with false.
                RemoveFolderEntry(folderPath, false);
                // When the deleted folder's section was first in the old list, the primary panel
                // is redrawn from the updated entry.
                if (isFirstSection) {
                    ApplyToPrimaryPanel(entry, true);
                }
                isDeleting = false;
                // The success message uses only the text after the last backslash: "C:\Pics\Trip"
                // gives "Trip".
                SetStatusMessage(StringConcat.Invoke(ResourceLookup.GetString(24570), StringSubstring.Invoke(folderPath, StringLastIndexOf.Invoke(folderPath, '\\') + 1), ResourceLookup.GetString(24617)), doneIcon);
                SetControlCursor.Invoke(rightPanel, CursorsDefault.Invoke());
            } else {
                try {
                    // Same Recycle Bin call for one file. On failure the method stops before any
                    // list changes; the cursor and isDeleting were never touched in this branch.
                    FileSystemDeleteFile.Invoke(ComputerFileSystem.Invoke(NewComputer.Invoke()), targetPath, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                } catch (Exception) {
                    SetStatusMessage(ResourceLookup.GetString(24620), errorIcon);
                    return;
                }
                RemoveThumbnail(targetPath);
                int usedCount;
                usedCount = 0;
                int controlIndex;
                controlIndex = 0;
                // Every child control of thumbnailPanel is checked, and only those whose
                // ControlVisible is true add to the count.
                while ((controlIndex < CollectionCount.Invoke(ControlControls.Invoke(thumbnailPanel)))) {
                    ApplicationDoEvents.Invoke();
                    if ((ControlVisible.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(thumbnailPanel), controlIndex)))) {
                        usedCount = (usedCount + 1);
                    }
                    controlIndex = (controlIndex + 1);
                }
                // The status shows how many thumbnail controls pass the ControlVisible test
                // after the thumbnail is removed.
                SetStatusMessage(StringConcat.Invoke(ResourceLookup.GetString(23132), Int32ToString.Invoke(ref usedCount), ResourceLookup.GetString(23155)), NewPictureBox.Invoke());
                int entryIndex;
                entryIndex = 0;
                ImageEntry shifted;
                ImageEntry shrunk;
                while ((entryIndex < ListCount.Invoke(entries2))) {
                    ApplicationDoEvents.Invoke();
                    ImageEntry candidate;
                    candidate = ListItem.Invoke(entries2, entryIndex);
                    // One page is removed: later entries move back by 1, and the owning entry's
                    // LastIndex shrinks by 1. Example: page 8 becomes 7.
                    if ((candidate.FirstIndex > entry.FirstIndex)) {
                        shifted = ListItem.Invoke(entries2, entryIndex);
                        shifted.FirstIndex = (shifted.FirstIndex - 1);
                        shifted.LastIndex = (shifted.LastIndex - 1);
                        SetListItem.Invoke(entries2, entryIndex, shifted);
                    } else {
                        ImageEntry current;
                        current = ListItem.Invoke(entries2, entryIndex);
                        if ((current.FirstIndex == entry.FirstIndex)) {
                            shrunk = ListItem.Invoke(entries2, entryIndex);
                            shrunk.LastIndex = (shrunk.LastIndex - 1);
                            SetListItem.Invoke(entries2, entryIndex, shrunk);
                            entry = ListItem.Invoke(entries2, entryIndex);
                        }
                    }
                    entryIndex = (entryIndex + 1);
                }
                int pathIndex;
                // The search covers only the section's page range as read before the shift and
                // stops at the end of filePaths; only the first case-insensitive match of
                // targetPath is removed.
                for (pathIndex = section.FirstIndex; (pathIndex <= section.LastIndex); pathIndex = (pathIndex + 1)) {
                    ApplicationDoEvents.Invoke();
                    if ((pathIndex >= ListCount.Invoke(filePaths))) {
                        break;
                    }
                    if ((StringEquals.Invoke(ListItem.Invoke(filePaths, pathIndex), targetPath, StringComparison.OrdinalIgnoreCase))) {
                        ListRemoveAt.Invoke(filePaths, pathIndex);
                        break;
                    }
                }
                indexOutdated = true;
                // galleryFolderEntries is rebuilt before the section lookup below, so the index
                // found there refers to the new list.
                FindRepeatedEntries(out galleryFolderEntries, entry);
                removedPictureCount++;
                int titleIndex;
                titleIndex = 0;
                // Only the first title record whose Code equals the file path is removed, and the
                // loop ends there.
                while ((titleIndex < ListCount.Invoke(CatalogScanner.TitleRecords))) {
                    ApplicationDoEvents.Invoke();
                    CatalogScanner.ScanRecord titleRecord;
                    titleRecord = ListItem.Invoke(CatalogScanner.TitleRecords, titleIndex);
                    if ((StringEquals.Invoke(titleRecord.Code, targetPath, StringComparison.OrdinalIgnoreCase))) {
                        ListRemoveAt.Invoke(CatalogScanner.TitleRecords, titleIndex);
                        break;
                    }
                    titleIndex = (titleIndex + 1);
                }
                int sectionIndex;
                sectionIndex = 0;
                // The section with the same name is found in the rebuilt list and redrawn in the
                // secondary panel; at index 0 the primary panel is refreshed with the updated
                // entry too, and the search stops at the first match.
                while ((sectionIndex < ListCount.Invoke(galleryFolderEntries))) {
                    string sectionName;
                    sectionName = section.Name;
                    ImageEntry current;
                    current = ListItem.Invoke(galleryFolderEntries, sectionIndex);
                    if ((StringEquals.Invoke(sectionName, current.Name, StringComparison.OrdinalIgnoreCase))) {
                        ApplyToSecondaryPanel(ListItem.Invoke(galleryFolderEntries, sectionIndex), true);
                        if ((sectionIndex == 0)) {
                            ApplyToPrimaryPanel(entry, true);
                        }
                        break;
                    }
                    sectionIndex = (sectionIndex + 1);
                }
            }
        }
    }
}
