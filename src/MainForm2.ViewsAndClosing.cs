/*
 * Handles the thumbnail-size menu commands, the main form's shutdown, and the centering of busy
 * indicators in the two side panels. The fixed-size handlers keep exactly one of five size menu
 * items checked, store a size code in the default settings object, save it and refresh the
 * gallery; the custom item instead opens a PageJumpForm. On closing, the form closes its other
 * open forms, saves its position and size, writes both record lists through WriteRecords, and
 * rebuilds the index when it is marked outdated. Most control and settings access goes through
 * delegate fields invoked with the target as first argument.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    public sealed partial class MainForm2 : Form
    {
        /// <summary>
        /// Stores size code 2; the large and extra-large handlers below differ only in the item
        /// checked and the code, 3 and 4.
        /// </summary>
        void OnMediumSizeClick(object sender, EventArgs e)
        {
            // Closes the first open PageJumpForm found; the break ends the loop right after the
            // close instead of continuing over the open-forms collection.
            foreach (Form form in ApplicationOpenForms.Invoke())
                if (form is PageJumpForm)
                {
                    FormClose.Invoke(form);
                    break;
                }

            // The five calls make the menu act as a radio group, leaving only the chosen item
            // checked.
            SetToolStripMenuItemChecked.Invoke(smallSizeMenuItem, false);
            SetToolStripMenuItemChecked.Invoke(mediumSizeMenuItem, true);
            SetToolStripMenuItemChecked.Invoke(largeSizeMenuItem, false);
            SetToolStripMenuItemChecked.Invoke(extraLargeSizeMenuItem, false);
            SetToolStripMenuItemChecked.Invoke(customSizeMenuItem, false);
            // The new code is saved to settings before RefreshGallery runs.
            SetSettingsTN_Size.Invoke(SettingsDefault.Invoke(), 2);
            SettingsSave.Invoke(SettingsDefault.Invoke());
            RefreshGallery();
        }

        void OnLargeSizeClick(object sender, EventArgs e)
        {
            foreach (Form form in ApplicationOpenForms.Invoke())
                if (form is PageJumpForm)
                {
                    FormClose.Invoke(form);
                    break;
                }

            SetToolStripMenuItemChecked.Invoke(smallSizeMenuItem, false);
            SetToolStripMenuItemChecked.Invoke(mediumSizeMenuItem, false);
            SetToolStripMenuItemChecked.Invoke(largeSizeMenuItem, true);
            SetToolStripMenuItemChecked.Invoke(extraLargeSizeMenuItem, false);
            SetToolStripMenuItemChecked.Invoke(customSizeMenuItem, false);
            SetSettingsTN_Size.Invoke(SettingsDefault.Invoke(), 3);
            SettingsSave.Invoke(SettingsDefault.Invoke());
            RefreshGallery();
        }

        void OnExtraLargeSizeClick(object sender, EventArgs e)
        {
            foreach (Form form in ApplicationOpenForms.Invoke())
                if (form is PageJumpForm)
                {
                    FormClose.Invoke(form);
                    break;
                }

            SetToolStripMenuItemChecked.Invoke(smallSizeMenuItem, false);
            SetToolStripMenuItemChecked.Invoke(mediumSizeMenuItem, false);
            SetToolStripMenuItemChecked.Invoke(largeSizeMenuItem, false);
            SetToolStripMenuItemChecked.Invoke(extraLargeSizeMenuItem, true);
            SetToolStripMenuItemChecked.Invoke(customSizeMenuItem, false);
            SetSettingsTN_Size.Invoke(SettingsDefault.Invoke(), 4);
            SettingsSave.Invoke(SettingsDefault.Invoke());
            RefreshGallery();
        }

        /// <summary>
        /// Unlike the fixed sizes, this handler stores no size code; it closes every open
        /// PageJumpForm and then shows a new one.
        /// </summary>
        void OnCustomSizeClick(object sender, EventArgs e)
        {
            SetToolStripMenuItemChecked.Invoke(smallSizeMenuItem, false);
            SetToolStripMenuItemChecked.Invoke(mediumSizeMenuItem, false);
            SetToolStripMenuItemChecked.Invoke(largeSizeMenuItem, false);
            SetToolStripMenuItemChecked.Invoke(extraLargeSizeMenuItem, false);
            SetToolStripMenuItemChecked.Invoke(customSizeMenuItem, true);

            foreach (Form form in ApplicationOpenForms.Invoke())
                if (form is PageJumpForm)
                    FormClose.Invoke(form);

            var jumpForm = new PageJumpForm();
            ControlShow.Invoke(jumpForm);
        }

        /// <summary>
        /// Stores size code 5, which none of the menu handlers here use, then saves and refreshes
        /// as they do.
        /// </summary>
        public void ResetView()
        {
            SetSettingsTN_Size.Invoke(SettingsDefault.Invoke(), 5);
            SettingsSave.Invoke(SettingsDefault.Invoke());
            RefreshGallery();
        }

        void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // cancelRequested is set at the very start of closing and cleared again only just
            // before BuildIndex below.
            cancelRequested = true;
            SetStatusMessage(ResourceLookup.GetString(23373), busyIcon);

            try
            {
                // The open forms are copied into an ArrayList first because closing a form removes
                // it from the live collection being enumerated; any exception while closing is
                // swallowed so shutdown goes on.
                foreach (Form form in new System.Collections.ArrayList(ApplicationOpenForms.Invoke()))
                {
                    if (form is MainForm2) continue;
                    FormClose.Invoke(form);
                }
            }
            catch { }

            var settingsForTop = SettingsDefault.Invoke();
            int formTop = ControlTop.Invoke(this);
            var areaForTop = ScreenWorkingArea.Invoke(ScreenPrimaryScreen.Invoke());
            // Top is saved only when the form's bottom edge fits inside the primary screen's
            // working area, otherwise -1 is stored. Example: area height 1040, form height 600:
            // top 300 is below 440 and is saved, top 500 stores -1.
            SetSettingsForm1Top.Invoke(settingsForTop, formTop < (RectangleHeight.Invoke(ref areaForTop) - ControlHeight.Invoke(this)) ? ControlTop.Invoke(this) : -1);

            var settingsForLeft = SettingsDefault.Invoke();
            int formLeft = ControlLeft.Invoke(this);
            var areaForLeft = ScreenWorkingArea.Invoke(ScreenPrimaryScreen.Invoke());
            // Left follows the same rule against the working-area width and the form width.
            SetSettingsForm1Left.Invoke(settingsForLeft, formLeft < (RectangleWidth.Invoke(ref areaForLeft) - ControlWidth.Invoke(this)) ? ControlLeft.Invoke(this) : -1);

            // Width and height are each saved only when above 50 pixels and the window is in
            // Normal state, so minimized or maximized bounds are not stored.
            if (ControlWidth.Invoke(this) > 50 && GetFormWindowState.Invoke(this) == FormWindowState.Normal)
                SetSettingsForm1Width.Invoke(SettingsDefault.Invoke(), ControlWidth.Invoke(this));
            if (ControlHeight.Invoke(this) > 50 && GetFormWindowState.Invoke(this) == FormWindowState.Normal)
                SetSettingsForm1Height.Invoke(SettingsDefault.Invoke(), ControlHeight.Invoke(this));

            // One save after all four bounds values are set.
            SettingsSave.Invoke(SettingsDefault.Invoke());

            // The window is hidden before the record files are written and the index may be
            // rebuilt.
            FormHide.Invoke(this);

            SaveRecords();

            ExportRecords();

            // When the index is outdated, paths are sorted with PathComparer if flagged, both
            // abort flags are reset, then BuildIndex runs while the form is hidden.
            if (indexOutdated)
            {
                if (pathsNeedSorting)
                {
                    SetStatusMessage(ResourceLookup.GetString(23436), busyIcon);
                    ListSort.Invoke(filePaths, new PathComparer());
                }
                cancelRequested = false;
                scanAborted = false;
                BuildIndex();
            }
        }

        /// <summary>
        /// Writes the collections back to the file that CatalogScanner.LoadData reads, in the
        /// format it parses: a line per record of marker, drive label, path and collection name.
        /// Only loaded data is written, so an unread file is never replaced by an empty list.
        /// </summary>
        private void SaveRecords()
        {
            // LoadData takes any marker other than string 29214 as not primary.
            if (CatalogScanner.IsDataLoaded)
                WriteRecords(21750, CatalogScanner.ScanRecords, record => new[] { record.IsPrimary ? ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29214) : "-", record.Name, record.Code, record.Path });
        }

        /// <summary>
        /// Writes the label-graphic assignments back to the file that CatalogScanner.LoadTitles
        /// reads: a line per record of path, drive label and graphic file name.
        /// </summary>
        private void ExportRecords()
        {
            if (CatalogScanner.IsTitlesLoaded)
                WriteRecords(21899, CatalogScanner.TitleRecords, record => new[] { record.Code, record.Name, record.Path });
        }

        /// <summary>
        /// Writes a line per record, its fields joined with string 1807 and ended with string
        /// 21805, to the file named by string fileId beside the program.
        /// </summary>
        private static void WriteRecords(int fileId, System.Collections.Generic.List<CatalogScanner.ScanRecord> records, Func<CatalogScanner.ScanRecord, string[]> fields)
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            foreach (CatalogScanner.ScanRecord record in records)
            {
                // Each record becomes one line: its fields joined with the separator string and
                // followed by the terminator; an empty list gives empty text.
                text.Append(string.Join(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1807), fields(record)) + ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(21805));
            }
            // WriteAllText creates or overwrites the file, so its previous contents are fully
            // replaced.
            System.IO.File.WriteAllText(Application.StartupPath + ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(fileId), text.ToString());
        }

        void CenterLeftPanelContents(object sender, EventArgs e)
        {
            // Integer division centers each control; example: panel 300 wide, picture 33 wide
            // gives x = 150 - 16 = 134. A control larger than the panel gets a negative offset.
            SetControlLocation.Invoke(titlesBusyPicture, new Point(ControlWidth.Invoke(leftPanel) / 2 - ControlWidth.Invoke(titlesBusyPicture) / 2, ControlHeight.Invoke(leftPanel) / 2 - ControlHeight.Invoke(titlesBusyPicture) / 2));
            SetControlLocation.Invoke(titlesLabel, new Point(ControlWidth.Invoke(leftPanel) / 2 - ControlWidth.Invoke(titlesLabel) / 2, ControlHeight.Invoke(leftPanel) / 2 - ControlHeight.Invoke(titlesLabel) / 2));
        }

        void OnMainSplitterMoved(object sender, EventArgs e)
        {
            // Forwards to OnSplitterMoved with splitContainer as sender and null event args,
            // whatever the original sender was.
            OnSplitterMoved(splitContainer, null);
        }

        void CenterRightPanelContents(object sender, EventArgs e)
        {
            // Same centering as the left panel, for the right panel's picture and label.
            SetControlLocation.Invoke(galleryFoldersBusyPicture, new Point(ControlWidth.Invoke(rightPanel) / 2 - ControlWidth.Invoke(galleryFoldersBusyPicture) / 2, ControlHeight.Invoke(rightPanel) / 2 - ControlHeight.Invoke(galleryFoldersBusyPicture) / 2));
            SetControlLocation.Invoke(galleryFoldersLabel, new Point(ControlWidth.Invoke(rightPanel) / 2 - ControlWidth.Invoke(galleryFoldersLabel) / 2, ControlHeight.Invoke(rightPanel) / 2 - ControlHeight.Invoke(galleryFoldersLabel) / 2));
        }
    }
}
