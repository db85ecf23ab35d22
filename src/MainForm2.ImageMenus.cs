namespace App
{
    public sealed partial class MainForm2 : System.Windows.Forms.Form
    {
        public void LoadFolder(string folder)
        {
            // The menus are reset before anything is added, so repeated calls do not stack entries
            // from earlier folders.
            cc485d98d35b3c69a3c158dba1a38d959.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(folderLabelMenu));
            cc485d98d35b3c69a3c158dba1a38d959.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(titleLabelMenu));
            // Both fixed entries of each menu are added before the folder check, so the menus get
            // them even when the method returns early for a folder that fails that check.
            System.Windows.Forms.ToolStripMenuItem openHeader = c0c4875aeae1d15cf26ea34b23998ef5d.cdd042628ddbe738e68d5f3bb04b3f150(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(25867));
            // The header gets an empty string where image items get their file path. It shares
            // OnOpenClick with the items, so that handler also sees this value.
            c2f794bdf0960f7b61fb011e693837edf.c377b1b8f3c1c28cfcc0d9a80458101e0(openHeader, "");
            c228495c1e6cc60904e4e414af0be40d8.c377b1b8f3c1c28cfcc0d9a80458101e0(openHeader, new System.EventHandler(OnOpenClick));
            ServiceHolder031.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(folderLabelMenu), openHeader);
            ServiceHolder031.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(folderLabelMenu), c2c24704ba3482b46dc0e28456996c6fc.cdd042628ddbe738e68d5f3bb04b3f150());
            System.Windows.Forms.ToolStripMenuItem pinHeader = c0c4875aeae1d15cf26ea34b23998ef5d.cdd042628ddbe738e68d5f3bb04b3f150(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(25867));
            c2f794bdf0960f7b61fb011e693837edf.c377b1b8f3c1c28cfcc0d9a80458101e0(pinHeader, "");
            c228495c1e6cc60904e4e414af0be40d8.c377b1b8f3c1c28cfcc0d9a80458101e0(pinHeader, new System.EventHandler(OnPinClick));
            ServiceHolder031.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(titleLabelMenu), pinHeader);
            ServiceHolder031.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(titleLabelMenu), c2c24704ba3482b46dc0e28456996c6fc.cdd042628ddbe738e68d5f3bb04b3f150());
            if (!InternalHolder36.cdd042628ddbe738e68d5f3bb04b3f150(folder))
            {
                return;
            }

            System.Drawing.Image image;
            System.Windows.Forms.ToolStripMenuItem titleNewGalleryMenuItem, pinItem;
            // The excluded list is filled only while it is empty, so it is read once and reused by
            // later calls. If the stored text yields no names, it is read again on every call.
            if (ListCounter.c377b1b8f3c1c28cfcc0d9a80458101e0(CatalogScanner.ExcludedNames) == 0)
            {
                System.Collections.Generic.List<string> excludedNames = CatalogScanner.ExcludedNames;
                string excludedText = c1dce7124eb385cd08c3702941566fac9.c377b1b8f3c1c28cfcc0d9a80458101e0(AppHost.cdd042628ddbe738e68d5f3bb04b3f150());
                string[] separators =
                {
                    ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1807)
                };

                // RemoveEmptyEntries drops the empty pieces left by doubled or trailing
                // separators, so an empty name never ends up in the excluded list.
                c98f092b76f5dd1cc76e5ed0350729045.c377b1b8f3c1c28cfcc0d9a80458101e0(excludedNames, ServiceHolder034.c377b1b8f3c1c28cfcc0d9a80458101e0(excludedText, separators, System.StringSplitOptions.RemoveEmptyEntries));
            }

            foreach (string file in c18e708c9a36516d039ba29ff43877cf6.cdd042628ddbe738e68d5f3bb04b3f150(folder))
            {
                InstanceHolder097.cdd042628ddbe738e68d5f3bb04b3f150();
                // The + 1 starts the name just past the separator. If the search returns -1 for no
                // match, the start becomes 0 and the whole path is checked against the excluded
                // list.
                if (!c2d79fc53f07d6cc2088741b846a71ab7.c377b1b8f3c1c28cfcc0d9a80458101e0(CatalogScanner.ExcludedNames, ProtectedHolder88.c377b1b8f3c1c28cfcc0d9a80458101e0(file, StringIndexer.c377b1b8f3c1c28cfcc0d9a80458101e0(file, ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1586)) + 1)))
                {
                    // A file must pass one of these two checks or it is skipped. The second check
                    // runs only when the first fails.
                    if (!InstanceHolder059.c377b1b8f3c1c28cfcc0d9a80458101e0(file, ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1810)))
                    {
                        if (!InstanceHolder059.c377b1b8f3c1c28cfcc0d9a80458101e0(file, ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1819)))
                        {
                            continue;
                        }
                    }

                    image = null;
                    CatalogScanner.TryLoadImage(out image, file);
                    // Files whose image does not load get no entry in either menu.
                    if (image != null)
                    {
                        // The two menus are filled in separate try blocks, so a failure building
                        // the open item still lets the pin item be added. Both items use the same
                        // image instance.
                        try
                        {
                            titleNewGalleryMenuItem = ServiceHolder063.cdd042628ddbe738e68d5f3bb04b3f150(CatalogScanner.GetFileStem(file), image);
                            c228495c1e6cc60904e4e414af0be40d8.c377b1b8f3c1c28cfcc0d9a80458101e0(titleNewGalleryMenuItem, new System.EventHandler(OnOpenClick));
                            c2f794bdf0960f7b61fb011e693837edf.c377b1b8f3c1c28cfcc0d9a80458101e0(titleNewGalleryMenuItem, file);
                            ServiceHolder031.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(folderLabelMenu), titleNewGalleryMenuItem);
                        }
                        catch
                        {
                        }

                        try
                        {
                            pinItem = ServiceHolder063.cdd042628ddbe738e68d5f3bb04b3f150(CatalogScanner.GetFileStem(file), image);
                            c228495c1e6cc60904e4e414af0be40d8.c377b1b8f3c1c28cfcc0d9a80458101e0(pinItem, new System.EventHandler(OnPinClick));
                            c2f794bdf0960f7b61fb011e693837edf.c377b1b8f3c1c28cfcc0d9a80458101e0(pinItem, file);
                            ServiceHolder031.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(titleLabelMenu), pinItem);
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
            // Sorting happens only when this check is false. Any exception from the comparer or
            // the sort is swallowed, and the list is then left as the sort left it.
            if (!ServiceHolder082.c377b1b8f3c1c28cfcc0d9a80458101e0(AppHost.cdd042628ddbe738e68d5f3bb04b3f150()))
            {
                try
                {
                    ListSorter.c377b1b8f3c1c28cfcc0d9a80458101e0(entries2, new EntryComparer());
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Only the first entry in each menu whose stored path matches oldPath is updated, using a
        /// case-insensitive ordinal comparison. The entry's text becomes the stem of newPath, and
        /// its stored path becomes newPath. Entries with no stored value are skipped.
        /// </summary>
        public void RenameMatchingItem(string oldPath, string newPath)
        {
            int leftIndex = 0;
            while (leftIndex < CountReader2.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(folderLabelMenu)))
            {
                if (InstanceHolder145.c377b1b8f3c1c28cfcc0d9a80458101e0(ProtectedHolder48.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(folderLabelMenu), leftIndex)) != null)
                {
                    if (StringMatcher.c377b1b8f3c1c28cfcc0d9a80458101e0(TextAccessor.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder145.c377b1b8f3c1c28cfcc0d9a80458101e0(ProtectedHolder48.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(folderLabelMenu), leftIndex))), oldPath, System.StringComparison.OrdinalIgnoreCase))
                    {
                        InstanceHolder120.c377b1b8f3c1c28cfcc0d9a80458101e0(ProtectedHolder48.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(folderLabelMenu), leftIndex), CatalogScanner.GetFileStem(newPath));
                        c2f794bdf0960f7b61fb011e693837edf.c377b1b8f3c1c28cfcc0d9a80458101e0(ProtectedHolder48.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(folderLabelMenu), leftIndex), newPath);
                        // The break only ends the first menu's search, so the second menu is still
                        // searched.
                        break;
                    }
                }

                leftIndex++;
            }

            int newIndex = 0;
            while (newIndex < CountReader2.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(titleLabelMenu)))
            {
                if (InstanceHolder145.c377b1b8f3c1c28cfcc0d9a80458101e0(ProtectedHolder48.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(titleLabelMenu), newIndex)) != null)
                {
                    if (StringMatcher.c377b1b8f3c1c28cfcc0d9a80458101e0(TextAccessor.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder145.c377b1b8f3c1c28cfcc0d9a80458101e0(ProtectedHolder48.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(titleLabelMenu), newIndex))), oldPath, System.StringComparison.OrdinalIgnoreCase))
                    {
                        InstanceHolder120.c377b1b8f3c1c28cfcc0d9a80458101e0(ProtectedHolder48.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(titleLabelMenu), newIndex), CatalogScanner.GetFileStem(newPath));
                        c2f794bdf0960f7b61fb011e693837edf.c377b1b8f3c1c28cfcc0d9a80458101e0(ProtectedHolder48.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(titleLabelMenu), newIndex), newPath);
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
            while (leftIndex < CountReader2.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(folderLabelMenu)))
            {
                if (InstanceHolder145.c377b1b8f3c1c28cfcc0d9a80458101e0(ProtectedHolder48.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(folderLabelMenu), leftIndex)) != null)
                {
                    if (StringMatcher.c377b1b8f3c1c28cfcc0d9a80458101e0(TextAccessor.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder145.c377b1b8f3c1c28cfcc0d9a80458101e0(ProtectedHolder48.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(folderLabelMenu), leftIndex))), path, System.StringComparison.OrdinalIgnoreCase))
                    {
                        SelectionSetter.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(folderLabelMenu), leftIndex);
                        break;
                    }
                }

                leftIndex++;
            }

            int newIndex = 0;
            while (newIndex < CountReader2.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(titleLabelMenu)))
            {
                if (InstanceHolder145.c377b1b8f3c1c28cfcc0d9a80458101e0(ProtectedHolder48.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(titleLabelMenu), newIndex)) != null)
                {
                    if (StringMatcher.c377b1b8f3c1c28cfcc0d9a80458101e0(TextAccessor.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder145.c377b1b8f3c1c28cfcc0d9a80458101e0(ProtectedHolder48.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(titleLabelMenu), newIndex))), path, System.StringComparison.OrdinalIgnoreCase))
                    {
                        SelectionSetter.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(titleLabelMenu), newIndex);
                        return;
                    }
                }

                newIndex++;
            }
        }

        /// <summary>
        /// Unlike LoadFolder, this path is not filtered by excluded names or by file checks. Items
        /// are added here even when the image failed to load.
        /// </summary>
        public void AddImageItems(string path)
        {
            System.Drawing.Image image = null;
            CatalogScanner.TryLoadImage(out image, path);
            System.Windows.Forms.ToolStripMenuItem titleNewGalleryMenuItem = ServiceHolder063.cdd042628ddbe738e68d5f3bb04b3f150(CatalogScanner.GetFileStem(path), image);
            c228495c1e6cc60904e4e414af0be40d8.c377b1b8f3c1c28cfcc0d9a80458101e0(titleNewGalleryMenuItem, new System.EventHandler(OnOpenClick));
            c2f794bdf0960f7b61fb011e693837edf.c377b1b8f3c1c28cfcc0d9a80458101e0(titleNewGalleryMenuItem, path);
            ServiceHolder031.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(folderLabelMenu), titleNewGalleryMenuItem);
            System.Windows.Forms.ToolStripMenuItem pinItem = ServiceHolder063.cdd042628ddbe738e68d5f3bb04b3f150(CatalogScanner.GetFileStem(path), image);
            c228495c1e6cc60904e4e414af0be40d8.c377b1b8f3c1c28cfcc0d9a80458101e0(pinItem, new System.EventHandler(OnPinClick));
            c2f794bdf0960f7b61fb011e693837edf.c377b1b8f3c1c28cfcc0d9a80458101e0(pinItem, path);
            ServiceHolder031.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(titleLabelMenu), pinItem);
        }

        /// <summary>
        /// Only the first top-level entry that passes this check is searched. Inside it, only the
        /// first submenu whose text equals menuName (ignoring case) is searched. Each level returns
        /// once its first match is handled, even if no item was removed.
        /// </summary>
        private void RemoveMenuItem(string path, string menuName)
        {
            int menuIndex = 0;
            while (menuIndex < CountReader2.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder149.c377b1b8f3c1c28cfcc0d9a80458101e0(mainMenu)))
            {
                if (ServiceHolder115.cdd042628ddbe738e68d5f3bb04b3f150(ServiceHolder071.c377b1b8f3c1c28cfcc0d9a80458101e0(ProtectedHolder48.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder149.c377b1b8f3c1c28cfcc0d9a80458101e0(mainMenu), menuIndex)), ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(19249)))
                {
                    // An explicit cast throws InvalidCastException if the matched entry is not a
                    // ToolStripMenuItem.
                    System.Windows.Forms.ToolStripMenuItem menu = (System.Windows.Forms.ToolStripMenuItem)ProtectedHolder48.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder149.c377b1b8f3c1c28cfcc0d9a80458101e0(mainMenu), menuIndex);
                    int subIndex = 0;
                    while (subIndex < CountReader2.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(menu)))
                    {
                        if (StringMatcher.c377b1b8f3c1c28cfcc0d9a80458101e0(ServiceHolder071.c377b1b8f3c1c28cfcc0d9a80458101e0(ProtectedHolder48.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(menu), subIndex)), menuName, System.StringComparison.OrdinalIgnoreCase))
                        {
                            System.Windows.Forms.ToolStripMenuItem subMenu = (System.Windows.Forms.ToolStripMenuItem)ProtectedHolder48.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(menu), subIndex);
                            int itemIndex = 0;
                            while (itemIndex < CountReader2.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(subMenu)))
                            {
                                // Both sides go through EnsureTrailingSeparator, so a path with a
                                // trailing separator and one without it are normalized the same
                                // way before the comparison.
                                if (InstanceHolder095.c377b1b8f3c1c28cfcc0d9a80458101e0(EnsureTrailingSeparator(TextAccessor.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder145.c377b1b8f3c1c28cfcc0d9a80458101e0(ProtectedHolder48.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(subMenu), itemIndex)))), EnsureTrailingSeparator(path), System.StringComparison.OrdinalIgnoreCase))
                                {
                                    SelectionSetter.c377b1b8f3c1c28cfcc0d9a80458101e0(InstanceHolder089.c377b1b8f3c1c28cfcc0d9a80458101e0(subMenu), itemIndex);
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
