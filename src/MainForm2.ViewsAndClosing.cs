using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    public sealed partial class MainForm2 : Form
    {
        void OnViewTwoClick(object sender, EventArgs e)
        {
            // Only the first PageJumpForm found is passed on.
            foreach (Form form in InternalHolder115.Get())
                if (form is PageJumpForm)
                {
                    ServiceHolder123.Invoke(form);
                    break;
                }

            // Exactly one of the five menu items gets true in each view handler.
            ServiceHolder066.Invoke(smallSizeMenuItem, false);
            ServiceHolder066.Invoke(mediumSizeMenuItem, true);
            ServiceHolder066.Invoke(largeSizeMenuItem, false);
            ServiceHolder066.Invoke(extraLargeSizeMenuItem, false);
            ServiceHolder066.Invoke(customSizeMenuItem, false);
            ControlOpacity.Invoke(AppHost.Get(), 2);
            InstanceHolder086.Invoke(AppHost.Get());
            RefreshGallery();
        }

        void OnViewThreeClick(object sender, EventArgs e)
        {
            foreach (Form form in InternalHolder115.Get())
                if (form is PageJumpForm)
                {
                    ServiceHolder123.Invoke(form);
                    break;
                }

            ServiceHolder066.Invoke(smallSizeMenuItem, false);
            ServiceHolder066.Invoke(mediumSizeMenuItem, false);
            ServiceHolder066.Invoke(largeSizeMenuItem, true);
            ServiceHolder066.Invoke(extraLargeSizeMenuItem, false);
            ServiceHolder066.Invoke(customSizeMenuItem, false);
            ControlOpacity.Invoke(AppHost.Get(), 3);
            InstanceHolder086.Invoke(AppHost.Get());
            RefreshGallery();
        }

        void OnViewFourClick(object sender, EventArgs e)
        {
            foreach (Form form in InternalHolder115.Get())
                if (form is PageJumpForm)
                {
                    ServiceHolder123.Invoke(form);
                    break;
                }

            ServiceHolder066.Invoke(smallSizeMenuItem, false);
            ServiceHolder066.Invoke(mediumSizeMenuItem, false);
            ServiceHolder066.Invoke(largeSizeMenuItem, false);
            ServiceHolder066.Invoke(extraLargeSizeMenuItem, true);
            ServiceHolder066.Invoke(customSizeMenuItem, false);
            ControlOpacity.Invoke(AppHost.Get(), 4);
            InstanceHolder086.Invoke(AppHost.Get());
            RefreshGallery();
        }

        void OnViewFiveClick(object sender, EventArgs e)
        {
            ServiceHolder066.Invoke(smallSizeMenuItem, false);
            ServiceHolder066.Invoke(mediumSizeMenuItem, false);
            ServiceHolder066.Invoke(largeSizeMenuItem, false);
            ServiceHolder066.Invoke(extraLargeSizeMenuItem, false);
            ServiceHolder066.Invoke(customSizeMenuItem, true);

            // Unlike the other views, this passes every PageJumpForm on, not only the first,
            // before opening a new one.
            foreach (Form form in InternalHolder115.Get())
                if (form is PageJumpForm)
                    ServiceHolder123.Invoke(form);

            var jumpForm = new PageJumpForm();
            AppRunner.Invoke(jumpForm);
        }

        public void ResetView()
        {
            ControlOpacity.Invoke(AppHost.Get(), 5);
            InstanceHolder086.Invoke(AppHost.Get());
            RefreshGallery();
        }

        void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Set first so any work still running can see the cancel request before the helper
            // windows close and the settings are written.
            cancelRequested = true;
            SetStatusMessage(ResourceLookup.GetString(23373), LoadingIcon);

            // Errors while closing helper windows are swallowed so that position, size and records
            // are still saved.
            try
            {
                // Skips only the main window itself; every other open form is passed on, with no
                // early exit.
                foreach (Form form in new System.Collections.ArrayList(InternalHolder115.Get()))
                {
                    if (form is MainForm2) continue;
                    ServiceHolder123.Invoke(form);
                }
            }
            catch { }

            // A coordinate is stored only when it is below the working-area extent minus this
            // window's extent, otherwise -1. Example: extent 1920, window 1200 gives values up to
            // 719 stored and 720 or more stored as -1. Negative values pass the test.
            var settingsForTop = AppHost.Get();
            int formTop = FormHeightGetter.Get(this);
            var areaForTop = WorkingAreaGetter.Invoke(PrimaryScreenGetter.Get());
            ProtectedHolder147.Invoke(settingsForTop, formTop < (InstanceHolder078.Get(ref areaForTop) - ClientHeightGetter.Get(this)) ? FormHeightGetter.Get(this) : -1);

            var settingsForLeft = AppHost.Get();
            int formLeft = InternalHolder21.Get(this);
            var areaForLeft = WorkingAreaGetter.Invoke(PrimaryScreenGetter.Get());
            ServiceHolder003.Invoke(settingsForLeft, formLeft < (ServiceHolder008.Get(ref areaForLeft) - ScreenMetrics.Get(this)) ? InternalHolder21.Get(this) : -1);

            // Sizes are stored only above 50 and in the Normal state, so a maximised or minimised
            // size is never recorded.
            if (ScreenMetrics.Get(this) > 50 && WindowStateGetter.Get(this) == FormWindowState.Normal)
                SizeSettingWriter.Invoke(AppHost.Get(), ScreenMetrics.Get(this));
            if (ClientHeightGetter.Get(this) > 50 && WindowStateGetter.Get(this) == FormWindowState.Normal)
                ProtectedHolder72.Invoke(AppHost.Get(), ClientHeightGetter.Get(this));

            InstanceHolder086.Invoke(AppHost.Get());

            ControlRemover.Get(this);

            SaveRecords();

            ExportRecords();

            if (isLoaded2)
            {
                if (hasRecentItems)
                {
                    SetStatusMessage(ResourceLookup.GetString(23436), LoadingIcon);
                    ListSorter.Invoke(filePaths, new PathComparer());
                }
                // Both flags are cleared after the cancel set above, so the rebuild is not treated
                // as aborted.
                cancelRequested = false;
                ParseAborted = false;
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
                text.Append(string.Join(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1807), fields(record)) + ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(21805));
            }
            System.IO.File.WriteAllText(Application.StartupPath + ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(fileId), text.ToString());
        }

        void CenterLeftPanelContents(object sender, EventArgs e)
        {
            // Integer halves truncate. Example: panel 300 wide, picture 64 wide gives x = 150 - 32
            // = 118.
            InstanceHolder066.Invoke(loadingPicture, new Point(ScreenMetrics.Invoke(leftPanel) / 2 - ScreenMetrics.Invoke(loadingPicture) / 2, ClientHeightGetter.Invoke(leftPanel) / 2 - ClientHeightGetter.Invoke(loadingPicture) / 2));
            InstanceHolder066.Invoke(titlesLabel, new Point(ScreenMetrics.Invoke(leftPanel) / 2 - ScreenMetrics.Invoke(titlesLabel) / 2, ClientHeightGetter.Invoke(leftPanel) / 2 - ClientHeightGetter.Invoke(titlesLabel) / 2));
        }

        void OnMainSplitterMoved(object sender, EventArgs e)
        {
            // Passes null event args, so OnSplitterMoved must not read them.
            OnSplitterMoved(splitContainer, null);
        }

        void CenterRightPanelContents(object sender, EventArgs e)
        {
            InstanceHolder066.Invoke(emptyPicture, new Point(ScreenMetrics.Invoke(rightPanel) / 2 - ScreenMetrics.Invoke(emptyPicture) / 2, ClientHeightGetter.Invoke(rightPanel) / 2 - ClientHeightGetter.Invoke(emptyPicture) / 2));
            InstanceHolder066.Invoke(galleryFoldersLabel, new Point(ScreenMetrics.Invoke(rightPanel) / 2 - ScreenMetrics.Invoke(galleryFoldersLabel) / 2, ClientHeightGetter.Invoke(rightPanel) / 2 - ClientHeightGetter.Invoke(galleryFoldersLabel) / 2));
        }
    }
}
