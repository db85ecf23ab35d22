/*
 * Creates hidden, pre-named controls for three panels and builds folder menu items from the
 * entries collection. The left and right panels get 100 tiles each, sized by GetThumbnailSize, and
 * the thumbnail strip gets 50 zoomed pictures sized from its panel's height. Each control is named
 * by its 1-based position so later code can find it by name. BuildMenu turns existing directories
 * in entries2 into menu items and, when there are more than 30, groups them into lettered submenus
 * written back through the ref parameter.
 */
namespace App {
    public sealed partial class MainForm2 : System.Windows.Forms.Form {

        /// <summary>
        /// Builds 100 PageControl tiles named "1" to "100" for the left panel, wiring click,
        /// picture mouse-up and double-click handlers; GetThumbnailSize is read again on each pass.
        /// </summary>
        private void BuildTitleTiles() {
            for (System.Byte index = 0; index < 100; ++index) {
                PageControl tile = new PageControl();
                tile.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnTitleTileMouseClick);
                tile.Picture.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LeftPictureClicked);
                tile.Picture.DoubleClick += new System.EventHandler(this.ClearLeftSelection);
                System.Drawing.Size size = this.GetThumbnailSize();
                // A tile is added to the panel only when both dimensions are non-zero, so with a
                // zero size the panel gets no tiles.
                if (size.Width != 0 && size.Height != 0) {
                    tile.Size = size;
                    tile.Name = (index + 1).ToString();
                    this.HoverTips.SetToolTip(tile, "");
                    tile.AllowDrop = false;
                    tile.Hide();
                    this.leftPanel.Controls.Add(tile);
                }
            }
        }

        /// <summary>
        /// Builds the 100 EntryControl tiles of the right panel in the same way as the left ones,
        /// with the border switched off.
        /// </summary>
        private void BuildGalleryFolderTiles() {
            for (System.Byte index = 0; index < 100; ++index) {
                EntryControl tile = new EntryControl();
                tile.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnLabelMouseDown);
                tile.Picture.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RightPictureClicked);
                tile.Picture.DoubleClick += new System.EventHandler(this.ClearRightSelection);
                tile.BorderStyle = System.Windows.Forms.BorderStyle.None;
                System.Drawing.Size size = this.GetThumbnailSize();
                if (size.Width != 0 && size.Height != 0) {
                    tile.Size = size;
                    tile.Name = (index + 1).ToString();
                    this.HoverTips.SetToolTip(tile, "");
                    tile.AllowDrop = false;
                    tile.Hide();
                    this.rightPanel.Controls.Add(tile);
                }
            }
        }

        private void BuildPictureStrip() {
            for (System.Byte index = 0; index < 50; ++index) {
                System.Windows.Forms.PictureBox picture = new System.Windows.Forms.PictureBox();
                picture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HandleThumbnailClick);
                picture.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ReshowSeparateWindow);
                picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
                // The height leaves 25 pixels of the strip's client height free; the next line
                // copies the resulting client height into the width, giving a square box.
                picture.Height = this.thumbnailPanel.ClientSize.Height - 25;
                picture.Width = picture.ClientSize.Height;
                picture.Name = (index + 1).ToString();
                this.HoverTips.SetToolTip(picture, "");
                picture.Hide();
                this.thumbnailPanel.Controls.Add(picture);
            }
        }

        /// <summary>
        /// Replaces items with menu entries for directories in entries2, filtered to those under
        /// path unless titles-only view is on.
        /// </summary>
        private void BuildMenu(ref System.Windows.Forms.ToolStripItem[] items, System.String path) {
            System.Windows.Forms.ToolStripItem[] found = new System.Windows.Forms.ToolStripItem[0];
            System.Int32 count = 0;
            foreach (ImageEntry entry in this.entries2) {
                // Lets the UI process messages on every entry, so a long list does not freeze the
                // window.
                System.Windows.Forms.Application.DoEvents();
                if (!SettingsTitlesOnlyView.Invoke()) {
                    // Both sides get a trailing separator, so "C:\Foo" matches "C:\Foo\Bar" but
                    // not "C:\FooBar"; the check ignores case. A blank path skips every entry.
                    if (this.IsBlankPath(path) || !this.EnsureTrailingSeparator(entry.Name).StartsWith(this.EnsureTrailingSeparator(path), System.StringComparison.OrdinalIgnoreCase)) {
                        continue;
                    }
                }
                // Entries that are not existing directories get no menu item.
                if (System.IO.Directory.Exists(entry.Name)) {
                    System.String suffix = "";
                    if (SettingsTitlesOnlyView.Invoke()) {
                        foreach (ImageEntry other in this.entries2) {
                            System.Windows.Forms.Application.DoEvents();
                            System.String entryPath = entry.Name;
                            // The exact, case-sensitive string comparison keeps an entry from
                            // matching itself.
                            if (entryPath != other.Name) {
                                // Folders sharing a last path segment get the drive prefix in
                                // their Text. For example, "D:\A\Trips" becomes "Trips|\\?\D:\".
                                if (entryPath.Substring(entryPath.LastIndexOf('\\') + 1) == other.Name.Substring(other.Name.LastIndexOf('\\') + 1)) {
                                    suffix = System.String.Concat(@"|\\?\", entryPath.Substring(0, 2), @"\");
                                }
                            }
                        }
                    }
                    System.Windows.Forms.ToolStripMenuItem item = new System.Windows.Forms.ToolStripMenuItem();
                    item.Tag = entry.Name;
                    item.Text = System.String.Concat(entry.Name.Substring(entry.Name.LastIndexOf('\\') + 1), suffix);
                    if (SettingsTitlesOnlyView.Invoke()) {
                        item.Click += new System.EventHandler(this.OnItemClicked);
                    } else {
                        item.Click += new System.EventHandler(this.ShowGalleryFolderPage);
                    }
                    // found grows by one slot per item, so its length always equals count.
                    System.Array.Resize(ref found, count + 1);
                    found[count] = item;
                    ++count;
                }
            }
            // More than 30 items are split into submenus of at most 30, in entries2 order.
            if (found.Length > 30) {
                System.String first = "";
                System.Int32 groupCount = 0;
                System.Int32 groupIndex = 0;
                System.Windows.Forms.ToolStripItem[] group = new System.Windows.Forms.ToolStripItem[0];
                for (System.Int32 index = 0; index < found.Length; ++index) {
                    System.Array.Resize(ref group, groupCount + 1);
                    group[groupCount] = found[index];
                    if (groupCount == 0) {
                        // Text is the last segment of a path that passed Directory.Exists, so
                        // it is never empty and Substring(0, 1) cannot throw.
                        first = found[index].Text.Substring(0, 1).ToUpper();
                    }
                    ++groupCount;
                    // A group closes at 30 items or at the last item; for example, 65 items give
                    // groups of 30, 30 and 5, so items ends with three submenus.
                    if (groupCount >= 30 || index == found.Length - 1) {
                        // The label joins the upper-cased first letters of the group's first and
                        // last items, such as "A-F", and the blank 16x16 bitmap serves as the
                        // image.
                        System.Windows.Forms.ToolStripMenuItem groupItem = new System.Windows.Forms.ToolStripMenuItem(first + "-" + found[index].Text.Substring(0, 1).ToUpper(), new System.Drawing.Bitmap(16, 16), group);
                        System.Array.Resize(ref items, groupIndex + 1);
                        items[groupIndex] = groupItem;
                        // Array.Resize gives group a new empty array, so the next group does not
                        // share the one just passed to groupItem.
                        System.Array.Resize(ref group, 0);
                        groupCount = 0;
                        ++groupIndex;
                    }
                }
            } else {
                // With 30 or fewer folders the list stays flat, and with none items becomes an
                // empty array.
                items = found;
            }
        }
    }
}
