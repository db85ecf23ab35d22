/*
 * Loads one page of up to fifty pictures from a catalog section into the thumbnail strip and sets
 * up the back and next page buttons. The section path comes from the sender's Tag and is resolved
 * to an ImageEntry, first in galleryFolderEntries and then among the repeated entries of entries2.
 * The page number in picturePage is moved by the direction string, matching paths in the section's
 * index range are collected, and each one is loaded into a PictureBox with an optional title
 * label. Each call stamps lastSaveTicks and keeps a local copy. Because Application.DoEvents lets
 * another navigation start mid-load, an older call that finds a newer stamp returns at once.
 */
#pragma warning disable RCS1036
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VisualBasic = Microsoft.VisualBasic;
using Properties = PictureBrowser.Properties;

namespace App
{
    public sealed partial class MainForm2 : Form
    {
        private void HandleNavigate(object sender, string direction)
        {
            List<string> paths = new List<string>();
            List<CatalogScanner.ScanRecord> sectionTitles = new List<CatalogScanner.ScanRecord>();

            // A later call overwrites lastSaveTicks, so this call's startTicks becomes smaller and
            // its loops return without touching the strip or the buttons again.
            lastSaveTicks = DateTime.UtcNow.Ticks;
            long startTicks = lastSaveTicks;
            ClearPicturePanel(false);
            int loadedCount = 0;
            int startShift = 0;

            OnRightPanelClick(rightPanel, null);
            // Both page buttons stay hidden while loading and are shown again only at the end.
            backButton.Enabled = false;
            backButton.Visible = false;
            nextButton.Enabled = false;
            nextButton.Visible = false;

            // For any other sender type the path stays empty.
            string sectionPath = "";
            if (sender is EntryControl)
            {
                sectionPath = Convert.ToString(((EntryControl)sender).Tag);
            }
            else if (sender is ToolStripMenuItem)
            {
                sectionPath = Convert.ToString(((ToolStripMenuItem)sender).Tag);
            }
            else if (sender is Button)
            {
                sectionPath = Convert.ToString(((Button)sender).Tag);
            }

            ImageEntry section = FindEntry(ref galleryFolderEntries, sectionPath);

            // If the name is not in galleryFolderEntries, look it up again among the repeated entries
            // of entries2.
            if (IsBlankPath(section.Name))
            {
                List<ImageEntry> repeated;
                // The entry2 lookup uses the relative path, and its repeated entries are then
                // searched by the full sectionPath.
                FindRepeatedEntries(out repeated, FindEntry(ref entries2, GetRelativePath(sectionPath)));
                section = FindEntry(ref repeated, sectionPath);
                if (IsBlankPath(section.Name))
                {
                    // Returning here leaves both page buttons hidden.
                    SetStatusMessage("Could not find browser file chunk.", new PictureBox());
                    return;
                }
            }

            foreach (CatalogScanner.ScanRecord record in CatalogScanner.TitleRecords)
            {
                Application.DoEvents();
                if (record.IsAvailable)
                {
                    // Both sides get a trailing separator, so a section named C:\A matches C:\A\x
                    // but not C:\AB\x.
                    if (EnsureTrailingSeparator(record.Code).StartsWith(EnsureTrailingSeparator(section.Name), StringComparison.OrdinalIgnoreCase))
                    {
                        sectionTitles.Add(record);
                    }
                }
            }

            if (!Directory.Exists(section.Name))
            {
                // If the name has no backslash, LastIndexOf gives -1 and the whole name is kept.
                string folderName = section.Name.Substring(section.Name.LastIndexOf('\\') + 1);
                SetStatusMessage(string.Concat("Chunk not found." + VisualBasic.Constants.vbLf, folderName, ResourceLookup.GetString(22908)), errorIcon);
                return;
            }

            if (direction == ResourceLookup.GetString(11699))
            {
                picturePage -= 1;
            }
            else if (direction == ResourceLookup.GetString(11741))
            {
                picturePage += 1;
                // Read removedPictureCount here, before it is zeroed further down. It moves this
                // page's start index back by that many entries.
                startShift = removedPictureCount;
            }
            else
            {
                // Any other direction string starts again at page zero.
                picturePage = 0;
            }

            // The forward history is cleared only for entry clicks and for menu items inside a
            // submenu, which have a non-null OwnerItem.
            if (sender is EntryControl || sender is ToolStripMenuItem && ((ToolStripMenuItem)sender).OwnerItem != null)
            {
                historyForwardMenu.Items.Clear();
            }

            UpdateRemoveButtons();
            currentSelection = section;
            // Zeroed only after startShift has copied it.
            removedPictureCount = 0;
            isPictureLoading = true;
            // LastIndex is inclusive. Indexes past the end of filePaths stop the scan.
            for (int i = section.FirstIndex; i <= section.LastIndex; i++)
            {
                Application.DoEvents();
                // Being superseded returns at once, while a cancel or a cleared isPictureLoading
                // breaks out and still sets up the buttons below.
                if (startTicks < lastSaveTicks)
                {
                    isPictureLoading = false;
                    return;
                }
                else if (cancelRequested || !isPictureLoading)
                {
                    break;
                }
                else if (i >= filePaths.Count)
                {
                    break;
                }
                else if (VisualBasic.Strings.Left(filePaths[i], 2) != ResourceLookup.GetString(19592))
                {
                    // The first index kept is FirstIndex + picturePage*50 - startShift. For
                    // example, FirstIndex 100, picturePage 2 and startShift 3 start at 197.
                    if (EnsureTrailingSeparator(filePaths[i]).StartsWith(EnsureTrailingSeparator(sectionPath), StringComparison.OrdinalIgnoreCase) && i >= section.FirstIndex + ((picturePage * 50) - startShift))
                    {
                        // The check comes before Add, so at most fifty paths are collected.
                        if (paths.Count >= 50)
                        {
                            break;
                        }

                        paths.Add(filePaths[i]);
                    }
                }
            }

            if (Properties.Settings.Default.RandomizePictures)
            {
                // Only the fifty chosen paths are shuffled; pages still split the index range in
                // order.
                paths = RandomizeOrder(ref paths);
            }

            for (int i = 0; i < paths.Count; i++)
            {
                Application.DoEvents();
                // As above, a newer navigation owns the strip and the page buttons now.
                if (startTicks < lastSaveTicks)
                {
                    isPictureLoading = false;
                    return;
                }
                else if (cancelRequested || !isPictureLoading || i >= 50)
                {
                    break;
                }

                try
                {
                    if (thumbnailPanel.Controls.Count == 0)
                    {
                        // The strip of picture boxes is built lazily on the first picture of a
                        // page.
                        BuildPictureStrip();
                    }

                    Image img = null;
                    CatalogScanner.TryLoadImage(out img, paths[i]);
                    if (img == null)
                    {
                        // loadedCount does not advance for a failed load, so the next picture
                        // fills the same PictureBox and the shown boxes stay contiguous.
                        continue;
                    }

                    PictureBox pictureBox = (PictureBox)thumbnailPanel.Controls[loadedCount];
                    pictureBox.Image = ResizeImage(ref img, pictureBox.ClientSize.Height, ScaleToImageAspect(ref img, pictureBox.ClientSize.Height));
                    pictureBox.Width = ComputePictureWidth(pictureBox);
                    // If the box is not exactly 25 pixels shorter than the panel, it is resized to
                    // that height and its width is worked out again.
                    if (pictureBox.ClientSize.Height != thumbnailPanel.ClientSize.Height - 25)
                    {
                        pictureBox.Height = thumbnailPanel.ClientSize.Height - 25;
                        pictureBox.Width = ComputePictureWidth(pictureBox);
                    }

                    pictureBox.Tag = paths[i];
                    HoverTips.SetToolTip(pictureBox, paths[i]);
                    pictureBox.Show();
                    loadedCount += 1;

                    // A title applies only when its Code equals the full picture path, ignoring
                    // case. It labels the box just filled, at loadedCount - 1.
                    foreach (CatalogScanner.ScanRecord titleRecord in sectionTitles)
                    {
                        Application.DoEvents();
                        if (startTicks < lastSaveTicks)
                        {
                            isPictureLoading = false;
                            return;
                        }
                        if (string.Equals(titleRecord.Code, paths[i], StringComparison.OrdinalIgnoreCase))
                        {
                            ShowPictureLabel((PictureBox)thumbnailPanel.Controls[loadedCount - 1], titleRecord.Path);
                            break;
                        }
                    }
                }
                catch
                {
                }

                // The status count is refreshed after every path, including ones that failed to
                // load, and shows only the pictures loaded so far.
                SetStatusMessage(string.Concat("Loading...Please wait..\r\n", loadedCount.ToString(), ResourceLookup.GetString(23155)), new PictureBox());
            }

            // The count is inclusive. FirstIndex 10 and LastIndex 129 give 120.
            int total = section.LastIndex - section.FirstIndex + 1;
            // The next button appears only when a full page of fifty was chosen, even if some of
            // them failed to load.
            if (paths.Count < 50)
            {
                nextButton.Enabled = false;
                nextButton.Visible = false;
            }
            else
            {
                nextButton.Enabled = true;
                nextButton.Visible = true;
                // The Tag carries section.Name, which this method reads as sectionPath when a
                // Button is the sender.
                nextButton.Tag = section.Name;
                if (thumbnailPanel.VerticalScroll.Visible)
                {
                    // When the vertical scrollbar shows, the button moves a further 17 pixels
                    // left.
                    nextButton.Left = thumbnailPanel.Width - nextButton.Width - 17;
                }
                else
                {
                    nextButton.Left = thumbnailPanel.Width - nextButton.Width;
                }

                if (thumbnailPanel.HorizontalScroll.Visible)
                {
                    // The button sits 110 pixels above the bottom when the horizontal scrollbar
                    // shows, and 94 pixels otherwise.
                    nextButton.Top = ClientSize.Height - 110;
                }
                else
                {
                    nextButton.Top = ClientSize.Height - 94;
                }

                // With picturePage 1 and total 120, the range shown runs from 100 to Math.Min(150,
                // 120) = 120.
                int lastShown = Math.Min((picturePage + 2) * 50, total);
                HoverTips.SetToolTip(nextButton, string.Concat(ResourceLookup.GetString(23170), ((picturePage + 1) * 50).ToString(), ResourceLookup.GetString(10344), lastShown.ToString(), ResourceLookup.GetString(22606), total.ToString()));
            }

            if (picturePage > 0)
            {
                backButton.Enabled = true;
                backButton.Visible = true;
                // As with the next button, section.Name is kept in the Tag for the next
                // navigation.
                backButton.Tag = section.Name;
                if (thumbnailPanel.HorizontalScroll.Visible)
                {
                    backButton.Top = ClientSize.Height - 110;
                }
                else
                {
                    backButton.Top = ClientSize.Height - 94;
                }

                // With picturePage 2, the previous page is described as 50 to 100.
                HoverTips.SetToolTip(backButton, string.Concat(ResourceLookup.GetString(23170), ((picturePage - 1) * 50).ToString(), ResourceLookup.GetString(10344), (picturePage * 50).ToString(), ResourceLookup.GetString(22606), total.ToString()));
            }
            else
            {
                backButton.Enabled = false;
                backButton.Visible = false;
            }

            // Reached only by a call that was not superseded.
            isPictureLoading = false;
        }
    }
}
