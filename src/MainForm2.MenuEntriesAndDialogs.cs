/*
 * A part of the main form that keeps menu entries, gallery tiles and dialogs in step with catalog
 * changes. Renaming rewrites the path tags and visible names of entries two levels under one
 * top-level menu. Removing a name drops its first matching record from CatalogScanner.ScanRecords
 * and takes an overlay off the matching tile in the left or right panel. Other members filter
 * file-name keystrokes, keep one About or password dialog open, reset menu state, and handle a
 * timer tick that shows a message while CatalogScanner.EnableScanning is set.
 */
namespace App
{
    public sealed partial class MainForm2 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Finds the first top-level item whose text equals resource 19249 and walks its groups and
        /// their entries. An entry whose Tag equals oldPath gets newPath as its tag and possibly a
        /// new visible name. An entry whose Tag lies under oldPath gets only its tag prefix
        /// rewritten. If no top-level item matches, nothing changes.
        /// </summary>
        private void RenameMenuEntries(string oldPath, string newPath)
        {
            int menuIndex = 0;
            while (menuIndex < mainMenu.Items.Count)
            {
                if (mainMenu.Items[menuIndex].Text == ResourceLookup.GetString(19249))
                {
                    System.Windows.Forms.ToolStripMenuItem topItem = (System.Windows.Forms.ToolStripMenuItem)mainMenu.Items[menuIndex];
                    int groupIndex = 0;
                    while (groupIndex < topItem.DropDownItems.Count)
                    {
                        System.Windows.Forms.ToolStripMenuItem groupItem = (System.Windows.Forms.ToolStripMenuItem)topItem.DropDownItems[groupIndex];
                        int entryIndex = 0;
                        while (entryIndex < groupItem.DropDownItems.Count)
                        {
                            ApplicationDoEvents.Invoke();
                            // The match ignores case, so a tag of "C:\DATA" counts as equal to an
                            // oldPath of "c:\data".
                            if (string.Equals(groupItem.DropDownItems[entryIndex].Tag.ToString(), oldPath, System.StringComparison.OrdinalIgnoreCase))
                            {
                                groupItem.DropDownItems[entryIndex].Tag = newPath;
                                // The name is the text after the last backslash, so "C:\a\b" gives
                                // "b". A path without a backslash gives -1 + 1 = 0 and keeps the
                                // whole string.
                                string oldName = oldPath.Substring(oldPath.LastIndexOf('\\') + 1);
                                string newName = newPath.Substring(newPath.LastIndexOf('\\') + 1);
                                // Only text ending in resource 10344 followed by the old name is
                                // changed. Replace then swaps every occurrence of that pair in the
                                // text, not just the final one.
                                if (StringEndsWith.Invoke(groupItem.DropDownItems[entryIndex].Text, ResourceLookup.GetString(10344) + oldName))
                                {
                                    groupItem.DropDownItems[entryIndex].Text = groupItem.DropDownItems[entryIndex].Text.Replace(ResourceLookup.GetString(10344) + oldName, ResourceLookup.GetString(10344) + newName);
                                }
                            }
                            else if (groupItem.DropDownItems[entryIndex].Tag.ToString().StartsWith(EnsureTrailingSeparator(oldPath), System.StringComparison.OrdinalIgnoreCase))
                            {
                                // The first oldPath.Length characters are cut away, so oldPath
                                // "C:\x", tag "C:\x\y\z" and newPath "D:\w" give "D:\w\y\z".
                                groupItem.DropDownItems[entryIndex].Tag = newPath + groupItem.DropDownItems[entryIndex].Tag.ToString().Substring(oldPath.Length);
                            }
                            entryIndex++;
                        }
                        groupIndex++;
                    }
                    // Groups under other top-level items are never visited once the first match
                    // has been handled.
                    return;
                }
                menuIndex++;
            }
        }
        /// <summary>
        /// The name comes from the context menu's Tag, which must be set before the menu opens. A
        /// null Tag would fail here.
        /// </summary>
        private void OnTitleRemoveFromGalleryClick(object sender, System.EventArgs e)
        {
            RemoveTitleFromGallery(titleContextMenu.Tag.ToString());
        }
        private void OnFolderRemoveFromGalleryClick(object sender, System.EventArgs e)
        {
            RemoveGalleryFolderFromGallery(galleryFolderContextMenu.Tag.ToString());
        }
        /// <summary>
        /// The record step and the tile step run independently. The tile is searched even when no
        /// record matched the name.
        /// </summary>
        private void RemoveTitleFromGallery(string name)
        {
            int recordIndex = 0;
            while (recordIndex < CatalogScanner.ScanRecords.Count)
            {
                ApplicationDoEvents.Invoke();
                CatalogScanner.ScanRecord record = CatalogScanner.ScanRecords[recordIndex];
                // Only the first matching record loses its menu item and is then removed, so a later call for
                // the same name finds no record.
                if (string.Equals(record.Code, name, System.StringComparison.OrdinalIgnoreCase))
                {
                    CatalogScanner.ScanRecord codeRecord = CatalogScanner.ScanRecords[recordIndex];
                    string code = codeRecord.Code;
                    CatalogScanner.ScanRecord pathRecord = CatalogScanner.ScanRecords[recordIndex];
                    // Code and path are read into locals before RemoveAt, so RemoveMenuItem gets
                    // them while the record is still in the list.
                    RemoveMenuItem(code, pathRecord.Path);
                    CatalogScanner.ScanRecords.RemoveAt(recordIndex);
                    break;
                }
                recordIndex++;
            }
            int controlIndex = 0;
            while (controlIndex < leftPanel.Controls.Count)
            {
                ApplicationDoEvents.Invoke();
                // Hidden tiles and tiles without a tag are skipped. The loop stops at the first
                // visible left-panel tile whose tag matches, ignoring case.
                if (ControlVisible.Invoke(leftPanel.Controls[controlIndex]))
                {
                    if (leftPanel.Controls[controlIndex].Tag != null)
                    {
                        if (string.Equals(leftPanel.Controls[controlIndex].Tag.ToString(), name, System.StringComparison.OrdinalIgnoreCase))
                        {
                            ((PageControl)leftPanel.Controls[controlIndex]).RemoveOverlay(ResourceLookup.GetString(7476));
                            return;
                        }
                    }
                }
                controlIndex++;
            }
        }
        /// <summary>
        /// Works like RemoveTitleFromGallery, but searches rightPanel and casts the matching tile
        /// to EntryControl instead of PageControl.
        /// </summary>
        private void RemoveGalleryFolderFromGallery(string name)
        {
            int recordIndex = 0;
            while (recordIndex < CatalogScanner.ScanRecords.Count)
            {
                ApplicationDoEvents.Invoke();
                CatalogScanner.ScanRecord record = CatalogScanner.ScanRecords[recordIndex];
                // Only the first matching record loses its menu item and is then removed, so a later call for
                // the same name finds no record.
                if (string.Equals(record.Code, name, System.StringComparison.OrdinalIgnoreCase))
                {
                    CatalogScanner.ScanRecord codeRecord = CatalogScanner.ScanRecords[recordIndex];
                    string code = codeRecord.Code;
                    CatalogScanner.ScanRecord pathRecord = CatalogScanner.ScanRecords[recordIndex];
                    RemoveMenuItem(code, pathRecord.Path);
                    CatalogScanner.ScanRecords.RemoveAt(recordIndex);
                    break;
                }
                recordIndex++;
            }
            int controlIndex = 0;
            while (controlIndex < rightPanel.Controls.Count)
            {
                ApplicationDoEvents.Invoke();
                if (ControlVisible.Invoke(rightPanel.Controls[controlIndex]))
                {
                    if (rightPanel.Controls[controlIndex].Tag != null)
                    {
                        if (string.Equals(rightPanel.Controls[controlIndex].Tag.ToString(), name, System.StringComparison.OrdinalIgnoreCase))
                        {
                            ((EntryControl)rightPanel.Controls[controlIndex]).RemoveOverlay(ResourceLookup.GetString(7476));
                            return;
                        }
                    }
                }
                controlIndex++;
            }
        }
        /// <summary>
        /// Called by BrowseForm with the paths it took out of collections: a tile whose path is
        /// now in no collection loses its collection marks (7476; a tile gets one for each
        /// collection it was added to). The list is emptied afterwards.
        /// </summary>
        public void DisableMatchingControls(ref System.Collections.Generic.List<string> codes)
        {
            foreach (string code in codes)
            {
                // A code still held by any record is left alone, so its tiles keep their marks. An
                // empty list does nothing apart from the final clear.
                if (CatalogScanner.ScanRecords.Exists(record => string.Equals(record.Code, code, System.StringComparison.OrdinalIgnoreCase)))
                    continue;
                foreach (System.Windows.Forms.FlowLayoutPanel panel in new[] { leftPanel, rightPanel })
                {
                    foreach (System.Windows.Forms.Control tile in panel.Controls)
                    {
                        // Both panels are scanned, and unlike the remove methods this ignores
                        // visibility. RemoveByKey removes one child per call, so the loop repeats
                        // until no child with key 7476 remains.
                        if (tile.Tag != null && string.Equals(tile.Tag.ToString(), code, System.StringComparison.OrdinalIgnoreCase))
                            while (tile.Controls.ContainsKey(ResourceLookup.GetString(7476)))
                                tile.Controls.RemoveByKey(ResourceLookup.GetString(7476));
                    }
                }
            }
            codes.Clear();
        }
        public void OnFileNameKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // These nine characters are the ones Windows does not allow in file names. Control
            // characters such as backspace still pass through.
            if (e.KeyChar == '|' || (e.KeyChar == '\\' || (e.KeyChar == '/' || (e.KeyChar == ':' || (e.KeyChar == '"' || (e.KeyChar == '*' || (e.KeyChar == '?' || (e.KeyChar == '<' || e.KeyChar == '>'))))))))
            {
                // Marking the event handled keeps the character out of the text box. The beep
                // tells the user the key was refused.
                e.Handled = true;
                SystemSoundsBeepPlay.Invoke();
            }
        }
        private void ShowAboutForm(object sender, System.EventArgs e)
        {
            // The open forms are searched first, so at most one AboutForm is opened from here. A
            // second click brings the existing one to the front.
            foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
            {
                if (form is AboutForm)
                {
                    ControlBringToFront.Invoke((AboutForm)form);
                    return;
                }
            }
            AboutForm dialog = new AboutForm();
            ControlShow.Invoke(dialog);
        }
        /// <summary>
        /// Uses the same single-instance pattern as ShowAboutForm, this time for
        /// PasswordChangeForm.
        /// </summary>
        private void ShowPasswordChangeForm(object sender, System.EventArgs e)
        {
            foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
            {
                if (form is PasswordChangeForm)
                {
                    ControlBringToFront.Invoke((PasswordChangeForm)form);
                    return;
                }
            }
            PasswordChangeForm dialog = new PasswordChangeForm();
            ControlShow.Invoke(dialog);
        }
        public void InitializeMenuState()
        {
            // Three resource strings are removed from the title wherever they occur. A title
            // containing none of them stays unchanged.
            this.Text = this.Text.Replace(ResourceLookup.GetString(18216), "").Replace(ResourceLookup.GetString(18551), "").Replace(ResourceLookup.GetString(25880), "");
            // Stopping the timer and clearing EnableScanning means OnReminderTick will not show
            // its message until something sets both again.
            autoSaveTimer.Enabled = false;
            CatalogScanner.EnableScanning = false;
            SetToolStripItemVisible.Invoke(menuSeparator, false);
            SetToolStripItemVisible.Invoke(saveMenuItem2, false);
            SetToolStripItemVisible.Invoke(webPageMenuItem, false);
            SetToolStripItemEnabled.Invoke(copyMenuItem3, true);
            copyMenuItem3.Text = ResourceLookup.GetString(15067);
            SetToolStripItemEnabled.Invoke(pasteMenuItem, true);
            pasteMenuItem.Text = ResourceLookup.GetString(15569);
        }
        /// <summary>
        /// The timer is stopped before the modal message box, so no tick can fire while it is open.
        /// It is restarted only after the box is closed, and only while EnableScanning is true.
        /// Otherwise it stays off.
        /// </summary>
        private void OnReminderTick(object sender, System.EventArgs e)
        {
            autoSaveTimer.Enabled = false;
            if (CatalogScanner.EnableScanning)
            {
                string message = ResourceLookup.GetString(25907);
                float amount = 14.99f;
                // float.ToString uses the current culture, so the appended text reads "14.99" or
                // "14,99" depending on the locale.
                System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(message + amount.ToString(), ResourceLookup.GetString(26155), System.Windows.Forms.MessageBoxButtons.OK);
                // The form is brought to the front after the box closes, so focus returns to it.
                ControlBringToFront.Invoke(this);
                autoSaveTimer.Enabled = true;
            }
        }
    }
}
