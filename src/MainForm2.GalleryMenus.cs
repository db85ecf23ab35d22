namespace App;

public sealed partial class MainForm2
{
    /// <summary>
    /// Rebuilds the recent menu and mirrors the same folders into the add and pin menus. When
    /// reload is true, the catalog data is loaded again before the menus are filled.
    /// </summary>
    public void RefreshRecentMenu(bool reload)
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
        int recentIndex = -1;
        int index = 0;
        while (index < CountReader2.Invoke(InstanceHolder149.Invoke(mainMenu)))
        {
            if (ServiceHolder115.InvokeStatic(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder149.Invoke(mainMenu), index)), ResourceLookup.GetString(19249)))
            {
                ServiceHolder024.Invoke(ProtectedHolder48.Invoke(InstanceHolder149.Invoke(mainMenu), index));
                // Remembers where the old recent menu sat, so the new one goes back into the same
                // slot. If it is not found, the new menu goes in at position 0.
                recentIndex = index;
                break;
            }
            index = index + 1;
        }
        System.Windows.Forms.ToolStripMenuItem recentMenu = MenuItemFactory.InvokeStatic(ResourceLookup.GetString(19249));
        ServiceHolder130.Invoke(aboutMenuItem);
        ServiceHolder130.Invoke(fileMenuBottomSeparator);
        ItemMover.Invoke(InstanceHolder149.Invoke(mainMenu), recentIndex != -1 ? recentIndex : 0, recentMenu);
        int addIndex = 0;
        while (addIndex < CountReader2.Invoke(InstanceHolder089.Invoke(addMenuItem)))
        {
            // Separators and the entries matching openItem or exitItem stay put. Every other entry
            // is handled, and the index steps back so the same position is checked again on the
            // next pass.
            if (!(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(addMenuItem), addIndex) is System.Windows.Forms.ToolStripSeparator))
            {
                if (!ServiceHolder115.InvokeStatic(InstanceHolder043.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(addMenuItem), addIndex)), InstanceHolder043.Invoke(openItem)))
                {
                    if (!ServiceHolder115.InvokeStatic(InstanceHolder043.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(addMenuItem), addIndex)), InstanceHolder043.Invoke(exitItem)))
                    {
                        ServiceHolder024.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(addMenuItem), addIndex));
                        addIndex = addIndex - 1;
                    }
                }
            }
            addIndex = addIndex + 1;
        }
        int pinIndex = 0;
        while (pinIndex < CountReader2.Invoke(InstanceHolder089.Invoke(addPinItem)))
        {
            // Same pass as above, but here the entries matching exitMenuItem and deleteItem are
            // the ones kept.
            if (!(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(addPinItem), pinIndex) is System.Windows.Forms.ToolStripSeparator))
            {
                if (!ServiceHolder115.InvokeStatic(InstanceHolder043.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(addPinItem), pinIndex)), InstanceHolder043.Invoke(exitMenuItem)))
                {
                    if (!ServiceHolder115.InvokeStatic(InstanceHolder043.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(addPinItem), pinIndex)), InstanceHolder043.Invoke(deleteItem)))
                    {
                        ServiceHolder024.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(addPinItem), pinIndex));
                        pinIndex = pinIndex - 1;
                    }
                }
            }
            pinIndex = pinIndex + 1;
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
            System.Windows.Forms.ToolStripMenuItem addItem = MenuItemFactory.InvokeStatic(ServiceHolder029.Invoke(savedFolders, folderIndex));
            ClickBinder.Invoke(addItem, new System.EventHandler(OnAddFolderMenuItemClick));
            // The insert position is count minus three, which leaves the last three entries at the
            // bottom. With 5 entries, the folder goes in at index 2.
            ItemMover.Invoke(InstanceHolder089.Invoke(addMenuItem), CountReader2.Invoke(InstanceHolder089.Invoke(addMenuItem)) - 3, addItem);
            System.Windows.Forms.ToolStripMenuItem pinItem = MenuItemFactory.InvokeStatic(ServiceHolder029.Invoke(savedFolders, folderIndex));
            ClickBinder.Invoke(pinItem, new System.EventHandler(OnRenameMenuItemClick));
            ItemMover.Invoke(InstanceHolder089.Invoke(addPinItem), CountReader2.Invoke(InstanceHolder089.Invoke(addPinItem)) - 3, pinItem);
            ServiceHolder049.Invoke(InstanceHolder089.Invoke(recentMenu), ServiceHolder029.Invoke(savedFolders, folderIndex));
            folderIndex = folderIndex + 1;
        }
        int recordIndex = 0;
        while (recordIndex < ServiceHolder118.Invoke(CatalogScanner.ScanRecords))
        {
            InstanceHolder097.InvokeStatic();
            // Cancel and parse failure flags are checked on every record, so a long scan stops
            // partway and keeps the entries built so far.
            if (cancelRequested || ParseFailed || ParseAborted)
            {
                break;
            }
            CatalogScanner.ScanRecord record = InstanceHolder011.Invoke(CatalogScanner.ScanRecords, recordIndex);
            if (record.IsDrive)
            {
                // The placeholder makes the count nonzero, so the drive search loop below runs at
                // least once. Without it, the first drive on an empty menu would never be added.
                if (CountReader2.Invoke(InstanceHolder089.Invoke(recentMenu)) == 0)
                {
                    ServiceHolder031.Invoke(InstanceHolder089.Invoke(recentMenu), SeparatorFactory.InvokeStatic());
                }
                int driveIndex = 0;
                while (driveIndex < CountReader2.Invoke(InstanceHolder089.Invoke(recentMenu)))
                {
                    string driveText = ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(recentMenu), driveIndex));
                    if (!StringMatcher.Invoke(driveText, record.Path, System.StringComparison.OrdinalIgnoreCase))
                    {
                        // A new drive entry is only created once the last existing entry has been
                        // checked and none matched record.Path, ignoring case.
                        if (driveIndex != CountReader2.Invoke(InstanceHolder089.Invoke(recentMenu)) - 1)
                        {
                            driveIndex = driveIndex + 1;
                            continue;
                        }
                        System.Windows.Forms.ToolStripMenuItem newDriveItem = MenuItemFactory.InvokeStatic(record.Path);
                        ServiceHolder031.Invoke(InstanceHolder089.Invoke(recentMenu), newDriveItem);
                        System.Windows.Forms.ToolStripMenuItem addFolderItem = MenuItemFactory.InvokeStatic(record.Path);
                        ClickBinder.Invoke(addFolderItem, new System.EventHandler(OnAddFolderMenuItemClick));
                        ItemMover.Invoke(InstanceHolder089.Invoke(addMenuItem), CountReader2.Invoke(InstanceHolder089.Invoke(addMenuItem)) - 3, addFolderItem);
                        System.Windows.Forms.ToolStripMenuItem pinFolderItem = MenuItemFactory.InvokeStatic(record.Path);
                        ClickBinder.Invoke(pinFolderItem, new System.EventHandler(OnRenameMenuItemClick));
                        ItemMover.Invoke(InstanceHolder089.Invoke(addPinItem), CountReader2.Invoke(InstanceHolder089.Invoke(addPinItem)) - 3, pinFolderItem);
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
                        ClickBinder.Invoke(entryItem, new System.EventHandler(HandleItemClick));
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
                    System.Windows.Forms.ToolStripMenuItem driveItem = (System.Windows.Forms.ToolStripMenuItem)ProtectedHolder48.Invoke(InstanceHolder089.Invoke(recentMenu), driveIndex);
                    ServiceHolder031.Invoke(InstanceHolder089.Invoke(driveItem), entryItem);
                    break;
                }
            }
            recordIndex = recordIndex + 1;
        }
        if (CountReader2.Invoke(InstanceHolder089.Invoke(recentMenu)) > 0)
        {
            // A leading separator is the placeholder added for the first drive, and it is selected
            // here.
            if (ProtectedHolder48.Invoke(InstanceHolder089.Invoke(recentMenu), 0) is System.Windows.Forms.ToolStripSeparator)
            {
                SelectionSetter.Invoke(InstanceHolder089.Invoke(recentMenu), 0);
            }
        }
        InstanceHolder086.Invoke(AppHost.InvokeStatic());
        ServiceHolder040.Invoke(autoLoadItem, true);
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
