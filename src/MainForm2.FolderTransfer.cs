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
        private void TransferTo(string targetPath)
        {
            // These checks run before isModeOne is set, so this exit has nothing to clear.
            if (IsBlankPath(currentPath) || (IsBlankPath(targetPath) || ServiceHolder115.cdd042628ddbe738e68d5f3bb04b3f150(currentPath, targetPath)))
            {
                SetStatusMessage(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(25536), CursorState.cdd042628ddbe738e68d5f3bb04b3f150());
                return;
            }
            SetStatusMessage(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(27064), LoadingIcon);
            // isModeOne stays true only while the transfer runs. Every return after this point
            // clears it first, and any new exit path must do the same.
            isModeOne = true;
            ImageEntry sourceSection = FindEntry(ref galleryFolderEntries, currentPath);
            ImageEntry targetSection = FindEntry(ref galleryFolderEntries, targetPath);
            ImageEntry sourceEntry = FindEntry(ref entries2, GetRelativePath(currentPath));
            ImageEntry targetEntry = FindEntry(ref entries2, GetRelativePath(targetPath));
            // Both folders must have an entry in entries2, looked up by relative path. Without
            // them there are no page ranges to rewrite.
            if (IsBlankPath(sourceEntry.Name) || IsBlankPath(targetEntry.Name))
            {
                isModeOne = false;
                SetStatusMessage(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(25536), CursorState.cdd042628ddbe738e68d5f3bb04b3f150());
                return;
            }
            List<CatalogScanner.LabelPair> sourceFiles = c9dbe3ddfa768ab995e1c22ce36c86b97.cdd042628ddbe738e68d5f3bb04b3f150();
            List<CatalogScanner.LabelPair> targetFiles = c9dbe3ddfa768ab995e1c22ce36c86b97.cdd042628ddbe738e68d5f3bb04b3f150();
            // This has to be captured here, because galleryFolderEntries is rebuilt from targetEntry
            // near the end and would no longer show whether currentPath was the first section.
            bool wasFirstSection = ((ProtectedHolder01.c377b1b8f3c1c28cfcc0d9a80458101e0(galleryFolderEntries) > 0) && StringMatcher.c377b1b8f3c1c28cfcc0d9a80458101e0(EntryAt.c377b1b8f3c1c28cfcc0d9a80458101e0(galleryFolderEntries, 0).Name, currentPath, System.StringComparison.OrdinalIgnoreCase));
            // If the source is not a top-level section, it is looked up again in the list
            // FindRepeatedEntries builds for sourceEntry. If it is still missing, the transfer
            // stops.
            if (IsBlankPath(sourceSection.Name))
            {
                List<ImageEntry> sourceSections;
                FindRepeatedEntries(out sourceSections, sourceEntry);
                sourceSection = FindEntry(ref sourceSections, currentPath);
                if (IsBlankPath(sourceSection.Name))
                {
                    isModeOne = false;
                    SetStatusMessage(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(25536), CursorState.cdd042628ddbe738e68d5f3bb04b3f150());
                    return;
                }
            }
            // The section range FirstIndex..LastIndex is inclusive and indexes filePaths. The break
            // clips an LastIndex that runs past the end of the list.
            for (int sourceIndex = sourceSection.FirstIndex; sourceIndex <= sourceSection.LastIndex; sourceIndex++)
            {
                InstanceHolder097.cdd042628ddbe738e68d5f3bb04b3f150();
                if (sourceIndex >= ListCounter.c377b1b8f3c1c28cfcc0d9a80458101e0(filePaths)) break;
                CatalogScanner.LabelPair sourcePair = new CatalogScanner.LabelPair();
                sourcePair.Key = ServiceHolder029.c377b1b8f3c1c28cfcc0d9a80458101e0(filePaths, sourceIndex);
                sourcePair.Value = "";
                ca93b094a7d486cb50606c3a102a42aa6.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceFiles, sourcePair);
            }
            if (IsBlankPath(targetSection.Name))
            {
                List<ImageEntry> targetSections;
                FindRepeatedEntries(out targetSections, targetEntry);
                targetSection = FindEntry(ref targetSections, targetPath);
                if (IsBlankPath(targetSection.Name))
                {
                    isModeOne = false;
                    SetStatusMessage(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(25536), CursorState.cdd042628ddbe738e68d5f3bb04b3f150());
                    return;
                }
            }
            DragStarter.c377b1b8f3c1c28cfcc0d9a80458101e0(rightPanel, InternalHolder52.cdd042628ddbe738e68d5f3bb04b3f150());
            for (int targetIndex = targetSection.FirstIndex; targetIndex <= targetSection.LastIndex; targetIndex++)
            {
                InstanceHolder097.cdd042628ddbe738e68d5f3bb04b3f150();
                if (targetIndex >= ListCounter.c377b1b8f3c1c28cfcc0d9a80458101e0(filePaths)) break;
                CatalogScanner.LabelPair targetPair = new CatalogScanner.LabelPair();
                targetPair.Key = ServiceHolder029.c377b1b8f3c1c28cfcc0d9a80458101e0(filePaths, targetIndex);
                targetPair.Value = "";
                ca93b094a7d486cb50606c3a102a42aa6.c377b1b8f3c1c28cfcc0d9a80458101e0(targetFiles, targetPair);
            }
            int sourceCounter = 0;
            while (sourceCounter < ProtectedHolder54.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceFiles))
            {
                InstanceHolder097.cdd042628ddbe738e68d5f3bb04b3f150();
                CatalogScanner.LabelPair pair = InstanceHolder050.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceFiles, sourceCounter);
                string extension = ProtectedHolder88.c377b1b8f3c1c28cfcc0d9a80458101e0(pair.Key, StringIndexer.c377b1b8f3c1c28cfcc0d9a80458101e0(pair.Key, ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(2804)));
                // The temporary name keeps the original suffix, so the type survives, and lives
                // directly in the target folder.
                string tempPath = InstanceHolder109.cdd042628ddbe738e68d5f3bb04b3f150(EnsureTrailingSeparator(targetPath), StringRemover.c377b1b8f3c1c28cfcc0d9a80458101e0(ProtectedHolder104.c377b1b8f3c1c28cfcc0d9a80458101e0(InternalHolder137.cdd042628ddbe738e68d5f3bb04b3f150().ToString()), ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(25595), ""), extension);
                try
                {
                    c3574f102daa453423a01d5a0a98a8c81.cdd042628ddbe738e68d5f3bb04b3f150(pair.Key, tempPath);
                    pair.Value = tempPath;
                }
                catch
                {
                    // As for target files below, a failed move keeps the original path in Value.
                    pair.Value = pair.Key;
                }
                InstanceHolder030.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceFiles, sourceCounter, pair);
                sourceCounter++;
            }
            // Target files first get temporary names in their own folder, and source files get
            // them in the target folder. When the numbered names are handed out, none of them can
            // then clash with a file that still has its old name.
            int targetCounter = 0;
            while (targetCounter < ProtectedHolder54.c377b1b8f3c1c28cfcc0d9a80458101e0(targetFiles))
            {
                InstanceHolder097.cdd042628ddbe738e68d5f3bb04b3f150();
                CatalogScanner.LabelPair targetItem = InstanceHolder050.c377b1b8f3c1c28cfcc0d9a80458101e0(targetFiles, targetCounter);
                string targetExtension = ProtectedHolder88.c377b1b8f3c1c28cfcc0d9a80458101e0(targetItem.Key, StringIndexer.c377b1b8f3c1c28cfcc0d9a80458101e0(targetItem.Key, ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(2804)));
                // Target files are renamed in place, in the folder given by the text up to and
                // including the last backslash.
                string targetTempPath = InstanceHolder109.cdd042628ddbe738e68d5f3bb04b3f150(ProtectedHolder20.c377b1b8f3c1c28cfcc0d9a80458101e0(targetItem.Key, 0, ServiceHolder051.c377b1b8f3c1c28cfcc0d9a80458101e0(targetItem.Key, '\\') + 1), StringRemover.c377b1b8f3c1c28cfcc0d9a80458101e0(ProtectedHolder104.c377b1b8f3c1c28cfcc0d9a80458101e0(InternalHolder137.cdd042628ddbe738e68d5f3bb04b3f150().ToString()), ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(25595), ""), targetExtension);
                try
                {
                    c3574f102daa453423a01d5a0a98a8c81.cdd042628ddbe738e68d5f3bb04b3f150(targetItem.Key, targetTempPath);
                    targetItem.Value = targetTempPath;
                }
                catch
                {
                    // If the temporary rename fails, Value keeps the original path so later steps
                    // still point at the file where it really is.
                    targetItem.Value = targetItem.Key;
                }
                InstanceHolder030.c377b1b8f3c1c28cfcc0d9a80458101e0(targetFiles, targetCounter, targetItem);
                targetCounter++;
            }
            // ratio is the target file count set against the source file count, rounded half away
            // from zero. For example, 7 target and 3 source pictures give about 2.33, so ratio is
            // 2: two target pictures come before each source picture.
            int ratio = c154e7ba1e048c6ef97f5f3b8f6403284.cdd042628ddbe738e68d5f3bb04b3f150(ca960f53662ee0259df1e9fef6701644a.cdd042628ddbe738e68d5f3bb04b3f150(c33ac59963fcd7796c33904e4ba239296.cdd042628ddbe738e68d5f3bb04b3f150(InternalHolder105.cdd042628ddbe738e68d5f3bb04b3f150(ProtectedHolder54.c377b1b8f3c1c28cfcc0d9a80458101e0(targetFiles)), InternalHolder105.cdd042628ddbe738e68d5f3bb04b3f150(ProtectedHolder54.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceFiles))), MidpointRounding.AwayFromZero));
            // The ratio never drops below 1. For example, 1 target and 4 sources round to 0, which
            // would break the gap pattern above.
            if (ratio < 1) ratio = 1;
            int groupPosition = 1;
            int number = 1;
            int renameIndex = 0;
            while (renameIndex < ProtectedHolder54.c377b1b8f3c1c28cfcc0d9a80458101e0(targetFiles))
            {
                InstanceHolder097.cdd042628ddbe738e68d5f3bb04b3f150();
                CatalogScanner.LabelPair current = InstanceHolder050.c377b1b8f3c1c28cfcc0d9a80458101e0(targetFiles, renameIndex);
                // Entries that fail the InstanceHolder049 check on Value keep their path and take
                // no number.
                if (InstanceHolder049.cdd042628ddbe738e68d5f3bb04b3f150(current.Value))
                {
                    CatalogScanner.LabelPair renamed = InstanceHolder050.c377b1b8f3c1c28cfcc0d9a80458101e0(targetFiles, renameIndex);
                    string renamedExtension = ProtectedHolder88.c377b1b8f3c1c28cfcc0d9a80458101e0(renamed.Value, StringIndexer.c377b1b8f3c1c28cfcc0d9a80458101e0(renamed.Value, ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(2804)));
                    // The numbered name stays in the folder the file currently sits in. Only the
                    // name part is replaced by the formatted number.
                    string numberedPath = InstanceHolder109.cdd042628ddbe738e68d5f3bb04b3f150(ProtectedHolder20.c377b1b8f3c1c28cfcc0d9a80458101e0(renamed.Value, 0, ServiceHolder051.c377b1b8f3c1c28cfcc0d9a80458101e0(renamed.Value, '\\') + 1), FormatHelper.cdd042628ddbe738e68d5f3bb04b3f150(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(25598), number), renamedExtension);
                    // With ratio 2, target files take the numbers 1, 2, 4, 5, 7, 8 and every third
                    // number is skipped. The counter moves before the rename is tried, so a failed
                    // rename still uses up its number and the gaps stay in step with the source
                    // numbering.
                    if (groupPosition < ratio)
                    {
                        number++;
                        groupPosition++;
                    }
                    else
                    {
                        number += 2;
                        groupPosition = 1;
                    }
                    try
                    {
                        c3574f102daa453423a01d5a0a98a8c81.cdd042628ddbe738e68d5f3bb04b3f150(renamed.Value, numberedPath);
                        renamed.Value = numberedPath;
                    }
                    catch
                    {

                    }
                    InstanceHolder030.c377b1b8f3c1c28cfcc0d9a80458101e0(targetFiles, renameIndex, renamed);
                }
                renameIndex++;
            }
            // Source numbering starts at ratio + 1 and steps by ratio + 1, so it lands only on the
            // numbers the target pass skipped. With ratio 2 that gives 3, 6, 9. With ratio 1,
            // targets get 1, 3, 5 and sources get 2, 4, 6.
            number = ratio + 1;
            groupPosition = 1;
            int sourceRenameIndex = 0;
            while (sourceRenameIndex < ProtectedHolder54.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceFiles))
            {
                InstanceHolder097.cdd042628ddbe738e68d5f3bb04b3f150();
                CatalogScanner.LabelPair sourceCurrent = InstanceHolder050.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceFiles, sourceRenameIndex);
                if (InstanceHolder049.cdd042628ddbe738e68d5f3bb04b3f150(sourceCurrent.Value))
                {
                    CatalogScanner.LabelPair sourceRenamed = InstanceHolder050.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceFiles, sourceRenameIndex);
                    string sourceExtension = ProtectedHolder88.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceRenamed.Value, StringIndexer.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceRenamed.Value, ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(2804)));
                    string sourceNumberedPath = InstanceHolder109.cdd042628ddbe738e68d5f3bb04b3f150(ProtectedHolder20.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceRenamed.Value, 0, ServiceHolder051.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceRenamed.Value, '\\') + 1), FormatHelper.cdd042628ddbe738e68d5f3bb04b3f150(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(25598), number), sourceExtension);
                    number += ratio + 1;
                    try
                    {
                        c3574f102daa453423a01d5a0a98a8c81.cdd042628ddbe738e68d5f3bb04b3f150(sourceRenamed.Value, sourceNumberedPath);
                        sourceRenamed.Value = sourceNumberedPath;
                    }
                    catch
                    {

                    }
                    InstanceHolder030.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceFiles, sourceRenameIndex, sourceRenamed);
                }
                sourceRenameIndex++;
            }
            // The source folder is deleted only when both listings of currentPath come back empty,
            // so anything left behind keeps it in place. A failed delete is ignored.
            if (c18e708c9a36516d039ba29ff43877cf6.cdd042628ddbe738e68d5f3bb04b3f150(currentPath).Length == 0)
            {
                if (ServiceHolder013.cdd042628ddbe738e68d5f3bb04b3f150(currentPath).Length == 0)
                {
                    try
                    {
                        ServiceHolder015.cdd042628ddbe738e68d5f3bb04b3f150(currentPath, true);
                    }
                    catch
                    {

                    }
                }
            }
            // Target and source paths are interleaved: after every ratio target paths, one source
            // path follows. Once the next source would be the last one, or the source position
            // reaches the target count, the grouping stops and sources follow single targets until
            // both lists run out.
            List<string> mergedPaths = InternalHolder64.cdd042628ddbe738e68d5f3bb04b3f150();
            int targetPos = 0;
            int sourcePos = 0;
            groupPosition = 1;
            while (targetPos < ProtectedHolder54.c377b1b8f3c1c28cfcc0d9a80458101e0(targetFiles) || sourcePos < ProtectedHolder54.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceFiles))
            {
                if (targetPos < ProtectedHolder54.c377b1b8f3c1c28cfcc0d9a80458101e0(targetFiles))
                {
                    ItemAdder.c377b1b8f3c1c28cfcc0d9a80458101e0(mergedPaths, InstanceHolder050.c377b1b8f3c1c28cfcc0d9a80458101e0(targetFiles, targetPos).Value);
                    targetPos++;
                }
                if ((groupPosition < ratio) && ((sourcePos + 1) < ProtectedHolder54.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceFiles)) && ((sourcePos + 1) < ProtectedHolder54.c377b1b8f3c1c28cfcc0d9a80458101e0(targetFiles)))
                {
                    groupPosition++;
                    continue;
                }
                if (sourcePos < ProtectedHolder54.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceFiles))
                {
                    ItemAdder.c377b1b8f3c1c28cfcc0d9a80458101e0(mergedPaths, InstanceHolder050.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceFiles, sourcePos).Value);
                    sourcePos++;
                    groupPosition = 1;
                }
            }
            // Files in the target entry's range are added unless their parent folder is
            // currentPath or targetPath. Those two folders' files are already in mergedPaths under
            // their new names, and adding them again would duplicate them when the range is
            // replaced.
            for (int pathIndex = targetEntry.FirstIndex; pathIndex <= targetEntry.LastIndex; pathIndex++)
            {
                InstanceHolder097.cdd042628ddbe738e68d5f3bb04b3f150();
                if (pathIndex >= ListCounter.c377b1b8f3c1c28cfcc0d9a80458101e0(filePaths)) break;
                if (InstanceHolder095.c377b1b8f3c1c28cfcc0d9a80458101e0(ServiceHolder029.c377b1b8f3c1c28cfcc0d9a80458101e0(filePaths, pathIndex), EnsureTrailingSeparator(targetEntry.Name), StringComparison.OrdinalIgnoreCase))
                {
                    string parentFolder = EnsureTrailingSeparator(GetParentFolder(ServiceHolder029.c377b1b8f3c1c28cfcc0d9a80458101e0(filePaths, pathIndex)));
                    if (!StringMatcher.c377b1b8f3c1c28cfcc0d9a80458101e0(parentFolder, EnsureTrailingSeparator(currentPath), StringComparison.OrdinalIgnoreCase))
                    {
                        if (!StringMatcher.c377b1b8f3c1c28cfcc0d9a80458101e0(parentFolder, EnsureTrailingSeparator(targetPath), StringComparison.OrdinalIgnoreCase))
                        {
                            ItemAdder.c377b1b8f3c1c28cfcc0d9a80458101e0(mergedPaths, ServiceHolder029.c377b1b8f3c1c28cfcc0d9a80458101e0(filePaths, pathIndex));
                        }
                    }
                }
            }
            // The sort decides the final order. If it throws, the interleaved order built above is
            // kept.
            try
            {
                c06b5219911352ea6761a84df9221d696.c377b1b8f3c1c28cfcc0d9a80458101e0(mergedPaths, new PathComparer());
            }
            catch
            {

            }
            // The position of the target entry against the source entry sets the order of the
            // edits. Removing the range with the higher indices first keeps the indices of the
            // other range valid. When target comes after source, the target range is replaced
            // before the source range is removed. When it comes before, the source range goes
            // first. Exceptions are swallowed, and isLoaded2 is set either way.
            if (targetEntry.FirstIndex > sourceEntry.FirstIndex)
            {
                try
                {
                    ServiceHolder135.c377b1b8f3c1c28cfcc0d9a80458101e0(filePaths, targetEntry.FirstIndex, targetEntry.LastIndex - targetEntry.FirstIndex + 1);
                    RangeInserter.c377b1b8f3c1c28cfcc0d9a80458101e0(filePaths, targetEntry.FirstIndex, mergedPaths);
                    ServiceHolder135.c377b1b8f3c1c28cfcc0d9a80458101e0(filePaths, sourceSection.FirstIndex, sourceSection.LastIndex - sourceSection.FirstIndex + 1);
                }
                catch
                {
                }
                isLoaded2 = true;
            }
            else if (targetEntry.FirstIndex < sourceEntry.FirstIndex)
            {
                try
                {
                    ServiceHolder135.c377b1b8f3c1c28cfcc0d9a80458101e0(filePaths, sourceSection.FirstIndex, sourceSection.LastIndex - sourceSection.FirstIndex + 1);
                    ServiceHolder135.c377b1b8f3c1c28cfcc0d9a80458101e0(filePaths, targetEntry.FirstIndex, targetEntry.LastIndex - targetEntry.FirstIndex + 1);
                    RangeInserter.c377b1b8f3c1c28cfcc0d9a80458101e0(filePaths, targetEntry.FirstIndex, mergedPaths);
                }
                catch
                {
                }
                isLoaded2 = true;
            }
            else
            {
                try
                {
                    ServiceHolder135.c377b1b8f3c1c28cfcc0d9a80458101e0(filePaths, targetEntry.FirstIndex, targetEntry.LastIndex - targetEntry.FirstIndex + 1);
                    RangeInserter.c377b1b8f3c1c28cfcc0d9a80458101e0(filePaths, targetEntry.FirstIndex, mergedPaths);
                }
                catch
                {
                }
                isLoaded2 = true;
            }
            // n is the source section size, LastIndex - FirstIndex + 1. Take source 10..14 (n = 5)
            // and target 30..39 when moving down. The target becomes 25..39, its start moving up
            // and its end staying put because it also gained n rows. The source entry's LastIndex
            // drops by n. Entries in between, such as 20..29, shift to 15..24. Moving up works as
            // the mirror image: the target's LastIndex grows by n, and the source's FirstIndex and
            // the entries between shift by +n.
            if (!StringMatcher.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceEntry.Name, targetEntry.Name, StringComparison.OrdinalIgnoreCase))
            {
                bool movedDown = (targetEntry.FirstIndex > sourceEntry.FirstIndex);
                for (int entryIndex = 0; entryIndex < ProtectedHolder01.c377b1b8f3c1c28cfcc0d9a80458101e0(entries2); entryIndex++)
                {
                    InstanceHolder097.cdd042628ddbe738e68d5f3bb04b3f150();
                    bool isBetween = false;
                    if (movedDown)
                    {
                        ImageEntry afterSource = EntryAt.c377b1b8f3c1c28cfcc0d9a80458101e0(entries2, entryIndex);
                        if (afterSource.FirstIndex > sourceEntry.FirstIndex)
                        {
                            ImageEntry beforeTarget = EntryAt.c377b1b8f3c1c28cfcc0d9a80458101e0(entries2, entryIndex);
                            if (beforeTarget.FirstIndex < targetEntry.FirstIndex) isBetween = true;
                        }
                    }
                    else
                    {
                        ImageEntry beforeSource = EntryAt.c377b1b8f3c1c28cfcc0d9a80458101e0(entries2, entryIndex);
                        if (beforeSource.FirstIndex < sourceEntry.FirstIndex)
                        {
                            ImageEntry afterTarget = EntryAt.c377b1b8f3c1c28cfcc0d9a80458101e0(entries2, entryIndex);
                            if (afterTarget.FirstIndex > targetEntry.FirstIndex)
                            {
                                isBetween = true;
                            }
                        }
                    }
                    ImageEntry currentEntry = EntryAt.c377b1b8f3c1c28cfcc0d9a80458101e0(entries2, entryIndex);
                    if (StringMatcher.c377b1b8f3c1c28cfcc0d9a80458101e0(currentEntry.Name, targetEntry.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        ImageEntry targetUpdate = new ImageEntry();
                        targetUpdate = EntryAt.c377b1b8f3c1c28cfcc0d9a80458101e0(entries2, entryIndex);
                        if (movedDown) targetUpdate.FirstIndex = targetUpdate.FirstIndex - (sourceSection.LastIndex - sourceSection.FirstIndex + 1);
                        else targetUpdate.LastIndex = targetUpdate.LastIndex + (sourceSection.LastIndex - sourceSection.FirstIndex + 1);
                        c369c048619401fb0b52a774f8639d6f3.c377b1b8f3c1c28cfcc0d9a80458101e0(entries2, entryIndex, targetUpdate);
                        targetEntry = EntryAt.c377b1b8f3c1c28cfcc0d9a80458101e0(entries2, entryIndex);
                        continue;
                    }
                    ImageEntry sourceCheck = EntryAt.c377b1b8f3c1c28cfcc0d9a80458101e0(entries2, entryIndex);
                    if (StringMatcher.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceCheck.Name, sourceEntry.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        ImageEntry sourceUpdate = EntryAt.c377b1b8f3c1c28cfcc0d9a80458101e0(entries2, entryIndex);
                        if (movedDown) sourceUpdate.LastIndex = sourceUpdate.LastIndex - (sourceSection.LastIndex - sourceSection.FirstIndex + 1);
                        else sourceUpdate.FirstIndex = sourceUpdate.FirstIndex + (sourceSection.LastIndex - sourceSection.FirstIndex + 1);
                        c369c048619401fb0b52a774f8639d6f3.c377b1b8f3c1c28cfcc0d9a80458101e0(entries2, entryIndex, sourceUpdate);
                        sourceEntry = EntryAt.c377b1b8f3c1c28cfcc0d9a80458101e0(entries2, entryIndex);
                        continue;
                    }
                    if (isBetween)
                    {
                        ImageEntry shiftedEntry = EntryAt.c377b1b8f3c1c28cfcc0d9a80458101e0(entries2, entryIndex);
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
                        c369c048619401fb0b52a774f8639d6f3.c377b1b8f3c1c28cfcc0d9a80458101e0(entries2, entryIndex, shiftedEntry);
                    }
                }
            }
            // galleryFolderEntries is rebuilt from targetEntry after its range has been updated above.
            FindRepeatedEntries(out galleryFolderEntries, targetEntry);
            deletedFileCount++;
            galleryFolderPageEnd--;
            // One refresh is enough, so the loop stops at the first thumbnail whose tag text
            // matches currentPath.
            for (int controlIndex = 0; controlIndex < CountReader2.c377b1b8f3c1c28cfcc0d9a80458101e0(ServiceHolder075.c377b1b8f3c1c28cfcc0d9a80458101e0(thumbnailPanel)); controlIndex++)
            {
                InstanceHolder097.cdd042628ddbe738e68d5f3bb04b3f150();
                if (InternalHolder39.c377b1b8f3c1c28cfcc0d9a80458101e0(ServiceHolder050.c377b1b8f3c1c28cfcc0d9a80458101e0(ServiceHolder075.c377b1b8f3c1c28cfcc0d9a80458101e0(thumbnailPanel), controlIndex)))
                {
                    if (TagAccessor.c377b1b8f3c1c28cfcc0d9a80458101e0(ServiceHolder050.c377b1b8f3c1c28cfcc0d9a80458101e0(ServiceHolder075.c377b1b8f3c1c28cfcc0d9a80458101e0(thumbnailPanel), controlIndex)) != null)
                    {
                        if (InstanceHolder095.c377b1b8f3c1c28cfcc0d9a80458101e0(TextAccessor.c377b1b8f3c1c28cfcc0d9a80458101e0(TagAccessor.c377b1b8f3c1c28cfcc0d9a80458101e0(ServiceHolder050.c377b1b8f3c1c28cfcc0d9a80458101e0(ServiceHolder075.c377b1b8f3c1c28cfcc0d9a80458101e0(thumbnailPanel), controlIndex))), EnsureTrailingSeparator(currentPath), StringComparison.OrdinalIgnoreCase))
                        {
                            ClearPicturePanel(false);
                            break;
                        }
                    }
                }
            }
            for (int scanIndex = 0; scanIndex < ServiceHolder118.c377b1b8f3c1c28cfcc0d9a80458101e0(CatalogScanner.ScanRecords); scanIndex++)
            {
                InstanceHolder097.cdd042628ddbe738e68d5f3bb04b3f150();
                CatalogScanner.ScanRecord scanRecord = InstanceHolder011.c377b1b8f3c1c28cfcc0d9a80458101e0(CatalogScanner.ScanRecords, scanIndex);
                if (StringMatcher.c377b1b8f3c1c28cfcc0d9a80458101e0(EnsureTrailingSeparator(scanRecord.Code), EnsureTrailingSeparator(currentPath), StringComparison.OrdinalIgnoreCase))
                {
                    CatalogScanner.ScanRecord movedRecord = InstanceHolder011.c377b1b8f3c1c28cfcc0d9a80458101e0(CatalogScanner.ScanRecords, scanIndex);
                    movedRecord.Code = StringRemover.c377b1b8f3c1c28cfcc0d9a80458101e0(movedRecord.Code, currentPath, targetPath);
                    InstanceHolder026.c377b1b8f3c1c28cfcc0d9a80458101e0(CatalogScanner.ScanRecords, scanIndex + 1, movedRecord);
                    InstanceHolder004.c377b1b8f3c1c28cfcc0d9a80458101e0(CatalogScanner.ScanRecords, scanIndex);
                    RenameMenuEntries(currentPath, targetPath);
                }
            }
            // Title records inside the source folder still hold the original file path (Key). Each
            // one is pointed at the file's final path (Value). A record holds one path, so the
            // search stops at the first match.
            for (int titleIndex = 0; titleIndex < ServiceHolder118.c377b1b8f3c1c28cfcc0d9a80458101e0(CatalogScanner.TitleRecords); titleIndex++)
            {
                InstanceHolder097.cdd042628ddbe738e68d5f3bb04b3f150();
                CatalogScanner.ScanRecord titleRecord = InstanceHolder011.c377b1b8f3c1c28cfcc0d9a80458101e0(CatalogScanner.TitleRecords, titleIndex);
                if (InstanceHolder095.c377b1b8f3c1c28cfcc0d9a80458101e0(EnsureTrailingSeparator(titleRecord.Code), EnsureTrailingSeparator(currentPath), StringComparison.OrdinalIgnoreCase))
                {
                    for (int sourceMatch = 0; sourceMatch < ProtectedHolder54.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceFiles); sourceMatch++)
                    {
                        InstanceHolder097.cdd042628ddbe738e68d5f3bb04b3f150();
                        CatalogScanner.ScanRecord titleCheck = InstanceHolder011.c377b1b8f3c1c28cfcc0d9a80458101e0(CatalogScanner.TitleRecords, titleIndex);
                        string titleCode = titleCheck.Code;
                        CatalogScanner.LabelPair sourceMatchPair = InstanceHolder050.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceFiles, sourceMatch);
                        if (StringMatcher.c377b1b8f3c1c28cfcc0d9a80458101e0(titleCode, sourceMatchPair.Key, StringComparison.OrdinalIgnoreCase))
                        {
                            CatalogScanner.ScanRecord updatedTitle = InstanceHolder011.c377b1b8f3c1c28cfcc0d9a80458101e0(CatalogScanner.TitleRecords, titleIndex);
                            CatalogScanner.LabelPair renamedPair = InstanceHolder050.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceFiles, sourceMatch);
                            updatedTitle.Code = renamedPair.Value;
                            ListSetter.c377b1b8f3c1c28cfcc0d9a80458101e0(CatalogScanner.TitleRecords, titleIndex, updatedTitle);
                            break;
                        }
                    }
                }
            }
            // The same repointing is done for title records inside the target folder, using the
            // target files' original and final paths.
            for (int targetTitleIndex = 0; targetTitleIndex < ServiceHolder118.c377b1b8f3c1c28cfcc0d9a80458101e0(CatalogScanner.TitleRecords); targetTitleIndex++)
            {
                InstanceHolder097.cdd042628ddbe738e68d5f3bb04b3f150();
                CatalogScanner.ScanRecord targetTitleRecord = InstanceHolder011.c377b1b8f3c1c28cfcc0d9a80458101e0(CatalogScanner.TitleRecords, targetTitleIndex);
                if (InstanceHolder095.c377b1b8f3c1c28cfcc0d9a80458101e0(EnsureTrailingSeparator(targetTitleRecord.Code), EnsureTrailingSeparator(targetPath), StringComparison.OrdinalIgnoreCase))
                {
                    for (int targetMatch = 0; targetMatch < ProtectedHolder54.c377b1b8f3c1c28cfcc0d9a80458101e0(targetFiles); targetMatch++)
                    {
                        InstanceHolder097.cdd042628ddbe738e68d5f3bb04b3f150();
                        CatalogScanner.ScanRecord targetTitleCheck = InstanceHolder011.c377b1b8f3c1c28cfcc0d9a80458101e0(CatalogScanner.TitleRecords, targetTitleIndex);
                        string targetTitleCode = targetTitleCheck.Code;
                        CatalogScanner.LabelPair targetMatchPair = InstanceHolder050.c377b1b8f3c1c28cfcc0d9a80458101e0(targetFiles, targetMatch);
                        if (StringMatcher.c377b1b8f3c1c28cfcc0d9a80458101e0(targetTitleCode, targetMatchPair.Key, StringComparison.OrdinalIgnoreCase))
                        {
                            CatalogScanner.ScanRecord updatedTargetTitle = InstanceHolder011.c377b1b8f3c1c28cfcc0d9a80458101e0(CatalogScanner.TitleRecords, targetTitleIndex);
                            CatalogScanner.LabelPair renamedTargetPair = InstanceHolder050.c377b1b8f3c1c28cfcc0d9a80458101e0(targetFiles, targetMatch);
                            updatedTargetTitle.Code = renamedTargetPair.Value;
                            ListSetter.c377b1b8f3c1c28cfcc0d9a80458101e0(CatalogScanner.TitleRecords, targetTitleIndex, updatedTargetTitle);
                            break;
                        }
                    }
                }
            }
            // After a match the index steps back, so the same slot is checked again. This relies
            // on the call removing the matched item. Otherwise the loop would not advance.
            for (int folderItem = 0; folderItem < CountReader2.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder149.c377b1b8f3c1c28cfcc0d9a80458101e0(historyBackMenu)); folderItem++)
            {
                if (StringMatcher.c377b1b8f3c1c28cfcc0d9a80458101e0(TextAccessor.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder145.c377b1b8f3c1c28cfcc0d9a80458101e0(ProtectedHolder48.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder149.c377b1b8f3c1c28cfcc0d9a80458101e0(historyBackMenu), folderItem))), currentPath, StringComparison.OrdinalIgnoreCase))
                {
                    SelectionSetter.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder149.c377b1b8f3c1c28cfcc0d9a80458101e0(historyBackMenu), folderItem);
                    folderItem--;
                }
            }
            // The same stepping back applies to historyForwardMenu.
            for (int rightItem = 0; rightItem < CountReader2.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder149.c377b1b8f3c1c28cfcc0d9a80458101e0(historyForwardMenu)); rightItem++)
            {
                if (StringMatcher.c377b1b8f3c1c28cfcc0d9a80458101e0(TextAccessor.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder145.c377b1b8f3c1c28cfcc0d9a80458101e0(ProtectedHolder48.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder149.c377b1b8f3c1c28cfcc0d9a80458101e0(historyForwardMenu), rightItem))), currentPath, StringComparison.OrdinalIgnoreCase))
                {
                    SelectionSetter.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder149.c377b1b8f3c1c28cfcc0d9a80458101e0(historyForwardMenu), rightItem);
                    rightItem--;
                }
            }
            // This path runs only when source and target share one entry. If the source was the
            // first section, the primary panel is reapplied with the updated targetEntry.
            if (StringMatcher.c377b1b8f3c1c28cfcc0d9a80458101e0(sourceEntry.Name, targetEntry.Name, StringComparison.OrdinalIgnoreCase))
            {
                RemoveFolderEntry(currentPath, true);
                if (wasFirstSection) ApplyToPrimaryPanel(targetEntry, true);
            }
            // This pairs with the DragStarter call made on rightPanel before the target range was
            // read. Here each child and then the panel itself get the ServiceHolder025 value.
            for (int childIndex = 0; childIndex < CountReader2.c377b1b8f3c1c28cfcc0d9a80458101e0(ServiceHolder075.c377b1b8f3c1c28cfcc0d9a80458101e0(rightPanel)); childIndex++)
            {
                DragStarter.c377b1b8f3c1c28cfcc0d9a80458101e0(ServiceHolder050.c377b1b8f3c1c28cfcc0d9a80458101e0(ServiceHolder075.c377b1b8f3c1c28cfcc0d9a80458101e0(rightPanel), childIndex), ServiceHolder025.cdd042628ddbe738e68d5f3bb04b3f150());
            }
            DragStarter.c377b1b8f3c1c28cfcc0d9a80458101e0(rightPanel, ServiceHolder025.cdd042628ddbe738e68d5f3bb04b3f150());
            isModeOne = false;
            UpdateRightArrows();
            // The message names each folder by the text after its last backslash. A path ending in
            // a backslash would show an empty name.
            SetStatusMessage(ServiceHolder006.cdd042628ddbe738e68d5f3bb04b3f150(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(27137), ProtectedHolder88.c377b1b8f3c1c28cfcc0d9a80458101e0(currentPath, ServiceHolder051.c377b1b8f3c1c28cfcc0d9a80458101e0(currentPath, '\\') + 1), ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(27180), ProtectedHolder88.c377b1b8f3c1c28cfcc0d9a80458101e0(targetPath, ServiceHolder051.c377b1b8f3c1c28cfcc0d9a80458101e0(targetPath, '\\') + 1)), doneIcon);
        }
    }
}
