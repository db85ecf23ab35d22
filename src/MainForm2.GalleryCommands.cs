/*
 * Menu handlers that create named galleries and file titles or folders into them. A new gallery
 * name is stored in the saved locations setting as '|'-separated text and gets three menu items:
 * one under the main menu entry titled by string 19249, and one each in the title and folder
 * add-to-gallery submenus, whose clicks go to the two add handlers. Those handlers find the
 * matching gallery under that main menu entry by the clicked item's text, add a menu item for the
 * chosen path, label the matching panel control and append a CatalogScanner.ScanRecord. The
 * organise command brings an open BrowseForm to the front or opens a new one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using PictureBrowser;

namespace App
{
    public sealed partial class MainForm2 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Asks for a name and rejects blank names and names already saved before any menu is
        /// touched, so a name that fails a check changes neither the menus nor the settings.
        /// </summary>
        private void OnNewGalleryClick(object sender, EventArgs e) {
            var galleryName = "";
            if (InputDialog.ShowInputDialog(ResourceLookup.GetString(10424), ResourceLookup.GetString(10465), ref galleryName) == DialogResult.Cancel)
            {
                return;
            }

            // '|' separates names in the saved locations text, so it is replaced with '_';
            // otherwise "A|B" would be read back as two galleries.
            galleryName = StringReplace.Invoke(galleryName, '|', '_');

            // The check runs after the replacement, so the name tested is the one that would be
            // stored.
            if (IsBlankPath(galleryName)) {
                return;
            }

            var saved = SettingsLocations.Invoke(SettingsDefault.Invoke());
            // The saved text is split again on each call, and RemoveEmptyEntries skips empty
            // pieces such as those left by doubled or trailing separators.
            var names = StringSplit.Invoke(saved, new[] { '|' } , System.StringSplitOptions.RemoveEmptyEntries);
            // Letter case is ignored, as the gallery menus are searched by name ignoring case, so
            // a name differing only in letter case is not added again.
            if (System.Array.FindIndex(names, name => string.Equals(name, galleryName, System.StringComparison.OrdinalIgnoreCase)) != -1) { return; }

            var galleryItem = NewToolStripMenuItem.Invoke(galleryName);

            // Finds the top-level menu entry whose text matches string 19249; if none matches, the
            // gallery gets no item there but is still added to both submenus and saved.
            int i = 0;
            while (i < CollectionCount.Invoke(ToolStripItems.Invoke(mainMenu))) {
                if (StringCompareEqual.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(mainMenu), i)), ResourceLookup.GetString(19249))) {
                    System.Windows.Forms.ToolStripMenuItem parent = (System.Windows.Forms.ToolStripMenuItem) ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(mainMenu), i);
                    ToolStripItemCollectionAdd.Invoke(ToolStripMenuItemDropDownItems.Invoke(parent), galleryItem);
                    break;
                }

                i++;
            }

            System.Windows.Forms.ToolStripMenuItem titleAddItem = NewToolStripMenuItem.Invoke(galleryName);
            AddClickHandler.Invoke(titleAddItem, OnAddTitleToGalleryClick);
            // Inserting at Count - 3 places the item ahead of the last three entries of the
            // submenu, so those entries stay at the bottom; with five entries it goes at index 2.
            ToolStripItemCollectionInsert.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleAddToGalleryMenu), CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(titleAddToGalleryMenu)) - 3, titleAddItem);

            System.Windows.Forms.ToolStripMenuItem folderAddItem = NewToolStripMenuItem.Invoke(galleryName);
            AddClickHandler.Invoke(folderAddItem, OnAddFolderToGalleryClick);
            // The same name is added to a second submenu, whose clicks go to OnAddFolderToGalleryClick
            // instead.
            ToolStripItemCollectionInsert.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderAddToGalleryMenu), CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(folderAddToGalleryMenu)) - 3, folderAddItem);

            var settings = SettingsDefault.Invoke();
            // The new name and string 1807 are appended to the existing text and saved at once, so
            // the gallery is kept even if no later command runs.
            SetSettingsLocations.Invoke(settings, StringConcat.Invoke(SettingsLocations.Invoke(settings), galleryName, ResourceLookup.GetString(1807)));
            SettingsSave.Invoke(SettingsDefault.Invoke());
        }

        private void OnOrganiseGalleriesClick(object sender, EventArgs e) {
            // The enumerator is driven by hand so the finally block can dispose it, as a foreach
            // would, even when the early return leaves the loop.
            System.Collections.IEnumerator forms = EnumerableGetEnumerator.Invoke(ApplicationOpenForms.Invoke());
            try {
                while (EnumeratorMoveNext.Invoke(forms)) {
                    var form = (System.Windows.Forms.Form) EnumeratorCurrent.Invoke(forms);
                    if (form is BrowseForm) {
                        ControlBringToFront.Invoke((BrowseForm) form);
                        return;
                    }
                }
            } finally {
                var disposable = forms as System.IDisposable;
                if (disposable != null) { DisposableDispose.Invoke(disposable); }
            }

            var browseForm = new BrowseForm();
            ControlShow.Invoke(browseForm);
        }


        /// <summary>
        /// Handles a click on a gallery name in the title add-to-gallery submenu: the clicked
        /// item's text names the gallery, and the title context menu's Tag holds the title's path.
        /// </summary>
        private void OnAddTitleToGalleryClick(object sender, EventArgs e) {
            var path = ConversionsToString.Invoke(ControlTag.Invoke(titleContextMenu));

            // FindEntry looks the path up in entries2; the entry's Name, FirstIndex and LastIndex
            // feed the menu text and the scan record.
            var entry = FindEntry(ref entries2, path);

            var newItem = NewToolStripMenuItem.Invoke();
            SetToolStripItemTag.Invoke(newItem, ControlTag.Invoke(titleContextMenu));
            // The text is the part after the last backslash, e.g. "C:\Pics\Holiday" gives
            // "Holiday"; with no backslash LastIndexOf returns -1 and the whole name is kept.
            SetToolStripItemText.Invoke(newItem, StringSubstring.Invoke(entry.Name, StringLastIndexOf.Invoke(entry.Name, '\\') + 1));
            AddClickHandler.Invoke(newItem, ShowGalleryFolderPage);

            System.Windows.Forms.ToolStripMenuItem openMenu = null;

            // The same lookup of the entry titled by string 19249 as in OnNewGalleryClick; if it
            // is missing, nothing is added and no record is written.
            int i = 0;
            while (i < CollectionCount.Invoke(ToolStripItems.Invoke(mainMenu))) {
                if (StringCompareEqual.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(mainMenu), i)), ResourceLookup.GetString(19249))) {
                    openMenu = (System.Windows.Forms.ToolStripMenuItem) ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(mainMenu), i);
                    break;
                }
                i++;
            }

            if (openMenu == null) {
                return;
            }

            System.Windows.Forms.ToolStripMenuItem targetMenu = null;

            // The gallery submenu is matched to the clicked item's text ignoring case, the same
            // rule OnNewGalleryClick uses against duplicate names.
            i = 0;
            while (i < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(openMenu))) {
                if (StringEquals.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(openMenu), i)), ToolStripItemText.Invoke((System.Windows.Forms.ToolStripMenuItem)sender), System.StringComparison.OrdinalIgnoreCase)) {
                    targetMenu = (System.Windows.Forms.ToolStripMenuItem) ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(openMenu), i);
                    break;
                }
                i++;
            }

            if (targetMenu == null) {
                return;
            }

            // Duplicates are judged by exact display text, so a second title whose path ends in
            // the same segment, even from another folder, is not added and gets no record.
            for (i = 0; i < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(targetMenu)); i++) {
                if (StringEqualsOperator.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(targetMenu), i)), ToolStripItemText.Invoke(newItem))) {
                    return;
                }
            }

            ToolStripItemCollectionAdd.Invoke(ToolStripMenuItemDropDownItems.Invoke(targetMenu), newItem);

            // DoEvents runs once for each control scanned, letting the window process messages
            // during a long panel; the first control whose Tag equals the path, ignoring case,
            // gets label text 19270.
            for (i = 0; i < CollectionCount.Invoke(ControlControls.Invoke(leftPanel)); i++) {
                ApplicationDoEvents.Invoke();
                if (ControlTag.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(leftPanel), i)) != null) {
                    var control = ControlCollectionItem.Invoke(ControlControls.Invoke(leftPanel), i);
                    if (StringEquals.Invoke(ConversionsToString.Invoke(ControlTag.Invoke(control)), path, System.StringComparison.OrdinalIgnoreCase)) {
                        ShowTitleLabel((PageControl) control, ResourceLookup.GetString(19270));

                        break;
                    }
                }
            }

            var driveName = "";
            // The first three characters of the entry name, such as "C:\" for "C:\Pics\Holiday",
            // are matched against each drive code; with no match the record's Name stays empty.
            for (i = 0; i < ListCount.Invoke(CatalogScanner.DriveEntries); i++) {
                var drive = ListItem.Invoke(CatalogScanner.DriveEntries, i);
                if (StringEquals.Invoke(drive.Code, StringSubstring.Invoke(entry.Name, 0, 3), System.StringComparison.OrdinalIgnoreCase)) {
                    var match = ListItem.Invoke(CatalogScanner.DriveEntries, i);
                    driveName = match.Name;

                    break;
                }
            }

            // The record stores the title path as Code, the drive's name, the entry's first and
            // last indexes as Position and Size, and the gallery's menu text as Path, tying the
            // title to that gallery.
            var record = new CatalogScanner.ScanRecord {
                IsAvailable = true,
                Code = entry.Name,
                Name = driveName,
                IsPrimary = true,
                Position = entry.FirstIndex,
                Size = entry.LastIndex,
                Path = ToolStripItemText.Invoke(targetMenu)
            };

            ListAdd.Invoke(CatalogScanner.ScanRecords, record);
        }

        /// <summary>
        /// Same flow as OnAddTitleToGalleryClick, but it starts from the other context menu and
        /// updates the right panel. It records a non-primary entry with no page or offset.
        /// </summary>
        private void OnAddFolderToGalleryClick(object sender, EventArgs e) {
            // The Tag holds the folder path; it becomes both the new item's Tag and the record's
            // Code.
            var path = ConversionsToString.Invoke(ControlTag.Invoke(galleryFolderContextMenu));

            var newItem = NewToolStripMenuItem.Invoke();
            var relative = GetRelativePath(path);
            // Every occurrence of the relative path with its trailing separator is removed,
            // leaving the part of the path that follows it.
            var target = StringReplace.Invoke(path, EnsureTrailingSeparator(relative), "");

            // When string 1586 occurs in the rest, target keeps the relative prefix plus the text
            // before its first occurrence; otherwise the full path is used.
            if (StringContains.Invoke(target, ResourceLookup.GetString(1586))) {
                target = StringConcat.Invoke(EnsureTrailingSeparator(relative), StringSubstring.Invoke(target, 0, StringIndexOf.Invoke(target, ResourceLookup.GetString(1586))));
            } else {
                target = path;
            }

            // The display text joins the last segment of the relative path, string 10344 and the
            // part of target after the last occurrence of string 1586, or the whole target when it
            // has none.
            SetToolStripItemText.Invoke(newItem, StringConcat.Invoke(StringSubstring.Invoke(relative, StringLastIndexOf.Invoke(relative, '\\') + 1), ResourceLookup.GetString(10344), StringSubstring.Invoke(target, StringLastIndexOf.Invoke(target, ResourceLookup.GetString(1586)) + 1)));
            // Clicks on this item go to OnMenuItemClick, not to ShowGalleryFolderPage as in the
            // title handler.
            AddClickHandler.Invoke(newItem, OnMenuItemClick);
            SetToolStripItemTag.Invoke(newItem, ControlTag.Invoke(galleryFolderContextMenu));

            System.Windows.Forms.ToolStripMenuItem openMenu = null;
            for (var i = 0; i < CollectionCount.Invoke(ToolStripItems.Invoke(mainMenu)); i++) {
                if (StringCompareEqual.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(mainMenu), i)), ResourceLookup.GetString(19249))) {
                    openMenu = (System.Windows.Forms.ToolStripMenuItem) ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(mainMenu), i);
                    break;
                }
            }

            if (openMenu == null) {
                return;
            }

            System.Windows.Forms.ToolStripMenuItem targetMenu = null;
            for (var i = 0; i < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(openMenu)); i++) {
                if (StringEquals.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(openMenu), i)), ToolStripItemText.Invoke((System.Windows.Forms.ToolStripMenuItem) sender), System.StringComparison.OrdinalIgnoreCase)) {
                    targetMenu = (System.Windows.Forms.ToolStripMenuItem) ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(openMenu), i);
                    break;
                }
            }

            if (targetMenu == null) {
                return;
            }

            // As in the title handler, an item with the same display text ends the handler before
            // the item or a record is added.
            for (var i = 0; i < CollectionCount.Invoke(ToolStripMenuItemDropDownItems.Invoke(targetMenu)); i++) {
                if (StringEqualsOperator.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripMenuItemDropDownItems.Invoke(targetMenu), i)), ToolStripItemText.Invoke(newItem))) {
                    return;
                }
            }

            ToolStripItemCollectionAdd.Invoke(ToolStripMenuItemDropDownItems.Invoke(targetMenu), newItem);

            // The right panel is scanned the same way, but the matching control is cast to
            // EntryControl and labelled through ShowGalleryFolderLabel.
            for (var i = 0; i < CollectionCount.Invoke(ControlControls.Invoke(rightPanel)); i++) {
                ApplicationDoEvents.Invoke();

                if (ControlTag.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(rightPanel), i)) != null) {
                    var control = ControlCollectionItem.Invoke(ControlControls.Invoke(rightPanel), i);
                    if (StringEquals.Invoke(ConversionsToString.Invoke(ControlTag.Invoke(control)), path, System.StringComparison.OrdinalIgnoreCase)) {
                        ShowGalleryFolderLabel((EntryControl) control, ResourceLookup.GetString(19270));

                        break;
                    }
                }
            }

            var driveName = "";
            for (var i = 0; i < ListCount.Invoke(CatalogScanner.DriveEntries); i++) {
                var drive = ListItem.Invoke(CatalogScanner.DriveEntries, i);
                // Here the drive code is matched against the folder path itself rather than
                // against an entry name.
                if (StringEquals.Invoke(drive.Code, StringSubstring.Invoke(path, 0, 3), System.StringComparison.OrdinalIgnoreCase)) {
                    var match = ListItem.Invoke(CatalogScanner.DriveEntries, i);
                    driveName = match.Name;
                    break;
                }
            }

            // Path holds the gallery's menu text, as in the title handler.
            var record = new CatalogScanner.ScanRecord {
                IsAvailable = true,
                Code = path,
                Name = driveName,
                IsPrimary = false,
                Path = ToolStripItemText.Invoke(targetMenu)
            };

            // The record is appended only after the menu item, so a duplicate item or a missing
            // gallery leaves ScanRecords unchanged.
            ListAdd.Invoke(CatalogScanner.ScanRecords, record);
        }

    }
}
