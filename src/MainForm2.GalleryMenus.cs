/*
 * Rebuilds the galleries menu in the main menu strip and the gallery entries of the two
 * add-to-gallery drop-downs from two sources: the saved gallery locations in the settings and the
 * catalog scan records. Saved locations become drive entries first. Each available scan record is
 * then filed under the entry whose text matches its path. When no entry matches, a new one is
 * created and its path is appended to the saved locations. Old entries are disposed before the
 * rebuild, and the settings are saved at the end.
 */
namespace App;

public sealed partial class MainForm2
{
    /// <summary>
    /// Rebuilds the galleries menu and mirrors the same galleries into both add-to-gallery menus. When
    /// reload is true, the catalog data is loaded again before the menus are filled.
    /// </summary>
    public void RefreshGalleryMenus(bool reload)
    {
        // Nothing is rebuilt while filePaths is empty, so the menus, the settings and the enabled
        // state of organiseGalleriesMenuItem are left as they were.
        if (ListCount.Invoke(filePaths) == 0)
        {
            return;
        }
        if (reload)
        {
            // Loading happens before the scan records are read further down, so with reload true
            // the record loop works on freshly loaded data.
            CatalogScanner.LoadData();
        }
        // -1 means no existing galleries menu was found. The search matches on the text from
        // resource 19249 and stops at the first match, so only one such item is replaced.
        int galleriesIndex = -1;
        int index = 0;
        while (index < CollectionCount.Invoke(ToolStripItems.Invoke(mainMenu)))
        {
            if (StringCompareEqual.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(mainMenu), index)), ResourceLookup.GetString(19249)))
            {
                DisposableDispose.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(mainMenu), index));
                // Remembers where the old galleries menu sat, so the new one goes back into the same
                // slot. If it is not found, the new menu goes in at position 0.
                galleriesIndex = index;
                break;
            }
            index = index + 1;
        }
        System.Windows.Forms.ToolStripMenuItem galleriesMenu = NewToolStripMenuItem.Invoke(ResourceLookup.GetString(19249));
        ToolStripDropDownItemHideDropDown.Invoke(titlesMenuItem);
        ToolStripDropDownItemHideDropDown.Invoke(galleriesMenuItem);
        ToolStripItemCollectionInsert.Invoke(ToolStripItems.Invoke(mainMenu), galleriesIndex != -1 ? galleriesIndex : 0, galleriesMenu);
        int titleAddIndex = 0;
        while (titleAddIndex < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleAddToGalleryMenu)))
        {
            // Separators and the entries matching titleNewGalleryMenuItem or titleOrganiseGalleriesMenuItem stay put. Every other entry
            // is handled, and the index steps back so the same position is checked again on the
            // next pass.
            if (!(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleAddToGalleryMenu), titleAddIndex) is System.Windows.Forms.ToolStripSeparator))
            {
                if (!StringCompareEqual.Invoke(ToolStripItemName.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleAddToGalleryMenu), titleAddIndex)), ToolStripItemName.Invoke(titleNewGalleryMenuItem)))
                {
                    if (!StringCompareEqual.Invoke(ToolStripItemName.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleAddToGalleryMenu), titleAddIndex)), ToolStripItemName.Invoke(titleOrganiseGalleriesMenuItem)))
                    {
                        DisposableDispose.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleAddToGalleryMenu), titleAddIndex));
                        titleAddIndex = titleAddIndex - 1;
                    }
                }
            }
            titleAddIndex = titleAddIndex + 1;
        }
        int folderAddIndex = 0;
        while (folderAddIndex < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderAddToGalleryMenu)))
        {
            // Same pass as above, but here the entries matching folderNewGalleryMenuItem and folderOrganiseGalleriesMenuItem are
            // the ones kept.
            if (!(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderAddToGalleryMenu), folderAddIndex) is System.Windows.Forms.ToolStripSeparator))
            {
                if (!StringCompareEqual.Invoke(ToolStripItemName.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderAddToGalleryMenu), folderAddIndex)), ToolStripItemName.Invoke(folderNewGalleryMenuItem)))
                {
                    if (!StringCompareEqual.Invoke(ToolStripItemName.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderAddToGalleryMenu), folderAddIndex)), ToolStripItemName.Invoke(folderOrganiseGalleriesMenuItem)))
                    {
                        DisposableDispose.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderAddToGalleryMenu), folderAddIndex));
                        folderAddIndex = folderAddIndex - 1;
                    }
                }
            }
            folderAddIndex = folderAddIndex + 1;
        }
        // Saved locations are kept as one '|'-separated string, and empty pieces are dropped, so
        // "A|B|" yields the two folders A and B.
        System.Collections.Generic.List<string> savedFolders = NewStringList.Invoke();
        string savedText = SettingsLocations.Invoke(SettingsDefault.Invoke());
        char[] separators = new char[1];
        separators[0] = '|';
        ListAddRange.Invoke(savedFolders, StringSplit.Invoke(savedText, separators, System.StringSplitOptions.RemoveEmptyEntries));
        int folderIndex = 0;
        while (folderIndex < ListCount.Invoke(savedFolders))
        {
            // Lets pending window messages be handled between entries while the menus are rebuilt.
            ApplicationDoEvents.Invoke();
            System.Windows.Forms.ToolStripMenuItem titleAddItem = NewToolStripMenuItem.Invoke(ListItem.Invoke(savedFolders, folderIndex));
            AddClickHandler.Invoke(titleAddItem, new System.EventHandler(OnAddTitleToGalleryClick));
            // Inserting at Count - 3 places each new entry just before the last three entries. If
            // three entries remain at the end after the clearing pass, the galleries appear above
            // them in the order added: with 3 items the first goes in at 0, the next at 1, and so
            // on.
            ToolStripItemCollectionInsert.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleAddToGalleryMenu), CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleAddToGalleryMenu)) - 3, titleAddItem);
            System.Windows.Forms.ToolStripMenuItem folderAddItem = NewToolStripMenuItem.Invoke(ListItem.Invoke(savedFolders, folderIndex));
            AddClickHandler.Invoke(folderAddItem, new System.EventHandler(OnAddFolderToGalleryClick));
            ToolStripItemCollectionInsert.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderAddToGalleryMenu), CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderAddToGalleryMenu)) - 3, folderAddItem);
            // This entry is created by the collection's Add(string). The later cast to
            // ToolStripMenuItem expects every drive entry in galleriesMenu to be a menu item.
            ToolStripItemCollectionAdd.Invoke(ToolStripMenuItemDropDownItems.Invoke(galleriesMenu), ListItem.Invoke(savedFolders, folderIndex));
            folderIndex = folderIndex + 1;
        }
        int recordIndex = 0;
        while (recordIndex < ListCount.Invoke(CatalogScanner.ScanRecords))
        {
            ApplicationDoEvents.Invoke();
            // The cancel and stop flags are checked on every record, so a long scan stops
            // partway and keeps the entries built so far.
            if (cancelRequested || listBuildingStopped || scanAborted)
            {
                break;
            }
            CatalogScanner.ScanRecord record = ListItem.Invoke(CatalogScanner.ScanRecords, recordIndex);
            if (record.IsAvailable)
            {
                // An empty galleries menu gets a placeholder separator, so the search below always
                // has a last item to reach. Reaching that last item is what creates a new drive
                // entry. The placeholder is removed after the loop.
                if (CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(galleriesMenu)) == 0)
                {
                    ToolStripItemCollectionAdd.Invoke(ToolStripMenuItemDropDownItems.Invoke(galleriesMenu), NewToolStripSeparator.Invoke());
                }
                int driveIndex = 0;
                // Example: with entries D:\ and E:\, a record whose path is e:\ skips index 0 and
                // matches at 1 without regard to case. A record for F:\ reaches index 1, the last
                // one, without a match, so F:\ is appended at index 2.
                while (driveIndex < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(galleriesMenu)))
                {
                    string driveText = ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(galleriesMenu), driveIndex));
                    if (!StringEquals.Invoke(driveText, record.Path, System.StringComparison.OrdinalIgnoreCase))
                    {
                        // A new drive entry is made only when the last item is reached without a
                        // match. Earlier mismatches just move on to the next item.
                        if (driveIndex != CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(galleriesMenu)) - 1)
                        {
                            driveIndex = driveIndex + 1;
                            continue;
                        }
                        System.Windows.Forms.ToolStripMenuItem newDriveItem = NewToolStripMenuItem.Invoke(record.Path);
                        ToolStripItemCollectionAdd.Invoke(ToolStripMenuItemDropDownItems.Invoke(galleriesMenu), newDriveItem);
                        System.Windows.Forms.ToolStripMenuItem titleAddGalleryItem = NewToolStripMenuItem.Invoke(record.Path);
                        AddClickHandler.Invoke(titleAddGalleryItem, new System.EventHandler(OnAddTitleToGalleryClick));
                        ToolStripItemCollectionInsert.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleAddToGalleryMenu), CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleAddToGalleryMenu)) - 3, titleAddGalleryItem);
                        System.Windows.Forms.ToolStripMenuItem folderAddGalleryItem = NewToolStripMenuItem.Invoke(record.Path);
                        AddClickHandler.Invoke(folderAddGalleryItem, new System.EventHandler(OnAddFolderToGalleryClick));
                        ToolStripItemCollectionInsert.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderAddToGalleryMenu), CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderAddToGalleryMenu)) - 3, folderAddGalleryItem);
                        PictureBrowser.Properties.Settings settings = SettingsDefault.Invoke();
                        // The new path is added to the saved locations together with resource
                        // 1807, so it is read back as a saved folder on the next rebuild. It is
                        // persisted by the save at the end of this method.
                        SetSettingsLocations.Invoke(settings, StringConcat.Invoke(SettingsLocations.Invoke(settings), ToolStripItemText.Invoke(newDriveItem), ResourceLookup.GetString(1807)));
                        // Moves driveIndex onto the entry just appended, so the code below files
                        // the record under it.
                        driveIndex = driveIndex + 1;
                    }
                    // Reached both when the current item matched and after a new drive entry was
                    // made. Either way, driveIndex points at the entry that receives the record.
                    System.Windows.Forms.ToolStripMenuItem entryItem = NewToolStripMenuItem.Invoke();
                    if (record.IsPrimary)
                    {
                        ItemTextSetter(entryItem, record);
                        AddClickHandler.Invoke(entryItem, new System.EventHandler(ShowGalleryFolderPage));
                    }
                    else
                    {
                        string relativePath = GetRelativePath(record.Code);
                        // Strips the relative path, with a trailing separator ensured, out of the
                        // code, leaving the part below it.
                        string displayPath = StringReplace.Invoke(record.Code, EnsureTrailingSeparator(relativePath), "");
                        // When that remainder contains resource 1586, displayPath becomes the
                        // relative path plus the remainder up to its first occurrence of that
                        // text. Otherwise the full code is used.
                        if (StringContains.Invoke(displayPath, ResourceLookup.GetString(1586)))
                        {
                            displayPath = StringConcat.Invoke(EnsureTrailingSeparator(relativePath), StringSubstring.Invoke(displayPath, 0, StringIndexOf.Invoke(displayPath, ResourceLookup.GetString(1586))));
                        }
                        else
                        {
                            displayPath = record.Code;
                        }
                        // The text joins three parts: the last backslash segment of the relative
                        // path, then resource 10344, then displayPath from one character after the
                        // last occurrence of resource 1586. If that text is absent, LastIndexOf
                        // gives -1 and the whole displayPath is used.
                        SetToolStripItemText.Invoke(entryItem, StringConcat.Invoke(StringSubstring.Invoke(relativePath, StringLastIndexOf.Invoke(relativePath, '\\') + 1), ResourceLookup.GetString(10344), StringSubstring.Invoke(displayPath, StringLastIndexOf.Invoke(displayPath, ResourceLookup.GetString(1586)) + 1)));
                        // Both kinds of entry keep the full code in Tag, whatever text they show.
                        SetToolStripItemTag.Invoke(entryItem, record.Code);
                        AddClickHandler.Invoke(entryItem, new System.EventHandler(OnMenuItemClick));
                    }
                    // The cast expects a menu item at driveIndex, which holds for drive entries
                    // but not for the placeholder separator.
                    System.Windows.Forms.ToolStripMenuItem driveItem = (System.Windows.Forms.ToolStripMenuItem)ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(galleriesMenu), driveIndex);
                    ToolStripItemCollectionAdd.Invoke(ToolStripMenuItemDropDownItems.Invoke(driveItem), entryItem);
                    // Each record is filed under one drive entry only, so the search ends once it
                    // is placed.
                    break;
                }
            }
            recordIndex = recordIndex + 1;
        }
        if (CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(galleriesMenu)) > 0)
        {
            // Removes the placeholder separator that was added while the menu was empty.
            if (ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(galleriesMenu), 0) is System.Windows.Forms.ToolStripSeparator)
            {
                ToolStripItemCollectionRemoveAt.Invoke(ToolStripMenuItemDropDownItems.Invoke(galleriesMenu), 0);
            }
        }
        // Saves on every call that gets past the early return, including when the record loop
        // stopped early, so locations added before a stop are kept.
        SettingsSave.Invoke(SettingsDefault.Invoke());
        SetToolStripItemEnabled.Invoke(organiseGalleriesMenuItem, true);
    }

    /// <summary>
    /// Names a primary entry after the last backslash segment of its code, for example Trips for
    /// C:\Pics\Trips, and keeps the full code in Tag. A code without a backslash is used whole,
    /// because LastIndexOf returns -1.
    /// </summary>
    private static void ItemTextSetter(System.Windows.Forms.ToolStripMenuItem entryItem, CatalogScanner.ScanRecord record)
    {
        SetToolStripItemText.Invoke(entryItem, StringSubstring.Invoke(record.Code, StringLastIndexOf.Invoke(record.Code, '\\') + 1));
        SetToolStripItemTag.Invoke(entryItem, record.Code);
    }
}
