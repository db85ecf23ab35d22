/*
 * Handles clicks on gallery thumbnails and re-sizes the gallery's tiles and pictures when the
 * thumbnail size changes. A click either shows the folder context menu at the cursor (right
 * button) or selects the picture and passes its path to ProcessStart, with failures reported in
 * the status bar. RefreshGallery goes through the PageControl tiles of leftPanel, then the
 * EntryControl tiles of rightPanel, giving each the size from GetThumbnailSize, reloading and
 * scaling its image and setting its width, then moves nextButton and backButton. The long loops
 * call ApplicationDoEvents on each pass and stop early once cancelRequested is set, which leaves
 * the remaining controls unchanged. OnSmallSizeClick closes a PageJumpForm if one is open, stores
 * size 1 in the settings and saves them, then calls RefreshGallery.
 */
namespace App
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;

    public sealed partial class MainForm2 : System.Windows.Forms.Form
    {
        /// <summary>
        /// The control's Tag is read as the file path. When e is null, the right-button check is
        /// skipped and the click is treated as a selection.
        /// </summary>
        private void HandleThumbnailClick(object sender, MouseEventArgs e)
        {
            // A label click is redirected through ControlParent, because the cast below throws
            // unless sender is a PictureBox by then.
            if (sender is Label)
            {
                sender = ControlParent.Invoke(((Label)(sender)));
            }

            string path = ConversionsToString.Invoke(ControlTag.Invoke(((PictureBox)(sender))));
            if ((e != null))
            {
                if ((MouseEventArgsButton.Invoke(e) == MouseButtons.Right))
                {
                    SetControlTag.Invoke(galleryFolderContextMenu, path);
                    // PointX and PointY take the point by ref, so each coordinate is read from its
                    // own local copy of the cursor position.
                    Point cursor = CursorPosition.Invoke();
                    Point cursorAgain = CursorPosition.Invoke();
                    ContextMenuStripShow.Invoke(galleryFolderContextMenu, PointX.Invoke(ref cursor), PointY.Invoke(ref cursorAgain));
                    return;
                }

            }

            // If the path does not exist at this point, the click does nothing: there is no
            // selection and no status message.
            if (FileExists.Invoke(path))
            {
                this.SelectPicture(((PictureBox)(sender)));
                // The path is checked again after SelectPicture. If the file is gone by now, the
                // not-found message below is shown instead of starting it.
                if (FileExists.Invoke(path))
                {
                    try
                    {
                        ProcessStart.Invoke(path);
                    }
                    catch (Exception)
                    {
                        // The return skips FocusRightPanel, so focus moves only after the path was
                        // started without an exception.
                        this.SetStatusMessage(ResourceLookup.GetString(23191), this.errorIcon);
                        return;
                    }

                    this.FocusRightPanel(rightPanel, null);
                    return;
                }

                this.SetStatusMessage(ResourceLookup.GetString(23316), this.errorIcon);
            }

        }

        /// <summary>
        /// Builds a shuffled copy by taking a random element out of items and appending it, until
        /// items is empty, so the caller's list ends up empty. Example: for [a,b,c], if Next(0,3)
        /// returns 1, then result is [b] and items is [a,c]. On cancel, result holds only the
        /// elements moved so far and items keeps the rest.
        /// </summary>
        private List<T> RandomizeOrder<T>(ref List<T> items)
        {
            List<T> result = new List<T>();
            Random random = NewRandom.Invoke();
            int index = 0;
            while ((items.Count > 0))
            {
                ApplicationDoEvents.Invoke();
                if (this.cancelRequested)
                {
                    break;
                }

                // The upper bound of Next is exclusive, so index is always a valid position in the
                // shrinking list.
                index = random.Next(0, items.Count);
                result.Add(items[index]);
                items.RemoveAt(index);
            }
            return result;
        }

        public void RefreshGallery()
        {
            // titlesBusyPicture is shown for the left-panel pass and galleryFoldersBusyPicture for
            // the right-panel pass.
            SetControlVisible.Invoke(titlesBusyPicture, true);
            try
            {
                int index = 0;
                while ((index < CollectionCount.Invoke(leftPanel.Controls)))
                {
                    ApplicationDoEvents.Invoke();
                    if (this.cancelRequested)
                    {
                        break;
                    }

                    if ((leftPanel.Controls[index] is PageControl))
                    {
                        // If GetThumbnailSize returns a zero width or height, the tile is skipped
                        // and keeps its current size and image.
                        Size size = GetThumbnailSize();
                        if ((SizeWidth.Invoke(ref size) != 0))
                        {
                            if ((SizeHeight.Invoke(ref size) != 0))
                            {
                                SetControlSize.Invoke(((PageControl)(leftPanel.Controls[index])), size);
                                // A tile with an empty image path keeps its current image but
                                // still gets the new size and width.
                                if (StringCompareNotEqual.Invoke(((PageControl)(leftPanel.Controls[index])).GetImagePath(), ""))
                                {
                                    System.Drawing.Image image;
                                    // ResizeImage gets the tile's new height and the value
                                    // ScaleToImageAspect derives from the loaded image and that
                                    // height.
                                    CatalogScanner.TryLoadImage(out image, ((PageControl)(leftPanel.Controls[index])).GetImagePath());
                                    ((PageControl)(leftPanel.Controls[index])).SetImage(ResizeImage(ref image, ControlHeight.Invoke(((PageControl)(leftPanel.Controls[index]))), ScaleToImageAspect(ref image, ControlHeight.Invoke(((PageControl)(leftPanel.Controls[index]))))));
                                }

                                // ComputeTileWidth runs after the size and image are set, and its
                                // result replaces the width that came from GetThumbnailSize.
                                SetControlWidth.Invoke(((PageControl)(leftPanel.Controls[index])), this.ComputeTileWidth(((PageControl)(leftPanel.Controls[index]))));
                                ((PageControl)(leftPanel.Controls[index])).MoveToFront();
                                // The splitter handler runs once for each resized tile, with null
                                // event args.
                                this.OnSplitterMoved(this.splitContainer, null);
                            }

                        }

                    }

                    index = (index + 1);
                }
            }
            catch (Exception)
            {
            }
            // This line is reached whether the loop finished, was cancelled or threw, because the
            // catch above swallows every exception.
            SetControlVisible.Invoke(titlesBusyPicture, false);
            SetControlVisible.Invoke(galleryFoldersBusyPicture, true);
            try
            {
                int entryIndex = 0;
                while ((entryIndex < CollectionCount.Invoke(rightPanel.Controls)))
                {
                    ApplicationDoEvents.Invoke();
                    if (this.cancelRequested)
                    {
                        break;
                    }

                    // Same steps as the left-panel pass, except that the width comes from
                    // ComputeAlbumItemWidth and the splitter handler is not called.
                    if ((rightPanel.Controls[entryIndex] is EntryControl))
                    {
                        Size entrySize = GetThumbnailSize();
                        if ((SizeWidth.Invoke(ref entrySize) != 0))
                        {
                            if ((SizeHeight.Invoke(ref entrySize) != 0))
                            {
                                SetControlSize.Invoke(((EntryControl)(rightPanel.Controls[entryIndex])), entrySize);
                                if (StringCompareNotEqual.Invoke(((EntryControl)(rightPanel.Controls[entryIndex])).GetImagePath(), ""))
                                {
                                    System.Drawing.Image entryImage;
                                    CatalogScanner.TryLoadImage(out entryImage, ((EntryControl)(rightPanel.Controls[entryIndex])).GetImagePath());
                                    ((EntryControl)(rightPanel.Controls[entryIndex])).SetImage(ResizeImage(ref entryImage, ControlHeight.Invoke(((EntryControl)(rightPanel.Controls[entryIndex]))), ScaleToImageAspect(ref entryImage, ControlHeight.Invoke(((EntryControl)(rightPanel.Controls[entryIndex]))))));
                                }

                                SetControlWidth.Invoke(((EntryControl)(rightPanel.Controls[entryIndex])), this.ComputeAlbumItemWidth(((EntryControl)(rightPanel.Controls[entryIndex]))));
                                ((EntryControl)(rightPanel.Controls[entryIndex])).MoveToFront();
                            }

                        }

                    }

                    entryIndex = (entryIndex + 1);
                }
            }
            catch (Exception)
            {
            }
            SetControlVisible.Invoke(galleryFoldersBusyPicture, false);
            if (ControlVisible.Invoke(this.nextButton))
            {
                // When the vertical scrollbar is shown, nextButton sits 17 pixels further left.
                // Example: panel width 800 and button width 40 give Left 743, otherwise 760.
                if (ScrollPropertiesVisible.Invoke(ScrollableControlVerticalScroll.Invoke(this.thumbnailPanel)))
                {
                    SetControlLeft.Invoke(nextButton, (ControlWidth.Invoke(thumbnailPanel) - ControlWidth.Invoke(nextButton) - 17));
                }
                else
                {
                    SetControlLeft.Invoke(nextButton, (ControlWidth.Invoke(thumbnailPanel) - ControlWidth.Invoke(nextButton)));
                }

                // Top is the form height minus 110 when the horizontal scrollbar is shown,
                // otherwise minus 94. For example, a height of 600 gives 490 or 506. backButton
                // below follows the same rule.
                if (ScrollPropertiesVisible.Invoke(ScrollableControlHorizontalScroll.Invoke(thumbnailPanel)))
                {
                    SetControlTop.Invoke(nextButton, ControlHeight.Invoke(this) - 110);
                }
                else
                {
                    SetControlTop.Invoke(nextButton, ControlHeight.Invoke(this) - 94);
                }

            }

            if (ControlVisible.Invoke(this.backButton))
            {
                if (ScrollPropertiesVisible.Invoke(ScrollableControlHorizontalScroll.Invoke(thumbnailPanel)))
                {
                    SetControlTop.Invoke(backButton, ControlHeight.Invoke(this) - 110);
                    return;
                }

                SetControlTop.Invoke(backButton, ControlHeight.Invoke(this) - 94);
            }

        }

        /// <summary>
        /// Layout is suspended on thumbnailPanel for the whole pass and resumed after the catch, so
        /// it is resumed even when the pass is cancelled or throws.
        /// </summary>
        public void LayoutThumbnails()
        {
            ControlSuspendLayout.Invoke(thumbnailPanel);
            try
            {
                Size size;
                int height;
                int width;
                int index;
                foreach (Control child in thumbnailPanel.Controls)
                {
                    ApplicationDoEvents.Invoke();
                    if (this.cancelRequested)
                    {
                        break;
                    }

                    if ((child is PictureBox))
                    {
                        size = GetThumbnailSize();
                        if ((SizeWidth.Invoke(ref size) != 0))
                        {
                            if ((SizeHeight.Invoke(ref size) != 0))
                            {
                                SetControlSize.Invoke(((PictureBox)(child)), size);
                                // ComputePictureWidth is called again below. The width is set a
                                // second time only if the new result differs from the current
                                // width.
                                SetControlWidth.Invoke(child, ComputePictureWidth(((PictureBox)(child))));
                                // The height follows the panel, not GetThumbnailSize. For example,
                                // a 300-pixel panel gives pictures 275 pixels high.
                                height = (ControlHeight.Invoke(thumbnailPanel) - 25);
                                width = ComputePictureWidth(((PictureBox)(child)));
                                if ((ControlHeight.Invoke(child) != height))
                                {
                                    SetControlHeight.Invoke(child, height);
                                }

                                if ((ControlWidth.Invoke(child) != width))
                                {
                                    SetControlWidth.Invoke(child, width);
                                }

                                // Every child of the picture is cast to Label. An exception here
                                // ends the whole pass through the outer catch.
                                if ((CollectionCount.Invoke(child.Controls) != 0))
                                {
                                    index = 0;
                                    while ((index < CollectionCount.Invoke(child.Controls)))
                                    {
                                        CatalogScanner.AlignToImageBottomRight(((PictureBox)(child)), ((Label)(child.Controls[index])), 3);
                                        index = (index + 1);
                                    }

                                }

                                // Each keyed child is aligned again by its key. The step is
                                // skipped when IndexOfKey returns -1 because no child has that
                                // key.
                                if ((ControlCollectionIndexOfKey.Invoke(child.Controls, ResourceLookup.GetString(7460)) != -1))
                                {
                                    CatalogScanner.AlignToImageBottomRight(((PictureBox)(child)), ControlCollectionItem.Invoke(child.Controls, ResourceLookup.GetString(7460)), 3);
                                }

                                if ((ControlCollectionIndexOfKey.Invoke(child.Controls, ResourceLookup.GetString(7469)) != -1))
                                {
                                    CatalogScanner.AlignToImageBottomRight(((PictureBox)(child)), ControlCollectionItem.Invoke(child.Controls, ResourceLookup.GetString(7469)), 3);
                                }

                                if ((ControlCollectionIndexOfKey.Invoke(child.Controls, ResourceLookup.GetString(7476)) != -1))
                                {
                                    CatalogScanner.AlignToImageBottomRight(((PictureBox)(child)), ControlCollectionItem.Invoke(child.Controls, ResourceLookup.GetString(7476)), 3);
                                }

                            }

                        }

                    }

                }
            }
            catch (Exception)
            {
            }
            ControlResumeLayout.Invoke(thumbnailPanel);
        }

        private void OnSmallSizeClick(object sender, EventArgs e)
        {
            // The break stops the enumeration right after the first PageJumpForm is closed, so at
            // most one is closed.
            foreach (Form form in ApplicationOpenForms.Invoke())
            {
                if ((form is PageJumpForm))
                {
                    FormClose.Invoke(form);
                    break;
                }

            }

            // Only smallSizeMenuItem is left checked, so the size items behave as a single choice.
            SetToolStripMenuItemChecked.Invoke(smallSizeMenuItem, true);
            SetToolStripMenuItemChecked.Invoke(mediumSizeMenuItem, false);
            SetToolStripMenuItemChecked.Invoke(largeSizeMenuItem, false);
            SetToolStripMenuItemChecked.Invoke(extraLargeSizeMenuItem, false);
            SetToolStripMenuItemChecked.Invoke(customSizeMenuItem, false);
            // The size value 1 is saved to the settings before RefreshGallery runs.
            SetSettingsTN_Size.Invoke(SettingsDefault.Invoke(), 1);
            SettingsSave.Invoke(SettingsDefault.Invoke());
            this.RefreshGallery();
        }
    }
}
