/*
 * Keeps two image drop-down menus, folderLabelMenu and titleLabelMenu, in step with image files on
 * disk. LoadFolder rebuilds both menus from a folder, and the rename, remove and add methods later
 * patch single entries. Each image item stores its full file path in Tag, and the rename and
 * remove lookups match that tag with an ordinal, case-insensitive comparison. Both menus get the
 * same text, image and path for each file and differ only in their click handler.
 * CatalogScanner.ExcludedNames is shared state that LoadFolder fills from settings on first use,
 * while SortEntries and RemoveMenuItem work on entries2 and mainMenu instead of the two image
 * menus.
 */
namespace App
{
    public sealed partial class MainForm2 : System.Windows.Forms.Form
    {
        public void LoadFolder(string folder)
        {
            // Both menus are emptied and given their header and separator before the folder is
            // checked, so a missing folder leaves each menu holding just those two entries.
            ToolStripItemCollectionClear.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderLabelMenu));
            ToolStripItemCollectionClear.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleLabelMenu));
            System.Windows.Forms.ToolStripMenuItem folderLabelHeader = NewToolStripMenuItem.Invoke(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(25867));
            // The header gets an empty string where image items get their file path. It shares
            // OnGalleryFolderLabelClick with the items, so that handler also sees this value.
            SetToolStripItemTag.Invoke(folderLabelHeader, "");
            AddClickHandler.Invoke(folderLabelHeader, new System.EventHandler(OnGalleryFolderLabelClick));
            ToolStripItemCollectionAdd.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderLabelMenu), folderLabelHeader);
            ToolStripItemCollectionAdd.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderLabelMenu), NewToolStripSeparator.Invoke());
            // The title menu's header mirrors the folder menu's header, with OnTitleLabelClick as
            // its handler.
            System.Windows.Forms.ToolStripMenuItem titleLabelHeader = NewToolStripMenuItem.Invoke(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(25867));
            SetToolStripItemTag.Invoke(titleLabelHeader, "");
            AddClickHandler.Invoke(titleLabelHeader, new System.EventHandler(OnTitleLabelClick));
            ToolStripItemCollectionAdd.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleLabelMenu), titleLabelHeader);
            ToolStripItemCollectionAdd.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleLabelMenu), NewToolStripSeparator.Invoke());
            if (!DirectoryExists.Invoke(folder))
            {
                return;
            }

            System.Drawing.Image image;
            System.Windows.Forms.ToolStripMenuItem folderLabelItem, titleLabelItem;
            // The exclusion list is read from settings only while it is empty, so later calls
            // reuse it. If the setting splits into no entries, the list stays empty and this step
            // runs again on the next call.
            if (ListCount.Invoke(CatalogScanner.ExcludedNames) == 0)
            {
                System.Collections.Generic.List<string> excludedNames = CatalogScanner.ExcludedNames;
                string excludedText = SettingsDelSysTags.Invoke(SettingsDefault.Invoke());
                string[] separators =
                {
                    ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1807)
                };

                // RemoveEmptyEntries drops blank pieces, so two adjacent separators don't add an
                // empty name to the list.
                ListAddRange.Invoke(excludedNames, StringSplit.Invoke(excludedText, separators, System.StringSplitOptions.RemoveEmptyEntries));
            }

            foreach (string file in DirectoryGetFiles.Invoke(folder))
            {
                // Pending window messages are processed before each file, so the form can keep
                // responding during a long scan.
                ApplicationDoEvents.Invoke();
                // The name checked against the exclusion list is the text after the last
                // occurrence of the looked-up separator. When the separator doesn't occur,
                // LastIndexOf gives -1 and the +1 makes the substring start at 0, so the whole
                // path is compared. Excluded files are skipped before any image is loaded.
                if (!ListContains.Invoke(CatalogScanner.ExcludedNames, StringSubstring.Invoke(file, StringLastIndexOf.Invoke(file, ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1586)) + 1)))
                {
                    // A file goes on only if it ends with one of the two looked-up suffixes; any
                    // other file reaches the continue.
                    if (!StringEndsWith.Invoke(file, ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1810)))
                    {
                        if (!StringEndsWith.Invoke(file, ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1819)))
                        {
                            continue;
                        }
                    }

                    image = null;
                    // A file whose image doesn't load leaves image null and gets no menu items.
                    CatalogScanner.TryLoadImage(out image, file);
                    if (image != null)
                    {
                        // The two menus are filled in separate try blocks, so a failure building
                        // the gallery-folder label item still lets the title label item be added.
                        // Both items use the same image instance.
                        try
                        {
                            folderLabelItem = NewToolStripMenuItem.Invoke(CatalogScanner.GetFileStem(file), image);
                            AddClickHandler.Invoke(folderLabelItem, new System.EventHandler(OnGalleryFolderLabelClick));
                            SetToolStripItemTag.Invoke(folderLabelItem, file);
                            ToolStripItemCollectionAdd.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderLabelMenu), folderLabelItem);
                        }
                        catch
                        {
                        }

                        try
                        {
                            titleLabelItem = NewToolStripMenuItem.Invoke(CatalogScanner.GetFileStem(file), image);
                            AddClickHandler.Invoke(titleLabelItem, new System.EventHandler(OnTitleLabelClick));
                            SetToolStripItemTag.Invoke(titleLabelItem, file);
                            ToolStripItemCollectionAdd.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleLabelMenu), titleLabelItem);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        public void SortEntries()
        {
            // Sorting is skipped while the randomize setting is on, which leaves entries2 in its
            // current order. Any exception from the sort or the comparer is swallowed.
            if (!SettingsRandomizeTitles.Invoke(SettingsDefault.Invoke()))
            {
                try
                {
                    ListSort.Invoke(entries2, new EntryComparer());
                }
                catch
                {
                }
            }
        }

        public void RenameMatchingItem(string oldPath, string newPath)
        {
            // Only the first matching item in this menu is updated, and the break then moves on to
            // the second menu. Items with a null tag are skipped, and a header's empty tag matches
            // only an empty oldPath.
            int leftIndex = 0;
            while (leftIndex < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderLabelMenu)))
            {
                if (ToolStripItemTag.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderLabelMenu), leftIndex)) != null)
                {
                    if (StringEquals.Invoke(ConversionsToString.Invoke(ToolStripItemTag.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderLabelMenu), leftIndex))), oldPath, System.StringComparison.OrdinalIgnoreCase))
                    {
                        // The text becomes CatalogScanner.GetFileStem(newPath) and the tag becomes
                        // newPath, so later renames and removals find the item by its new path.
                        // For example, oldPath C:\Pics\a.png matches a tag of c:\pics\A.PNG, and
                        // both fields then switch to the new path.
                        SetToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderLabelMenu), leftIndex), CatalogScanner.GetFileStem(newPath));
                        SetToolStripItemTag.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderLabelMenu), leftIndex), newPath);
                        break;
                    }
                }

                leftIndex++;
            }

            int newIndex = 0;
            while (newIndex < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleLabelMenu)))
            {
                if (ToolStripItemTag.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleLabelMenu), newIndex)) != null)
                {
                    if (StringEquals.Invoke(ConversionsToString.Invoke(ToolStripItemTag.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleLabelMenu), newIndex))), oldPath, System.StringComparison.OrdinalIgnoreCase))
                    {
                        SetToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleLabelMenu), newIndex), CatalogScanner.GetFileStem(newPath));
                        SetToolStripItemTag.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleLabelMenu), newIndex), newPath);
                        // Return ends the method after the first match in the second menu. If
                        // oldPath is in neither menu, nothing changes.
                        return;
                    }
                }

                newIndex++;
            }
        }

        /// <summary>
        /// This removes the first entry in each menu whose stored path matches, ignoring case. The
        /// break below moves on to the second menu rather than returning.
        /// </summary>
        public void RemoveMatchingItem(string path)
        {
            int leftIndex = 0;
            while (leftIndex < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderLabelMenu)))
            {
                if (ToolStripItemTag.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderLabelMenu), leftIndex)) != null)
                {
                    if (StringEquals.Invoke(ConversionsToString.Invoke(ToolStripItemTag.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderLabelMenu), leftIndex))), path, System.StringComparison.OrdinalIgnoreCase))
                    {
                        // Because the loop breaks right after RemoveAt, the indexes that shift
                        // after the removal are never read.
                        ToolStripItemCollectionRemoveAt.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderLabelMenu), leftIndex);
                        break;
                    }
                }

                leftIndex++;
            }

            int newIndex = 0;
            while (newIndex < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleLabelMenu)))
            {
                if (ToolStripItemTag.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleLabelMenu), newIndex)) != null)
                {
                    if (StringEquals.Invoke(ConversionsToString.Invoke(ToolStripItemTag.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleLabelMenu), newIndex))), path, System.StringComparison.OrdinalIgnoreCase))
                    {
                        ToolStripItemCollectionRemoveAt.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleLabelMenu), newIndex);
                        return;
                    }
                }

                newIndex++;
            }
        }

        public void AddImageItems(string path)
        {
            // Unlike LoadFolder, this applies no exclusion, suffix or null-image check and uses no
            // try blocks, so both items are added with whatever TryLoadImage left in image,
            // including null. The new items go to the end of each menu.
            System.Drawing.Image image = null;
            CatalogScanner.TryLoadImage(out image, path);
            System.Windows.Forms.ToolStripMenuItem folderLabelItem = NewToolStripMenuItem.Invoke(CatalogScanner.GetFileStem(path), image);
            AddClickHandler.Invoke(folderLabelItem, new System.EventHandler(OnGalleryFolderLabelClick));
            SetToolStripItemTag.Invoke(folderLabelItem, path);
            ToolStripItemCollectionAdd.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderLabelMenu), folderLabelItem);
            System.Windows.Forms.ToolStripMenuItem titleLabelItem = NewToolStripMenuItem.Invoke(CatalogScanner.GetFileStem(path), image);
            AddClickHandler.Invoke(titleLabelItem, new System.EventHandler(OnTitleLabelClick));
            SetToolStripItemTag.Invoke(titleLabelItem, path);
            ToolStripItemCollectionAdd.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleLabelMenu), titleLabelItem);
        }

        /// <summary>
        /// Only the first top-level entry that passes this check is searched. Inside it, only the
        /// first submenu whose text equals menuName (ignoring case) is searched. Each level returns
        /// once its first match is handled, even if no item was removed.
        /// </summary>
        private void RemoveMenuItem(string path, string menuName)
        {
            int menuIndex = 0;
            while (menuIndex < CollectionCount.Invoke(ToolStripItems.Invoke(mainMenu)))
            {
                // The top-level text is compared with a looked-up resource string through
                // StringCompareEqual, a different helper from the case-insensitive StringEquals
                // used one level down. The matching entry and submenu must be ToolStripMenuItem
                // instances, or the casts throw InvalidCastException.
                if (StringCompareEqual.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(mainMenu), menuIndex)), ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(19249)))
                {
                    System.Windows.Forms.ToolStripMenuItem menu = (System.Windows.Forms.ToolStripMenuItem)ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(mainMenu), menuIndex);
                    int subIndex = 0;
                    while (subIndex < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(menu)))
                    {
                        if (StringEquals.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(menu), subIndex)), menuName, System.StringComparison.OrdinalIgnoreCase))
                        {
                            System.Windows.Forms.ToolStripMenuItem subMenu = (System.Windows.Forms.ToolStripMenuItem)ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(menu), subIndex);
                            int itemIndex = 0;
                            while (itemIndex < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(subMenu)))
                            {
                                // The item's tag and path both pass through
                                // EnsureTrailingSeparator before an ordinal, case-insensitive
                                // prefix test. So an item matches when its tag equals path, and
                                // also when its tag begins with the normalized path.
                                if (StringStartsWith.Invoke(EnsureTrailingSeparator(ConversionsToString.Invoke(ToolStripItemTag.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(subMenu), itemIndex)))), EnsureTrailingSeparator(path), System.StringComparison.OrdinalIgnoreCase))
                                {
                                    // Only the first matching item is removed, and the return
                                    // stops all further searching.
                                    ToolStripItemCollectionRemoveAt.Invoke(ToolStripMenuItemDropDownItems.Invoke(subMenu), itemIndex);
                                    return;
                                }

                                itemIndex++;
                            }

                            return;
                        }

                        subIndex++;
                    }

                    return;
                }

                menuIndex++;
            }
        }
    }
}
