/*
 * Merges the files of the folder section at currentPath into the section at targetPath. Source
 * files are moved into the target folder, both sets are renumbered so that source files take every
 * (ratio+1)th number among the target files, and the in-memory catalogue is brought into line with
 * the disk. Control runs from lookups and validation, through two rounds of file moves (first to
 * temporary GUID-based names, then to numbered names), to rebuilding the target entry's rows in
 * filePaths and shifting the ranges held in entries2. It then updates galleryFolderEntries, the
 * CatalogScanner record lists, the history menus and the thumbnail panel. isMoving marks the
 * transfer as running, and ApplicationDoEvents inside the loops lets the form keep handling
 * messages during long moves.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms.VisualStyles;
using Microsoft.VisualBasic.FileIO;

namespace App
{
    public sealed partial class MainForm2 : Form
    {
        /// <summary>
        /// Each failed lookup leads to the same early exit: the status message for resource 25536
        /// with a fresh picture box. These exits happen when a path is blank, when the two paths
        /// are equal, or when an entry or section cannot be found.
        /// </summary>
        private void TransferTo(string targetPath)
        {
            // These checks run before isMoving is set, so this exit has nothing to clear.
            if (IsBlankPath(currentPath) || (IsBlankPath(targetPath) || StringCompareEqual.Invoke(currentPath, targetPath)))
            {
                SetStatusMessage(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(25536), NewPictureBox.Invoke());
                return;
            }
            // The busy status is set before any lookup, so it stays up for the whole transfer
            // until the final status replaces it.
            SetStatusMessage(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(27064), busyIcon);
            // isMoving stays true only while the transfer runs. Every return after this point
            // clears it first, and any new exit path must do the same.
            isMoving = true;
            // Sections are looked up by full path in galleryFolderEntries. Entries come from
            // entries2 by the path that GetRelativePath returns. A blank Name is how a failed
            // lookup shows up in this method.
            ImageEntry sourceSection = FindEntry(ref galleryFolderEntries, currentPath);
            ImageEntry targetSection = FindEntry(ref galleryFolderEntries, targetPath);
            ImageEntry sourceEntry = FindEntry(ref entries2, GetRelativePath(currentPath));
            ImageEntry targetEntry = FindEntry(ref entries2, GetRelativePath(targetPath));
            if (IsBlankPath(sourceEntry.Name) || IsBlankPath(targetEntry.Name))
            {
                isMoving = false;
                SetStatusMessage(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(25536), NewPictureBox.Invoke());
                return;
            }
            // Each list holds one LabelPair per file. Key keeps the path the file had before the
            // transfer, and Value is filled with wherever the file ends up.
            List<CatalogScanner.LabelPair> sourceFiles = NewLabelPairList.Invoke();
            List<CatalogScanner.LabelPair> targetFiles = NewLabelPairList.Invoke();
            // This has to be captured here, because galleryFolderEntries is rebuilt from targetEntry
            // near the end and would no longer show whether currentPath was the first section.
            bool wasFirstSection = ((ListCount.Invoke(galleryFolderEntries) > 0) && StringEquals.Invoke(ListItem.Invoke(galleryFolderEntries, 0).Name, currentPath, System.StringComparison.OrdinalIgnoreCase));
            // When currentPath is not among the visible sections, a section list is built from the
            // source entry with FindRepeatedEntries and searched again. Only a second miss aborts.
            if (IsBlankPath(sourceSection.Name))
            {
                List<ImageEntry> sourceSections;
                FindRepeatedEntries(out sourceSections, sourceEntry);
                sourceSection = FindEntry(ref sourceSections, currentPath);
                if (IsBlankPath(sourceSection.Name))
                {
                    isMoving = false;
                    SetStatusMessage(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(25536), NewPictureBox.Invoke());
                    return;
                }
            }
            // The section range FirstIndex..LastIndex is inclusive and indexes filePaths. The break
            // clips an LastIndex that runs past the end of the list.
            for (int sourceIndex = sourceSection.FirstIndex; sourceIndex <= sourceSection.LastIndex; sourceIndex++)
            {
                ApplicationDoEvents.Invoke();
                if (sourceIndex >= ListCount.Invoke(filePaths)) break;
                CatalogScanner.LabelPair sourcePair = new CatalogScanner.LabelPair();
                sourcePair.Key = ListItem.Invoke(filePaths, sourceIndex);
                // Value starts empty and the move loops overwrite it. Key stays untouched so that
                // the title record updates near the end can match on the old path.
                sourcePair.Value = "";
                ListAdd.Invoke(sourceFiles, sourcePair);
            }
            // The target section is resolved the same way as the source section, with the same
            // second-chance lookup through FindRepeatedEntries.
            if (IsBlankPath(targetSection.Name))
            {
                List<ImageEntry> targetSections;
                FindRepeatedEntries(out targetSections, targetEntry);
                targetSection = FindEntry(ref targetSections, targetPath);
                if (IsBlankPath(targetSection.Name))
                {
                    isMoving = false;
                    SetStatusMessage(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(25536), NewPictureBox.Invoke());
                    return;
                }
            }
            // The wait cursor is set only after the last early return, so no exit leaves
            // rightPanel showing it.
            SetControlCursor.Invoke(rightPanel, CursorsWaitCursor.Invoke());
            for (int targetIndex = targetSection.FirstIndex; targetIndex <= targetSection.LastIndex; targetIndex++)
            {
                ApplicationDoEvents.Invoke();
                if (targetIndex >= ListCount.Invoke(filePaths)) break;
                CatalogScanner.LabelPair targetPair = new CatalogScanner.LabelPair();
                targetPair.Key = ListItem.Invoke(filePaths, targetIndex);
                targetPair.Value = "";
                ListAdd.Invoke(targetFiles, targetPair);
            }
            // First pass: each source file moves into the target folder under a temporary name
            // made from an upper-cased new GUID, with the looked-up substring removed, plus the
            // file's own extension. Both sets get temporary names before numbering, so the
            // numbered names written later are not held by files of either set.
            int sourceCounter = 0;
            while (sourceCounter < ListCount.Invoke(sourceFiles))
            {
                ApplicationDoEvents.Invoke();
                CatalogScanner.LabelPair pair = ListItem.Invoke(sourceFiles, sourceCounter);
                // The extension is everything from the last occurrence of the looked-up marker to
                // the end of Key.
                string extension = StringSubstring.Invoke(pair.Key, StringLastIndexOf.Invoke(pair.Key, ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(2804)));
                // EnsureTrailingSeparator makes the temporary name land inside targetPath rather
                // than being glued onto the folder name.
                string tempPath = StringConcat.Invoke(EnsureTrailingSeparator(targetPath), StringReplace.Invoke(StringToUpper.Invoke(GuidNewGuid.Invoke().ToString()), ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(25595), ""), extension);
                try
                {
                    FileMove.Invoke(pair.Key, tempPath);
                    pair.Value = tempPath;
                }
                catch
                {
                    // As for target files below, a failed move keeps the original path in Value.
                    pair.Value = pair.Key;
                }
                SetListItem.Invoke(sourceFiles, sourceCounter, pair);
                sourceCounter++;
            }
            // Second pass: target files are given temporary names in the same way, but they stay
            // in their own folder.
            int targetCounter = 0;
            while (targetCounter < ListCount.Invoke(targetFiles))
            {
                ApplicationDoEvents.Invoke();
                CatalogScanner.LabelPair targetItem = ListItem.Invoke(targetFiles, targetCounter);
                string targetExtension = StringSubstring.Invoke(targetItem.Key, StringLastIndexOf.Invoke(targetItem.Key, ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(2804)));
                // The folder prefix is Key up to and including its last backslash, so only the
                // file name is replaced.
                string targetTempPath = StringConcat.Invoke(StringSubstring.Invoke(targetItem.Key, 0, StringLastIndexOf.Invoke(targetItem.Key, '\\') + 1), StringReplace.Invoke(StringToUpper.Invoke(GuidNewGuid.Invoke().ToString()), ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(25595), ""), targetExtension);
                try
                {
                    FileMove.Invoke(targetItem.Key, targetTempPath);
                    targetItem.Value = targetTempPath;
                }
                catch
                {
                    targetItem.Value = targetItem.Key;
                }
                SetListItem.Invoke(targetFiles, targetCounter, targetItem);
                targetCounter++;
            }
            // ratio is how many target files come before each source file. With 10 target and 4
            // source files, 2.5 rounds away from zero to 3.
            int ratio = ConvertToInt32.Invoke(MathRound.Invoke(DoubleDivide.Invoke(ConvertToDouble.Invoke(ListCount.Invoke(targetFiles)), ConvertToDouble.Invoke(ListCount.Invoke(sourceFiles))), MidpointRounding.AwayFromZero));
            // A source set larger than the target set, for example 1 target and 5 source files,
            // gives 0.2, which rounds to 0. It is raised to 1, so files then alternate.
            if (ratio < 1) ratio = 1;
            // groupPosition counts target files within the current group, and number is the next
            // numbered name. With ratio 2, target files get 1, 2, 4, 5, 7, 8, leaving 3, 6, 9 for
            // source files.
            int groupPosition = 1;
            int number = 1;
            int renameIndex = 0;
            while (renameIndex < ListCount.Invoke(targetFiles))
            {
                ApplicationDoEvents.Invoke();
                CatalogScanner.LabelPair current = ListItem.Invoke(targetFiles, renameIndex);
                // Entries that fail the FileExists check on Value keep their path and take
                // no number.
                if (FileExists.Invoke(current.Value))
                {
                    CatalogScanner.LabelPair renamed = ListItem.Invoke(targetFiles, renameIndex);
                    string renamedExtension = StringSubstring.Invoke(renamed.Value, StringLastIndexOf.Invoke(renamed.Value, ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(2804)));
                    // The name is built from the current number before the counters advance. The
                    // counters advance even if the move below fails, so a failed file leaves a gap
                    // in the numbering.
                    string numberedPath = StringConcat.Invoke(StringSubstring.Invoke(renamed.Value, 0, StringLastIndexOf.Invoke(renamed.Value, '\\') + 1), StringFormat.Invoke(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(25598), number), renamedExtension);
                    if (groupPosition < ratio)
                    {
                        number++;
                        groupPosition++;
                    }
                    else
                    {
                        // Adding 2 skips one number, which is the slot the source pass fills after
                        // each full group.
                        number += 2;
                        groupPosition = 1;
                    }
                    // A failed move is ignored, and Value keeps the temporary path, so the
                    // catalogue points at the file where it really is.
                    try
                    {
                        FileMove.Invoke(renamed.Value, numberedPath);
                        renamed.Value = numberedPath;
                    }
                    catch
                    {

                    }
                    SetListItem.Invoke(targetFiles, renameIndex, renamed);
                }
                renameIndex++;
            }
            // Source numbering starts at ratio+1 and steps by ratio+1. With ratio 2 that gives 3,
            // 6, 9, the gaps left by the target pass. Source files are renamed inside their Value
            // folder, which after a successful first pass is targetPath.
            number = ratio + 1;
            groupPosition = 1;
            int sourceRenameIndex = 0;
            while (sourceRenameIndex < ListCount.Invoke(sourceFiles))
            {
                ApplicationDoEvents.Invoke();
                CatalogScanner.LabelPair sourceCurrent = ListItem.Invoke(sourceFiles, sourceRenameIndex);
                if (FileExists.Invoke(sourceCurrent.Value))
                {
                    CatalogScanner.LabelPair sourceRenamed = ListItem.Invoke(sourceFiles, sourceRenameIndex);
                    string sourceExtension = StringSubstring.Invoke(sourceRenamed.Value, StringLastIndexOf.Invoke(sourceRenamed.Value, ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(2804)));
                    string sourceNumberedPath = StringConcat.Invoke(StringSubstring.Invoke(sourceRenamed.Value, 0, StringLastIndexOf.Invoke(sourceRenamed.Value, '\\') + 1), StringFormat.Invoke(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(25598), number), sourceExtension);
                    // As in the target pass, the number advances before the move, whether or not
                    // the move succeeds.
                    number += ratio + 1;
                    try
                    {
                        FileMove.Invoke(sourceRenamed.Value, sourceNumberedPath);
                        sourceRenamed.Value = sourceNumberedPath;
                    }
                    catch
                    {

                    }
                    SetListItem.Invoke(sourceFiles, sourceRenameIndex, sourceRenamed);
                }
                sourceRenameIndex++;
            }
            // currentPath is deleted only when it holds neither files nor subfolders, and any
            // failure to delete is ignored.
            if (DirectoryGetFiles.Invoke(currentPath).Length == 0)
            {
                if (DirectoryGetDirectories.Invoke(currentPath).Length == 0)
                {
                    try
                    {
                        DirectoryDelete.Invoke(currentPath, true);
                    }
                    catch
                    {

                    }
                }
            }
            // Builds the new rows for the target entry from the final Values, interleaving target
            // and source files. With ratio 2, four target files T0 to T3 and two source files S0
            // and S1, the order is T0, T1, S0, T2, S1, T3.
            List<string> mergedPaths = NewStringList.Invoke();
            int targetPos = 0;
            int sourcePos = 0;
            groupPosition = 1;
            while (targetPos < ListCount.Invoke(targetFiles) || sourcePos < ListCount.Invoke(sourceFiles))
            {
                if (targetPos < ListCount.Invoke(targetFiles))
                {
                    ListAdd.Invoke(mergedPaths, ListItem.Invoke(targetFiles, targetPos).Value);
                    targetPos++;
                }
                // A source file is held back until ratio target files have been added. The check
                // on sourcePos+1 against both counts stops the holding back near the end of either
                // list, so the rest alternate one by one.
                if ((groupPosition < ratio) && ((sourcePos + 1) < ListCount.Invoke(sourceFiles)) && ((sourcePos + 1) < ListCount.Invoke(targetFiles)))
                {
                    groupPosition++;
                    continue;
                }
                // When the target list is exhausted, each further pass adds one source file, so
                // every remaining source file is still emitted.
                if (sourcePos < ListCount.Invoke(sourceFiles))
                {
                    ListAdd.Invoke(mergedPaths, ListItem.Invoke(sourceFiles, sourcePos).Value);
                    sourcePos++;
                    groupPosition = 1;
                }
            }
            // Adds the rest of the target entry's rows: paths under targetEntry.Name whose parent
            // folder is neither currentPath nor targetPath. The files of those two folders are
            // already in mergedPaths under their new paths.
            for (int pathIndex = targetEntry.FirstIndex; pathIndex <= targetEntry.LastIndex; pathIndex++)
            {
                ApplicationDoEvents.Invoke();
                if (pathIndex >= ListCount.Invoke(filePaths)) break;
                if (StringStartsWith.Invoke(ListItem.Invoke(filePaths, pathIndex), EnsureTrailingSeparator(targetEntry.Name), StringComparison.OrdinalIgnoreCase))
                {
                    string parentFolder = EnsureTrailingSeparator(GetParentFolder(ListItem.Invoke(filePaths, pathIndex)));
                    if (!StringEquals.Invoke(parentFolder, EnsureTrailingSeparator(currentPath), StringComparison.OrdinalIgnoreCase))
                    {
                        if (!StringEquals.Invoke(parentFolder, EnsureTrailingSeparator(targetPath), StringComparison.OrdinalIgnoreCase))
                        {
                            ListAdd.Invoke(mergedPaths, ListItem.Invoke(filePaths, pathIndex));
                        }
                    }
                }
            }
            // If sorting with PathComparer throws, the exception is swallowed and the interleaved
            // order from the merge loop is kept.
            try
            {
                ListSort.Invoke(mergedPaths, new PathComparer());
            }
            catch
            {

            }
            // The position of the target entry against the source entry sets the order of the
            // edits. Removing the range with the higher indices first keeps the indices of the
            // other range valid. When target comes after source, the target range is replaced
            // before the source range is removed. When it comes before, the source range goes
            // first. Exceptions are swallowed, and indexOutdated is set either way.
            if (targetEntry.FirstIndex > sourceEntry.FirstIndex)
            {
                try
                {
                    ListRemoveRange.Invoke(filePaths, targetEntry.FirstIndex, targetEntry.LastIndex - targetEntry.FirstIndex + 1);
                    ListInsertRange.Invoke(filePaths, targetEntry.FirstIndex, mergedPaths);
                    ListRemoveRange.Invoke(filePaths, sourceSection.FirstIndex, sourceSection.LastIndex - sourceSection.FirstIndex + 1);
                }
                catch
                {
                }
                indexOutdated = true;
            }
            else if (targetEntry.FirstIndex < sourceEntry.FirstIndex)
            {
                try
                {
                    ListRemoveRange.Invoke(filePaths, sourceSection.FirstIndex, sourceSection.LastIndex - sourceSection.FirstIndex + 1);
                    ListRemoveRange.Invoke(filePaths, targetEntry.FirstIndex, targetEntry.LastIndex - targetEntry.FirstIndex + 1);
                    ListInsertRange.Invoke(filePaths, targetEntry.FirstIndex, mergedPaths);
                }
                catch
                {
                }
                indexOutdated = true;
            }
            else
            {
                // Equal FirstIndex values, as when both sections sit in one entry, need only the
                // target range replaced, because mergedPaths already carries the source files
                // under their new paths.
                try
                {
                    ListRemoveRange.Invoke(filePaths, targetEntry.FirstIndex, targetEntry.LastIndex - targetEntry.FirstIndex + 1);
                    ListInsertRange.Invoke(filePaths, targetEntry.FirstIndex, mergedPaths);
                }
                catch
                {
                }
                indexOutdated = true;
            }
            // n is the source section size, LastIndex - FirstIndex + 1. Take source 10..14 (n = 5)
            // and target 30..39 when moving down. The target becomes 25..39, its start moving up
            // and its end staying put because it also gained n rows. The source entry's LastIndex
            // drops by n. Entries in between, such as 20..29, shift to 15..24. Moving up works as
            // the mirror image: the target's LastIndex grows by n, and the source's FirstIndex and
            // the entries between shift by +n.
            if (!StringEquals.Invoke(sourceEntry.Name, targetEntry.Name, StringComparison.OrdinalIgnoreCase))
            {
                bool movedDown = (targetEntry.FirstIndex > sourceEntry.FirstIndex);
                // isBetween compares FirstIndex values only. An entry counts as between when its
                // start lies strictly between the source and target starts, on the side the move
                // crosses.
                for (int entryIndex = 0; entryIndex < ListCount.Invoke(entries2); entryIndex++)
                {
                    ApplicationDoEvents.Invoke();
                    bool isBetween = false;
                    if (movedDown)
                    {
                        ImageEntry afterSource = ListItem.Invoke(entries2, entryIndex);
                        if (afterSource.FirstIndex > sourceEntry.FirstIndex)
                        {
                            ImageEntry beforeTarget = ListItem.Invoke(entries2, entryIndex);
                            if (beforeTarget.FirstIndex < targetEntry.FirstIndex) isBetween = true;
                        }
                    }
                    else
                    {
                        ImageEntry beforeSource = ListItem.Invoke(entries2, entryIndex);
                        if (beforeSource.FirstIndex < sourceEntry.FirstIndex)
                        {
                            ImageEntry afterTarget = ListItem.Invoke(entries2, entryIndex);
                            if (afterTarget.FirstIndex > targetEntry.FirstIndex)
                            {
                                isBetween = true;
                            }
                        }
                    }
                    // Source and target entries are matched by name before isBetween is used, so
                    // each of them gets only its own end adjusted and never the whole-range shift.
                    ImageEntry currentEntry = ListItem.Invoke(entries2, entryIndex);
                    if (StringEquals.Invoke(currentEntry.Name, targetEntry.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        ImageEntry targetUpdate = new ImageEntry();
                        targetUpdate = ListItem.Invoke(entries2, entryIndex);
                        if (movedDown) targetUpdate.FirstIndex = targetUpdate.FirstIndex - (sourceSection.LastIndex - sourceSection.FirstIndex + 1);
                        else targetUpdate.LastIndex = targetUpdate.LastIndex + (sourceSection.LastIndex - sourceSection.FirstIndex + 1);
                        SetListItem.Invoke(entries2, entryIndex, targetUpdate);
                        // targetEntry is refreshed from the list, so that FindRepeatedEntries
                        // below works on the updated range.
                        targetEntry = ListItem.Invoke(entries2, entryIndex);
                        continue;
                    }
                    ImageEntry sourceCheck = ListItem.Invoke(entries2, entryIndex);
                    if (StringEquals.Invoke(sourceCheck.Name, sourceEntry.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        ImageEntry sourceUpdate = ListItem.Invoke(entries2, entryIndex);
                        if (movedDown) sourceUpdate.LastIndex = sourceUpdate.LastIndex - (sourceSection.LastIndex - sourceSection.FirstIndex + 1);
                        else sourceUpdate.FirstIndex = sourceUpdate.FirstIndex + (sourceSection.LastIndex - sourceSection.FirstIndex + 1);
                        SetListItem.Invoke(entries2, entryIndex, sourceUpdate);
                        // sourceEntry is refreshed the same way. The continue keeps the source
                        // entry from also being shifted as an in-between entry.
                        sourceEntry = ListItem.Invoke(entries2, entryIndex);
                        continue;
                    }
                    if (isBetween)
                    {
                        ImageEntry shiftedEntry = ListItem.Invoke(entries2, entryIndex);
                        if (movedDown)
                        {
                            shiftedEntry.FirstIndex = shiftedEntry.FirstIndex - (sourceSection.LastIndex - sourceSection.FirstIndex + 1);
                            shiftedEntry.LastIndex = shiftedEntry.LastIndex - (sourceSection.LastIndex - sourceSection.FirstIndex + 1);
                        }
                        else
                        {
                            shiftedEntry.FirstIndex = shiftedEntry.FirstIndex + (sourceSection.LastIndex - sourceSection.FirstIndex + 1);
                            shiftedEntry.LastIndex = shiftedEntry.LastIndex + (sourceSection.LastIndex - sourceSection.FirstIndex + 1);
                        }
                        SetListItem.Invoke(entries2, entryIndex, shiftedEntry);
                    }
                }
            }
            // galleryFolderEntries is rebuilt from targetEntry after its range has been updated above.
            FindRepeatedEntries(out galleryFolderEntries, targetEntry);
            // One gallery section has been merged away, so the removed count goes up by one and
            // the page end comes down by one.
            removedGalleryFolderCount++;
            galleryFolderPageEnd--;
            // If any visible thumbnail's Tag is a path under currentPath, ClearPicturePanel(false)
            // is called once and the scan stops, because those files have moved.
            for (int controlIndex = 0; controlIndex < CollectionCount.Invoke(ControlControls.Invoke(thumbnailPanel)); controlIndex++)
            {
                ApplicationDoEvents.Invoke();
                if (ControlVisible.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(thumbnailPanel), controlIndex)))
                {
                    if (ControlTag.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(thumbnailPanel), controlIndex)) != null)
                    {
                        if (StringStartsWith.Invoke(ConversionsToString.Invoke(ControlTag.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(thumbnailPanel), controlIndex))), EnsureTrailingSeparator(currentPath), StringComparison.OrdinalIgnoreCase))
                        {
                            ClearPicturePanel(false);
                            break;
                        }
                    }
                }
            }
            // ScanRecords whose Code names currentPath, compared with trailing separators
            // normalised, get currentPath replaced by targetPath.
            for (int scanIndex = 0; scanIndex < ListCount.Invoke(CatalogScanner.ScanRecords); scanIndex++)
            {
                ApplicationDoEvents.Invoke();
                CatalogScanner.ScanRecord scanRecord = ListItem.Invoke(CatalogScanner.ScanRecords, scanIndex);
                if (StringEquals.Invoke(EnsureTrailingSeparator(scanRecord.Code), EnsureTrailingSeparator(currentPath), StringComparison.OrdinalIgnoreCase))
                {
                    CatalogScanner.ScanRecord movedRecord = ListItem.Invoke(CatalogScanner.ScanRecords, scanIndex);
                    movedRecord.Code = StringReplace.Invoke(movedRecord.Code, currentPath, targetPath);
                    // Inserting the updated copy after the old record and then removing the old
                    // one leaves the new record at scanIndex. The next iteration then moves on to
                    // the record that followed.
                    ListInsert.Invoke(CatalogScanner.ScanRecords, scanIndex + 1, movedRecord);
                    ListRemoveAt.Invoke(CatalogScanner.ScanRecords, scanIndex);
                    // RenameMenuEntries runs once for each matching scan record.
                    RenameMenuEntries(currentPath, targetPath);
                }
            }
            // Each TitleRecords entry under currentPath is matched against the original source
            // paths in Key. Its Code becomes that file's new path in Value. Only the first match
            // is used, and records with no match are left as they are.
            for (int titleIndex = 0; titleIndex < ListCount.Invoke(CatalogScanner.TitleRecords); titleIndex++)
            {
                ApplicationDoEvents.Invoke();
                CatalogScanner.ScanRecord titleRecord = ListItem.Invoke(CatalogScanner.TitleRecords, titleIndex);
                if (StringStartsWith.Invoke(EnsureTrailingSeparator(titleRecord.Code), EnsureTrailingSeparator(currentPath), StringComparison.OrdinalIgnoreCase))
                {
                    for (int sourceMatch = 0; sourceMatch < ListCount.Invoke(sourceFiles); sourceMatch++)
                    {
                        ApplicationDoEvents.Invoke();
                        CatalogScanner.ScanRecord titleCheck = ListItem.Invoke(CatalogScanner.TitleRecords, titleIndex);
                        string titleCode = titleCheck.Code;
                        CatalogScanner.LabelPair sourceMatchPair = ListItem.Invoke(sourceFiles, sourceMatch);
                        if (StringEquals.Invoke(titleCode, sourceMatchPair.Key, StringComparison.OrdinalIgnoreCase))
                        {
                            CatalogScanner.ScanRecord updatedTitle = ListItem.Invoke(CatalogScanner.TitleRecords, titleIndex);
                            CatalogScanner.LabelPair renamedPair = ListItem.Invoke(sourceFiles, sourceMatch);
                            updatedTitle.Code = renamedPair.Value;
                            SetListItem.Invoke(CatalogScanner.TitleRecords, titleIndex, updatedTitle);
                            break;
                        }
                    }
                }
            }
            // The same update applies to title records under targetPath, matched against the
            // original target paths, because the target files were renamed too.
            for (int targetTitleIndex = 0; targetTitleIndex < ListCount.Invoke(CatalogScanner.TitleRecords); targetTitleIndex++)
            {
                ApplicationDoEvents.Invoke();
                CatalogScanner.ScanRecord targetTitleRecord = ListItem.Invoke(CatalogScanner.TitleRecords, targetTitleIndex);
                if (StringStartsWith.Invoke(EnsureTrailingSeparator(targetTitleRecord.Code), EnsureTrailingSeparator(targetPath), StringComparison.OrdinalIgnoreCase))
                {
                    for (int targetMatch = 0; targetMatch < ListCount.Invoke(targetFiles); targetMatch++)
                    {
                        ApplicationDoEvents.Invoke();
                        CatalogScanner.ScanRecord targetTitleCheck = ListItem.Invoke(CatalogScanner.TitleRecords, targetTitleIndex);
                        string targetTitleCode = targetTitleCheck.Code;
                        CatalogScanner.LabelPair targetMatchPair = ListItem.Invoke(targetFiles, targetMatch);
                        if (StringEquals.Invoke(targetTitleCode, targetMatchPair.Key, StringComparison.OrdinalIgnoreCase))
                        {
                            CatalogScanner.ScanRecord updatedTargetTitle = ListItem.Invoke(CatalogScanner.TitleRecords, targetTitleIndex);
                            CatalogScanner.LabelPair renamedTargetPair = ListItem.Invoke(targetFiles, targetMatch);
                            updatedTargetTitle.Code = renamedTargetPair.Value;
                            SetListItem.Invoke(CatalogScanner.TitleRecords, targetTitleIndex, updatedTargetTitle);
                            break;
                        }
                    }
                }
            }
            // Back history entries tagged with currentPath are removed, since that folder has been
            // merged into targetPath.
            for (int folderItem = 0; folderItem < CollectionCount.Invoke(ToolStripItems.Invoke(historyBackMenu)); folderItem++)
            {
                if (StringEquals.Invoke(ConversionsToString.Invoke(ToolStripItemTag.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(historyBackMenu), folderItem))), currentPath, StringComparison.OrdinalIgnoreCase))
                {
                    ToolStripItemCollectionRemoveAt.Invoke(ToolStripItems.Invoke(historyBackMenu), folderItem);
                    // Stepping back after RemoveAt makes the loop check the item that moved into
                    // the freed slot instead of skipping it.
                    folderItem--;
                }
            }
            // The same stepping back applies to historyForwardMenu.
            for (int rightItem = 0; rightItem < CollectionCount.Invoke(ToolStripItems.Invoke(historyForwardMenu)); rightItem++)
            {
                if (StringEquals.Invoke(ConversionsToString.Invoke(ToolStripItemTag.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(historyForwardMenu), rightItem))), currentPath, StringComparison.OrdinalIgnoreCase))
                {
                    ToolStripItemCollectionRemoveAt.Invoke(ToolStripItems.Invoke(historyForwardMenu), rightItem);
                    rightItem--;
                }
            }
            // When both folders belong to the same entry, the source folder's entry is dropped
            // through RemoveFolderEntry. If currentPath was the first section, the target entry is
            // then applied to the primary panel.
            if (StringEquals.Invoke(sourceEntry.Name, targetEntry.Name, StringComparison.OrdinalIgnoreCase))
            {
                RemoveFolderEntry(currentPath, true);
                if (wasFirstSection) ApplyToPrimaryPanel(targetEntry, true);
            }
            // This pairs with the SetControlCursor call made on rightPanel before the target range was
            // read. Here each child and then the panel itself get the CursorsDefault value.
            for (int childIndex = 0; childIndex < CollectionCount.Invoke(ControlControls.Invoke(rightPanel)); childIndex++)
            {
                SetControlCursor.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(rightPanel), childIndex), CursorsDefault.Invoke());
            }
            SetControlCursor.Invoke(rightPanel, CursorsDefault.Invoke());
            // isMoving is cleared only after every list, menu and panel update above has run.
            isMoving = false;
            // UpdateRightArrows runs after isMoving is cleared.
            UpdateRightArrows();
            // The final message joins two looked-up strings with the last path segment, the text
            // after the final backslash, of currentPath and of targetPath.
            SetStatusMessage(StringConcat.Invoke(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(27137), StringSubstring.Invoke(currentPath, StringLastIndexOf.Invoke(currentPath, '\\') + 1), ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(27180), StringSubstring.Invoke(targetPath, StringLastIndexOf.Invoke(targetPath, '\\') + 1)), doneIcon);
        }
    }
}
