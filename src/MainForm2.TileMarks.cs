namespace App {
    public sealed partial class MainForm2 : System.Windows.Forms.Form {

        /// <summary>
        /// Runs only when d has an image. Every item in leftPanel first loses its key-7460 child,
        /// then d gets a fresh one, so at most one item holds it.
        /// </summary>
        private void FillTopPanel(PageControl d) {
            if ((d.GetImage() != null)) {
                App.ItemSelector.Invoke(d);
                int n = App.CountReader2.Invoke(App.ServiceHolder075.Invoke(this.leftPanel));
                int i = 0;
                // Every child of leftPanel must be a PageControl. Any other type makes the cast
                // throw outside the try below. An empty panel (n = 0) skips the loop.
                while ((i < n)) {
                    App.InstanceHolder097.Call();
                    ((PageControl)(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.leftPanel), i))).RemoveByKey(App.ResourceLookup.GetString(7460));
                    i = (i + 1);
                }
                // Checked again because ItemSelector and the removal loop run between the first
                // check and here.
                if ((d.GetImage() != null)) {
                    System.Windows.Forms.Label l = App.LabelFactory.Call();
                    // Any failure while building the label is swallowed, and d is then left with
                    // no key-7460 child.
                    try {
                        App.ServiceHolder132.Invoke(l, App.ResourceLookup.GetString(7460));
                        App.LabelTextSetter.Invoke(l, App.InstanceHolder009.Call());
                        App.LabelVisibilitySetter.Invoke(l, false);
                        App.ServiceHolder103.Invoke(l, App.ProtectedHolder131.Invoke(this.LoadingPicture));
                        App.ProtectedHolder114.Invoke(l, App.ProtectedHolder81.Invoke(this.LoadingPicture));
                        App.ToolTipBinder.Invoke(this.HoverTips, l, App.ServiceHolder117.Call(App.ResourceLookup.GetString(22689), App.ProtectedHolder86.Invoke(d)));
                        d.AddControl(l);
                    }
                    catch {
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as FillTopPanel, but over rightPanel, whose children must all be
        /// EntryControl. The tip is a fixed string rather than one built from d.
        /// </summary>
        private void FillMiddlePanel(EntryControl d) {
            if ((d.GetImage() != null)) {
                App.ItemSelector.Invoke(d);
                int n = App.CountReader2.Invoke(App.ServiceHolder075.Invoke(this.rightPanel));
                int i = 0;
                while ((i < n)) {
                    App.InstanceHolder097.Call();
                    ((EntryControl)(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.rightPanel), i))).RemoveByKey(App.ResourceLookup.GetString(7460));
                    i = (i + 1);
                }
                if ((d.GetImage() != null)) {
                    System.Windows.Forms.Label l = App.LabelFactory.Call();
                    try {
                        App.ServiceHolder132.Invoke(l, App.ResourceLookup.GetString(7460));
                        App.LabelTextSetter.Invoke(l, App.InstanceHolder009.Call());
                        App.LabelVisibilitySetter.Invoke(l, false);
                        App.ServiceHolder103.Invoke(l, App.ProtectedHolder131.Invoke(this.LoadingPicture));
                        App.ProtectedHolder114.Invoke(l, App.ProtectedHolder81.Invoke(this.LoadingPicture));
                        App.ToolTipBinder.Invoke(this.HoverTips, l, App.ResourceLookup.GetString(22708));
                        d.AddControl(l);
                    }
                    catch {
                    }
                }
            }
        }

        /// <summary>
        /// The scan stops at the first thumbnail whose children include key 7460. Only that one is
        /// reset before d gets its own key-7460 label.
        /// </summary>
        private void UpdateBottomPanel(System.Windows.Forms.PictureBox d) {
            if ((App.ProtectedHolder131.Invoke(d) != null)) {
                App.ItemSelector.Invoke(d);
                int n = App.CountReader2.Invoke(App.ServiceHolder075.Invoke(this.thumbnailPanel));
                int i = 0;
                while ((i < n)) {
                    App.InstanceHolder097.Call();
                    // A thumbnail with no children is skipped before the key lookup.
                    if ((App.CountReader2.Invoke(App.ServiceHolder075.Invoke(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.thumbnailPanel), i))) != 0)) {
                        // A result of -1 means this thumbnail lacks key 7460, so the scan moves
                        // on.
                        if ((App.InstanceHolder058.Invoke(App.ServiceHolder075.Invoke(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.thumbnailPanel), i)), App.ResourceLookup.GetString(7460)) != -1)) {
                            App.ControlTagWriter.Invoke(App.ServiceHolder075.Invoke(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.thumbnailPanel), i)), App.ResourceLookup.GetString(7460));
                            if ((App.ServiceHolder112.Invoke(App.ServiceHolder075.Invoke(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.thumbnailPanel), i)), App.ResourceLookup.GetString(7469)) != null)) {
                                App.ProtectedHolder114.Invoke(App.ServiceHolder112.Invoke(App.ServiceHolder075.Invoke(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.thumbnailPanel), i)), App.ResourceLookup.GetString(7469)), App.ControlCollection2.Invoke(App.ControlParentLookup.Invoke(((System.Windows.Forms.Label)(App.ServiceHolder112.Invoke(App.ServiceHolder075.Invoke(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.thumbnailPanel), i)), App.ResourceLookup.GetString(7469)))))));
                            }
                            // A thumbnail with no key-7476 child ends the scan here, after only
                            // its key-7469 child was resized.
                            if ((App.ServiceHolder112.Invoke(App.ServiceHolder075.Invoke(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.thumbnailPanel), i)), App.ResourceLookup.GetString(7476)) == null)) {
                                break;
                            }
                            App.ProtectedHolder114.Invoke(App.ServiceHolder112.Invoke(App.ServiceHolder075.Invoke(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.thumbnailPanel), i)), App.ResourceLookup.GetString(7476)), App.ControlCollection2.Invoke(App.ControlParentLookup.Invoke(((System.Windows.Forms.Label)(App.ServiceHolder112.Invoke(App.ServiceHolder075.Invoke(App.ServiceHolder050.Invoke(App.ServiceHolder075.Invoke(this.thumbnailPanel), i)), App.ResourceLookup.GetString(7476)))))));
                            // Both paths break, so later thumbnails are never examined even if
                            // they also hold key 7460.
                            break;
                        }
                    }
                    i = (i + 1);
                }
                // Runs even if no thumbnail held key 7460, for example when n is 0.
                System.Windows.Forms.Label l = App.LabelFactory.Call();
                try {
                    App.ServiceHolder132.Invoke(l, App.ResourceLookup.GetString(7460));
                    App.LabelTextSetter.Invoke(l, App.InstanceHolder009.Call());
                    App.ControlNameWriter.Invoke(App.ServiceHolder075.Invoke(d), l);
                    App.ServiceHolder103.Invoke(l, App.ProtectedHolder131.Invoke(this.LoadingPicture));
                    App.LabelVisibilitySetter.Invoke(l, false);
                    App.ProtectedHolder114.Invoke(l, App.ProtectedHolder81.Invoke(this.LoadingPicture));
                    App.ToolTipBinder.Invoke(this.HoverTips, l, App.ResourceLookup.GetString(22749));
                    App.CatalogScanner.FitImageToControl(d, l, 3);
                    App.ServiceHolder090.Invoke(l);
                    // These run after the new label is added. The key-7469 and key-7476 children
                    // of d are set to Size(0, 0), so only zero-area copies of them remain.
                    if ((App.ServiceHolder112.Invoke(App.ServiceHolder075.Invoke(d), App.ResourceLookup.GetString(7469)) != null)) {
                        App.ProtectedHolder114.Invoke(App.ServiceHolder112.Invoke(App.ServiceHolder075.Invoke(d), App.ResourceLookup.GetString(7469)), new System.Drawing.Size(0, 0));
                    }
                    if ((App.ServiceHolder112.Invoke(App.ServiceHolder075.Invoke(d), App.ResourceLookup.GetString(7476)) != null)) {
                        App.ProtectedHolder114.Invoke(App.ServiceHolder112.Invoke(App.ServiceHolder075.Invoke(d), App.ResourceLookup.GetString(7476)), new System.Drawing.Size(0, 0));
                    }
                }
                catch {
                }
            }
        }

        /// <summary>
        /// A blank path only drops the key-7469 child and adds nothing.
        /// </summary>
        private void ShowTopItem(PageControl d, string e) {
            if (this.IsBlankPath(e)) {
                d.RemoveByKey(App.ResourceLookup.GetString(7469));
            }
            else {
                System.Windows.Forms.Label l = App.LabelFactory.Call();
                try {
                    App.LabelTextSetter.Invoke(l, App.InstanceHolder009.Call());
                    App.LabelVisibilitySetter.Invoke(l, false);
                    App.LabelNameSetter.Invoke(l, e);
                    // When this test is true, the label uses key 7476 and ErrorPicture and never
                    // reaches TryLoadImage.
                    if (App.ServiceHolder115.Call(e, App.ResourceLookup.GetString(19270))) {
                        App.ServiceHolder132.Invoke(l, App.ResourceLookup.GetString(7476));
                        App.ServiceHolder103.Invoke(l, App.ProtectedHolder131.Invoke(this.ErrorPicture));
                        App.ToolTipBinder.Invoke(this.HoverTips, l, App.ResourceLookup.GetString(22776));
                    }
                    else {
                        App.ServiceHolder132.Invoke(l, App.ResourceLookup.GetString(7469));
                        System.Drawing.Image i = null;
                        // The load path joins ControlRoot's result with e, so e is taken as
                        // relative to it.
                        bool b = App.CatalogScanner.TryLoadImage(out i, App.ServiceHolder117.Call(App.ControlRoot.Invoke(App.AppHost.Call()), e));
                        App.ServiceHolder103.Invoke(l, i);
                        App.ToolTipBinder.Invoke(this.HoverTips, l, App.ServiceHolder117.Call(App.ResourceLookup.GetString(22813), App.CatalogScanner.GetFileStem(e)));
                    }
                    App.ProtectedHolder114.Invoke(l, App.ControlCollection2.Invoke(App.ControlParentLookup.Invoke(l)));
                    App.MouseClickBinder.Invoke(l, new System.Windows.Forms.MouseEventHandler(this.HandleItemClick));
                    // Key 7469 is removed before the add whichever key the new label has, so the
                    // new label takes the place of any earlier key-7469 child.
                    d.RemoveByKey(App.ResourceLookup.GetString(7469));
                    d.AddControl(l);
                }
                catch {
                }
            }
        }

        /// <summary>
        /// A blank path removes the label with key 7469 from d through ControlTagWriter.
        /// </summary>
        private void ShowMiddleItem(EntryControl d, string e) {
            if (this.IsBlankPath(e)) {
                App.ControlTagWriter.Invoke(App.ServiceHolder075.Invoke(d), App.ResourceLookup.GetString(7469));
            }
            else {
                System.Windows.Forms.Label l = App.LabelFactory.Call();
                try {
                    App.LabelTextSetter.Invoke(l, App.InstanceHolder009.Call());
                    App.LabelVisibilitySetter.Invoke(l, false);
                    App.LabelNameSetter.Invoke(l, e);
                    if (App.ServiceHolder115.Call(e, App.ResourceLookup.GetString(19270))) {
                        App.ServiceHolder132.Invoke(l, App.ResourceLookup.GetString(7476));
                        App.ServiceHolder103.Invoke(l, App.ProtectedHolder131.Invoke(this.ErrorPicture));
                        App.ToolTipBinder.Invoke(this.HoverTips, l, App.ResourceLookup.GetString(22776));
                    }
                    else {
                        App.ServiceHolder132.Invoke(l, App.ResourceLookup.GetString(7469));
                        System.Drawing.Image i = null;
                        bool b = App.CatalogScanner.TryLoadImage(out i, App.ServiceHolder117.Call(App.ControlRoot.Invoke(App.AppHost.Call()), e));
                        App.ServiceHolder103.Invoke(l, i);
                        App.ToolTipBinder.Invoke(this.HoverTips, l, App.ServiceHolder117.Call(App.ResourceLookup.GetString(22813), App.CatalogScanner.GetFileStem(e)));
                    }
                    App.ProtectedHolder114.Invoke(l, App.ControlCollection2.Invoke(App.ControlParentLookup.Invoke(l)));
                    d.RemoveByKey(App.ResourceLookup.GetString(7469));
                    d.AddControl(l);
                    // The click handler depends on which panel's ButtonHeight matches d's
                    // ProtectedHolder38 result: rightPanel is tested first, then thumbnailPanel.
                    // If neither matches, no handler is bound.
                    if (App.ServiceHolder115.Call(App.ButtonHeight.Invoke(App.ProtectedHolder38.Invoke(d)), App.ButtonHeight.Invoke(this.rightPanel))) {
                        App.MouseClickBinder.Invoke(l, new System.Windows.Forms.MouseEventHandler(this.OnLabelMouseDown));
                    }
                    else {
                        if (App.ServiceHolder115.Call(App.ButtonHeight.Invoke(App.ProtectedHolder38.Invoke(d)), App.ButtonHeight.Invoke(this.thumbnailPanel))) {
                            App.InstanceHolder033.Invoke(l, new System.Windows.Forms.MouseEventHandler(this.HandleThumbnailClick));
                        }
                    }
                    App.ServiceHolder090.Invoke(l);
                }
                catch {
                }
            }
        }
    }
}
