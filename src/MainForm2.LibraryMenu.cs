/*
 * Builds the library menu at the front of the main menu strip, handles clicks on its items, and
 * provides the reset paths that take it down again. RebuildLibraryMenu picks one of two layouts
 * from SettingsNotTitlesOnlyView: a root item followed by BuildMenu's tree, or items for existing
 * folder entries labelled relative to a matching CatalogScanner.LibraryFolders entry. Either
 * layout ends with a separator and a clear item. RemoveLibraryMenu removes the old menu by title
 * before the new one is inserted at index 0. The folder scan pumps messages with
 * Application.DoEvents, so other UI handlers can run during it and set the flags the loop checks.
 * OnItemClicked routes a chosen Tag to ShowGalleryFolderPage or ShowTitlePage, and OnClearClicked
 * empties the panels and the history.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace App
{
    public sealed partial class MainForm2 : Form
    {
        private void RebuildLibraryMenu()
        {
            // Each folder entry adds at most one item, so entries.Count slots are enough. Unused
            // slots stay null and are skipped when found is copied into menuItems.
            ToolStripItem[] found = new ToolStripItem[entries.Count + 2];
            ToolStripItem[] subItems = new ToolStripItem[0];
            ToolStripItem[] menuItems = new ToolStripItem[0];
            int count = 0;
            string title = "";
            bool endsWithSeparator = false;
            // Any exception ends the rebuild silently, and steps already done, such as removing
            // the old menu, are not undone.
            try
            {
                // When the setting returns false, the menu is a root item with an empty Tag, a
                // separator and BuildMenu's items for the root path. Otherwise it lists folder
                // entries one by one.
                if (!SettingsNotTitlesOnlyView.Invoke())
                {
                    List<ToolStripItem> list = new List<ToolStripItem>();
                    ToolStripMenuItem rootItem = new ToolStripMenuItem();
                    rootItem.Text = ResourceLookup.GetString(19295);
                    rootItem.Tag = "";
                    rootItem.Click += new EventHandler(OnItemClicked);
                    list.Add(rootItem);
                    list.Add(new ToolStripSeparator());
                    // BuildMenu fills subItems through ref. If it adds nothing and no other item
                    // follows, the list ends in the separator above, which sets endsWithSeparator.
                    BuildMenu(ref subItems, "");
                    // The slots added by this resize stay null. They reach menuItems through
                    // AddRange and are trimmed by the loop further down.
                    Array.Resize(ref subItems, subItems.Length + list.Count);
                    list.AddRange(subItems);
                    menuItems = list.ToArray();
                    title = ResourceLookup.GetString(19334);
                }
                else
                {
                    int index = 0;
                    while (index < entries.Count)
                    {
                        // DoEvents keeps the form responsive on long lists and lets other handlers
                        // run mid-scan. A break on any of the three flags keeps the items found so
                        // far, and they still become the menu.
                        Application.DoEvents();
                        if (cancelRequested || listBuildingStopped || scanAborted)
                        {
                            break;
                        }
                        ImageEntry entry = entries[index];
                        // Entries whose Name is not an existing directory are skipped without an
                        // item.
                        if (Directory.Exists(entry.Name))
                        {
                            string suffix = "";
                            // Compares this entry's last path segment with every other entry. When
                            // two folders share a name, such as C:\Pics\Cats and D:\Old\Cats, each
                            // gets a suffix built around its first two characters (C: or D:), so
                            // the labels differ.
                            foreach (ImageEntry other in entries)
                            {
                                Application.DoEvents();
                                ImageEntry current = entries[index];
                                string path = current.Name;
                                if (path != other.Name)
                                {
                                    if (path.Substring(path.LastIndexOf('\\') + 1) == other.Name.Substring(other.Name.LastIndexOf('\\') + 1))
                                    {
                                        suffix = string.Concat(ResourceLookup.GetString(19281), path.Substring(0, 2), ResourceLookup.GetString(19292));
                                    }
                                }
                            }
                            ImageEntry folderEntry = entries[index];
                            BuildMenu(ref subItems, folderEntry.Name);
                            // CompareItems orders the children naturally by text.
                            Array.Sort(subItems, new Comparison<ToolStripItem>(CompareItems));
                            string text = "";
                            // The label comes from a library folder whose Code is a
                            // case-insensitive prefix of the entry. With Code C:\Pics and entry
                            // C:\Pics\Cats, the text starts as \Cats, then the text of resource
                            // 1586 is removed and the suffix appended. If several folders match,
                            // the last one in LibraryFolders wins.
                            foreach (CatalogScanner.DriveEntry favorite in CatalogScanner.LibraryFolders)
                            {
                                ImageEntry candidate = entries[index];
                                if (EnsureTrailingSeparator(candidate.Name).StartsWith(EnsureTrailingSeparator(favorite.Code), StringComparison.OrdinalIgnoreCase))
                                {
                                    ImageEntry matched = entries[index];
                                    // If no favourite matches, text stays empty and the entry is
                                    // dropped below.
                                    text = string.Concat(matched.Name.Replace(favorite.Code, "").Replace(ResourceLookup.GetString(1586), ""), suffix);
                                }
                            }
                            // A folder with no children gets a plain item. Both kinds carry an
                            // empty 16x16 image.
                            ToolStripMenuItem item = subItems.Length > 0
                                ? new ToolStripMenuItem(text, new Bitmap(16, 16), subItems)
                                : new ToolStripMenuItem(text, new Bitmap(16, 16));
                            ImageEntry tagged = entries[index];
                            item.Tag = tagged.Name;
                            item.Click += new EventHandler(OnItemClicked);
                            if (item.Text != "")
                            {
                                found[count] = item;
                                count = count + 1;
                            }
                        }
                        index = index + 1;
                    }
                    // Clears a slot whose text equals the slot right before it, ignoring case.
                    // Only neighbours are compared, so duplicates that are not adjacent in entries
                    // order both stay, and a slot after a cleared one is compared with null and
                    // kept.
                    for (int s = 1; s < found.Length; s++)
                    {
                        if (found[s] != null && found[s - 1] != null)
                        {
                            if (string.Equals(found[s].Text, found[s - 1].Text, StringComparison.OrdinalIgnoreCase))
                            {
                                Array.Clear(found, s, 1);
                            }
                        }
                    }
                    // Copies the surviving items in order, growing menuItems by one slot per item.
                    for (int t = 0; t < found.Length; t++)
                    {
                        if (found[t] != null)
                        {
                            Array.Resize(ref menuItems, menuItems.Length + 1);
                            menuItems[menuItems.Length - 1] = found[t];
                        }
                    }
                    title = ResourceLookup.GetString(19349);
                }
                // Trailing null slots are trimmed here. An empty array, when no folder entry
                // yields an item, is left as it is and gets the separator and clear item below.
                while (menuItems.Length > 0 && menuItems[menuItems.Length - 1] == null)
                {
                    Array.Resize(ref menuItems, menuItems.Length - 1);
                }
                // A list that already ends in a separator gets no second one. The flag also opens
                // the first item at the end.
                if (menuItems.Length > 0 && menuItems[menuItems.Length - 1] is ToolStripSeparator)
                {
                    endsWithSeparator = true;
                }
                else
                {
                    Array.Resize(ref menuItems, menuItems.Length + 1);
                    menuItems[menuItems.Length - 1] = new ToolStripSeparator();
                }
                ToolStripMenuItem clearMenuEntry = new ToolStripMenuItem();
                clearMenuEntry.Text = ResourceLookup.GetString(19372);
                clearMenuEntry.Click += new EventHandler(OnClearClicked);
                Array.Resize(ref menuItems, menuItems.Length + 1);
                menuItems[menuItems.Length - 1] = clearMenuEntry;
                // Removes any previous library menu before the new one is inserted, so repeated
                // rebuilds do not stack menus.
                RemoveLibraryMenu();
                // menuItems holds at least the clear item by now, so the insert below runs on
                // every rebuild that gets this far.
                ToolStripMenuItem libraryMenu = new ToolStripMenuItem(title, null, menuItems);
                titlesMenuItem.HideDropDown();
                galleriesMenuItem.HideDropDown();
                if (menuItems.Length > 0)
                {
                    mainMenu.Items.Insert(0, libraryMenu);
                }
                titlesMenuItem.Text = ResourceLookup.GetString(19383);
                if (endsWithSeparator && menuItems.Length > 0)
                {
                    OnItemClicked(menuItems[0], new EventArgs());
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Comparison for Array.Sort. StrCmpLogicalW compares digit runs by numeric value, so Vol 2
        /// sorts before Vol 10. If either argument is null, first is reported as smaller.
        /// </summary>
        public static int CompareItems(ToolStripItem first, ToolStripItem second)
        {
            if (first == null || second == null)
            {
                return -1;
            }
            return StrCmpLogicalW(first.Text, second.Text);
        }

        /// <summary>
        /// Finds the first top-level item whose text equals either layout's title (resources 19334
        /// and 19349), empties its drop-down and removes it. Any later match is left in place.
        /// </summary>
        private void RemoveLibraryMenu()
        {
            int index = 0;
            while (index < mainMenu.Items.Count)
            {
                if (mainMenu.Items[index].Text == ResourceLookup.GetString(19334) || mainMenu.Items[index].Text == ResourceLookup.GetString(19349))
                {
                    ToolStripMenuItem item = mainMenu.Items[index] as ToolStripMenuItem;
                    if (item.DropDownItems != null)
                    {
                        item.DropDownItems.Clear();
                    }
                    mainMenu.Items.RemoveAt(index);
                    return;
                }
                index++;
            }
        }

        /// <summary>
        /// Same pattern as RemoveLibraryMenu, for the item titled with resource 19249.
        /// </summary>
        private void RemoveGalleriesMenu()
        {
            int index = 0;
            while (index < mainMenu.Items.Count)
            {
                if (mainMenu.Items[index].Text == ResourceLookup.GetString(19249))
                {
                    ToolStripMenuItem item = mainMenu.Items[index] as ToolStripMenuItem;
                    if (item.DropDownItems != null)
                    {
                        item.DropDownItems.Clear();
                    }
                    mainMenu.Items.RemoveAt(index);
                    return;
                }
                index++;
            }
        }

        /// <summary>
        /// Setting either flag stops a running RebuildLibraryMenu scan at its next check.
        /// </summary>
        public void RefreshMenu()
        {
            // The stop-list-building check takes precedence when both are checked, and neither
            // flag is cleared here.
            if (stopListBuildingMenuItem.Checked)
            {
                listBuildingStopped = true;
            }
            else if (stopScanMenuItem.Checked)
            {
                scanAborted = true;
            }
            SetStatusMessage(ResourceLookup.GetString(19400), NewPictureBox.Invoke());
            RemoveLibraryMenu();
            RemoveGalleriesMenu();
            // With both menus removed, index 0 holds whatever item now leads the strip, and its
            // text is reset. This needs mainMenu to keep at least one item.
            mainMenu.Items[0].Text = ResourceLookup.GetString(14951);
            ClearTitlePanel(true);
            ClearGalleryFolderPanel(true);
            ClearPicturePanel(true);
            // The leave and splitter handlers are called directly with null event args.
            OnLeftPanelLeave(leftPanel, null);
            OnRightPanelLeave(rightPanel, null);
            OnThumbnailPanelLeave(thumbnailPanel, null);
            OnSplitterMoved(splitContainer, null);
            // Only filePaths, entries2 and galleryFolderEntries are cleared. The entries list that
            // RebuildLibraryMenu reads is kept.
            filePaths.Clear();
            entries2.Clear();
            galleryFolderEntries.Clear();
        }

        /// <summary>
        /// Handler for the clear item at the end of the library menu. It resets the panels, status,
        /// checks and both history drop-downs but leaves the library menu in place.
        /// </summary>
        private void OnClearClicked(object sender, EventArgs e)
        {
            ClearTitlePanel(true);
            ClearGalleryFolderPanel(true);
            ClearPicturePanel(true);
            SetStatusMessage("", NewPictureBox.Invoke());
            ClearMenuChecks();
            historyBackMenu.Items.Clear();
            historyForwardMenu.Items.Clear();
            UpdateRemoveButtons();
            thumbnailPanelActive = false;
            leftPanelActive = false;
            rightPanelActive = false;
            OnLeftPanelLeave(leftPanel, null);
            OnRightPanelLeave(rightPanel, null);
            OnThumbnailPanelLeave(thumbnailPanel, null);
        }

        /// <summary>
        /// Runs for library item clicks and for the rebuild's automatic open of menuItems[0], so
        /// sender must be a ToolStripMenuItem. After a rebuild, mainMenu.Items[0] is the library
        /// menu, so its drop-down closes first.
        /// </summary>
        private void OnItemClicked(object sender, EventArgs e)
        {
            SetStatusMessage("", NewPictureBox.Invoke());
            ((ToolStripMenuItem)mainMenu.Items[0]).HideDropDown();
            // Items without a Tag do nothing beyond clearing the status. The root and folder items
            // built above always carry one.
            if (((ToolStripMenuItem)sender).Tag != null)
            {
                if (!SettingsNotTitlesOnlyView.Invoke())
                {
                    // In this mode every item except the root goes to ShowGalleryFolderPage. The root
                    // falls through and renders with its empty Tag.
                    if (((ToolStripMenuItem)sender).Text != ResourceLookup.GetString(19295))
                    {
                        ShowGalleryFolderPage(sender, e);
                        return;
                    }
                }
                // Checks the menu entry for this Tag and shows its title page. The Tag is the
                // folder path, or empty for the root.
                ClearMenuChecks();
                SetMenuItemChecked(true, ((ToolStripMenuItem)sender).Tag.ToString());
                ShowTitlePage(((ToolStripMenuItem)sender).Tag.ToString(), "");
            }
        }
    }
}
