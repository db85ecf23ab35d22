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
        private void OnNewGalleryClick(object sender, EventArgs e) {
            var galleryName = "";
            if (InputDialog.ShowInputDialog(ResourceLookup.GetString(10424), ResourceLookup.GetString(10465), ref galleryName) == DialogResult.Cancel)
            {
                return;
            }

            // '|' is the separator the saved gallery list is split on below, so it must not
            // survive inside a new name; this call is given '|' and '_'.
            galleryName = InstanceHolder105.Invoke(galleryName, '|', '_');

            if (IsBlankPath(galleryName)) {
                return;
            }

            var saved = InstanceHolder010.Invoke(AppHost.Run());
            var names = ProtectedHolder70.Invoke(saved, new[] { '|' } , System.StringSplitOptions.RemoveEmptyEntries);
            // Letter case is ignored, as the gallery menus are searched by name ignoring case, so
            // a name differing only in letter case is not added again.
            if (System.Array.FindIndex(names, name => string.Equals(name, galleryName, System.StringComparison.OrdinalIgnoreCase)) != -1) { return; }

            var galleryItem = MenuItemFactory.Run(galleryName);

            int i = 0;
            while (i < CountReader2.Invoke(InstanceHolder149.Invoke(mainMenu))) {
                if (ServiceHolder115.Run(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder149.Invoke(mainMenu), i)), ResourceLookup.GetString(19249))) {
                    System.Windows.Forms.ToolStripMenuItem parent = (System.Windows.Forms.ToolStripMenuItem) ProtectedHolder48.Invoke(InstanceHolder149.Invoke(mainMenu), i);
                    ServiceHolder031.Invoke(InstanceHolder089.Invoke(parent), galleryItem);
                    break;
                }

                i++;
            }

            System.Windows.Forms.ToolStripMenuItem titleAddItem = MenuItemFactory.Run(galleryName);
            ClickBinder.Invoke(titleAddItem, OnAddTitleToGalleryClick);
            // The position is three less than the item count, so the last three entries of the
            // submenu always stay below the new gallery.
            ItemMover.Invoke(InstanceHolder089.Invoke(titleAddToGalleryMenu), CountReader2.Invoke(InstanceHolder089.Invoke(titleAddToGalleryMenu)) - 3, titleAddItem);

            System.Windows.Forms.ToolStripMenuItem folderAddItem = MenuItemFactory.Run(galleryName);
            ClickBinder.Invoke(folderAddItem, OnAddFolderToGalleryClick);
            // The same name is added to a second submenu, whose clicks go to OnAddFolderToGalleryClick
            // instead.
            ItemMover.Invoke(InstanceHolder089.Invoke(folderAddToGalleryMenu), CountReader2.Invoke(InstanceHolder089.Invoke(folderAddToGalleryMenu)) - 3, folderAddItem);

            var settings = AppHost.Run();
            // Settings are read again here and then written, so the change is built on their
            // current value rather than on the copy split above.
            ServiceHolder060.Invoke(settings, InstanceHolder109.Run(InstanceHolder010.Invoke(settings), galleryName, ResourceLookup.GetString(1807)));
            InstanceHolder086.Invoke(AppHost.Run());
        }

        private void OnOrganiseGalleriesClick(object sender, EventArgs e) {
            // Looks for an existing BrowseForm among the open forms, so that a second window is
            // never created while one is open.
            System.Collections.IEnumerator forms = Enumerators.Invoke(InternalHolder115.Run());
            try {
                while (EnumeratorMoveNextChecker.Invoke(forms)) {
                    var form = (System.Windows.Forms.Form) EnumeratorCurrent.Invoke(forms);
                    if (form is BrowseForm) {
                        ServiceHolder090.Invoke((BrowseForm) form);
                        return;
                    }
                }
            } finally {
                var disposable = forms as System.IDisposable;
                if (disposable != null) { ContainerDisposer.Invoke(disposable); }
            }

            var browseForm = new BrowseForm();
            AppRunner.Invoke(browseForm);
        }


        /// <summary>
        /// Files the picture named by the folder menu's tag into the gallery whose name matches the
        /// clicked item's text.
        /// </summary>
        private void OnAddTitleToGalleryClick(object sender, EventArgs e) {
            var path = TextAccessor.Invoke(TagAccessor.Invoke(titleContextMenu));

            var entry = FindEntry(ref entries2, path);

            var newItem = ItemFactory.Run();
            TagSetter.Invoke(newItem, TagAccessor.Invoke(titleContextMenu));
            // The item shows only the part of the name after the last '\\'. For example,
            // "C:\Pics\cat.jpg" gives "cat.jpg"; with no '\\' the start is -1 + 1 = 0 and the
            // whole name is kept.
            InstanceHolder120.Invoke(newItem, ProtectedHolder88.Invoke(entry.Name, ServiceHolder051.Invoke(entry.Name, '\\') + 1));
            ClickBinder.Invoke(newItem, ShowGalleryFolderPage);

            System.Windows.Forms.ToolStripMenuItem openMenu = null;

            int i = 0;
            while (i < CountReader2.Invoke(InstanceHolder149.Invoke(mainMenu))) {
                if (ServiceHolder115.Run(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder149.Invoke(mainMenu), i)), ResourceLookup.GetString(19249))) {
                    openMenu = (System.Windows.Forms.ToolStripMenuItem) ProtectedHolder48.Invoke(InstanceHolder149.Invoke(mainMenu), i);
                    break;
                }
                i++;
            }

            // Without the top-level menu, or without a gallery matching the sender, nothing is
            // added and no catalog entry is recorded.
            if (openMenu == null) {
                return;
            }

            System.Windows.Forms.ToolStripMenuItem targetMenu = null;

            i = 0;
            while (i < CountReader2.Invoke(InstanceHolder089.Invoke(openMenu))) {
                if (StringMatcher.Invoke(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(openMenu), i)), ServiceHolder071.Invoke((System.Windows.Forms.ToolStripMenuItem)sender), System.StringComparison.OrdinalIgnoreCase)) {
                    targetMenu = (System.Windows.Forms.ToolStripMenuItem) ProtectedHolder48.Invoke(InstanceHolder089.Invoke(openMenu), i);
                    break;
                }
                i++;
            }

            if (targetMenu == null) {
                return;
            }

            // If the gallery already holds an item with this text, the method returns before
            // recording, so a placement is not cataloged twice.
            for (i = 0; i < CountReader2.Invoke(InstanceHolder089.Invoke(targetMenu)); i++) {
                if (InstanceHolder113.Invoke(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(targetMenu), i)), ServiceHolder071.Invoke(newItem))) {
                    return;
                }
            }

            ServiceHolder031.Invoke(InstanceHolder089.Invoke(targetMenu), newItem);

            // Only the first panel control whose tag text matches the path, ignoring case, is
            // updated.
            for (i = 0; i < CountReader2.Invoke(ServiceHolder075.Invoke(leftPanel)); i++) {
                InstanceHolder097.Run();
                if (TagAccessor.Invoke(ServiceHolder050.Invoke(ServiceHolder075.Invoke(leftPanel), i)) != null) {
                    var control = ServiceHolder050.Invoke(ServiceHolder075.Invoke(leftPanel), i);
                    if (StringMatcher.Invoke(TextAccessor.Invoke(TagAccessor.Invoke(control)), path, System.StringComparison.OrdinalIgnoreCase)) {
                        ShowTitleLabel((PageControl) control, ResourceLookup.GetString(19270));

                        break;
                    }
                }
            }

            var driveName = "";
            for (i = 0; i < ServiceHolder001.Invoke(CatalogScanner.DriveEntries); i++) {
                var drive = ShortcutAccessor.Invoke(CatalogScanner.DriveEntries, i);
                // The first three characters of the name are compared with each drive code, so the
                // name must be at least three long. If no drive matches, the name stays empty.
                if (StringMatcher.Invoke(drive.Code, ProtectedHolder20.Invoke(entry.Name, 0, 3), System.StringComparison.OrdinalIgnoreCase)) {
                    var match = ShortcutAccessor.Invoke(CatalogScanner.DriveEntries, i);
                    driveName = match.Name;

                    break;
                }
            }

            // Primary placement: the record keeps the entry's page number and offset, and Path
            // holds the gallery's menu text.
            var record = new CatalogScanner.ScanRecord {
                IsAvailable = true,
                Code = entry.Name,
                Name = driveName,
                IsPrimary = true,
                Position = entry.FirstIndex,
                Size = entry.LastIndex,
                Path = ServiceHolder071.Invoke(targetMenu)
            };

            InstanceHolder100.Invoke(CatalogScanner.ScanRecords, record);
        }

        /// <summary>
        /// Same flow as OnAddTitleToGalleryClick, but it starts from the other context menu and
        /// updates the right panel. It records a non-primary entry with no page or offset.
        /// </summary>
        private void OnAddFolderToGalleryClick(object sender, EventArgs e) {
            var path = TextAccessor.Invoke(TagAccessor.Invoke(galleryFolderContextMenu));

            var newItem = ItemFactory.Run();
            var relative = GetRelativePath(path);
            // target is the path with the relative part and its trailing separator removed.
            var target = StringRemover.Invoke(path, EnsureTrailingSeparator(relative), "");

            // If resource string 1586 occurs in target, target is cut just before it and the
            // relative part is put back in front. Otherwise the full path is used.
            if (ServiceHolder043.Invoke(target, ResourceLookup.GetString(1586))) {
                target = ServiceHolder117.Run(EnsureTrailingSeparator(relative), ProtectedHolder20.Invoke(target, 0, StringLocator.Invoke(target, ResourceLookup.GetString(1586))));
            } else {
                target = path;
            }

            // The item text is the last segment of the relative part, then resource string 10344,
            // then the portion of target that follows the 1586 marker.
            InstanceHolder120.Invoke(newItem, InstanceHolder109.Run(ProtectedHolder88.Invoke(relative, ServiceHolder051.Invoke(relative, '\\') + 1), ResourceLookup.GetString(10344), ProtectedHolder88.Invoke(target, StringIndexer.Invoke(target, ResourceLookup.GetString(1586)) + 1)));
            ClickBinder.Invoke(newItem, OnMenuItemClick);
            TagSetter.Invoke(newItem, TagAccessor.Invoke(galleryFolderContextMenu));

            System.Windows.Forms.ToolStripMenuItem openMenu = null;
            for (var i = 0; i < CountReader2.Invoke(InstanceHolder149.Invoke(mainMenu)); i++) {
                if (ServiceHolder115.Run(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder149.Invoke(mainMenu), i)), ResourceLookup.GetString(19249))) {
                    openMenu = (System.Windows.Forms.ToolStripMenuItem) ProtectedHolder48.Invoke(InstanceHolder149.Invoke(mainMenu), i);
                    break;
                }
            }

            if (openMenu == null) {
                return;
            }

            System.Windows.Forms.ToolStripMenuItem targetMenu = null;
            for (var i = 0; i < CountReader2.Invoke(InstanceHolder089.Invoke(openMenu)); i++) {
                if (StringMatcher.Invoke(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(openMenu), i)), ServiceHolder071.Invoke((System.Windows.Forms.ToolStripMenuItem) sender), System.StringComparison.OrdinalIgnoreCase)) {
                    targetMenu = (System.Windows.Forms.ToolStripMenuItem) ProtectedHolder48.Invoke(InstanceHolder089.Invoke(openMenu), i);
                    break;
                }
            }

            if (targetMenu == null) {
                return;
            }

            for (var i = 0; i < CountReader2.Invoke(InstanceHolder089.Invoke(targetMenu)); i++) {
                if (InstanceHolder113.Invoke(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder089.Invoke(targetMenu), i)), ServiceHolder071.Invoke(newItem))) {
                    return;
                }
            }

            ServiceHolder031.Invoke(InstanceHolder089.Invoke(targetMenu), newItem);

            for (var i = 0; i < CountReader2.Invoke(ServiceHolder075.Invoke(rightPanel)); i++) {
                InstanceHolder097.Run();

                if (TagAccessor.Invoke(ServiceHolder050.Invoke(ServiceHolder075.Invoke(rightPanel), i)) != null) {
                    var control = ServiceHolder050.Invoke(ServiceHolder075.Invoke(rightPanel), i);
                    if (StringMatcher.Invoke(TextAccessor.Invoke(TagAccessor.Invoke(control)), path, System.StringComparison.OrdinalIgnoreCase)) {
                        ShowGalleryFolderLabel((EntryControl) control, ResourceLookup.GetString(19270));

                        break;
                    }
                }
            }

            var driveName = "";
            for (var i = 0; i < ServiceHolder001.Invoke(CatalogScanner.DriveEntries); i++) {
                var drive = ShortcutAccessor.Invoke(CatalogScanner.DriveEntries, i);
                // The drive is matched on the first three characters of the path itself, so the
                // path must be at least three long.
                if (StringMatcher.Invoke(drive.Code, ProtectedHolder20.Invoke(path, 0, 3), System.StringComparison.OrdinalIgnoreCase)) {
                    var match = ShortcutAccessor.Invoke(CatalogScanner.DriveEntries, i);
                    driveName = match.Name;
                    break;
                }
            }

            var record = new CatalogScanner.ScanRecord {
                IsAvailable = true,
                Code = path,
                Name = driveName,
                IsPrimary = false,
                Path = ServiceHolder071.Invoke(targetMenu)
            };

            InstanceHolder100.Invoke(CatalogScanner.ScanRecords, record);
        }

    }
}
