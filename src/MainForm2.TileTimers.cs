/*
 * Drives click-to-cycle behaviour for two tile panels. A click on a picture box inside a tile runs
 * ReshowSeparateWindow and starts that panel's timer. When the scrolling setting allows it and the
 * tile has no overlay, it also finds the tile's position in the panel by matching tags and records
 * whether the tile's image is wider than tall. On each timer tick a random related image is drawn
 * until its orientation matches the recorded one. That image is then resized to the tile's height,
 * and the entry is passed to a panel. The left side uses FileTile, leftPanel, LeftTimer,
 * clickedTitleIndex and clickedTitleIsLandscape, and the right side mirrors it with AlbumItem and
 * the gallery-folder fields. An index of -1 means no selection; the clear methods stop the timer
 * and reset the index to -1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    public sealed partial class MainForm2 : Form
    {
        /// <summary>
        /// Click handler for a picture box whose parent is a FileTile; a sender that is not a
        /// PictureBox makes the casts below throw.
        /// </summary>
        private void LeftPictureClicked(object sender, MouseEventArgs e)
        {
            ReshowSeparateWindow(sender, e);
        
            // The click goes no further when the SettingsScrolling value of the default settings
            // is 0, or when the parent tile already carries the overlay named by resource 7460;
            // ReshowSeparateWindow has already run by then.
            if (SettingsScrolling.Invoke(SettingsDefault.Invoke()) == 0 || ((FileTile)ControlParent.Invoke((PictureBox)sender)).HasOverlay(ResourceLookup.GetString(7460)))
            {
                return;
            }
            
            // The timer is enabled before the tag check, so it stays on even when the tag is empty
            // and the method returns just after; the tick then acts on whatever clickedTitleIndex
            // holds.
            SetTimerEnabled.Invoke(LeftTimer, true);
            string tagText = ConversionsToString.Invoke(ControlTag.Invoke(ControlParent.Invoke((PictureBox)sender)));
            
            if (tagText == null || StringCompareEqual.Invoke(tagText, ""))
            {
                return;
            }

            // Finds the first child of leftPanel whose tag matches tagText ignoring case. If no
            // child matches, clickedTitleIndex keeps its previous value.
            for (int i = 0; i < CollectionCount.Invoke(ControlControls.Invoke(leftPanel)); i++)
            {
                // Lets pending window messages run on every pass, so the form keeps responding
                // while the panel is scanned.
                ApplicationDoEvents.Invoke();
                if (ControlTag.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(leftPanel), i)) != null)
                {
                    if (StringEquals.Invoke(ConversionsToString.Invoke(ControlTag.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(leftPanel), i))), tagText, System.StringComparison.OrdinalIgnoreCase))
                    {
                        clickedTitleIndex = i;
                        // Only a strictly wider image counts as landscape: 800x600 sets true,
                        // while 600x800 or a 500x500 square sets false.
                        if (ImageWidth.Invoke(((FileTile)ControlCollectionItem.Invoke(ControlControls.Invoke(leftPanel), i)).GetImage()) > ImageHeight.Invoke(((FileTile)ControlCollectionItem.Invoke(ControlControls.Invoke(leftPanel), i)).GetImage()))
                        {
                            clickedTitleIsLandscape = true;
                            return;
                        }
                        clickedTitleIsLandscape = false;
                        return;
                    }
                }
            }
        }


        /// <summary>
        /// Right-panel counterpart of LeftPictureClicked, using AlbumItem parents, rightPanel,
        /// RightTimer and the gallery-folder fields.
        /// </summary>
        private void RightPictureClicked(object sender, MouseEventArgs e)
        {
            // The cursor is set only for an AlbumItem sender, and only when StringCompareNotEqual accepts
            // currentPath against an empty string.
            if (StringCompareNotEqual.Invoke(currentPath, ""))
            {
                if (sender is AlbumItem)
                {
                    SetControlCursor.Invoke((AlbumItem)sender, CursorsDefault.Invoke());
                }
            }
        
            // ReshowSeparateWindow runs before the early returns, so it runs on every click.
            ReshowSeparateWindow(sender, e);
        
            if (SettingsScrolling.Invoke(SettingsDefault.Invoke()) == 0 || ((AlbumItem)ControlParent.Invoke((PictureBox)sender)).HasOverlay(ResourceLookup.GetString(7460)))
            {
                return;
            }
            
            SetTimerEnabled.Invoke(RightTimer, true);
            string tagText = ConversionsToString.Invoke(ControlTag.Invoke(ControlParent.Invoke((PictureBox)sender)));
            
            if (tagText == null || StringCompareEqual.Invoke(tagText, ""))
            {
                return;
            }
            
            // The same first-match, case-insensitive tag search as the left handler, run over
            // rightPanel.
            for (int i = 0; i < CollectionCount.Invoke(ControlControls.Invoke(rightPanel)); i++)
            {
                ApplicationDoEvents.Invoke();
                if (ControlTag.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(rightPanel), i)) != null)
                {
                    if (StringEquals.Invoke(ConversionsToString.Invoke(ControlTag.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(rightPanel), i))), tagText, System.StringComparison.OrdinalIgnoreCase))
                    {
                        clickedGalleryFolderIndex = i;
                        if (ImageWidth.Invoke(((AlbumItem)ControlCollectionItem.Invoke(ControlControls.Invoke(rightPanel), i)).GetImage()) > ImageHeight.Invoke(((AlbumItem)ControlCollectionItem.Invoke(ControlControls.Invoke(rightPanel), i)).GetImage()))
                        {
                            clickedGalleryFolderIsLandscape = true;
                            return;
                        }
                        clickedGalleryFolderIsLandscape = false;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Ignores its arguments, which is why the tick can call it with null, null.
        /// </summary>
        private void ClearLeftSelection(object sender, EventArgs e)
        {
            SetTimerEnabled.Invoke(LeftTimer, false);
            // Every child is cast to FileTile, so leftPanel is expected to hold only FileTile
            // controls; each one loses the overlay named by resource 7483.
            for (int i = 0; i < CollectionCount.Invoke(ControlControls.Invoke(leftPanel)); i++)
            {
                ((FileTile)ControlCollectionItem.Invoke(ControlControls.Invoke(leftPanel), i)).RemoveOverlay(ResourceLookup.GetString(7483));
            }
            // -1 is the value that makes OnLeftTimerTick return at once.
            clickedTitleIndex = -1;
        }

        private void ClearRightSelection(object sender, EventArgs e)
        {
            SetTimerEnabled.Invoke(RightTimer, false);
            for (int i = 0; i < CollectionCount.Invoke(ControlControls.Invoke(rightPanel)); i++)
            {
                ((AlbumItem)ControlCollectionItem.Invoke(ControlControls.Invoke(rightPanel), i)).RemoveOverlay(ResourceLookup.GetString(7483));
            }
            clickedGalleryFolderIndex = -1;
        }

        /// <summary>
        /// Runs on each LeftTimer tick while a selection is set, swapping the selected tile's image
        /// for a related one.
        /// </summary>
        private void OnLeftTimerTick(object sender, EventArgs e)
        {
            if (clickedTitleIndex == -1)
            {
                return;
            }

            // Any exception inside the block is swallowed. Steps already done stay done, and the
            // timer stays enabled unless ClearLeftSelection ran.
            try
            {
                // The tile is fetched by index on every tick, so the index must still point into
                // leftPanel; an index past the end throws into the empty catch.
                MarkTitleTile((FileTile)ControlCollectionItem.Invoke(ControlControls.Invoke(leftPanel), clickedTitleIndex));

                ImageEntry entry = FindEntry(ref entries2, ConversionsToString.Invoke(ControlTag.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(leftPanel), clickedTitleIndex))));
                // An entry whose Name compares equal to "" counts as not found, and clearing the
                // selection also stops the timer.
                if (StringCompareEqual.Invoke(entry.Name, ""))
                {
                    ClearLeftSelection(null, null);
                    return;
                }

                List<ImageEntry> relatedEntries;
                FindRepeatedEntries(out relatedEntries, entry);

                // With one related entry or none there is nothing to cycle to, so the selection is
                // cleared.
                if (ListCount.Invoke(relatedEntries) <= 1)
                {
                    ClearLeftSelection(null, null);
                    return;
                }

                // RandomNext with the list count gives an index from 0 to count-1, for example 0
                // to 4 for five related entries.
                Random random = NewRandom.Invoke();

                int i = RandomNext.Invoke(random, ListCount.Invoke(relatedEntries));
                // Each candidate is loaded in full so that its width and height can be compared
                // below.
                Image image = LoadImageFrom(ListItem.Invoke(relatedEntries, i));
                if (clickedTitleIsLandscape)
                {
                    // The candidate must fall on the same side of the
                    // ImageWidth/ImageHeight comparison as the clicked tile, so
                    // redraw until it does. A tie passes both loops because neither comparison is
                    // strict.
                    while (ImageWidth.Invoke(image) < ImageHeight.Invoke(image))
                    {
                        // The loop ends only when a drawn image passes the orientation test, so it
                        // depends on relatedEntries holding at least one such image.
                        i = RandomNext.Invoke(random, ListCount.Invoke(relatedEntries)); image = LoadImageFrom(ListItem.Invoke(relatedEntries, i));
                    }
                }
                else
                {
                    while (ImageWidth.Invoke(image) > ImageHeight.Invoke(image))
                    {
                        i = RandomNext.Invoke(random, ListCount.Invoke(relatedEntries)); image = LoadImageFrom(ListItem.Invoke(relatedEntries, i));
                    }
                }
                ((FileTile)ControlCollectionItem.Invoke(ControlControls.Invoke(leftPanel), clickedTitleIndex)).SetImage(ResizeImage(ref image, ControlHeight.Invoke((FileTile)ControlCollectionItem.Invoke(ControlControls.Invoke(leftPanel), clickedTitleIndex)), ScaleToImageAspect(ref image, ControlHeight.Invoke((FileTile)ControlCollectionItem.Invoke(ControlControls.Invoke(leftPanel), clickedTitleIndex)))));
                // This runs after SetImage, so the width is worked out with the resized image in
                // place.
                SetControlWidth.Invoke((FileTile)ControlCollectionItem.Invoke(ControlControls.Invoke(leftPanel), clickedTitleIndex), ComputeTileWidth((FileTile)ControlCollectionItem.Invoke(ControlControls.Invoke(leftPanel), clickedTitleIndex)));
                ((FileTile)ControlCollectionItem.Invoke(ControlControls.Invoke(leftPanel), clickedTitleIndex)).SetImagePath(ConversionsToString.Invoke(ImageTag.Invoke(image)));
                // The entry passed on is the one found from the tile's tag, not the related entry
                // whose image was drawn.
                ApplyToPrimaryPanel(entry, false);
            }
            catch
            {
            }
        }


        /// <summary>
        /// Right-panel tick. Unlike the left tick, it draws images from the entry itself through
        /// PickRandomImage rather than from a list of repeated entries.
        /// </summary>
        private void OnRightTimerTick(object sender, EventArgs e)
        {
            if (clickedGalleryFolderIndex == -1)
            {
                return;
            }
        
            try
            {
                MarkGalleryFolderTile((AlbumItem)ControlCollectionItem.Invoke(ControlControls.Invoke(rightPanel), clickedGalleryFolderIndex));
        
                ImageEntry entry = FindEntry(ref galleryFolderEntries, ConversionsToString.Invoke(ControlTag.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(rightPanel), clickedGalleryFolderIndex))));
                // The selection is also cleared when FirstIndex equals LastIndex.
                if (StringCompareEqual.Invoke(entry.Name, "") || entry.FirstIndex == entry.LastIndex)
                {
                    ClearRightSelection(null, null);
                    return;
                }
                // Each call returns a freshly drawn image for the same entry; the loops below keep
                // calling it until the orientation matches.
                Image image = PickRandomImage(entry);
                if (clickedGalleryFolderIsLandscape)
                {
                    // The same rule as the left tick, with clickedGalleryFolderIsLandscape in place of clickedTitleIsLandscape and
                    // PickRandomImage drawing each candidate.
                    while (ImageWidth.Invoke(image) < ImageHeight.Invoke(image))
                    {
                        image = PickRandomImage(entry);
                    }
                }
                else
                {
                    while (ImageWidth.Invoke(image) > ImageHeight.Invoke(image))
                    {
                        image = PickRandomImage(entry);
                    }
                }
                ((AlbumItem)ControlCollectionItem.Invoke(ControlControls.Invoke(rightPanel), clickedGalleryFolderIndex)).SetImage(ResizeImage(ref image, ControlHeight.Invoke((AlbumItem)ControlCollectionItem.Invoke(ControlControls.Invoke(rightPanel), clickedGalleryFolderIndex)), ScaleToImageAspect(ref image, ControlHeight.Invoke((AlbumItem)ControlCollectionItem.Invoke(ControlControls.Invoke(rightPanel), clickedGalleryFolderIndex)))));
                // As on the left, the width is set after SetImage, here through
                // ComputeAlbumItemWidth.
                SetControlWidth.Invoke((AlbumItem)ControlCollectionItem.Invoke(ControlControls.Invoke(rightPanel), clickedGalleryFolderIndex), ComputeAlbumItemWidth((AlbumItem)ControlCollectionItem.Invoke(ControlControls.Invoke(rightPanel), clickedGalleryFolderIndex)));
                ((AlbumItem)ControlCollectionItem.Invoke(ControlControls.Invoke(rightPanel), clickedGalleryFolderIndex)).SetImagePath(ConversionsToString.Invoke(ImageTag.Invoke(image)));
                // The entry from the tag goes to ApplyToSecondaryPanel, with false as on the left
                // side.
                ApplyToSecondaryPanel(entry, false);
            }
            catch
            {
            }
        }


        /// <summary>
        /// True for null as well as for any string StringCompareEqual matches against "".
        /// </summary>
        private bool IsBlankPath(string path)
        {
            // Null is tested first, so StringCompareEqual never receives a null path here.
            return path == null || StringCompareEqual.Invoke(path, "");
        }
    }
}
