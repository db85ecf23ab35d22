/*
 * A Windows Forms dialog for editing a list of named groups and the scanned records that belong to
 * each, where a record belongs to a group when its Path equals the group name, ignoring case. On
 * load, the group names come from the saved Locations setting. Picking a group fills the item list
 * from the shared CatalogScanner.ScanRecords list. Moving or removing rows changes that shared
 * list straight away. On closing, the window position and group order are written back to
 * settings, and any open MainForm2 is refreshed and given the codes of removed items.
 */
namespace App {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    public sealed class BrowseForm : Form
    {
        /// <summary>
        /// Every group-to-record and code-to-record match in this form uses this ordinal,
        /// case-insensitive comparison, so group "Photos" matches a record whose Path is "PHOTOS".
        /// </summary>
        const StringComparison IgnoreCase = StringComparison.OrdinalIgnoreCase;
        /// <summary>
        /// Holds the tooltip component so that Dispose can release it with the form.
        /// </summary>
        private IContainer components;
        private Button removeGroupButton;
        private Button groupUpButton;
        private Button groupDownButton;
        private Button addGroupButton;
        private Button removeItemButton;
        private Button itemUpButton;
        private Button itemDownButton;
        private ListView groupList;
        private ListView itemList;
        private ToolTip toolTip;
        private Button closeButton;
        private string storedText1 = ResourceLookup.GetString(10516);
        private string storedText2 = ResourceLookup.GetString(10519);
        /// <summary>
        /// Holds the codes of records removed one at a time through RemoveItemButton_Click, and
        /// only those. It is handed to each open MainForm2 when the form closes.
        /// </summary>
        private List<string> removedCodes = new List<string>();

        public BrowseForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Standard designer disposal: the container that owns the tooltip is released only on an
        /// explicit dispose, then the base form cleans up its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout: the group list on the left with add, remove, up and down
        /// buttons beneath it, the item list on the right with its own buttons, and a close button.
        /// With ControlBox false and a tool-window border, there is no title-bar close box, so
        /// closeButton is the visible way to close. Every label, name and image key comes from
        /// ResourceLookup.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BrowseForm));
            this.removeGroupButton = new Button();
            this.groupUpButton = new Button();
            this.groupDownButton = new Button();
            this.addGroupButton = new Button();
            this.removeItemButton = new Button();
            this.itemUpButton = new Button();
            this.itemDownButton = new Button();
            this.groupList = new ListView();
            this.itemList = new ListView();
            this.toolTip = new ToolTip(this.components);
            this.closeButton = new Button();
            this.SuspendLayout();

            this.removeGroupButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.removeGroupButton.Image = (Image)resources.GetObject(ResourceLookup.GetString(9657));
            this.removeGroupButton.Location = new Point(3, 227);
            this.removeGroupButton.Name = ResourceLookup.GetString(9690);
            this.removeGroupButton.Size = new Size(121, 24);
            this.removeGroupButton.TabIndex = 2;
            this.removeGroupButton.Text = ResourceLookup.GetString(9711);
            this.removeGroupButton.TextAlign = ContentAlignment.MiddleRight;
            this.removeGroupButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.toolTip.SetToolTip(this.removeGroupButton, ResourceLookup.GetString(9738));
            this.removeGroupButton.UseVisualStyleBackColor = true;
            this.removeGroupButton.Click += this.RemoveGroupButton_Click;

            this.groupUpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.groupUpButton.Image = (Image)resources.GetObject(ResourceLookup.GetString(9857));
            this.groupUpButton.Location = new Point(125, 202);
            this.groupUpButton.Name = ResourceLookup.GetString(9880);
            this.groupUpButton.Size = new Size(21, 24);
            this.groupUpButton.TabIndex = 3;
            this.toolTip.SetToolTip(this.groupUpButton, ResourceLookup.GetString(9891));
            this.groupUpButton.UseVisualStyleBackColor = true;
            this.groupUpButton.Click += this.GroupUpButton_Click;

            this.groupDownButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.groupDownButton.Image = (Image)resources.GetObject(ResourceLookup.GetString(9906));
            this.groupDownButton.Location = new Point(125, 227);
            this.groupDownButton.Name = ResourceLookup.GetString(9929);
            this.groupDownButton.Size = new Size(21, 24);
            this.groupDownButton.TabIndex = 4;
            this.toolTip.SetToolTip(this.groupDownButton, ResourceLookup.GetString(9940));
            this.groupDownButton.UseVisualStyleBackColor = true;
            this.groupDownButton.Click += this.GroupDownButton_Click;

            this.addGroupButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.addGroupButton.Image = (Image)resources.GetObject(ResourceLookup.GetString(9959));
            this.addGroupButton.Location = new Point(3, 202);
            this.addGroupButton.Name = ResourceLookup.GetString(9984);
            this.addGroupButton.Size = new Size(121, 24);
            this.addGroupButton.TabIndex = 1;
            this.addGroupButton.Text = ResourceLookup.GetString(9997);
            this.addGroupButton.TextAlign = ContentAlignment.MiddleRight;
            this.addGroupButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.addGroupButton.UseVisualStyleBackColor = true;
            this.addGroupButton.Click += this.AddGroupButton_Click;

            this.removeItemButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.removeItemButton.Image = (Image)resources.GetObject(ResourceLookup.GetString(10018));
            this.removeItemButton.Location = new Point(148, 226);
            this.removeItemButton.Name = ResourceLookup.GetString(10051);
            this.removeItemButton.Size = new Size(163, 26);
            this.removeItemButton.TabIndex = 6;
            this.removeItemButton.Text = ResourceLookup.GetString(10072);
            this.removeItemButton.TextAlign = ContentAlignment.MiddleRight;
            this.removeItemButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.toolTip.SetToolTip(this.removeItemButton, ResourceLookup.GetString(9738));
            this.removeItemButton.UseVisualStyleBackColor = true;
            this.removeItemButton.Click += this.RemoveItemButton_Click;

            this.itemUpButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.itemUpButton.Image = (Image)resources.GetObject(ResourceLookup.GetString(10095));
            this.itemUpButton.Location = new Point(312, 226);
            this.itemUpButton.Name = ResourceLookup.GetString(10118);
            this.itemUpButton.Size = new Size(22, 26);
            this.itemUpButton.TabIndex = 7;
            this.toolTip.SetToolTip(this.itemUpButton, ResourceLookup.GetString(9891));
            this.itemUpButton.UseVisualStyleBackColor = true;
            this.itemUpButton.Click += this.ItemUpButton_Click;

            this.itemDownButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.itemDownButton.Image = (Image)resources.GetObject(ResourceLookup.GetString(10129));
            this.itemDownButton.Location = new Point(335, 226);
            this.itemDownButton.Name = ResourceLookup.GetString(10152);
            this.itemDownButton.Size = new Size(22, 26);
            this.itemDownButton.TabIndex = 8;
            this.toolTip.SetToolTip(this.itemDownButton, ResourceLookup.GetString(9940));
            this.itemDownButton.UseVisualStyleBackColor = true;
            this.itemDownButton.Click += this.ItemDownButton_Click;

            this.groupList.FullRowSelect = true;
            this.groupList.HideSelection = false;
            this.groupList.Location = new Point(1, 0);
            this.groupList.MultiSelect = false;
            this.groupList.Name = ResourceLookup.GetString(10163);
            this.groupList.Size = new Size(145, 200);
            this.groupList.TabIndex = 0;
            this.groupList.UseCompatibleStateImageBehavior = false;
            this.groupList.View = View.Details;
            this.groupList.SelectedIndexChanged += this.GroupList_SelectedIndexChanged;
            this.groupList.KeyDown += this.GroupList_KeyDown;

            this.itemList.FullRowSelect = true;
            this.itemList.Location = new Point(149, 0);
            this.itemList.MultiSelect = false;
            this.itemList.Name = ResourceLookup.GetString(10180);
            this.itemList.ShowItemToolTips = true;
            this.itemList.Size = new Size(208, 224);
            this.itemList.TabIndex = 5;
            this.itemList.UseCompatibleStateImageBehavior = false;
            this.itemList.View = View.Details;
            this.itemList.KeyDown += this.ItemList_KeyDown;

            this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.closeButton.Image = (Image)resources.GetObject(ResourceLookup.GetString(10197));
            this.closeButton.Location = new Point(221, 255);
            this.closeButton.Name = ResourceLookup.GetString(10224);
            this.closeButton.Size = new Size(136, 41);
            this.closeButton.TabIndex = 9;
            this.closeButton.Text = ResourceLookup.GetString(10239);
            this.closeButton.TextAlign = ContentAlignment.MiddleRight;
            this.closeButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += this.CloseButton_Click;

            this.AutoScaleDimensions = new SizeF(6.0F, 13.0F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(360, 299);
            this.ControlBox = false;
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.itemList);
            this.Controls.Add(this.groupList);
            this.Controls.Add(this.itemDownButton);
            this.Controls.Add(this.itemUpButton);
            this.Controls.Add(this.removeItemButton);
            this.Controls.Add(this.addGroupButton);
            this.Controls.Add(this.groupDownButton);
            this.Controls.Add(this.groupUpButton);
            this.Controls.Add(this.removeGroupButton);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MinimumSize = new Size(362, 275);
            this.Name = ResourceLookup.GetString(10248);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = ResourceLookup.GetString(10273);
            this.FormClosing += this.BrowseForm_FormClosing;
            this.Load += this.BrowseForm_Load;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Restores the saved position, builds one column per list, and loads the group names.
        /// Selecting the first group at the end raises SelectedIndexChanged, which fills the item
        /// list.
        /// </summary>
        private void BrowseForm_Load(object sender, EventArgs e)
        {
            // A missing or unreadable icon resource is ignored, so the form still opens with the
            // default icon.
            try
            {
                this.Icon = PictureBrowser.Properties.Resources.AppIcon;
            }
            catch
            {
            }
            // Both saved coordinates must be positive. FormClosing stores -1 for a position too
            // near the screen's bottom or right edge, and that value lands the form in the default
            // location instead.
            if (PictureBrowser.Properties.Settings.Default.Form4Top > 0 && PictureBrowser.Properties.Settings.Default.Form4Left > 0)
            {
                this.Top = PictureBrowser.Properties.Settings.Default.Form4Top;
                this.Left = PictureBrowser.Properties.Settings.Default.Form4Left;
            }
            else
            {
                this.StartPosition = FormStartPosition.WindowsDefaultLocation;
            }
            var savedGroups = PictureBrowser.Properties.Settings.Default.Locations;
            // Empty entries are dropped, so a trailing separator adds no blank group. For example,
            // "A|B|" gives "A" and "B".
            var groups = savedGroups.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            var groupColumn = new ColumnHeader();
            groupColumn.Text = ResourceLookup.GetString(10302);
            // Each column is made 8 pixels narrower than its list, so the single column fits
            // inside the list's border.
            groupColumn.Width = this.groupList.Width - 8;
            this.groupList.Columns.Add(groupColumn);
            var itemColumn = new ColumnHeader();
            itemColumn.Text = ResourceLookup.GetString(10325);
            itemColumn.Width = this.itemList.Width - 8;
            this.itemList.Columns.Add(itemColumn);
            foreach (string s in groups)
            {
                if (s != "")
                {
                    this.groupList.Items.Add(new ListViewItem(s));
                }
            }

            // With no saved groups, nothing is selected and the item list stays empty.
            if (this.groupList.Items.Count > 0)
            {
                this.groupList.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// Rebuilds the item list for the selected group. It scans every record in order, so item
        /// rows keep the same order as ScanRecords. That order is what the up and down buttons rely
        /// on.
        /// </summary>
        private void GroupList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list is cleared before the selection check, so deselecting all groups leaves an
            // empty item list.
            this.itemList.Items.Clear();
            if (this.groupList.SelectedItems.Count == 0)
            {
                return;
            }
            int x = 0;
            while (x < CatalogScanner.ScanRecords.Count)
            {
                string groupName = this.groupList.SelectedItems[0].Text;
                CatalogScanner.ScanRecord record = CatalogScanner.ScanRecords[x];
                if (string.Equals(groupName, record.Path, IgnoreCase))
                {
                    string text = "";
                    // Primary records show only the last path segment of Code. For example,
                    // "C:\a\b\c.jpg" shows as "c.jpg".
                    if (record.IsPrimary)
                    {
                        string code = CatalogScanner.ScanRecords[x].Code;
                        text = code.Substring(CatalogScanner.ScanRecords[x].Code.LastIndexOf('\\') + 1);
                    }
                    else
                    {
                        // Other records show the parent folder name, a resource separator, and the
                        // file name. For example, "C:\a\b\c.jpg" gives "b", the separator, then
                        // "c.jpg". This branch expects Code to contain a backslash, since the
                        // folder step cuts the string at the last one.
                        string code = CatalogScanner.ScanRecords[x].Code;
                        string name = code.Substring(CatalogScanner.ScanRecords[x].Code.LastIndexOf('\\') + 1);
                        string fullName = CatalogScanner.ScanRecords[x].Code;
                        string folder = fullName.Substring(0, CatalogScanner.ScanRecords[x].Code.LastIndexOf('\\'));
                        text = string.Concat(folder.Substring(folder.LastIndexOf('\\') + 1), ResourceLookup.GetString(10344), name);
                    }
                    var item = new ListViewItem(text);
                    // The row keeps the full record code in Tag. The move and remove handlers use
                    // this to find the matching record in ScanRecords.
                    item.Tag = CatalogScanner.ScanRecords[x].Code;
                    // Records with IsAvailable false stay in the list but are greyed out and given a
                    // tooltip.
                    if (!record.IsAvailable)
                    {
                        item.ForeColor = SystemColors.GrayText;
                        item.BackColor = SystemColors.Control;
                        item.ToolTipText = ResourceLookup.GetString(10351);
                    }
                    this.itemList.Items.Add(item);
                }
                x++;
            }
        }

        /// <summary>
        /// Removes the selected group and every record whose Path matches it, then clears the item
        /// list. The codes of these records are not added to removedCodes.
        /// </summary>
        private void RemoveGroupButton_Click(object sender, EventArgs e)
        {
            if (this.groupList.SelectedItems.Count == 0)
            {
                return;
            }
            int x = 0;
            while (x < CatalogScanner.ScanRecords.Count)
            {
                string groupName = this.groupList.SelectedItems[0].Text;
                CatalogScanner.ScanRecord record = CatalogScanner.ScanRecords[x];
                if (string.Equals(groupName, record.Path, IgnoreCase))
                {
                    CatalogScanner.ScanRecords.RemoveAt(x);
                    // Stepping x back one cancels the increment below, so the record that shifts
                    // into the freed slot is still checked. For example, matches at 2 and 3 are
                    // both removed, because after removing 2 the loop checks 2 again.
                    x -= 1;
                }
                x++;
            }
            // The group name is saved to settings only on closing, so removing the row here takes
            // the group out of the saved list.
            this.groupList.Items.RemoveAt(this.groupList.SelectedIndices[0]);
            this.itemList.Items.Clear();
        }

        /// <summary>
        /// Moves the selected group one row up by rebuilding it as a new row. Only the group list
        /// order changes, and FormClosing saves that order.
        /// </summary>
        private void GroupUpButton_Click(object sender, EventArgs e)
        {
            if (this.groupList.SelectedItems.Count == 0)
            {
                return;
            }
            int index = this.groupList.SelectedIndices[0];
            string groupName = this.groupList.SelectedItems[0].Text;
            // The first row cannot move up, so index 0 does nothing.
            if (index > 0)
            {
                this.groupList.Items.RemoveAt(index);
                // Group rows carry only their text, so rebuilding the row from groupName loses
                // nothing.
                this.groupList.Items.Insert(index - 1, new ListViewItem(groupName));
                // Reselecting the rebuilt row raises SelectedIndexChanged, which refills the item
                // list for the same group.
                this.groupList.Items[index - 1].Selected = true;
                this.groupList.Focus();
            }
        }

        private void GroupDownButton_Click(object sender, EventArgs e)
        {
            if (this.groupList.SelectedItems.Count == 0)
            {
                return;
            }
            int index = this.groupList.SelectedIndices[0];
            string groupName = this.groupList.SelectedItems[0].Text;
            if (index >= 0)
            {
                // The last row cannot move down, so the move happens only below Count - 1.
                if (index < this.groupList.Items.Count - 1)
                {
                    this.groupList.Items.RemoveAt(index);
                    this.groupList.Items.Insert(index + 1, new ListViewItem(groupName));
                    this.groupList.Items[index + 1].Selected = true;
                    this.groupList.Focus();
                }
            }
        }

        /// <summary>
        /// Moves the selected item one row up in the list, then swaps its record in ScanRecords
        /// with the record of the item it passed. The next group load then shows the same order.
        /// </summary>
        private void ItemUpButton_Click(object sender, EventArgs e)
        {
            if (this.itemList.SelectedItems.Count == 0)
            {
                return;
            }
            int index = this.itemList.SelectedIndices[0];
            if (index <= 0)
            {
                return;
            }
            var item = this.itemList.SelectedItems[0];
            this.itemList.Items.RemoveAt(index);
            this.itemList.Items.Insert(index - 1, item);
            this.itemList.Items[index - 1].Selected = true;
            this.itemList.Focus();
            // After the move, index points to the moved row, so index + 1 below is the row it
            // passed.
            index = this.itemList.SelectedIndices[0];
            int recordIndex = 0;
            while (recordIndex < CatalogScanner.ScanRecords.Count)
            {
                string movedCode = Conversions.ToString(this.itemList.Items[index].Tag);
                CatalogScanner.ScanRecord record = CatalogScanner.ScanRecords[recordIndex];
                if (string.Equals(movedCode, record.Code, IgnoreCase))
                {
                    // A code may appear under more than one group, so a match also needs the
                    // selected group's Path.
                    if (string.Equals(this.groupList.SelectedItems[0].Text, CatalogScanner.ScanRecords[recordIndex].Path, IgnoreCase))
                    {
                        CatalogScanner.ScanRecord moved = CatalogScanner.ScanRecords[recordIndex];
                        int neighbourIndex = -1;
                        int otherIndex = 0;
                        while (otherIndex < CatalogScanner.ScanRecords.Count)
                        {
                            // The inner scan keeps the last record that matches the passed row's
                            // code and the current group.
                            string neighbourCode = Conversions.ToString(this.itemList.Items[index + 1].Tag);
                            CatalogScanner.ScanRecord other = CatalogScanner.ScanRecords[otherIndex];
                            if (string.Equals(neighbourCode, other.Code, IgnoreCase))
                            {
                                if (string.Equals(this.groupList.SelectedItems[0].Text, CatalogScanner.ScanRecords[otherIndex].Path, IgnoreCase))
                                {
                                    neighbourIndex = otherIndex;
                                }
                            }
                            otherIndex++;
                        }
                        // If the passed row has no record in this group, the loop stops.
                        // ScanRecords is left as it was, while the list row stays moved.
                        if (neighbourIndex == -1)
                        {
                            break;
                        }
                        // Here the neighbour lies before recordIndex, so removing recordIndex does not shift
                        // it. Inserting at neighbourIndex puts the moved record just before the neighbour.
                        // Example: moved at 5, neighbour at 3, result is moved at 3 and neighbour
                        // at 4.
                        CatalogScanner.ScanRecords.RemoveAt(recordIndex);
                        CatalogScanner.ScanRecords.Insert(neighbourIndex, moved);
                        return;
                    }
                }
                recordIndex++;
            }
        }

        /// <summary>
        /// Mirrors ItemUpButton_Click, moving one row down. Here the passed row is the one at index
        /// - 1 after the move.
        /// </summary>
        private void ItemDownButton_Click(object sender, EventArgs e)
        {
            if (this.itemList.SelectedItems.Count == 0)
            {
                return;
            }
            int index = this.itemList.SelectedIndices[0];
            // The last row cannot move down, so both this and a negative index end the handler
            // before anything changes.
            if (index < 0 || index == this.itemList.Items.Count - 1)
            {
                return;
            }
            var item = this.itemList.SelectedItems[0];
            this.itemList.Items.RemoveAt(index);
            this.itemList.Items.Insert(index + 1, item);
            this.itemList.Items[index + 1].Selected = true;
            this.itemList.Focus();
            index = this.itemList.SelectedIndices[0];
            int recordIndex = 0;
            while (recordIndex < CatalogScanner.ScanRecords.Count)
            {
                string movedCode = Conversions.ToString(this.itemList.SelectedItems[0].Tag);
                CatalogScanner.ScanRecord record = CatalogScanner.ScanRecords[recordIndex];
                if (string.Equals(movedCode, record.Code, IgnoreCase))
                {
                    if (string.Equals(this.groupList.SelectedItems[0].Text, CatalogScanner.ScanRecords[recordIndex].Path, IgnoreCase))
                    {
                        CatalogScanner.ScanRecord moved = CatalogScanner.ScanRecords[recordIndex];
                        int neighbourIndex = -1;
                        int otherIndex = 0;
                        while (otherIndex < CatalogScanner.ScanRecords.Count)
                        {
                            string neighbourCode = Conversions.ToString(this.itemList.Items[index - 1].Tag);
                            CatalogScanner.ScanRecord other = CatalogScanner.ScanRecords[otherIndex];
                            if (string.Equals(neighbourCode, other.Code, IgnoreCase))
                            {
                                if (string.Equals(this.groupList.SelectedItems[0].Text, CatalogScanner.ScanRecords[otherIndex].Path, IgnoreCase))
                                {
                                    neighbourIndex = otherIndex;
                                }
                            }
                            otherIndex++;
                        }
                        // As when moving up, a passed row with no record in this group stops the
                        // loop and leaves ScanRecords unchanged.
                        if (neighbourIndex == -1)
                        {
                            break;
                        }
                        // Here the neighbour lies after recordIndex, so removing recordIndex shifts it down by
                        // one. Inserting at the old neighbourIndex then puts the moved record just after it.
                        // Example: moved at 3, neighbour at 5, result is neighbour at 4 and moved
                        // at 5.
                        CatalogScanner.ScanRecords.RemoveAt(recordIndex);
                        CatalogScanner.ScanRecords.Insert(neighbourIndex, moved);
                        return;
                    }
                }
                recordIndex++;
            }
        }

        /// <summary>
        /// Removes the first record whose code and Path match the selected row and group. It
        /// records the code for MainForm2 and removes the row, and then stops.
        /// </summary>
        private void RemoveItemButton_Click(object sender, EventArgs e)
        {
            if (this.itemList.SelectedItems.Count == 0)
            {
                return;
            }
            int x = 0;
            while (x < CatalogScanner.ScanRecords.Count)
            {
                string code = Conversions.ToString(this.itemList.SelectedItems[0].Tag);
                CatalogScanner.ScanRecord record = CatalogScanner.ScanRecords[x];
                if (string.Equals(code, record.Code, IgnoreCase))
                {
                    string groupName = this.groupList.SelectedItems[0].Text;
                    if (string.Equals(groupName, record.Path, IgnoreCase))
                    {
                        this.removedCodes.Add(CatalogScanner.ScanRecords[x].Code);
                        CatalogScanner.ScanRecords.RemoveAt(x);
                        // The row is removed only when a matching record is found. If none
                        // matches, the row stays in the list.
                        this.itemList.Items.RemoveAt(this.itemList.SelectedIndices[0]);
                        return;
                    }
                }
                x++;
            }
        }

        /// <summary>
        /// Asks for a group name and adds it unless an existing group has the same name, ignoring
        /// case. A cancelled dialog adds nothing.
        /// </summary>
        private void AddGroupButton_Click(object sender, EventArgs e)
        {
            string name = "";
            if (InputDialog.ShowInputDialog(ResourceLookup.GetString(10424), ResourceLookup.GetString(10465), ref name) == DialogResult.Cancel)
            {
                return;
            }
            foreach (ListViewItem item in this.groupList.Items)
            {
                // Duplicates are checked ignoring case, as the records are matched to their group.
                if (string.Equals(item.Text, name, IgnoreCase))
                {
                    return;
                }
            }
            // Only the group list changes here. The new name reaches settings when the form
            // closes.
            this.groupList.Items.Add(name);
        }

        /// <summary>
        /// Saves the position and group list, then notifies each open MainForm2 of the changes made
        /// in this session.
        /// </summary>
        private void BrowseForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            var settings = PictureBrowser.Properties.Settings.Default;
            Rectangle screenBounds = Screen.PrimaryScreen.Bounds;
            // A Top within one form height of the primary screen's bottom is stored as -1. For
            // example, with a screen height of 1080 and a form height of 330, a Top of 800 is
            // stored as -1, because 800 >= 750.
            if (this.Top >= screenBounds.Height - this.Height)
            {
                settings.Form4Top = -1;
            }
            else
            {
                settings.Form4Top = this.Top;
            }
            var settings2 = PictureBrowser.Properties.Settings.Default;
            Rectangle screenBounds2 = Screen.PrimaryScreen.Bounds;
            // The same test is applied to Left against the screen width. A position that is too
            // far right is stored as -1, so Load falls back to the default location.
            if (this.Left < screenBounds2.Width - this.Width)
            {
                settings2.Form4Left = this.Left;
            }
            else
            {
                settings2.Form4Left = -1;
            }
            // The setting is rebuilt from scratch in the current row order. Each name is followed
            // by a resource separator, so the string ends with one separator.
            PictureBrowser.Properties.Settings.Default.Locations = "";
            foreach (ListViewItem item in this.groupList.Items)
            {
                var current = PictureBrowser.Properties.Settings.Default;
                current.Locations = current.Locations + item.Text + ResourceLookup.GetString(1807);
            }
            // Saving before notifying the main form means it reads the new Locations when it
            // rebuilds its menus.
            PictureBrowser.Properties.Settings.Default.Save();
            this.ControlBox = false;
            // Every open MainForm2 rebuilds its gallery menus and gets the removed codes.
            // removedCodes is passed by reference, so that form may change or replace the list.
            foreach (Form form in Application.OpenForms)
            {
                if (form is MainForm2)
                {
                    ((MainForm2)form).RefreshGalleryMenus(false);
                    ((MainForm2)form).DisableMatchingControls(ref this.removedCodes);
                }
            }
        }

        /// <summary>
        /// The Delete key runs the same removal as the button. The handlers read only the list
        /// state, so passing null for the sender and event arguments is enough.
        /// </summary>
        private void GroupList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                RemoveGroupButton_Click(null, null);
            }
        }

        /// <summary>
        /// The Delete key on the item list removes the selected item, through the same path as its
        /// button.
        /// </summary>
        private void ItemList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                RemoveItemButton_Click(null, null);
            }
        }

        /// <summary>
        /// Close raises FormClosing, which saves settings and notifies the main form.
        /// </summary>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
