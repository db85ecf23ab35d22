/*
 * Shapes three busy-indicator pictures to their visible pixels and restores saved window and menu
 * state when the form loads. BuildOutlinePath turns every pixel that differs from the top-left
 * pixel into a 1x1 rectangle. OnFormLoad then applies the settings from SettingsDefault.Invoke(),
 * starts loadWorker, picks a buffer size from physical memory and builds the tile and strip views.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace App {
    public sealed partial class MainForm2 : Form {
        /// <summary>
        /// Colours are compared exactly, alpha included, so soft-edged pixels stay in the shape.
        /// For example, a 3x3 image whose only differing pixel is the centre gives one rectangle at
        /// (1,1). The caller owns the returned path and must dispose it.
        /// </summary>
        public static GraphicsPath BuildOutlinePath(Image image) {
            Bitmap bitmap;
            int x, y;
            Color background;
            GraphicsPath outline;
            // GetPixel needs a Bitmap, and the path holds only geometry, so the copy can be
            // disposed before returning.
            bitmap = new Bitmap(image);
            background = bitmap.GetPixel(0, 0);
            outline = new GraphicsPath();
            for (x = 0; x <= (bitmap.Width - 1); x++) {
                for (y = 0; y <= (bitmap.Height - 1); y++) {
                    if (!bitmap.GetPixel(x, y).Equals(background))
                        outline.AddRectangle(new Rectangle(x, y, 1, 1));
                }
            }
            bitmap.Dispose();
            return outline;
        }
        private void OnFormLoad(System.Object sender, System.EventArgs e) {
            // If the conversion or the call throws, TopMost keeps its designer value.
            try {
                this.TopMost = Convert.ToBoolean(ResourcesAppIcon.Invoke());
            } catch {
            }
            this.CenterLeftPanelContents(null, null);
            this.CenterRightPanelContents(null, null);
            this.OnFormResize(null, null);
            GraphicsPath titlesOutline;
            titlesOutline = BuildOutlinePath(titlesBusyPicture.Image);
            // The Region is built from the path's geometry, so the path is disposed straight
            // after.
            titlesBusyPicture.Region = new Region(titlesOutline);
            titlesOutline.Dispose();
            GraphicsPath galleryFoldersOutline;
            galleryFoldersOutline = BuildOutlinePath(galleryFoldersBusyPicture.Image);
            galleryFoldersBusyPicture.Region = new Region(galleryFoldersOutline);
            galleryFoldersOutline.Dispose();
            GraphicsPath iconOutline;
            iconOutline = BuildOutlinePath(busyIcon.Image);
            busyIcon.Region = new Region(iconOutline);
            iconOutline.Dispose();
            // The worker starts before the saved position and size are applied.
            loadWorker.RunWorkerAsync();
            // Both coordinates must be positive, so a saved edge of 0 falls back to the Windows
            // default location.
            if (SettingsDefault.Invoke().Form1Top > 0 && SettingsDefault.Invoke().Form1Left > 0) {
                this.Top = SettingsDefault.Invoke().Form1Top;
                this.Left = SettingsDefault.Invoke().Form1Left;
            } else {
                this.StartPosition = FormStartPosition.WindowsDefaultLocation;
            }
            if (SettingsDefault.Invoke().Form1Width > 0) {
                this.Width = SettingsDefault.Invoke().Form1Width;
            }
            if (SettingsDefault.Invoke().Form1Height > 0) {
                this.Height = SettingsDefault.Invoke().Form1Height;
            }
            // Values 1 to 4 check the matching size item, and any other value checks the custom
            // item.
            switch (SettingsDefault.Invoke().TN_Size) {
            case 1:
                smallSizeMenuItem.Checked = true;
                break;
            case 2:
                mediumSizeMenuItem.Checked = true;
                break;
            case 3:
                largeSizeMenuItem.Checked = true;
                break;
            case 4:
                extraLargeSizeMenuItem.Checked = true;
                break;
            default:
                customSizeMenuItem.Checked = true;
                break;
            }
            try {
                Microsoft.VisualBasic.Devices.ComputerInfo computerInfo;
                computerInfo = new Microsoft.VisualBasic.Devices.ComputerInfo();
                // 1048576 bytes make one MiB. At exactly 500 MiB the result is 512, and at 501 MiB
                // it is 1024. If ComputerInfo throws, bufferSize keeps its earlier value.
                if ((computerInfo.TotalPhysicalMemory / 1048576) > 500)
                    this.bufferSize = 1024;
                else
                    this.bufferSize = 512;
            } catch {
            }
            this.BuildTitleTiles();
            this.BuildGalleryFolderTiles();
            this.BuildPictureStrip();
            this.thumbnailPanel.HorizontalScroll.Maximum = 0;
            this.thumbnailPanel.HorizontalScroll.Visible = false;
            this.thumbnailPanel.VerticalScroll.Visible = true;
            // Integer division centres the picture in rightPanel and rounds odd sizes down.
            galleryFoldersBusyPicture.Location = new Point((this.rightPanel.Width / 2 - galleryFoldersBusyPicture.Width / 2), this.rightPanel.Height / 2 - galleryFoldersBusyPicture.Height / 2);
            // Values 1 to 3 set 700, 1000 or 1500 ms on both timers without changing their Enabled
            // state. Any other value disables both timers.
            switch (SettingsDefault.Invoke().Scrolling) {
            case 1:
                LeftTimer.Interval = 700;
                RightTimer.Interval = 700;
                break;
            case 2:
                LeftTimer.Interval = 1000;
                RightTimer.Interval = 1000;
                break;
            case 3:
                LeftTimer.Interval = 1500;
                RightTimer.Interval = 1500;
                break;
            default:
                LeftTimer.Enabled = false;
                RightTimer.Enabled = false;
                break;
            }
        }
    }
}
