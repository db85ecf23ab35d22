/*
 * Marks one selected item per panel with an overlay label named by key 7460 that shows
 * selectionMarkPicture. It also attaches labels to tiles, named by key 7469 or 7476, that show an
 * image for a path or galleryMarkPicture. Each Select method first returns when its target has no
 * image. It then selects the target, clears key 7460 from the other items in that target's panel,
 * and builds and attaches a fresh label. The Show methods either drop the key-7469 overlay for a
 * blank path or build a replacement label from the path. All five methods build their labels
 * inside try blocks with empty catches, so a failed build leaves the target without the new label.
 */
namespace App {
    public sealed partial class MainForm2 : System.Windows.Forms.Form {

        /// <summary>
        /// Runs only when tile has an image. Every item in leftPanel first loses its key-7460 child,
        /// then tile gets a fresh one, so at most one item holds it.
        /// </summary>
        private void SelectTitleTile(PageControl tile) {
            // A tile without an image is not selected, and the marks already on the other tiles
            // stay in place.
            if ((tile.GetImage() != null)) {
                App.ControlSelect.Invoke(tile);
                // count is read once, before the loop, and the loop indexes up to that value.
                int count = App.CollectionCount.Invoke(App.ControlControls.Invoke(this.leftPanel));
                int index = 0;
                // Every child of leftPanel must be a PageControl. Any other type makes the cast
                // throw outside the try below. An empty panel (count = 0) skips the loop.
                while ((index < count)) {
                    // DoEvents lets the form handle pending window messages between removals, once
                    // for each child.
                    App.ApplicationDoEvents.Invoke();
                    ((PageControl)(App.ControlCollectionItem.Invoke(App.ControlControls.Invoke(this.leftPanel), index))).RemoveOverlay(App.ResourceLookup.GetString(7460));
                    index = (index + 1);
                }
                // Checked again because ControlSelect and the removal loop run between the first
                // check and here.
                if ((tile.GetImage() != null)) {
                    // The label is created outside the try, so only the configuration steps below
                    // fall under the empty catch.
                    System.Windows.Forms.Label label = App.NewLabel.Invoke();
                    // Any failure while building the label is swallowed, and tile is then left with
                    // no key-7460 child.
                    try {
                        // Naming the label with key 7460 is what lets the removal loop on a later
                        // call find it and take it off.
                        App.SetControlName.Invoke(label, App.ResourceLookup.GetString(7460));
                        App.SetControlBackColor.Invoke(label, App.ColorTransparent.Invoke());
                        App.SetLabelAutoSize.Invoke(label, false);
                        App.SetLabelImage.Invoke(label, App.PictureBoxImage.Invoke(this.selectionMarkPicture));
                        App.SetControlSize.Invoke(label, App.ControlSize.Invoke(this.selectionMarkPicture));
                        // The tip is string 22689 followed by the tile's text. A tile whose text
                        // is "Intro" gets that prefix with "Intro" appended.
                        App.ToolTipSetToolTip.Invoke(this.HoverTips, label, App.StringConcat.Invoke(App.ResourceLookup.GetString(22689), App.ControlText.Invoke(tile)));
                        // AddOverlay is the last step, so a throw in any setter above means the
                        // label is never attached.
                        tile.AddOverlay(label);
                    }
                    catch {
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as SelectTitleTile, but over rightPanel, whose children must all be
        /// EntryControl. The tip is a fixed string rather than one built from tile.
        /// </summary>
        private void SelectGalleryFolderTile(EntryControl tile) {
            if ((tile.GetImage() != null)) {
                App.ControlSelect.Invoke(tile);
                // Unlike the cast in SelectTitleTile, this cast is to EntryControl, and it throws
                // outside the try for any other child type.
                int count = App.CollectionCount.Invoke(App.ControlControls.Invoke(this.rightPanel));
                int index = 0;
                while ((index < count)) {
                    App.ApplicationDoEvents.Invoke();
                    ((EntryControl)(App.ControlCollectionItem.Invoke(App.ControlControls.Invoke(this.rightPanel), index))).RemoveOverlay(App.ResourceLookup.GetString(7460));
                    index = (index + 1);
                }
                // Checked again for the same reason as in SelectTitleTile.
                if ((tile.GetImage() != null)) {
                    System.Windows.Forms.Label label = App.NewLabel.Invoke();
                    try {
                        App.SetControlName.Invoke(label, App.ResourceLookup.GetString(7460));
                        App.SetControlBackColor.Invoke(label, App.ColorTransparent.Invoke());
                        App.SetLabelAutoSize.Invoke(label, false);
                        App.SetLabelImage.Invoke(label, App.PictureBoxImage.Invoke(this.selectionMarkPicture));
                        App.SetControlSize.Invoke(label, App.ControlSize.Invoke(this.selectionMarkPicture));
                        // The tip text is fixed, so every entry tile shows the same hint.
                        App.ToolTipSetToolTip.Invoke(this.HoverTips, label, App.ResourceLookup.GetString(22708));
                        tile.AddOverlay(label);
                    }
                    catch {
                    }
                }
            }
        }

        /// <summary>
        /// The scan stops at the first thumbnail whose children include key 7460. Only that one is
        /// reset before picture gets its own key-7460 label.
        /// </summary>
        private void SelectPicture(System.Windows.Forms.PictureBox picture) {
            if ((App.PictureBoxImage.Invoke(picture) != null)) {
                App.ControlSelect.Invoke(picture);
                // Thumbnails are read as plain controls here with no cast, so any child type is
                // accepted at this level.
                int count = App.CollectionCount.Invoke(App.ControlControls.Invoke(this.thumbnailPanel));
                int index = 0;
                while ((index < count)) {
                    App.ApplicationDoEvents.Invoke();
                    // A thumbnail with no children is skipped without looking up any key.
                    if ((App.CollectionCount.Invoke(App.ControlControls.Invoke(App.ControlCollectionItem.Invoke(App.ControlControls.Invoke(this.thumbnailPanel), index))) != 0)) {
                        // IndexOfKey returns -1 when no child of this thumbnail is named with key
                        // 7460.
                        if ((App.ControlCollectionIndexOfKey.Invoke(App.ControlControls.Invoke(App.ControlCollectionItem.Invoke(App.ControlControls.Invoke(this.thumbnailPanel), index)), App.ResourceLookup.GetString(7460)) != -1)) {
                            App.ControlCollectionRemoveByKey.Invoke(App.ControlControls.Invoke(App.ControlCollectionItem.Invoke(App.ControlControls.Invoke(this.thumbnailPanel), index)), App.ResourceLookup.GetString(7460));
                            // After the mark is removed, the key-7469 child, if present, gets its
                            // size back from its own image. This undoes the zero size this method
                            // gives it below. The child must be a Label, because the cast on the
                            // next line runs outside any try.
                            if ((App.ControlCollectionItem.Invoke(App.ControlControls.Invoke(App.ControlCollectionItem.Invoke(App.ControlControls.Invoke(this.thumbnailPanel), index)), App.ResourceLookup.GetString(7469)) != null)) {
                                App.SetControlSize.Invoke(App.ControlCollectionItem.Invoke(App.ControlControls.Invoke(App.ControlCollectionItem.Invoke(App.ControlControls.Invoke(this.thumbnailPanel), index)), App.ResourceLookup.GetString(7469)), App.ImageSize.Invoke(App.LabelImage.Invoke(((System.Windows.Forms.Label)(App.ControlCollectionItem.Invoke(App.ControlControls.Invoke(App.ControlCollectionItem.Invoke(App.ControlControls.Invoke(this.thumbnailPanel), index)), App.ResourceLookup.GetString(7469)))))));
                            }
                            // Both paths end the scan. For thumbnails 0, 1 and 2 where only 1
                            // holds key 7460, index 0 is skipped, index 1 is reset, and index 2 is
                            // never examined.
                            if ((App.ControlCollectionItem.Invoke(App.ControlControls.Invoke(App.ControlCollectionItem.Invoke(App.ControlControls.Invoke(this.thumbnailPanel), index)), App.ResourceLookup.GetString(7476)) == null)) {
                                break;
                            }
                            // The key-7476 child is restored the same way as the key-7469 one, and
                            // it must also be a Label.
                            App.SetControlSize.Invoke(App.ControlCollectionItem.Invoke(App.ControlControls.Invoke(App.ControlCollectionItem.Invoke(App.ControlControls.Invoke(this.thumbnailPanel), index)), App.ResourceLookup.GetString(7476)), App.ImageSize.Invoke(App.LabelImage.Invoke(((System.Windows.Forms.Label)(App.ControlCollectionItem.Invoke(App.ControlControls.Invoke(App.ControlCollectionItem.Invoke(App.ControlControls.Invoke(this.thumbnailPanel), index)), App.ResourceLookup.GetString(7476)))))));
                            break;
                        }
                    }
                    index = (index + 1);
                }
                // Runs even if no thumbnail held key 7460, for example when count is 0.
                System.Windows.Forms.Label label = App.NewLabel.Invoke();
                try {
                    App.SetControlName.Invoke(label, App.ResourceLookup.GetString(7460));
                    App.SetControlBackColor.Invoke(label, App.ColorTransparent.Invoke());
                    // Unlike the tile methods, the label joins picture's Controls before its image
                    // and size are set. A throw after this line leaves it attached but only partly
                    // configured.
                    App.ControlCollectionAdd.Invoke(App.ControlControls.Invoke(picture), label);
                    App.SetLabelImage.Invoke(label, App.PictureBoxImage.Invoke(this.selectionMarkPicture));
                    App.SetLabelAutoSize.Invoke(label, false);
                    App.SetControlSize.Invoke(label, App.ControlSize.Invoke(this.selectionMarkPicture));
                    App.ToolTipSetToolTip.Invoke(this.HoverTips, label, App.ResourceLookup.GetString(22749));
                    // Alignment runs after the size is set, with 3 passed as given.
                    App.CatalogScanner.AlignToImageBottomRight(picture, label, 3);
                    // Bringing the label to the front puts it first in picture's z-order, so it
                    // draws above the other children.
                    App.ControlBringToFront.Invoke(label);
                    // These run after the new label is added. The key-7469 and key-7476 children
                    // of picture are set to Size(0, 0), so only zero-area copies of them remain.
                    if ((App.ControlCollectionItem.Invoke(App.ControlControls.Invoke(picture), App.ResourceLookup.GetString(7469)) != null)) {
                        App.SetControlSize.Invoke(App.ControlCollectionItem.Invoke(App.ControlControls.Invoke(picture), App.ResourceLookup.GetString(7469)), new System.Drawing.Size(0, 0));
                    }
                    if ((App.ControlCollectionItem.Invoke(App.ControlControls.Invoke(picture), App.ResourceLookup.GetString(7476)) != null)) {
                        App.SetControlSize.Invoke(App.ControlCollectionItem.Invoke(App.ControlControls.Invoke(picture), App.ResourceLookup.GetString(7476)), new System.Drawing.Size(0, 0));
                    }
                }
                catch {
                }
            }
        }

        /// <summary>
        /// A blank labelPath, as judged by IsBlankPath, only removes the key-7469 overlay. Any
        /// other path builds a new label, swaps it in for the key-7469 overlay and makes it open
        /// the gallery folder page on click.
        /// </summary>
        private void ShowTitleLabel(PageControl tile, string labelPath) {
            if (this.IsBlankPath(labelPath)) {
                tile.RemoveOverlay(App.ResourceLookup.GetString(7469));
            }
            else {
                System.Windows.Forms.Label label = App.NewLabel.Invoke();
                try {
                    App.SetControlBackColor.Invoke(label, App.ColorTransparent.Invoke());
                    App.SetLabelAutoSize.Invoke(label, false);
                    // The Tag holds labelPath exactly as passed, before either branch below
                    // renames the label.
                    App.SetControlTag.Invoke(label, labelPath);
                    // When this test is true, the label uses key 7476 and galleryMarkPicture and never
                    // reaches TryLoadImage.
                    if (App.StringCompareEqual.Invoke(labelPath, App.ResourceLookup.GetString(19270))) {
                        App.SetControlName.Invoke(label, App.ResourceLookup.GetString(7476));
                        App.SetLabelImage.Invoke(label, App.PictureBoxImage.Invoke(this.galleryMarkPicture));
                        App.ToolTipSetToolTip.Invoke(this.HoverTips, label, App.ResourceLookup.GetString(22776));
                    }
                    else {
                        App.SetControlName.Invoke(label, App.ResourceLookup.GetString(7469));
                        System.Drawing.Image image = null;
                        // The load path joins SettingsGraphicsLocation's result with labelPath, so labelPath is taken as
                        // relative to it.
                        App.CatalogScanner.TryLoadImage(out image, App.StringConcat.Invoke(App.SettingsGraphicsLocation.Invoke(App.SettingsDefault.Invoke()), labelPath));
                        App.SetLabelImage.Invoke(label, image);
                        // The tip is string 22813 followed by GetFileStem applied to labelPath.
                        App.ToolTipSetToolTip.Invoke(this.HoverTips, label, App.StringConcat.Invoke(App.ResourceLookup.GetString(22813), App.CatalogScanner.GetFileStem(labelPath)));
                    }
                    // Size comes from the label's current image: galleryMarkPicture's in the first
                    // branch, the loaded image in the second.
                    App.SetControlSize.Invoke(label, App.ImageSize.Invoke(App.LabelImage.Invoke(label)));
                    // ShowGalleryFolderPage is bound in both branches, so the key-7476 label and
                    // the key-7469 label both respond to clicks.
                    App.AddMouseClickHandler.Invoke(label, new System.Windows.Forms.MouseEventHandler(this.ShowGalleryFolderPage));
                    // The removal always targets key 7469, whichever key the new label was given.
                    tile.RemoveOverlay(App.ResourceLookup.GetString(7469));
                    tile.AddOverlay(label);
                }
                catch {
                }
            }
        }

        /// <summary>
        /// A blank path removes the label with key 7469 from tile through ControlCollectionRemoveByKey.
        /// </summary>
        private void ShowGalleryFolderLabel(EntryControl tile, string labelPath) {
            if (this.IsBlankPath(labelPath)) {
                App.ControlCollectionRemoveByKey.Invoke(App.ControlControls.Invoke(tile), App.ResourceLookup.GetString(7469));
            }
            else {
                System.Windows.Forms.Label label = App.NewLabel.Invoke();
                try {
                    App.SetControlBackColor.Invoke(label, App.ColorTransparent.Invoke());
                    App.SetLabelAutoSize.Invoke(label, false);
                    App.SetControlTag.Invoke(label, labelPath);
                    // Same string test as in ShowTitleLabel. A match gives key 7476 and
                    // galleryMarkPicture and skips any image load.
                    if (App.StringCompareEqual.Invoke(labelPath, App.ResourceLookup.GetString(19270))) {
                        App.SetControlName.Invoke(label, App.ResourceLookup.GetString(7476));
                        App.SetLabelImage.Invoke(label, App.PictureBoxImage.Invoke(this.galleryMarkPicture));
                        App.ToolTipSetToolTip.Invoke(this.HoverTips, label, App.ResourceLookup.GetString(22776));
                    }
                    else {
                        App.SetControlName.Invoke(label, App.ResourceLookup.GetString(7469));
                        System.Drawing.Image image = null;
                        // The path is joined with SettingsGraphicsLocation's result exactly as in
                        // ShowTitleLabel.
                        App.CatalogScanner.TryLoadImage(out image, App.StringConcat.Invoke(App.SettingsGraphicsLocation.Invoke(App.SettingsDefault.Invoke()), labelPath));
                        App.SetLabelImage.Invoke(label, image);
                        App.ToolTipSetToolTip.Invoke(this.HoverTips, label, App.StringConcat.Invoke(App.ResourceLookup.GetString(22813), App.CatalogScanner.GetFileStem(labelPath)));
                    }
                    App.SetControlSize.Invoke(label, App.ImageSize.Invoke(App.LabelImage.Invoke(label)));
                    // As in ShowTitleLabel, only a key-7469 overlay is removed before the new
                    // label is added.
                    tile.RemoveOverlay(App.ResourceLookup.GetString(7469));
                    tile.AddOverlay(label);
                    // The click handler depends on which panel's ControlName matches tile's
                    // ControlParent result: rightPanel is tested first, then thumbnailPanel.
                    // If neither matches, no handler is bound.
                    if (App.StringCompareEqual.Invoke(App.ControlName.Invoke(App.ControlParent.Invoke(tile)), App.ControlName.Invoke(this.rightPanel))) {
                        App.AddMouseClickHandler.Invoke(label, new System.Windows.Forms.MouseEventHandler(this.OnLabelMouseDown));
                    }
                    else {
                        if (App.StringCompareEqual.Invoke(App.ControlName.Invoke(App.ControlParent.Invoke(tile)), App.ControlName.Invoke(this.thumbnailPanel))) {
                            // The thumbnailPanel branch binds on mouse down through
                            // AddMouseDownHandler. The rightPanel branch binds through
                            // AddMouseClickHandler.
                            App.AddMouseDownHandler.Invoke(label, new System.Windows.Forms.MouseEventHandler(this.HandleThumbnailClick));
                        }
                    }
                    // The label is brought to the front after any handler binding, so it draws
                    // above the tile's other children.
                    App.ControlBringToFront.Invoke(label);
                }
                catch {
                }
            }
        }
    }
}
