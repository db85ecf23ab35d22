/*
 * Lets the user edit the shared CatalogScanner.LibraryFolders list in a fixed-size tool window.
 * Load fills two checkbox list views from that list: available entries go to the primary view, and
 * unavailable ones go to a secondary view that appears only when needed. Add and Remove change the
 * shared list and the views together, and each item's Tag holds the entry's Code so the two can be
 * matched later. On closing, the window position is saved to application settings, and only after
 * the Close button is Favorites rewritten from the list.
 */
namespace App {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    
    
    public sealed class PictureBrowserForm : Form {
        
        private const StringComparison PathComparison = StringComparison.OrdinalIgnoreCase;

        /// <summary>
        /// Subtracted from a list view's width to size its single column, so the 268-wide lists get
        /// a 247-wide column.
        /// </summary>
        private const int ColumnWidthMargin = 21;

        /// <summary>
        /// ShortenPath returns paths of up to 40 characters unchanged and trims longer ones.
        /// </summary>
        private const int MaxPathLength = 40;

        /// <summary>
        /// Read by FormClosing to decide whether Favorites is rebuilt from LibraryFolders.
        /// </summary>
        private bool saveOnClose;

        private IContainer components;

        private Button addButton;

        private FolderBrowserDialog folderBrowserDialog;

        private Button removeButton;

        private ListView primaryListView;

        private ListView secondaryListView;

        private Button closeButton;

        public PictureBrowserForm() {
            this.InitializeComponent();
        }
        
        private void PictureBrowserForm_Load(object sender, EventArgs e) {
            try {
                // Any exception here is swallowed and the designer location stays; the saved
                // position below can still replace this one.
                this.Location = Cursor.Position;
            }
            catch {
            }
            // Both saved values must be above 0, so a stored -1 or a zero coordinate falls back to
            // the default location.
            if (((PictureBrowser.Properties.Settings.Default.Form2Top > 0) 
                        && (PictureBrowser.Properties.Settings.Default.Form2Left > 0))) {
                this.Top = PictureBrowser.Properties.Settings.Default.Form2Top;
                this.Left = PictureBrowser.Properties.Settings.Default.Form2Left;
            }
            else {
                this.StartPosition = FormStartPosition.WindowsDefaultLocation;
            }
            // Library folders are loaded only when the in-memory list is empty, so reopening the form
            // keeps edits made earlier in the session.
            if ((CatalogScanner.LibraryFolders.Count == 0)) {
                CatalogScanner.LoadLibraryFolders();
            }
            ColumnHeader columnHeader = new ColumnHeader();
            columnHeader.Text = ResourceLookup.GetString(27604);
            // The width uses the designer width of 268, giving 247; the column-width handlers keep
            // it there.
            columnHeader.Width = (this.primaryListView.Width - PictureBrowserForm.ColumnWidthMargin);
            this.primaryListView.Columns.Add(columnHeader);
            int j = 0;
            for (
            ; (j < CatalogScanner.LibraryFolders.Count); 
            j = (j + 1)
            ) {
                // Pending window messages are processed once per folder, so other handlers can run
                // while the views fill.
                Application.DoEvents();
                CatalogScanner.DriveEntry entry = CatalogScanner.LibraryFolders[j];
                System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(
                            this.ShortenPath(entry.Code).Replace(ResourceLookup.GetString(1586), ResourceLookup.GetString(1586)));
                // The text may be shortened, but Tag and the tooltip keep the full Code, which
                // RemoveButton_Click compares against.
                item.Tag = entry.Code;
                item.ToolTipText = item.Tag.ToString();
                if (entry.IsAvailable) {
                    this.primaryListView.Items.Add(item);
                }
                else {
                    // ShowSecondaryList adds a column on every call, so it runs only while the
                    // secondary list is hidden.
                    if (!this.secondaryListView.Visible) {
                        this.ShowSecondaryList();
                    }
                    this.secondaryListView.Items.Add(item);
                }
            }
            this.Activate();
        }
        
        /// <summary>
        /// Reveals the secondary view, which starts hidden and overlaps the primary one, and gives
        /// it its single column; nothing hides it again afterwards.
        /// </summary>
        private void ShowSecondaryList() {
            // Primary list height 118 leaves room for the secondary list at y=127 with height 90.
            this.primaryListView.Height = 118;
            this.secondaryListView.Visible = true;
            ColumnHeader columnHeader = new ColumnHeader();
            columnHeader.Text = ResourceLookup.GetString(27637);
            columnHeader.Width = (this.secondaryListView.Width - PictureBrowserForm.ColumnWidthMargin);
            this.secondaryListView.Columns.Add(columnHeader);
        }
        
        /// <summary>
        /// Position is stored as -1 when the form reaches the right or bottom edge of the primary
        /// working area. Load restores only values above 0, so -1 falls back to the default
        /// location. Example: a 1080-high working area and a 295-high form store -1 for any Top of
        /// 785 or more. Settings are saved on every close, but Favorites is rebuilt only after the
        /// Close button.
        /// </summary>
        private void PictureBrowserForm_FormClosing(object sender, FormClosingEventArgs e) {
            // Both limits use the primary screen's working area, whichever screen shows the form.
            // Example: with a 1920-wide area and the 286-wide form, maxLeft is 1634 and any Left
            // of 1634 or more stores -1.
            Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
            PictureBrowser.Properties.Settings.Default.Form2Top = ((this.Top >= (workingArea.Height - this.Height))
                        ? -1
                        : this.Top);

            int maxLeft = (workingArea.Width - this.Width);
            PictureBrowser.Properties.Settings.Default.Form2Left = ((this.Left < maxLeft) 
                            ? this.Left
                            : -1);
            if (this.saveOnClose) {
                // Favorites is cleared and then rebuilt in list order, appending for each entry
                // its Code, a separator string, its Name and a terminator string.
                PictureBrowser.Properties.Settings.Default.Favorites = "";
                foreach (CatalogScanner.DriveEntry entry in CatalogScanner.LibraryFolders){
                    PictureBrowser.Properties.Settings.Default.Favorites = (PictureBrowser.Properties.Settings.Default.Favorites 
                                        + (entry.Code 
                                        + (ResourceLookup.GetString(1807) 
                                        + (entry.Name 
                                        + ResourceLookup.GetString(21805)))));
                }
            }
            // Save runs on every close, whether or not Favorites was rebuilt.
            PictureBrowser.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Each list loses at most its first checked item per call, together with the first
        /// library folder whose Code equals that item's Tag, ignoring case. The folder is removed
        /// before the item, because the item's index is read from CheckedItems[0].
        /// </summary>
        private void RemoveButton_Click(object sender, EventArgs e) {
            // Checkboxes are independent of MultiSelect, so several items can be checked, but only
            // the first is handled per click.
            if ((this.primaryListView.CheckedItems.Count > 0)) {
                int i = 0;
                while ((i < CatalogScanner.LibraryFolders.Count)) {
                    CatalogScanner.DriveEntry entry = CatalogScanner.LibraryFolders[i];
                    // If no folder matches the Tag, the loop ends without removing anything, and
                    // the list item is still removed below.
                    if (string.Equals(entry.Code, this.primaryListView.CheckedItems[0].Tag.ToString(), StringComparison.OrdinalIgnoreCase)) {
                        CatalogScanner.LibraryFolders.RemoveAt(i);
                        break;
                    }
                    i = (i + 1);
                }
                // CheckedItems[0] is read again here, after the folder search, to get the item's
                // index in Items.
                this.primaryListView.Items.RemoveAt(this.primaryListView.CheckedItems[0].Index);
            }
            if ((this.secondaryListView.CheckedItems.Count > 0)) {
                int i = 0;
                while ((i < CatalogScanner.LibraryFolders.Count)) {
                    CatalogScanner.DriveEntry entry = CatalogScanner.LibraryFolders[i];
                    if (string.Equals(entry.Code, this.secondaryListView.CheckedItems[0].Tag.ToString(), StringComparison.OrdinalIgnoreCase)) {
                        CatalogScanner.LibraryFolders.RemoveAt(i);
                        break;
                    }
                    i = (i + 1);
                }
                this.secondaryListView.Items.RemoveAt(this.secondaryListView.CheckedItems[0].Index);
            }
        }

        /// <summary>
        /// Returns true and shows one message for the first overlap found: equal paths, first under
        /// second, or second under first. Both strings first get the same ending appended when it
        /// is missing, so the equality and prefix tests ignore whether either input already had it.
        /// </summary>
        private bool IsOverlapping(string first, string second) {
            first = !first.EndsWith(ResourceLookup.GetString(1586)) ? (first + ResourceLookup.GetString(1586)) : first;
            second = !second.EndsWith(ResourceLookup.GetString(1586)) ? (second + ResourceLookup.GetString(1586)) : second;
            if (string.Equals(first, second, StringComparison.OrdinalIgnoreCase)) {
                MessageBox.Show(ResourceLookup.GetString(27674), ResourceLookup.GetString(27747), MessageBoxButtons.OK, MessageBoxIcon.None);
                return true;
            }
            // When called from AddButton_Click, first is the chosen folder and second is an
            // existing Code, so this case means the chosen folder lies inside an existing one.
            if (first.StartsWith(second, StringComparison.OrdinalIgnoreCase)) {
                MessageBox.Show(ResourceLookup.GetString(27796), ResourceLookup.GetString(27747), MessageBoxButtons.OK, MessageBoxIcon.None);
                return true;
            }
            if (second.StartsWith(first, StringComparison.OrdinalIgnoreCase)) {
                MessageBox.Show(ResourceLookup.GetString(27893), ResourceLookup.GetString(27747), MessageBoxButtons.OK, MessageBoxIcon.None);
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Cancel or an empty path leaves the list unchanged, and any overlap with an existing
        /// library folder aborts. New entries are always IsAvailable, so they go to the primary list. Code and
        /// Tag hold the same string so removal can match them.
        /// </summary>
        private void AddButton_Click(object sender, EventArgs e) {
            this.folderBrowserDialog.Description = ResourceLookup.GetString(28067);
            if (((this.folderBrowserDialog.ShowDialog() == DialogResult.Cancel) || 
                 (this.folderBrowserDialog.SelectedPath == ""))) {
                return;
            }
            // The suffix is added only when the selected path lacks that ending, so Code, Tag and
            // the shortened text all end with it.
            string suffix = (!this.folderBrowserDialog.SelectedPath.EndsWith(ResourceLookup.GetString(1586)) 
                                    ? ResourceLookup.GetString(1586) 
                                    : "");
            // The loop stops at the first overlap; IsOverlapping has already shown the message.
            foreach (CatalogScanner.DriveEntry existing in CatalogScanner.LibraryFolders){
                if (this.IsOverlapping(this.folderBrowserDialog.SelectedPath, existing.Code)) {
                    return;
                }
            }
            
            CatalogScanner.DriveEntry entry = default(CatalogScanner.DriveEntry);
            entry.Code = (this.folderBrowserDialog.SelectedPath + suffix);
            // The label is looked up from the path without the appended suffix.
            entry.Name = CatalogScanner.GetDriveLabel(this.folderBrowserDialog.SelectedPath);
            entry.IsAvailable = true;
            CatalogScanner.LibraryFolders.Add(entry);
            System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(
                        this.ShortenPath((this.folderBrowserDialog.SelectedPath + suffix)).Replace(ResourceLookup.GetString(1586), ResourceLookup.GetString(1586)));
            item.Tag = (this.folderBrowserDialog.SelectedPath + suffix);
            item.ToolTipText = item.Tag.ToString();
            this.primaryListView.Items.Add(item);
        }
        
        /// <summary>
        /// Beyond 40 characters, middle segments are replaced by a placeholder from the
        /// second-to-last segment back toward index 1 until the rebuilt path fits. The first and
        /// last segments are never replaced, so the result can still exceed 40. Example: a path
        /// that splits into five parts can lose parts 3, 2 and 1, in that order. Earlier
        /// replacements stay, so several placeholders can appear in a row.
        /// </summary>
        private string ShortenPath(string path) {
            if (path.Length <= PictureBrowserForm.MaxPathLength) {
                return path;
            }
            string[] parts;
            if (path.EndsWith(ResourceLookup.GetString(1586))) {
                path = path.TrimEnd('\\');
            }
            parts = path.Split('\\');
            // A path with no more than one inner separator cannot be shortened by segment, so only
            // its first part plus a marker string is returned.
            if ((parts.Length <= 2)) {
                return (parts[0] + ResourceLookup.GetString(28100));
            }
            int i = (parts.Length - 2);
            for (
            ; ((i > 0) 
                        && (path.Length > PictureBrowserForm.MaxPathLength)); 
            i = (i - 1)
            ) {
                // The path is rebuilt from every part, each followed by the separator string, so
                // the result also ends with it.
                path = "";
                parts[i] = ResourceLookup.GetString(20595);
                foreach (string part in parts) {
                    path = (path + (part + ResourceLookup.GetString(1586)));
                }
            }
            return path;
        }
        
        private void SecondaryListView_Click(object sender, EventArgs e) {
            // Clicking one view clears the other view's selection, so that with HideSelection off
            // only one view shows a highlight.
            this.primaryListView.SelectedItems.Clear();
            this.primaryListView.Refresh();
        }
        
        private void PrimaryListView_Click(object sender, EventArgs e) {
            this.secondaryListView.SelectedItems.Clear();
            this.secondaryListView.Refresh();
        }
        
        private void ListView_KeyDown(object sender, KeyEventArgs e) {
            // Delete runs the same removal as the button, which acts on checked items, not on the
            // selected one.
            if ((e.KeyCode == Keys.Delete)) {
                // RemoveButton_Click never reads its arguments, so passing nulls is enough.
                this.RemoveButton_Click(null, null);
            }
        }
        
        private void ListView_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e) {
            // Cancelling blocks user drags of the only column; the Changed handlers cover width
            // changes made in code.
            if ((e.ColumnIndex == 0)) {
                e.Cancel = true;
            }
        }
        
        private void PrimaryListView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e) {
            if ((e.ColumnIndex == 0)) {
                // The width is reassigned only when it differs from the target, so a width already
                // at the target is left as it is.
                if ((this.primaryListView.Columns[e.ColumnIndex].Width
                            != (this.primaryListView.Width - PictureBrowserForm.ColumnWidthMargin))) {
                    this.primaryListView.Columns[e.ColumnIndex].Width = (this.primaryListView.Width - PictureBrowserForm.ColumnWidthMargin);
                }
            }
        }
        
        private void SecondaryListView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e) {
            if ((e.ColumnIndex == 0)) {
                // The same rule as the primary handler, applied to the secondary view's column.
                if ((this.secondaryListView.Columns[e.ColumnIndex].Width 
                            != (this.secondaryListView.Width - PictureBrowserForm.ColumnWidthMargin))) {
                    this.secondaryListView.Columns[e.ColumnIndex]
                                     .Width = (this.secondaryListView.Width - PictureBrowserForm.ColumnWidthMargin);
                }
            }
        }
        
        private void CloseButton_Click(object sender, EventArgs e) {
            // Only this path sets saveOnClose, so closing from the title bar keeps the position
            // but not the library folders.
            this.saveOnClose = true;
            // Close raises FormClosing, which reads saveOnClose.
            this.Close();
        }
        
        protected override void Dispose(bool disposing) {
            // The components container is disposed only on an explicit dispose, not from a
            // finalizer.
            if (disposing) {
                if ((this.components != null)) {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Builds the controls in code. The secondary view starts hidden at y=127, inside the
        /// primary view's 212-high area, and the form is fixed at 286 by 295 because its minimum
        /// and maximum sizes are equal. Event handlers are wired here, including Load and
        /// FormClosing.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PictureBrowserForm));
            this.addButton = new Button();
            this.folderBrowserDialog = new FolderBrowserDialog();
            this.removeButton = new Button();
            this.primaryListView = new ListView();
            this.secondaryListView = new ListView();
            this.closeButton = new Button();
            this.SuspendLayout();
            this.addButton.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
            this.addButton.Image = ((Image)(resources.GetObject(ResourceLookup.GetString(9959))));
            this.addButton.Location = new Point(6, 223);
            this.addButton.Name = ResourceLookup.GetString(9984);
            this.addButton.Size = new Size(84, 45);
            this.addButton.TabIndex = 1;
            this.addButton.Text = ResourceLookup.GetString(28109);
            this.addButton.TextAlign = ContentAlignment.MiddleRight;
            this.addButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new EventHandler(this.AddButton_Click);
            this.removeButton.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
            this.removeButton.Image = ((Image)(resources.GetObject(ResourceLookup.GetString(28116))));
            this.removeButton.Location = new Point(95, 223);
            this.removeButton.Name = ResourceLookup.GetString(28147);
            this.removeButton.Size = new Size(87, 45);
            this.removeButton.TabIndex = 2;
            this.removeButton.Text = ResourceLookup.GetString(28166);
            this.removeButton.TextAlign = ContentAlignment.MiddleRight;
            this.removeButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new EventHandler(this.RemoveButton_Click);
            this.primaryListView.CheckBoxes = true;
            this.primaryListView.HideSelection = false;
            this.primaryListView.Location = new Point(6, 5);
            this.primaryListView.MultiSelect = false;
            this.primaryListView.Name = ResourceLookup.GetString(10163);
            this.primaryListView.ShowItemToolTips = true;
            this.primaryListView.Size = new Size(268, 212);
            this.primaryListView.TabIndex = 0;
            this.primaryListView.UseCompatibleStateImageBehavior = false;
            this.primaryListView.View = System.Windows.Forms.View.Details;
            this.primaryListView.ColumnWidthChanged += new ColumnWidthChangedEventHandler(this.PrimaryListView_ColumnWidthChanged);
            this.primaryListView.ColumnWidthChanging += new ColumnWidthChangingEventHandler(this.ListView_ColumnWidthChanging);
            this.primaryListView.Click += new EventHandler(this.PrimaryListView_Click);
            this.primaryListView.KeyDown += new KeyEventHandler(this.ListView_KeyDown);
            this.secondaryListView.CheckBoxes = true;
            this.secondaryListView.HideSelection = false;
            this.secondaryListView.Location = new Point(6, 127);
            this.secondaryListView.MultiSelect = false;
            this.secondaryListView.Name = ResourceLookup.GetString(10180);
            this.secondaryListView.ShowItemToolTips = true;
            this.secondaryListView.Size = new Size(268, 90);
            this.secondaryListView.TabIndex = 10;
            this.secondaryListView.UseCompatibleStateImageBehavior = false;
            this.secondaryListView.View = System.Windows.Forms.View.Details;
            this.secondaryListView.Visible = false;
            this.secondaryListView.ColumnWidthChanged += new ColumnWidthChangedEventHandler(this.SecondaryListView_ColumnWidthChanged);
            this.secondaryListView.ColumnWidthChanging += new ColumnWidthChangingEventHandler(this.ListView_ColumnWidthChanging);
            this.secondaryListView.Click += new EventHandler(this.SecondaryListView_Click);
            this.secondaryListView.KeyDown += new KeyEventHandler(this.ListView_KeyDown);
            this.closeButton.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
            this.closeButton.Image = ((Image)(resources.GetObject(ResourceLookup.GetString(28179))));
            this.closeButton.Location = new Point(186, 223);
            this.closeButton.Name = ResourceLookup.GetString(28208);
            this.closeButton.Size = new Size(88, 45);
            this.closeButton.TabIndex = 3;
            this.closeButton.Text = ResourceLookup.GetString(10239);
            this.closeButton.TextAlign = ContentAlignment.MiddleRight;
            this.closeButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new EventHandler(this.CloseButton_Click);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new Size(280, 271);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.primaryListView);
            this.Controls.Add(this.secondaryListView);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.addButton);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximumSize = new Size(286, 295);
            this.MinimumSize = new Size(286, 295);
            this.Name = ResourceLookup.GetString(28225);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = ResourceLookup.GetString(28250);
            this.FormClosing += new FormClosingEventHandler(this.PictureBrowserForm_FormClosing);
            this.Load += new EventHandler(this.PictureBrowserForm_Load);
            this.ResumeLayout(false);
        }
    }
}
