namespace App;

public sealed partial class MainForm2
{
    /// <summary>
    /// Rebuilds the galleries menu and mirrors the same galleries into both add-to-gallery menus. When
    /// reload is true, the catalog data is loaded again before the menus are filled.
    /// </summary>
    public void RefreshGalleryMenus(bool reload)
    {
        // With no file paths, nothing is rebuilt and the menus keep their current entries.
        if (ListCounter.Invoke(filePaths) == 0)
        {
            return;
        }
        if (reload)
        {
            CatalogScanner.LoadData();
        }
        int galleriesIndex = -1;
        int index = 0;
        while (index < CountReader2.Invoke(InstanceHolder149.Invoke(mainMenu)))
        {
            if (ServiceHolder115.InvokeStatic(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder149.Invoke(mainMenu), index)), ResourceLookup.GetString(19249)))
            {
                ServiceHolder024.Invoke(ProtectedHolder48.Invoke(InstanceHolder149.Invoke(mainMenu), index));
                // Remembers where the old galleries menu sat, so the new one goes back into the same
                // slot. If it is not found, the new menu goes in at position 0.
                galleriesIndex = index;
                break;
            }
            index = index + 1;
        }
        System.Windows.Forms.ToolStripMenuItem galleriesMenu = MenuItemFactory.InvokeStatic(ResourceLookup.GetString(19249));
        ServiceHolder130.Invoke(titlesMenuItem);
        ServiceHolder130.Invoke(galleriesMenuItem);
        ItemMover.Invoke(InstanceHolder149.Invoke(mainMenu), galleriesIndex != -1 ? galleriesIndex : 0, galleriesMenu);
        int titleAddIndex = 0;
        while (titleAddIndex < CountReader2.Invoke(InstanceHolder089.Invoke(titleAddToGalleryMenu)))
        {
            // Separators and the entries matching titleNewGalleryMenuItem or titleOrganiseGalleriesMenuItem stay put. Every other entry
            // is handled, and the index steps back so the same position is checked again on the
            // next pass.
            if (!(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(titleAddToGalleryMenu), titleAddIndex) is System.Windows.Forms.ToolStripSeparator))
            {
                if (!ServiceHolder115.InvokeStatic(InstanceHolder043.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(titleAddToGalleryMenu), titleAddIndex)), InstanceHolder043.Invoke(titleNewGalleryMenuItem)))
                {
                    if (!ServiceHolder115.InvokeStatic(InstanceHolder043.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(titleAddToGalleryMenu), titleAddIndex)), InstanceHolder043.Invoke(titleOrganiseGalleriesMenuItem)))
                    {
                        ServiceHolder024.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(titleAddToGalleryMenu), titleAddIndex));
                        titleAddIndex = titleAddIndex - 1;
                    }
                }
            }
            titleAddIndex = titleAddIndex + 1;
        }
        int folderAddIndex = 0;
        while (folderAddIndex < CountReader2.Invoke(InstanceHolder089.Invoke(folderAddToGalleryMenu)))
        {
            // Same pass as above, but here the entries matching folderNewGalleryMenuItem and folderOrganiseGalleriesMenuItem are
            // the ones kept.
            if (!(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(folderAddToGalleryMenu), folderAddIndex) is System.Windows.Forms.ToolStripSeparator))
            {
                if (!ServiceHolder115.InvokeStatic(InstanceHolder043.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(folderAddToGalleryMenu), folderAddIndex)), InstanceHolder043.Invoke(folderNewGalleryMenuItem)))
                {
                    if (!ServiceHolder115.InvokeStatic(InstanceHolder043.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(folderAddToGalleryMenu), folderAddIndex)), InstanceHolder043.Invoke(folderOrganiseGalleriesMenuItem)))
                    {
                        ServiceHolder024.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(folderAddToGalleryMenu), folderAddIndex));
                        folderAddIndex = folderAddIndex - 1;
                    }
                }
            }
            folderAddIndex = folderAddIndex + 1;
        }
        System.Collections.Generic.List<string> savedFolders = InternalHolder64.InvokeStatic();
        string savedText = InstanceHolder010.Invoke(AppHost.InvokeStatic());
        // Saved folders are one string split on '|'. RemoveEmptyEntries drops gaps, so "a||b|"
        // yields two folders.
        char[] separators = new char[1];
        separators[0] = '|';
        RangeAdder.Invoke(savedFolders, ProtectedHolder70.Invoke(savedText, separators, System.StringSplitOptions.RemoveEmptyEntries));
        int folderIndex = 0;
        while (folderIndex < ListCounter.Invoke(savedFolders))
        {
            InstanceHolder097.InvokeStatic();
            System.Windows.Forms.ToolStripMenuItem titleAddItem = MenuItemFactory.InvokeStatic(ServiceHolder029.Invoke(savedFolders, folderIndex));
            ClickBinder.Invoke(titleAddItem, new System.EventHandler(OnAddTitleToGalleryClick));
            // The insert position is count minus three, which leaves the last three entries at the
            // bottom. With 5 entries, the folder goes in at index 2.
            ItemMover.Invoke(InstanceHolder089.Invoke(titleAddToGalleryMenu), CountReader2.Invoke(InstanceHolder089.Invoke(titleAddToGalleryMenu)) - 3, titleAddItem);
            System.Windows.Forms.ToolStripMenuItem folderAddItem = MenuItemFactory.InvokeStatic(ServiceHolder029.Invoke(savedFolders, folderIndex));
            ClickBinder.Invoke(folderAddItem, new System.EventHandler(OnAddFolderToGalleryClick));
            ItemMover.Invoke(InstanceHolder089.Invoke(folderAddToGalleryMenu), CountReader2.Invoke(InstanceHolder089.Invoke(folderAddToGalleryMenu)) - 3, folderAddItem);
            ServiceHolder049.Invoke(InstanceHolder089.Invoke(galleriesMenu), ServiceHolder029.Invoke(savedFolders, folderIndex));
            folderIndex = folderIndex + 1;
        }
        int recordIndex = 0;
        while (recordIndex < ServiceHolder118.Invoke(CatalogScanner.ScanRecords))
        {
            InstanceHolder097.InvokeStatic();
            // The cancel and stop flags are checked on every record, so a long scan stops
            // partway and keeps the entries built so far.
            if (cancelRequested || listBuildingStopped || ParseAborted)
            {
                break;
            }
            CatalogScanner.ScanRecord record = InstanceHolder011.Invoke(CatalogScanner.ScanRecords, recordIndex);
            if (record.IsAvailable)
            {
                // The placeholder makes the count nonzero, so the drive search loop below runs at
                // least once. Without it, the first drive on an empty menu would never be added.
                if (CountReader2.Invoke(InstanceHolder089.Invoke(galleriesMenu)) == 0)
                {
                    ServiceHolder031.Invoke(InstanceHolder089.Invoke(galleriesMenu), SeparatorFactory.InvokeStatic());
                }
                int driveIndex = 0;
                while (driveIndex < CountReader2.Invoke(InstanceHolder089.Invoke(galleriesMenu)))
                {
                    string driveText = ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(galleriesMenu), driveIndex));
                    if (!StringMatcher.Invoke(driveText, record.Path, System.StringComparison.OrdinalIgnoreCase))
                    {
                        // A new drive entry is only created once the last existing entry has been
                        // checked and none matched record.Path, ignoring case.
                        if (driveIndex != CountReader2.Invoke(InstanceHolder089.Invoke(galleriesMenu)) - 1)
                        {
                            driveIndex = driveIndex + 1;
                            continue;
                        }
                        System.Windows.Forms.ToolStripMenuItem newDriveItem = MenuItemFactory.InvokeStatic(record.Path);
                        ServiceHolder031.Invoke(InstanceHolder089.Invoke(galleriesMenu), newDriveItem);
                        System.Windows.Forms.ToolStripMenuItem titleAddGalleryItem = MenuItemFactory.InvokeStatic(record.Path);
                        ClickBinder.Invoke(titleAddGalleryItem, new System.EventHandler(OnAddTitleToGalleryClick));
                        ItemMover.Invoke(InstanceHolder089.Invoke(titleAddToGalleryMenu), CountReader2.Invoke(InstanceHolder089.Invoke(titleAddToGalleryMenu)) - 3, titleAddGalleryItem);
                        System.Windows.Forms.ToolStripMenuItem folderAddGalleryItem = MenuItemFactory.InvokeStatic(record.Path);
                        ClickBinder.Invoke(folderAddGalleryItem, new System.EventHandler(OnAddFolderToGalleryClick));
                        ItemMover.Invoke(InstanceHolder089.Invoke(folderAddToGalleryMenu), CountReader2.Invoke(InstanceHolder089.Invoke(folderAddToGalleryMenu)) - 3, folderAddGalleryItem);
                        PictureBrowser.Properties.Settings settings = AppHost.InvokeStatic();
                        ServiceHolder060.Invoke(settings, InstanceHolder109.InvokeStatic(InstanceHolder010.Invoke(settings), ServiceHolder071.Invoke(newDriveItem), ResourceLookup.GetString(1807)));
                        // Relies on the new drive item having been appended at the end, so that
                        // driveIndex now points at it for the child insert below.
                        driveIndex = driveIndex + 1;
                    }
                    System.Windows.Forms.ToolStripMenuItem entryItem = EmptyMenuItemFactory.InvokeStatic();
                    if (record.IsPrimary)
                    {
                        ItemTextSetter(entryItem, record);
                        ClickBinder.Invoke(entryItem, new System.EventHandler(ShowGalleryFolderPage));
                    }
                    else
                    {
                        string relativePath = GetRelativePath(record.Code);
                        string displayPath = StringRemover.Invoke(record.Code, EnsureTrailingSeparator(relativePath), "");
                        // When the marker text is missing from displayPath, the full record.Code
                        // is shown instead.
                        if (ServiceHolder043.Invoke(displayPath, ResourceLookup.GetString(1586)))
                        {
                            displayPath = ServiceHolder117.InvokeStatic(EnsureTrailingSeparator(relativePath), ProtectedHolder20.Invoke(displayPath, 0, StringLocator.Invoke(displayPath, ResourceLookup.GetString(1586))));
                        }
                        else
                        {
                            displayPath = record.Code;
                        }
                        InstanceHolder120.Invoke(entryItem, InstanceHolder109.InvokeStatic(ProtectedHolder88.Invoke(relativePath, ServiceHolder051.Invoke(relativePath, '\\') + 1), ResourceLookup.GetString(10344), ProtectedHolder88.Invoke(displayPath, StringIndexer.Invoke(displayPath, ResourceLookup.GetString(1586)) + 1)));
                        ItemValueSetter.Invoke(entryItem, record.Code);
                        ClickBinder.Invoke(entryItem, new System.EventHandler(OnMenuItemClick));
                    }
                    // The entry goes under the matched or newly added drive. The break ensures
                    // each record is added exactly once.
                    System.Windows.Forms.ToolStripMenuItem driveItem = (System.Windows.Forms.ToolStripMenuItem)ProtectedHolder48.Invoke(InstanceHolder089.Invoke(galleriesMenu), driveIndex);
                    ServiceHolder031.Invoke(InstanceHolder089.Invoke(driveItem), entryItem);
                    break;
                }
            }
            recordIndex = recordIndex + 1;
        }
        if (CountReader2.Invoke(InstanceHolder089.Invoke(galleriesMenu)) > 0)
        {
            // A leading separator is the placeholder added for the first drive, and it is selected
            // here.
            if (ProtectedHolder48.Invoke(InstanceHolder089.Invoke(galleriesMenu), 0) is System.Windows.Forms.ToolStripSeparator)
            {
                SelectionSetter.Invoke(InstanceHolder089.Invoke(galleriesMenu), 0);
            }
        }
        InstanceHolder086.Invoke(AppHost.InvokeStatic());
        ServiceHolder040.Invoke(organiseGalleriesMenuItem, true);
    }

    /// <summary>
    /// The text is taken from record.Code after its last backslash, while the full Code is kept as
    /// the item's value.
    /// </summary>
    private static void ItemTextSetter(System.Windows.Forms.ToolStripMenuItem entryItem, CatalogScanner.ScanRecord record)
    {
        InstanceHolder120.Invoke(entryItem, ProtectedHolder88.Invoke(record.Code, ServiceHolder051.Invoke(record.Code, '\\') + 1));
        ItemValueSetter.Invoke(entryItem, record.Code);
    }
}
