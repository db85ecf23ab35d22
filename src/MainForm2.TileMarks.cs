namespace App {
    public sealed partial class MainForm2 : System.Windows.Forms.Form {

        /// <summary>
        /// Runs only when tile has an image. Every item in leftPanel first loses its key-7460 child,
        /// then tile gets a fresh one, so at most one item holds it.
        /// </summary>
        private void SelectTitleTile(PageControl tile) {
            if ((tile.GetImage() != null)) {
                App.ItemSelector.Invoke(tile);
                int count = App.CountReader2.Invoke(App.ServiceHolder075.Invoke(this.leftPanel));
                int index = 0;
                // Every child of leftPanel must be a PageControl. Any other type makes the cast
                // throw outside the try below. An empty panel (count = 0) skips the loop.
                while ((index < count)) {
                    App.InstanceHolder097.Call();
                    ((PageControl)(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.leftPanel), index))).RemoveOverlay(App.ResourceLookup.GetString(7460));
                    index = (index + 1);
                }
                // Checked again because ItemSelector and the removal loop run between the first
                // check and here.
                if ((tile.GetImage() != null)) {
                    System.Windows.Forms.Label label = App.LabelFactory.Call();
                    // Any failure while building the label is swallowed, and tile is then left with
                    // no key-7460 child.
                    try {
                        App.ServiceHolder132.Invoke(label, App.ResourceLookup.GetString(7460));
                        App.LabelTextSetter.Invoke(label, App.InstanceHolder009.Call());
                        App.LabelVisibilitySetter.Invoke(label, false);
                        App.ServiceHolder103.Invoke(label, App.ProtectedHolder131.Invoke(this.selectionMarkPicture));
                        App.ProtectedHolder114.Invoke(label, App.ProtectedHolder81.Invoke(this.selectionMarkPicture));
                        App.ToolTipBinder.Invoke(this.HoverTips, label, App.ServiceHolder117.Call(App.ResourceLookup.GetString(22689), App.ProtectedHolder86.Invoke(tile)));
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
                App.ItemSelector.Invoke(tile);
                int count = App.CountReader2.Invoke(App.ServiceHolder075.Invoke(this.rightPanel));
                int index = 0;
                while ((index < count)) {
                    App.InstanceHolder097.Call();
                    ((EntryControl)(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.rightPanel), index))).RemoveOverlay(App.ResourceLookup.GetString(7460));
                    index = (index + 1);
                }
                if ((tile.GetImage() != null)) {
                    System.Windows.Forms.Label label = App.LabelFactory.Call();
                    try {
                        App.ServiceHolder132.Invoke(label, App.ResourceLookup.GetString(7460));
                        App.LabelTextSetter.Invoke(label, App.InstanceHolder009.Call());
                        App.LabelVisibilitySetter.Invoke(label, false);
                        App.ServiceHolder103.Invoke(label, App.ProtectedHolder131.Invoke(this.selectionMarkPicture));
                        App.ProtectedHolder114.Invoke(label, App.ProtectedHolder81.Invoke(this.selectionMarkPicture));
                        App.ToolTipBinder.Invoke(this.HoverTips, label, App.ResourceLookup.GetString(22708));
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
            if ((App.ProtectedHolder131.Invoke(picture) != null)) {
                App.ItemSelector.Invoke(picture);
                int count = App.CountReader2.Invoke(App.ServiceHolder075.Invoke(this.thumbnailPanel));
                int index = 0;
                while ((index < count)) {
                    App.InstanceHolder097.Call();
                    // A thumbnail with no children is skipped before the key lookup.
                    if ((App.CountReader2.Invoke(App.ServiceHolder075.Invoke(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.thumbnailPanel), index))) != 0)) {
                        // A result of -1 means this thumbnail lacks key 7460, so the scan moves
                        // on.
                        if ((App.InstanceHolder058.Invoke(App.ServiceHolder075.Invoke(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.thumbnailPanel), index)), App.ResourceLookup.GetString(7460)) != -1)) {
                            App.ControlTagWriter.Invoke(App.ServiceHolder075.Invoke(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.thumbnailPanel), index)), App.ResourceLookup.GetString(7460));
                            if ((App.ServiceHolder112.Invoke(App.ServiceHolder075.Invoke(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.thumbnailPanel), index)), App.ResourceLookup.GetString(7469)) != null)) {
                                App.ProtectedHolder114.Invoke(App.ServiceHolder112.Invoke(App.ServiceHolder075.Invoke(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.thumbnailPanel), index)), App.ResourceLookup.GetString(7469)), App.ControlCollection2.Invoke(App.ControlParentLookup.Invoke(((System.Windows.Forms.Label)(App.ServiceHolder112.Invoke(App.ServiceHolder075.Invoke(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.thumbnailPanel), index)), App.ResourceLookup.GetString(7469)))))));
                            }
                            // A thumbnail with no key-7476 child ends the scan here, after only
                            // its key-7469 child was resized.
                            if ((App.ServiceHolder112.Invoke(App.ServiceHolder075.Invoke(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.thumbnailPanel), index)), App.ResourceLookup.GetString(7476)) == null)) {
                                break;
                            }
                            App.ProtectedHolder114.Invoke(App.ServiceHolder112.Invoke(App.ServiceHolder075.Invoke(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.thumbnailPanel), index)), App.ResourceLookup.GetString(7476)), App.ControlCollection2.Invoke(App.ControlParentLookup.Invoke(((System.Windows.Forms.Label)(App.ServiceHolder112.Invoke(App.ServiceHolder075.Invoke(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.thumbnailPanel), index)), App.ResourceLookup.GetString(7476)))))));
                            // Both paths break, so later thumbnails are never examined even if
                            // they also hold key 7460.
                            break;
                        }
                    }
                    index = (index + 1);
                }
                // Runs even if no thumbnail held key 7460, for example when count is 0.
                System.Windows.Forms.Label label = App.LabelFactory.Call();
                try {
                    App.ServiceHolder132.Invoke(label, App.ResourceLookup.GetString(7460));
                    App.LabelTextSetter.Invoke(label, App.InstanceHolder009.Call());
                    App.ControlNameWriter.Invoke(App.ServiceHolder075.Invoke(picture), label);
                    App.ServiceHolder103.Invoke(label, App.ProtectedHolder131.Invoke(this.selectionMarkPicture));
                    App.LabelVisibilitySetter.Invoke(label, false);
                    App.ProtectedHolder114.Invoke(label, App.ProtectedHolder81.Invoke(this.selectionMarkPicture));
                    App.ToolTipBinder.Invoke(this.HoverTips, label, App.ResourceLookup.GetString(22749));
                    App.CatalogScanner.AlignToImageBottomRight(picture, label, 3);
                    App.ServiceHolder090.Invoke(label);
                    // These run after the new label is added. The key-7469 and key-7476 children
                    // of picture are set to Size(0, 0), so only zero-area copies of them remain.
                    if ((App.ServiceHolder112.Invoke(App.ServiceHolder075.Invoke(picture), App.ResourceLookup.GetString(7469)) != null)) {
                        App.ProtectedHolder114.Invoke(App.ServiceHolder112.Invoke(App.ServiceHolder075.Invoke(picture), App.ResourceLookup.GetString(7469)), new System.Drawing.Size(0, 0));
                    }
                    if ((App.ServiceHolder112.Invoke(App.ServiceHolder075.Invoke(picture), App.ResourceLookup.GetString(7476)) != null)) {
                        App.ProtectedHolder114.Invoke(App.ServiceHolder112.Invoke(App.ServiceHolder075.Invoke(picture), App.ResourceLookup.GetString(7476)), new System.Drawing.Size(0, 0));
                    }
                }
                catch {
                }
            }
        }

        /// <summary>
        /// A blank path only drops the key-7469 child and adds nothing.
        /// </summary>
        private void ShowTitleLabel(PageControl tile, string labelPath) {
            if (this.IsBlankPath(labelPath)) {
                tile.RemoveOverlay(App.ResourceLookup.GetString(7469));
            }
            else {
                System.Windows.Forms.Label label = App.LabelFactory.Call();
                try {
                    App.LabelTextSetter.Invoke(label, App.InstanceHolder009.Call());
                    App.LabelVisibilitySetter.Invoke(label, false);
                    App.LabelNameSetter.Invoke(label, labelPath);
                    // When this test is true, the label uses key 7476 and galleryMarkPicture and never
                    // reaches TryLoadImage.
                    if (App.ServiceHolder115.Call(labelPath, App.ResourceLookup.GetString(19270))) {
                        App.ServiceHolder132.Invoke(label, App.ResourceLookup.GetString(7476));
                        App.ServiceHolder103.Invoke(label, App.ProtectedHolder131.Invoke(this.galleryMarkPicture));
                        App.ToolTipBinder.Invoke(this.HoverTips, label, App.ResourceLookup.GetString(22776));
                    }
                    else {
                        App.ServiceHolder132.Invoke(label, App.ResourceLookup.GetString(7469));
                        System.Drawing.Image image = null;
                        // The load path joins ControlRoot's result with labelPath, so labelPath is taken as
                        // relative to it.
                        App.CatalogScanner.TryLoadImage(out image, App.ServiceHolder117.Call(App.ControlRoot.Invoke(App.AppHost.Call()), labelPath));
                        App.ServiceHolder103.Invoke(label, image);
                        App.ToolTipBinder.Invoke(this.HoverTips, label, App.ServiceHolder117.Call(App.ResourceLookup.GetString(22813), App.CatalogScanner.GetFileStem(labelPath)));
                    }
                    App.ProtectedHolder114.Invoke(label, App.ControlCollection2.Invoke(App.ControlParentLookup.Invoke(label)));
                    App.MouseClickBinder.Invoke(label, new System.Windows.Forms.MouseEventHandler(this.ShowGalleryFolderPage));
                    // Key 7469 is removed before the add whichever key the new label has, so the
                    // new label takes the place of any earlier key-7469 child.
                    tile.RemoveOverlay(App.ResourceLookup.GetString(7469));
                    tile.AddOverlay(label);
                }
                catch {
                }
            }
        }

        /// <summary>
        /// A blank path removes the label with key 7469 from tile through ControlTagWriter.
        /// </summary>
        private void ShowGalleryFolderLabel(EntryControl tile, string labelPath) {
            if (this.IsBlankPath(labelPath)) {
                App.ControlTagWriter.Invoke(App.ServiceHolder075.Invoke(tile), App.ResourceLookup.GetString(7469));
            }
            else {
                System.Windows.Forms.Label label = App.LabelFactory.Call();
                try {
                    App.LabelTextSetter.Invoke(label, App.InstanceHolder009.Call());
                    App.LabelVisibilitySetter.Invoke(label, false);
                    App.LabelNameSetter.Invoke(label, labelPath);
                    if (App.ServiceHolder115.Call(labelPath, App.ResourceLookup.GetString(19270))) {
                        App.ServiceHolder132.Invoke(label, App.ResourceLookup.GetString(7476));
                        App.ServiceHolder103.Invoke(label, App.ProtectedHolder131.Invoke(this.galleryMarkPicture));
                        App.ToolTipBinder.Invoke(this.HoverTips, label, App.ResourceLookup.GetString(22776));
                    }
                    else {
                        App.ServiceHolder132.Invoke(label, App.ResourceLookup.GetString(7469));
                        System.Drawing.Image image = null;
                        App.CatalogScanner.TryLoadImage(out image, App.ServiceHolder117.Call(App.ControlRoot.Invoke(App.AppHost.Call()), labelPath));
                        App.ServiceHolder103.Invoke(label, image);
                        App.ToolTipBinder.Invoke(this.HoverTips, label, App.ServiceHolder117.Call(App.ResourceLookup.GetString(22813), App.CatalogScanner.GetFileStem(labelPath)));
                    }
                    App.ProtectedHolder114.Invoke(label, App.ControlCollection2.Invoke(App.ControlParentLookup.Invoke(label)));
                    tile.RemoveOverlay(App.ResourceLookup.GetString(7469));
                    tile.AddOverlay(label);
                    // The click handler depends on which panel's ButtonHeight matches tile's
                    // ProtectedHolder38 result: rightPanel is tested first, then thumbnailPanel.
                    // If neither matches, no handler is bound.
                    if (App.ServiceHolder115.Call(App.ButtonHeight.Invoke(App.ProtectedHolder38.Invoke(tile)), App.ButtonHeight.Invoke(this.rightPanel))) {
                        App.MouseClickBinder.Invoke(label, new System.Windows.Forms.MouseEventHandler(this.OnLabelMouseDown));
                    }
                    else {
                        if (App.ServiceHolder115.Call(App.ButtonHeight.Invoke(App.ProtectedHolder38.Invoke(tile)), App.ButtonHeight.Invoke(this.thumbnailPanel))) {
                            App.InstanceHolder033.Invoke(label, new System.Windows.Forms.MouseEventHandler(this.HandleThumbnailClick));
                        }
                    }
                    App.ServiceHolder090.Invoke(label);
                }
                catch {
                }
            }
        }
    }
}
