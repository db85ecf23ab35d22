/*
 * Renames the folder or file whose path sits in the Tag of galleryFolderContextMenu. The new name
 * carries a number 0.01 below that of the first visible sibling in PathComparer order and keeps
 * its own text after the number. Both branches derive the new name, probe the disk until that name
 * is free, move the item on disk, and only then reorder filePaths and set indexOutdated. After
 * that, the gallery tiles or thumbnails, the CatalogScanner record lists and, for folders, the
 * history menus are rewritten, and a panel is refreshed. A failed disk move returns before any
 * list or control changes.
 */
namespace App
{
    public sealed partial class MainForm2 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Event handler that works only from the context menu's Tag path. Each failure exit shows
        /// a resource message with errorIcon through SetStatusMessage and then returns.
        /// </summary>
        private void MoveSelectedToFront(object sender, System.EventArgs e)
        {
            // Both branches key on this one string. The folder branch matches it against section
            // names and tile Tags; the file branch matches it against filePaths entries, thumbnail
            // Tags and title record Codes.
            string path = ConversionsToString.Invoke(ControlTag.Invoke(galleryFolderContextMenu));
            // Built only for the attribute test that picks the branch below.
            System.IO.DirectoryInfo selectedDir = NewDirectoryInfo.Invoke(path);
            MainForm2.ImageEntry sourceEntry, targetEntry;
            string folderPath;
            System.Collections.Generic.List<string> subFolders;
            int firstFolderIndex, folderIndex;
            System.IO.DirectoryInfo folderInfo;
            char[] chars;
            string number, suffix;
            bool suffixStarted;
            int charIndex;
            string folderName, prefix;
            int nameIndex, padWidth;
            string newFolderPath, newPath;
            System.Collections.Generic.List<string> movedPaths;
            int pathIndex, controlIndex, titleIndex;
            CatalogScanner.ScanRecord titleRecord;
            int scanIndex;
            CatalogScanner.ScanRecord scanRecord;
            int folderMenuIndex, rightMenuIndex;
            string parentFolder;
            MainForm2.ImageEntry entry;
            System.Collections.Generic.List<MainForm2.ImageEntry> repeatedEntries;
            System.Collections.Generic.List<string> files;
            int firstFileIndex, fileIndex;
            System.IO.FileInfo fileInfo;
            string firstFileName, firstExtension;
            char[] fileChars;
            string fileNumber;
            int fileCharIndex;
            string fileName, extension;
            char[] nameChars;
            string fileSuffix, filePrefix;
            bool fileSuffixStarted;
            int fileNameIndex, filePadWidth;
            string newFilePath;
            int filePathIndex, thumbnailIndex, titleRecordIndex;
            CatalogScanner.ScanRecord renamedRecord;
            double numericValue;

            // Only a path whose attributes include FileAttributes.Directory takes the folder
            // branch. Everything else falls through to the file handling further down.
            if ((FileSystemInfoAttributes.Invoke(selectedDir) & System.IO.FileAttributes.Directory) == System.IO.FileAttributes.Directory)
            {
                // Section in galleryFolderEntries named by the full path. Its FirstIndex and
                // LastIndex bound the slice of filePaths that is moved later, and its Name is the
                // text swapped for newPath in each moved path.
                sourceEntry = FindEntry(
                    ref galleryFolderEntries,
                    path
                );
                // Looked up in entries2 by the relative form of the path. Its Name is the
                // directory whose subfolders are compared and where the new name is built, and its
                // FirstIndex is where the moved slice of filePaths is inserted.
                targetEntry = FindEntry(
                    ref entries2,
                    GetRelativePath(path)
                );
                // A blank Name from either FindEntry counts as not found. Returning here leaves
                // the disk, filePaths and every control untouched.
                if (
                    IsBlankPath(
                        sourceEntry.Name
                    ) ||
                    IsBlankPath(
                        targetEntry.Name
                    )
                )
                {
                    SetStatusMessage(
                        ResourceLookup.GetString(25536),
                        errorIcon
                    );
                    return;
                }
                // Removes targetEntry.Name, in its EnsureTrailingSeparator form, from path. What
                // remains is the part below that directory, which decides which child folder
                // actually gets renamed.
                folderPath = StringReplace.Invoke(
                    path,
                    EnsureTrailingSeparator(
                        targetEntry.Name
                    ),
                    ""
                );
                // If the remainder still holds the 1586 string, path lies more than one level
                // below targetEntry.Name, and folderPath is cut back to the first-level child.
                // With a remainder of A, the 1586 string, then B, folderPath becomes
                // targetEntry.Name, the 1586 string and A, so folder A is renamed rather than B.
                if (
                    StringContains.Invoke(
                        folderPath,
                        ResourceLookup.GetString(1586)
                    )
                )
                {
                    folderPath = StringConcat.Invoke(
                        targetEntry.Name,
                        ResourceLookup.GetString(1586),
                        StringSubstring.Invoke(
                            folderPath,
                            0,
                            StringIndexOf.Invoke(
                                folderPath,
                                ResourceLookup.GetString(1586)
                            )
                        )
                    );
                }
                else
                {
                    // Otherwise path names a direct child of targetEntry.Name and is renamed as it
                    // stands.
                    folderPath = path;
                }
                // Lists the siblings of the folder being renamed. After sorting, the first kept
                // one supplies the number that the new name must sit below.
                subFolders = NewStringList.Invoke();
                ListAddRange.Invoke(
                    subFolders,
                    DirectoryGetDirectories.Invoke(
                        targetEntry.Name
                    )
                );
                // The order PathComparer sets decides which sibling counts as first, so any change
                // to that comparer changes the number given to the renamed folder.
                ListSort.Invoke(
                    subFolders,
                    new MainForm2.PathComparer()
                );
                // Holds 0 if every subfolder is rejected, and in that case the list is empty as
                // well.
                firstFolderIndex = 0;
                folderIndex = 0;
                // Drops entries flagged as not a directory, or as System or Hidden, until one
                // passes. Each removal steps folderIndex back so that the increment revisits the
                // same slot. As a result the first kept folder always ends up at index 0, and a
                // list in which every entry is rejected ends up empty.
                while (
                    folderIndex <
                    ListCount.Invoke(
                        subFolders
                    )
                )
                {
                    folderInfo = NewDirectoryInfo.Invoke(
                        ListItem.Invoke(
                            subFolders,
                            folderIndex
                        )
                    );
                    if (
                        (FileSystemInfoAttributes.Invoke(
                            folderInfo
                        ) & System.IO.FileAttributes.Directory) !=
                        System.IO.FileAttributes.Directory ||
                        (FileSystemInfoAttributes.Invoke(
                            folderInfo
                        ) & System.IO.FileAttributes.System) ==
                        System.IO.FileAttributes.System ||
                        (FileSystemInfoAttributes.Invoke(
                            folderInfo
                        ) & System.IO.FileAttributes.Hidden) == System.IO.FileAttributes.Hidden
                    )
                    {
                        ListRemoveAt.Invoke(
                            subFolders,
                            folderIndex
                        );
                        folderIndex--;
                    }
                    else
                    {
                        firstFolderIndex = folderIndex;
                        break;
                    }
                    folderIndex++;
                }
                // Takes the first kept sibling's name, which is the text after the last 1586
                // string. With no kept sibling the array is empty, number stays blank and the 2807
                // default is used further down.
                chars =
                    ListCount.Invoke(
                        subFolders
                    ) > 0
                        ? StringToCharArray.Invoke(
                            StringSubstring.Invoke(
                                ListItem.Invoke(
                                    subFolders,
                                    firstFolderIndex
                                ),
                                StringLastIndexOf.Invoke(
                                    ListItem.Invoke(
                                        subFolders,
                                        firstFolderIndex
                                    ),
                                    ResourceLookup.GetString(1586)
                                ) + 1
                            )
                        )
                        : new char[0];
                // Reads the leading number of that sibling's name. Digits and '.' are collected
                // until any other character appears, and a '.' also stops the scan once number
                // already holds the 2804 string. A name like 12_Summer yields 12.
                number = "";
                suffix = "";
                suffixStarted = false;
                for (charIndex = 0; charIndex < chars.Length; charIndex++)
                {
                    if (
                        !CharIsDigit.Invoke(
                            chars[charIndex]
                        )
                    )
                    {
                        if (chars[charIndex] != '.')
                            break;
                        if (
                            StringContains.Invoke(
                                number,
                                ResourceLookup.GetString(2804)
                            )
                        )
                            break;
                    }
                    number =
                        StringConcat.Invoke(
                            number,
                            (object)chars[charIndex]
                        );
                }
                // Name of the folder actually being renamed. It is split on the backslash
                // character, while the sibling name above is split on the 1586 string.
                folderName = StringSubstring.Invoke(
                    folderPath,
                    StringLastIndexOf.Invoke(
                        folderPath,
                        '\\'
                    ) + 1
                );
                prefix = "";
                chars = StringToCharArray.Invoke(
                    folderName
                );
                // Drops the leading number from that name and keeps the rest as the suffix. Digits
                // and '.' are skipped before the suffix starts. A run of 'z' is held in prefix and
                // survives only if a non-number character follows it, because a later digit clears
                // it. For 3z4_Ab the z is dropped and suffix ends as _Ab; for 012zz_Name prefix is
                // zz and suffix is _Name.
                for (nameIndex = 0; nameIndex < chars.Length; nameIndex++)
                {
                    if (!suffixStarted)
                    {
                        if (
                            CharIsDigit.Invoke(
                                chars[nameIndex]
                            ) ||
                            chars[nameIndex] == '.'
                        )
                        {
                            ApplicationDoEvents.Invoke(
                            );
                            // A digit or '.' after a run of 'z' means that run was part of the
                            // numbering, so any prefix gathered so far is discarded.
                            prefix = "";
                            continue;
                        }
                    }
                    // 'z' counts as prefix only before the suffix starts. After that, every
                    // character, 'z' included, goes to suffix.
                    if (!suffixStarted && chars[nameIndex] == 'z')
                    {
                        prefix =
                            StringConcat.Invoke(
                                prefix,
                                (object)chars[nameIndex]
                            );
                    }
                    else
                    {
                        suffixStarted = true;
                        suffix =
                            StringConcat.Invoke(
                                suffix,
                                (object)chars[nameIndex]
                            );
                    }
                }
                // Rejoins the kept 'z' run with the suffix minus its leading underscores. So
                // 012zz_Name becomes zzName, and 3z4_Ab becomes Ab.
                suffix =
                    StringConcat.Invoke(
                        prefix,
                        StringTrimStart.Invoke(
                            suffix,
                            new char[] { '_' }
                        )
                    );
                // An empty number falls back to the 2807 string. This happens when no sibling was
                // kept or when the sibling's name has no leading number.
                if (
                    IsBlankPath(number)
                )
                {
                    number = ResourceLookup.GetString(2807);
                }
                // Width for the zero padding below. A number without the 2804 string gets three
                // extra places, room for the fraction added next. If 10 becomes 9.99, width 5 pads
                // it to 09.99, so it keeps the sibling's digit count. A number of 5 gives width 4,
                // and 4.99 fits without padding.
                padWidth = !StringContains.Invoke(
                    number,
                    ResourceLookup.GetString(2804)
                )
                    ? StringLength.Invoke(
                        number
                    ) + 3
                    : StringLength.Invoke(
                        number
                    );
                // A sibling numbered zero would go below zero with the 0.01 step, so 0.99 is used
                // instead and the width grows by one. For 0 without the 2804 string, the width
                // goes from 4 to 5, and 0.99 is padded to 00.99.
                if (
                    DoubleParse.Invoke(
                        StringTrimEnd.Invoke(
                            number,
                            new char[] { '.' }
                        )
                    ) ==
                    0.0
                )
                {
                    numericValue = 0.99;
                    number =
                        DoubleToString.Invoke(
                            ref numericValue
                        );
                    padWidth++;
                }
                else
                {
                    // Otherwise the new number is the sibling's number, parsed with trailing dots
                    // removed, minus 0.01. For example, 12 gives about 11.99, in whatever text
                    // form DoubleToString produces.
                    double lowered =
                        DoubleParse.Invoke(
                            StringTrimEnd.Invoke(
                                number,
                                new char[] { '.' }
                            )
                        ) - 0.01;
                    number =
                        DoubleToString.Invoke(
                            ref lowered
                        );
                }
                // Probes for a free name. Each candidate is targetEntry.Name, the 1586 string, and
                // the padded number joined to the 26210 string and suffix, with underscores
                // trimmed from both ends of that name part. While a directory by that name exists,
                // the number drops by another 0.01, so if 11.99 is taken the next try is 11.98.
                while (
                    DirectoryExists.Invoke(
                        StringConcat.Invoke(
                            targetEntry.Name,
                            ResourceLookup.GetString(1586),
                            StringTrim.Invoke(
                                StringConcat.Invoke(
                                    StringPadLeft.Invoke(
                                        number,
                                        padWidth,
                                        '0'
                                    ),
                                    ResourceLookup.GetString(26210),
                                    suffix
                                ),
                                new char[] { '_' }
                            )
                        )
                    )
                )
                {
                    // This parse takes number as it stands, without the trimming of trailing dots
                    // used for the first step.
                    double decremented =
                        DoubleParse.Invoke(
                            number
                        ) - 0.01;
                    number =
                        DoubleToString.Invoke(
                            ref decremented
                        );
                }
                // Built from the same expression as the last probe, so it names the first
                // candidate for which DirectoryExists returned false.
                newFolderPath =
                    StringConcat.Invoke(
                        targetEntry.Name,
                        ResourceLookup.GetString(1586),
                        StringTrim.Invoke(
                            StringConcat.Invoke(
                                StringPadLeft.Invoke(
                                    number,
                                    padWidth,
                                    '0'
                                ),
                                ResourceLookup.GetString(26210),
                                suffix
                            ),
                            new char[] { '_' }
                        )
                    );
                // The selected path with the renamed folder swapped in. When path lies deeper than
                // folderPath, it keeps its tail below the renamed folder.
                newPath = StringReplace.Invoke(
                    path,
                    folderPath,
                    newFolderPath
                );
                // The disk move comes before any in-memory change. A failed move therefore leaves
                // filePaths, the tiles and the records as they were, and only the 26213 message
                // reports it.
                try
                {
                    DirectoryMove.Invoke(
                        folderPath,
                        newFolderPath
                    );
                }
                catch
                {
                    SetStatusMessage(
                        ResourceLookup.GetString(26213),
                        errorIcon
                    );
                    return;
                }
                movedPaths = NewStringList.Invoke();
                // Collects the rewritten paths of the source section, FirstIndex to LastIndex
                // inclusive, before anything is removed. The removal below shifts the indices, so
                // the copies have to be taken first. The loop stops early if the section runs past
                // the end of filePaths.
                for (
                    pathIndex = sourceEntry.FirstIndex;
                    pathIndex <= sourceEntry.LastIndex;
                    pathIndex++
                )
                {
                    ApplicationDoEvents.Invoke(
                    );
                    if (
                        pathIndex >=
                        ListCount.Invoke(
                            filePaths
                        )
                    )
                        break;
                    // Each path has sourceEntry.Name swapped for newPath, so the moved slice
                    // refers to the renamed location.
                    ListAdd.Invoke(
                        movedPaths,
                        StringReplace.Invoke(
                            ListItem.Invoke(
                                filePaths,
                                pathIndex
                            ),
                            sourceEntry.Name,
                            newPath
                        )
                    );
                }
                // Removes LastIndex - FirstIndex + 1 items from the source section and inserts the
                // collected paths at targetEntry.FirstIndex. For example, FirstIndex 4 and LastIndex
                // 9 remove 6 items. Any exception here is reported with the 26213 message, and the
                // disk rename is not undone.
                try
                {
                    ListRemoveRange.Invoke(
                        filePaths,
                        sourceEntry.FirstIndex,
                        sourceEntry.LastIndex -
                        sourceEntry.FirstIndex +
                        1
                    );
                    ListInsertRange.Invoke(
                        filePaths,
                        targetEntry.FirstIndex,
                        movedPaths
                    );
                }
                catch
                {
                    SetStatusMessage(
                        ResourceLookup.GetString(26213),
                        errorIcon
                    );
                }
                // Set in both branches right after filePaths changes; this handler itself never
                // reads it.
                indexOutdated = true;
                // Rebuilds galleryFolderEntries from targetEntry. It runs after filePaths is reordered,
                // and every later read of galleryFolderEntries sees the rebuilt list.
                FindRepeatedEntries(
                    out galleryFolderEntries,
                    targetEntry
                );
                // Walks the tiles of rightPanel looking for the one whose Tag is the old path.
                // Only the first match is handled, because each path through the match ends with
                // break.
                controlIndex = 0;
                while (
                    controlIndex <
                    CollectionCount.Invoke(
                        ControlControls.Invoke(
                            rightPanel
                        )
                    )
                )
                {
                    ApplicationDoEvents.Invoke(
                    );
                    // Hidden tiles and tiles without a Tag are passed over. The Tag is compared as
                    // a string, ignoring case.
                    if (
                        ControlVisible.Invoke(
                            ControlCollectionItem.Invoke(
                                ControlControls.Invoke(
                                    rightPanel
                                ),
                                controlIndex
                            )
                        )
                    )
                    {
                        if (
                            ControlTag.Invoke(
                                ControlCollectionItem.Invoke(
                                    ControlControls.Invoke(
                                        rightPanel
                                    ),
                                    controlIndex
                                )
                            ) !=
                            null
                        )
                        {
                            if (
                                StringEquals.Invoke(
                                    ConversionsToString.Invoke(
                                        ControlTag.Invoke(
                                            ControlCollectionItem.Invoke(
                                                ControlControls.Invoke(
                                                    rightPanel
                                                ),
                                                controlIndex
                                            )
                                        )
                                    ),
                                    path,
                                    System.StringComparison.OrdinalIgnoreCase
                                )
                            )
                            {
                                // The Tag and tooltip are set first, so the tile carries newPath
                                // whether it is then moved to the front or handed to
                                // RemoveFolderEntry.
                                SetControlTag.Invoke(
                                    ControlCollectionItem.Invoke(
                                        ControlControls.Invoke(
                                            rightPanel
                                        ),
                                        controlIndex
                                    ),
                                    newPath
                                );
                                ToolTipSetToolTip.Invoke(
                                    HoverTips,
                                    ControlCollectionItem.Invoke(
                                        ControlControls.Invoke(
                                            rightPanel
                                        ),
                                        controlIndex
                                    ),
                                    newPath
                                );
                                // When galleryFolderPageStart is 0, the renamed folder's tile is moved to the
                                // front (child index 0). Otherwise the tile is removed through
                                // RemoveFolderEntry.
                                if (
                                    galleryFolderPageStart == 0
                                )
                                {
                                    ControlCollectionSetChildIndex.Invoke(
                                        ControlControls.Invoke(
                                            rightPanel
                                        ),
                                        ControlCollectionItem.Invoke(
                                            ControlControls.Invoke(
                                                rightPanel
                                            ),
                                            controlIndex
                                        ),
                                        0
                                    );
                                    break;
                                }
                                RemoveFolderEntry(
                                    newPath,
                                    false
                                );
                                break;
                            }
                        }
                    }
                    controlIndex++;
                }
                // Runs after the tile loop whether or not a tile matched, at a point where the
                // panel's child order may have changed.
                UpdateRightArrows();
                titleIndex = 0;
                // Every title record whose Code compares against folderPath through
                // StringStartsWith gets folderPath in its Code swapped for newFolderPath. Each
                // record is read, changed and written back at the same index.
                while (
                    titleIndex <
                    ListCount.Invoke(
                        CatalogScanner.TitleRecords
                    )
                )
                {
                    ApplicationDoEvents.Invoke(
                    );
                    // A record matches when its Code, in the EnsureTrailingSeparator form, starts
                    // with folderPath in the same form, ignoring case. Longer codes that begin
                    // with the folder's path can therefore match as well as the folder's own code.
                    CatalogScanner.ScanRecord titleCandidate =
                        ListItem.Invoke(
                            CatalogScanner.TitleRecords,
                            titleIndex
                        );
                    if (
                        StringStartsWith.Invoke(
                            EnsureTrailingSeparator(
                                titleCandidate.Code
                            ),
                            EnsureTrailingSeparator(folderPath),
                            System.StringComparison.OrdinalIgnoreCase
                        )
                    )
                    {
                        // The record is read again for the write. StringReplace swaps folderPath
                        // for newFolderPath inside Code, and SetListItem stores the result at the
                        // same index.
                        titleRecord =
                            ListItem.Invoke(
                                CatalogScanner.TitleRecords,
                                titleIndex
                            );
                        titleRecord.Code =
                            StringReplace.Invoke(
                                titleRecord.Code,
                                folderPath,
                                newFolderPath
                            );
                        SetListItem.Invoke(
                            CatalogScanner.TitleRecords,
                            titleIndex,
                            titleRecord
                        );
                    }
                    titleIndex++;
                }
                // Uses the same match on CatalogScanner.ScanRecords, but each change is written by
                // inserting the rewritten record and removing the old one.
                scanIndex = 0;
                while (
                    scanIndex <
                    ListCount.Invoke(
                        CatalogScanner.ScanRecords
                    )
                )
                {
                    ApplicationDoEvents.Invoke(
                    );
                    CatalogScanner.ScanRecord scanCandidate =
                        ListItem.Invoke(
                            CatalogScanner.ScanRecords,
                            scanIndex
                        );
                    if (
                        StringStartsWith.Invoke(
                            EnsureTrailingSeparator(
                                scanCandidate.Code
                            ),
                            EnsureTrailingSeparator(folderPath),
                            System.StringComparison.OrdinalIgnoreCase
                        )
                    )
                    {
                        scanRecord =
                            ListItem.Invoke(
                                CatalogScanner.ScanRecords,
                                scanIndex
                            );
                        scanRecord.Code =
                            StringReplace.Invoke(
                                scanRecord.Code,
                                folderPath,
                                newFolderPath
                            );
                        // Inserting the copy at scanIndex + 1 and then removing scanIndex leaves
                        // the rewritten record in the old one's place. For a match at 3, the copy
                        // goes to 4, the record at 3 is removed, and the copy slides back to 3
                        // before scanIndex moves on to 4.
                        ListInsert.Invoke(
                            CatalogScanner.ScanRecords,
                            scanIndex + 1,
                            scanRecord
                        );
                        ListRemoveAt.Invoke(
                            CatalogScanner.ScanRecords,
                            scanIndex
                        );
                        // Called once for every matching scan record, so several matches pass the
                        // same folderPath and newFolderPath to RenameMenuEntries several times.
                        RenameMenuEntries(folderPath, newFolderPath);
                    }
                    scanIndex++;
                }
                folderMenuIndex = 0;
                // For each historyBackMenu item that matches folderPath, the Tag receives the item's
                // text with folderPath swapped for newFolderPath. Nothing else on the item is
                // changed here.
                while (
                    folderMenuIndex <
                    CollectionCount.Invoke(
                        ToolStripItems.Invoke(
                            historyBackMenu
                        )
                    )
                )
                {
                    // Tags are converted to strings and tested with the same case-ignoring prefix
                    // match, on the EnsureTrailingSeparator form, as the record lists.
                    if (
                        StringStartsWith.Invoke(
                            EnsureTrailingSeparator(
                                ConversionsToString.Invoke(
                                    ToolStripItemTag.Invoke(
                                        ToolStripItemCollectionItem.Invoke(
                                            ToolStripItems.Invoke(
                                                historyBackMenu
                                            ),
                                            folderMenuIndex
                                        )
                                    )
                                )
                            ),
                            EnsureTrailingSeparator(folderPath),
                            System.StringComparison.OrdinalIgnoreCase
                        )
                    )
                    {
                        SetToolStripItemTag.Invoke(
                            ToolStripItemCollectionItem.Invoke(
                                ToolStripItems.Invoke(
                                    historyBackMenu
                                ),
                                folderMenuIndex
                            ),
                            StringReplace.Invoke(
                                ConversionsToString.Invoke(
                                    ToolStripItemTag.Invoke(
                                        ToolStripItemCollectionItem.Invoke(
                                            ToolStripItems.Invoke(
                                                historyBackMenu
                                            ),
                                            folderMenuIndex
                                        )
                                    )
                                ),
                                folderPath,
                                newFolderPath
                            )
                        );
                    }
                    folderMenuIndex++;
                }
                rightMenuIndex = 0;
                // Same rewrite as for historyBackMenu, applied to the historyForwardMenu items.
                while (
                    rightMenuIndex <
                    CollectionCount.Invoke(
                        ToolStripItems.Invoke(
                            historyForwardMenu
                        )
                    )
                )
                {
                    if (
                        StringStartsWith.Invoke(
                            EnsureTrailingSeparator(
                                ConversionsToString.Invoke(
                                    ToolStripItemTag.Invoke(
                                        ToolStripItemCollectionItem.Invoke(
                                            ToolStripItems.Invoke(
                                                historyForwardMenu
                                            ),
                                            rightMenuIndex
                                        )
                                    )
                                )
                            ),
                            EnsureTrailingSeparator(folderPath),
                            System.StringComparison.OrdinalIgnoreCase
                        )
                    )
                    {
                        SetToolStripItemTag.Invoke(
                            ToolStripItemCollectionItem.Invoke(
                                ToolStripItems.Invoke(
                                    historyForwardMenu
                                ),
                                rightMenuIndex
                            ),
                            StringReplace.Invoke(
                                ConversionsToString.Invoke(
                                    ToolStripItemTag.Invoke(
                                        ToolStripItemCollectionItem.Invoke(
                                            ToolStripItems.Invoke(
                                                historyForwardMenu
                                            ),
                                            rightMenuIndex
                                        )
                                    )
                                ),
                                folderPath,
                                newFolderPath
                            )
                        );
                    }
                    rightMenuIndex++;
                }
                // Refreshes the primary panel from targetEntry, the parent section. The return
                // keeps the file branch from running after a folder has been handled.
                ApplyToPrimaryPanel(targetEntry, true);
                return;
            }
            // File branch. The parent folder's entry is looked up in galleryFolderEntries first. If it
            // is not found there, it is looked up in the entries repeated from the file's relative
            // entry in entries2.
            parentFolder = GetParentFolder(path);
            entry = FindEntry(
                ref galleryFolderEntries,
                parentFolder
            );
            if (
                IsBlankPath(
                    entry.Name
                )
            )
            {
                // repeatedEntries is local, so this fallback search leaves galleryFolderEntries as
                // it was.
                FindRepeatedEntries(
                    out repeatedEntries,
                    FindEntry(
                        ref entries2,
                        GetRelativePath(path)
                    )
                );
                entry = FindEntry(
                    ref repeatedEntries,
                    parentFolder
                );
                if (
                    IsBlankPath(
                        entry.Name
                    )
                )
                {
                    // Neither list holds the parent section, so nothing has been renamed yet when
                    // the 25536 message is shown.
                    SetStatusMessage(
                        ResourceLookup.GetString(25536),
                        errorIcon
                    );
                    return;
                }
            }
            // The files of the parent folder, sorted with PathComparer. The first kept file
            // supplies the number that the renamed file goes below.
            files = NewStringList.Invoke();
            ListAddRange.Invoke(
                files,
                DirectoryGetFiles.Invoke(
                    entry.Name
                )
            );
            ListSort.Invoke(
                files,
                new MainForm2.PathComparer()
            );
            firstFileIndex = 0;
            fileIndex = 0;
            // Same filter as for folders, except that a Directory flag here rejects the entry.
            // Each removal steps the index back, so the first kept file always ends up at index 0.
            while (
                fileIndex <
                ListCount.Invoke(
                    files
                )
            )
            {
                fileInfo = NewFileInfo.Invoke(
                    ListItem.Invoke(
                        files,
                        fileIndex
                    )
                );
                if (
                    (FileSystemInfoAttributes.Invoke(
                        fileInfo
                    ) & System.IO.FileAttributes.Directory) ==
                    System.IO.FileAttributes.Directory ||
                    (FileSystemInfoAttributes.Invoke(
                        fileInfo
                    ) & System.IO.FileAttributes.System) ==
                    System.IO.FileAttributes.System ||
                    (FileSystemInfoAttributes.Invoke(
                        fileInfo
                    ) & System.IO.FileAttributes.Hidden) == System.IO.FileAttributes.Hidden
                )
                {
                    ListRemoveAt.Invoke(
                        files,
                        fileIndex
                    );
                    fileIndex--;
                }
                else
                {
                    firstFileIndex = fileIndex;
                    break;
                }
                fileIndex++;
            }
            // Name of the first kept file, taken after the last 1586 string. With no kept file the
            // selected path is used, but fileChars below is then empty, so that fallback never
            // feeds the number.
            firstFileName =
                ListCount.Invoke(
                    files
                ) > 0
                    ? StringSubstring.Invoke(
                        ListItem.Invoke(
                            files,
                            firstFileIndex
                        ),
                        StringLastIndexOf.Invoke(
                            ListItem.Invoke(
                                files,
                                firstFileIndex
                            ),
                            ResourceLookup.GetString(1586)
                        ) + 1
                    )
                    : path;
            // The part from the last '.' is taken as the extension (none without a '.') and cut off
            // the end of the name by its length.
            firstExtension =
                StringContains.Invoke(
                    firstFileName,
                    "."
                )
                    ? StringSubstring.Invoke(
                        firstFileName,
                        StringLastIndexOf.Invoke(
                            firstFileName,
                            '.'
                        )
                    )
                    : "";
            // Cuts the extension off by its length. For example, 12_a.jpg gives the extension .jpg
            // and leaves 12_a, while a name without '.' is left whole.
            firstFileName =
                StringSubstring.Invoke(
                    firstFileName,
                    0,
                    StringLength.Invoke(
                        firstFileName
                    ) -
                    StringLength.Invoke(
                        firstExtension
                    )
                );
            fileChars =
                ListCount.Invoke(
                    files
                ) > 0
                    ? StringToCharArray.Invoke(
                        firstFileName
                    )
                    : new char[0];
            // Same leading-number scan as for folders, run on the first file's name without its
            // extension, so 12_a yields 12.
            fileNumber = "";
            for (fileCharIndex = 0; fileCharIndex < fileChars.Length; fileCharIndex++)
            {
                if (
                    !CharIsDigit.Invoke(
                        fileChars[fileCharIndex]
                    )
                )
                {
                    if (fileChars[fileCharIndex] != '.') break;
                    if (
                        StringContains.Invoke(
                            fileNumber,
                            ResourceLookup.GetString(2804)
                        )
                    ) break;
                }
                fileNumber =
                    StringConcat.Invoke(
                        fileNumber,
                        (object)fileChars[fileCharIndex]
                    );
            }
            // The selected file's own name. Only its suffix and extension carry into the new name;
            // the number comes from the first file.
            fileName = StringSubstring.Invoke(
                path,
                StringLastIndexOf.Invoke(
                    path,
                    ResourceLookup.GetString(1586)
                ) + 1
            );
            // The extension is kept apart so it can be appended unchanged after the new number and
            // suffix.
            extension =
                StringContains.Invoke(
                    fileName,
                    "."
                )
                    ? StringSubstring.Invoke(
                        fileName,
                        StringLastIndexOf.Invoke(
                            fileName,
                            '.'
                        )
                    )
                    : "";
            fileName =
                StringSubstring.Invoke(
                    fileName,
                    0,
                    StringLength.Invoke(
                        fileName
                    ) -
                    StringLength.Invoke(
                        extension
                    )
                );
            nameChars =
                StringToCharArray.Invoke(
                    fileName
                );
            fileSuffix = "";
            filePrefix = "";
            fileSuffixStarted = false;
            // Same prefix and suffix split as for folders. Leading digits and '.' are dropped, a
            // 'z' run directly before the text is kept, and everything from the first other
            // character on goes to fileSuffix.
            for (fileNameIndex = 0; fileNameIndex < nameChars.Length; fileNameIndex++)
            {
                if (!fileSuffixStarted)
                {
                    if (
                        CharIsDigit.Invoke(
                            nameChars[fileNameIndex]
                        ) ||
                        nameChars[fileNameIndex] == '.'
                    )
                    {
                        ApplicationDoEvents.Invoke(
                        );
                        filePrefix = "";
                        continue;
                    }
                }
                if (!fileSuffixStarted && nameChars[fileNameIndex] == 'z')
                {
                    filePrefix =
                        StringConcat.Invoke(
                            filePrefix,
                            (object)nameChars[fileNameIndex]
                        );
                }
                else
                {
                    fileSuffixStarted = true;
                    fileSuffix =
                        StringConcat.Invoke(
                            fileSuffix,
                            (object)nameChars[fileNameIndex]
                        );
                }
            }
            // Leading underscores are removed before the 'z' run is put back, so 07_holiday ends
            // as holiday.
            fileSuffix =
                StringConcat.Invoke(
                    filePrefix,
                    StringTrimStart.Invoke(
                        fileSuffix,
                        new char[] { '_' }
                    )
                );
            // If the first file has no leading number, or no file was kept, fileNumber falls back
            // to the 26254 string, not the 2807 default used for folders.
            if (
                IsBlankPath(fileNumber)
            )
            {
                fileNumber = ResourceLookup.GetString(26254);
            }
            // Same width rule as for folders: three extra places unless fileNumber holds the 2804
            // string.
            filePadWidth = !StringContains.Invoke(
                fileNumber,
                ResourceLookup.GetString(2804)
            )
                ? StringLength.Invoke(
                    fileNumber
                ) + 3
                : StringLength.Invoke(
                    fileNumber
                );
            // Zero again maps to 0.99, but unlike the folder branch the width is not increased. So
            // 0 without the 2804 string gives width 4, and 0.99 needs no padding.
            if (
                DoubleParse.Invoke(
                    StringTrimEnd.Invoke(
                        fileNumber,
                        new char[] { '.' }
                    )
                ) == 0.0
            )
            {
                numericValue = 0.99;
                fileNumber =
                    DoubleToString.Invoke(
                        ref numericValue
                    );
            }
            else
            {
                // Otherwise 0.01 is taken off the first file's number after its trailing dots are
                // trimmed.
                double lowered =
                    DoubleParse.Invoke(
                        StringTrimEnd.Invoke(
                            fileNumber,
                            new char[] { '.' }
                        )
                    ) - 0.01;
                fileNumber =
                    DoubleToString.Invoke(
                        ref lowered
                    );
            }
            // The probe includes the extension. Only a file with the same number, suffix and
            // extension pushes the number down by a further 0.01; a file with the same stem but
            // another extension does not.
            while (
                FileExists.Invoke(
                    StringConcat.Invoke(
                        entry.Name,
                        ResourceLookup.GetString(1586),
                        StringTrim.Invoke(
                            StringConcat.Invoke(
                                StringPadLeft.Invoke(
                                    fileNumber,
                                    filePadWidth,
                                    '0'
                                ),
                                ResourceLookup.GetString(26210),
                                fileSuffix
                            ),
                            new char[] { '_' }
                        ),
                        extension
                    )
                )
            )
            {
                double decremented =
                    DoubleParse.Invoke(
                        fileNumber
                    ) - 0.01;
                fileNumber =
                    DoubleToString.Invoke(
                        ref decremented
                    );
            }
            // Same expression as the last probe, so it names a file for which FileExists returned
            // false.
            newFilePath =
                StringConcat.Invoke(
                    entry.Name,
                    ResourceLookup.GetString(1586),
                    StringTrim.Invoke(
                        StringConcat.Invoke(
                            StringPadLeft.Invoke(
                                fileNumber,
                                filePadWidth,
                                '0'
                            ),
                            ResourceLookup.GetString(26210),
                            fileSuffix
                        ),
                        new char[] { '_' }
                    ),
                    extension
                );
            // The file is moved before filePaths or any control changes. A failed move shows the
            // 26259 message and returns.
            try
            {
                FileMove.Invoke(
                    path,
                    newFilePath
                );
            }
            catch
            {
                SetStatusMessage(
                    ResourceLookup.GetString(26259),
                    errorIcon
                );
                return;
            }
            // Within the entry's range, FirstIndex to LastIndex inclusive, only the first path equal
            // to the old one, ignoring case, is removed. The new path then goes to
            // entry.FirstIndex, the start of the section, because its number was set below the
            // first file's.
            for (
                filePathIndex = entry.FirstIndex;
                filePathIndex <= entry.LastIndex;
                filePathIndex++
            )
            {
                ApplicationDoEvents.Invoke(
                );
                if (
                    filePathIndex >=
                    ListCount.Invoke(
                        filePaths
                    )
                ) break;
                if (
                    StringEquals.Invoke(
                        ListItem.Invoke(
                            filePaths,
                            filePathIndex
                        ),
                        path,
                        System.StringComparison.OrdinalIgnoreCase
                    )
                )
                {
                    ListRemoveAt.Invoke(
                        filePaths,
                        filePathIndex
                    );
                    break;
                }
            }
            // The insert does not depend on the loop finding a match; newFilePath is always placed
            // at entry.FirstIndex.
            ListInsert.Invoke(
                filePaths,
                entry.FirstIndex,
                newFilePath
            );
            // Marks the index as outdated, as the folder branch does.
            indexOutdated = true;
            thumbnailIndex = 0;
            // Only the first thumbnail whose Tag text equals the old path is relabelled and
            // retipped. When picturePage is 0, the thumbnail is passed to ControlCollectionSetChildIndex with 0
            // and no image is shown. Otherwise the renamed picture is shown.
            while (
                thumbnailIndex <
                CollectionCount.Invoke(
                    ControlControls.Invoke(
                        thumbnailPanel
                    )
                )
            )
            {
                ApplicationDoEvents.Invoke(
                );
                // Only visible thumbnails with a non-null Tag are compared, as strings and
                // ignoring case.
                if (
                    ControlVisible.Invoke(
                        ControlCollectionItem.Invoke(
                            ControlControls.Invoke(
                                thumbnailPanel
                            ),
                            thumbnailIndex
                        )
                    )
                )
                {
                    if (
                        ControlTag.Invoke(
                            ControlCollectionItem.Invoke(
                                ControlControls.Invoke(
                                    thumbnailPanel
                                ),
                                thumbnailIndex
                            )
                        ) !=
                        null
                    )
                    {
                        if (
                            StringEquals.Invoke(
                                ConversionsToString.Invoke(
                                    ControlTag.Invoke(
                                        ControlCollectionItem.Invoke(
                                            ControlControls.Invoke(
                                                thumbnailPanel
                                            ),
                                            thumbnailIndex
                                        )
                                    )
                                ),
                                path,
                                System.StringComparison.OrdinalIgnoreCase
                            )
                        )
                        {
                            // The Tag and tooltip take newFilePath before the thumbnail is moved
                            // or handed to RemoveThumbnail.
                            SetControlTag.Invoke(
                                ControlCollectionItem.Invoke(
                                    ControlControls.Invoke(
                                        thumbnailPanel
                                    ),
                                    thumbnailIndex
                                ),
                                newFilePath
                            );
                            ToolTipSetToolTip.Invoke(
                                HoverTips,
                                ControlCollectionItem.Invoke(
                                    ControlControls.Invoke(
                                        thumbnailPanel
                                    ),
                                    thumbnailIndex
                                ),
                                newFilePath
                            );
                            if (
                                picturePage == 0
                            )
                            {
                                ControlCollectionSetChildIndex.Invoke(
                                    ControlControls.Invoke(
                                        thumbnailPanel
                                    ),
                                    ControlCollectionItem.Invoke(
                                        ControlControls.Invoke(
                                            thumbnailPanel
                                        ),
                                        thumbnailIndex
                                    ),
                                    0
                                );
                                break;
                            }
                            RemoveThumbnail(
                                newFilePath
                            );
                            break;
                        }
                    }
                }
                thumbnailIndex++;
            }
            // Only the first title record whose Code equals the old path, ignoring case, is
            // rewritten. Unlike the folder branch, this is an exact match rather than a prefix
            // test, and ScanRecords is left alone.
            titleRecordIndex = 0;
            while (
                titleRecordIndex <
                ListCount.Invoke(
                    CatalogScanner.TitleRecords
                )
            )
            {
                ApplicationDoEvents.Invoke(
                );
                CatalogScanner.ScanRecord fileTitleCandidate =
                    ListItem.Invoke(
                        CatalogScanner.TitleRecords,
                        titleRecordIndex
                    );
                if (
                    StringEquals.Invoke(
                        fileTitleCandidate.Code,
                        path,
                        System.StringComparison.OrdinalIgnoreCase
                    )
                )
                {
                    renamedRecord = ListItem.Invoke(
                        CatalogScanner.TitleRecords,
                        titleRecordIndex
                    );
                    // Code is set to the whole new path instead of being edited by replacement.
                    renamedRecord.Code = newFilePath;
                    SetListItem.Invoke(
                        CatalogScanner.TitleRecords,
                        titleRecordIndex,
                        renamedRecord
                    );
                    break;
                }
                titleRecordIndex++;
            }
            // The secondary panel is refreshed from the parent section only when the
            // ShowRandomImage setting is off.
            if (
                !SettingsShowRandomImage.Invoke(
                    SettingsDefault.Invoke()
                )
            )
            {
                ApplyToSecondaryPanel(
                    entry,
                    true
                );
            }
            // Guards the read of item 0 below for the case where galleryFolderEntries is empty.
            if (
                ListCount.Invoke(
                    galleryFolderEntries
                ) > 0
            )
            {
                string entryName = entry.Name;
                MainForm2.ImageEntry firstSection =
                    ListItem.Invoke(
                        galleryFolderEntries,
                        0
                    );
                // When the renamed file's section is the first one in galleryFolderEntries, the
                // primary panel is also refreshed from the matching section in entries2.
                if (
                    StringEquals.Invoke(
                        entryName,
                        firstSection.Name,
                        System.StringComparison.OrdinalIgnoreCase
                    )
                )
                {
                    ApplyToPrimaryPanel(
                        FindEntry(
                            ref entries2,
                            GetRelativePath(
                                entry.Name
                            )
                        ),
                        true
                    );
                }
            }
        }
    }
}
