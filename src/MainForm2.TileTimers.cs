using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    public sealed partial class MainForm2 : Form
    {
        private void LeftPictureClicked(object sender, MouseEventArgs e)
        {
            ReshowSeparateWindow(sender, e);
        
            if (ArgumentIndexReader.Invoke(AppHost.Call()) == 0 || ((FileTile)ProtectedHolder38.Invoke((PictureBox)sender)).HasOverlay(ResourceLookup.GetString(7460)))
            {
                return;
            }
            
            // LeftTimer is passed true here, before the tag checks, and false in
            // ClearLeftSelection.
            ServiceHolder134.Invoke(LeftTimer, true);
            string tagText = TextAccessor.Invoke(TagAccessor.Invoke(ProtectedHolder38.Invoke((PictureBox)sender)));
            
            if (tagText == null || ServiceHolder115.Call(tagText, ""))
            {
                return;
            }

            for (int i = 0; i < CountReader2.Invoke(ServiceHolder075.Invoke(leftPanel)); i++)
            {
                InstanceHolder097.Call();
                if (TagAccessor.Invoke(ServiceHolder050.Invoke(ServiceHolder075.Invoke(leftPanel), i)) != null)
                {
                    if (StringMatcher.Invoke(TextAccessor.Invoke(TagAccessor.Invoke(ServiceHolder050.Invoke(ServiceHolder075.Invoke(leftPanel), i))), tagText, System.StringComparison.OrdinalIgnoreCase))
                    {
                        // Only the first tile whose tag matches case-insensitively is used; the
                        // method returns right after it.
                        lastClickIndex = i;
                        // Records which side of the comparison this tile's image falls on, for
                        // OnLeftTimerTick to match. A tie counts as false.
                        if (ProtectedHolder108.Invoke(((FileTile)ServiceHolder050.Invoke(ServiceHolder075.Invoke(leftPanel), i)).GetImage()) > InstanceHolder053.Invoke(((FileTile)ServiceHolder050.Invoke(ServiceHolder075.Invoke(leftPanel), i)).GetImage()))
                        {
                            isLoaded = true;
                            return;
                        }
                        isLoaded = false;
                        return;
                    }
                }
            }
        }


        private void RightPictureClicked(object sender, MouseEventArgs e)
        {
            // The cursor is set only for an AlbumItem sender, and only when StringChecker accepts
            // currentPath against an empty string.
            if (StringChecker.Call(currentPath, ""))
            {
                if (sender is AlbumItem)
                {
                    DragStarter.Invoke((AlbumItem)sender, DragEffectDefault.Call());
                }
            }
        
            // ReshowSeparateWindow runs before the early returns, so it runs on every click.
            ReshowSeparateWindow(sender, e);
        
            if (ArgumentIndexReader.Invoke(AppHost.Call()) == 0 || ((AlbumItem)ProtectedHolder38.Invoke((PictureBox)sender)).HasOverlay(ResourceLookup.GetString(7460)))
            {
                return;
            }
            
            ServiceHolder134.Invoke(RightTimer, true);
            string tagText = TextAccessor.Invoke(TagAccessor.Invoke(ProtectedHolder38.Invoke((PictureBox)sender)));
            
            if (tagText == null || ServiceHolder115.Call(tagText, ""))
            {
                return;
            }
            
            for (int i = 0; i < CountReader2.Invoke(ServiceHolder075.Invoke(rightPanel)); i++)
            {
                InstanceHolder097.Call();
                if (TagAccessor.Invoke(ServiceHolder050.Invoke(ServiceHolder075.Invoke(rightPanel), i)) != null)
                {
                    if (StringMatcher.Invoke(TextAccessor.Invoke(TagAccessor.Invoke(ServiceHolder050.Invoke(ServiceHolder075.Invoke(rightPanel), i))), tagText, System.StringComparison.OrdinalIgnoreCase))
                    {
                        lastHoverIndex = i;
                        // Records which side of the comparison this tile's image falls on, for
                        // OnRightTimerTick to match. A tie counts as false.
                        if (ProtectedHolder108.Invoke(((AlbumItem)ServiceHolder050.Invoke(ServiceHolder075.Invoke(rightPanel), i)).GetImage()) > InstanceHolder053.Invoke(((AlbumItem)ServiceHolder050.Invoke(ServiceHolder075.Invoke(rightPanel), i)).GetImage()))
                        {
                            autoScroll = true;
                            return;
                        }
                        autoScroll = false;
                        return;
                    }
                }
            }
        }

        private void ClearLeftSelection(object sender, EventArgs e)
        {
            ServiceHolder134.Invoke(LeftTimer, false);
            for (int i = 0; i < CountReader2.Invoke(ServiceHolder075.Invoke(leftPanel)); i++)
            {
                ((FileTile)ServiceHolder050.Invoke(ServiceHolder075.Invoke(leftPanel), i)).RemoveOverlay(ResourceLookup.GetString(7483));
            }
            // -1 is the value OnLeftTimerTick checks for before doing any work.
            lastClickIndex = -1;
        }

        private void ClearRightSelection(object sender, EventArgs e)
        {
            ServiceHolder134.Invoke(RightTimer, false);
            for (int i = 0; i < CountReader2.Invoke(ServiceHolder075.Invoke(rightPanel)); i++)
            {
                ((AlbumItem)ServiceHolder050.Invoke(ServiceHolder075.Invoke(rightPanel), i)).RemoveOverlay(ResourceLookup.GetString(7483));
            }
            // -1 is the value OnRightTimerTick checks for before doing any work.
            lastHoverIndex = -1;
        }

        private void OnLeftTimerTick(object sender, EventArgs e)
        {
            if (lastClickIndex == -1)
            {
                return;
            }

            // Any exception in a tick is swallowed, so that tick leaves the tile as it was and
            // RightTimer keeps its state.
            try
            {
                MarkTitleTile((FileTile)ServiceHolder050.Invoke(ServiceHolder075.Invoke(leftPanel), lastClickIndex));

                ImageEntry entry = FindEntry(ref entries2, TextAccessor.Invoke(TagAccessor.Invoke(ServiceHolder050.Invoke(ServiceHolder075.Invoke(leftPanel), lastClickIndex))));
                // An empty name means no entry matched the tile's tag, so the selection is
                // cleared.
                if (ServiceHolder115.Call(entry.Name, ""))
                {
                    // Both arguments are unused by ClearLeftSelection, so passing nulls is
                    // allowed.
                    ClearLeftSelection(null, null);
                    return;
                }

                List<ImageEntry> relatedEntries;
                FindRepeatedEntries(out relatedEntries, entry);

                // With fewer than two related entries there is nothing to swap in, so the
                // selection is cleared.
                if (ProtectedHolder01.Invoke(relatedEntries) <= 1)
                {
                    ClearLeftSelection(null, null);
                    return;
                }

                Random random = RandomSource.Call();

                int i = RandomIndex.Invoke(random, ProtectedHolder01.Invoke(relatedEntries));
                Image image = LoadImageFrom(EntryAt.Invoke(relatedEntries, i));
                if (isLoaded)
                {
                    // The candidate must fall on the same side of the
                    // ProtectedHolder108/InstanceHolder053 comparison as the clicked tile, so
                    // redraw until it does. A tie passes both loops because neither comparison is
                    // strict.
                    while (ProtectedHolder108.Invoke(image) < InstanceHolder053.Invoke(image))
                    {
                        i = RandomIndex.Invoke(random, ProtectedHolder01.Invoke(relatedEntries)); image = LoadImageFrom(EntryAt.Invoke(relatedEntries, i));
                    }
                }
                else
                {
                    while (ProtectedHolder108.Invoke(image) > InstanceHolder053.Invoke(image))
                    {
                        i = RandomIndex.Invoke(random, ProtectedHolder01.Invoke(relatedEntries)); image = LoadImageFrom(EntryAt.Invoke(relatedEntries, i));
                    }
                }
                ((FileTile)ServiceHolder050.Invoke(ServiceHolder075.Invoke(leftPanel), lastClickIndex)).SetImage(ResizeImage(ref image, ClientHeightGetter.Invoke((FileTile)ServiceHolder050.Invoke(ServiceHolder075.Invoke(leftPanel), lastClickIndex)), ScaleToImageAspect(ref image, ClientHeightGetter.Invoke((FileTile)ServiceHolder050.Invoke(ServiceHolder075.Invoke(leftPanel), lastClickIndex)))));
                // This runs after SetImage, so the width is worked out with the resized image in
                // place.
                ChildOrder.Invoke((FileTile)ServiceHolder050.Invoke(ServiceHolder075.Invoke(leftPanel), lastClickIndex), ComputeTileWidth((FileTile)ServiceHolder050.Invoke(ServiceHolder075.Invoke(leftPanel), lastClickIndex)));
                ((FileTile)ServiceHolder050.Invoke(ServiceHolder075.Invoke(leftPanel), lastClickIndex)).SetImagePath(TextAccessor.Invoke(InstanceHolder133.Invoke(image)));
                // Passing false to ApplyToPrimaryPanel is fixed for every tick.
                ApplyToPrimaryPanel(entry, false);
            }
            catch
            {
            }
        }


        private void OnRightTimerTick(object sender, EventArgs e)
        {
            if (lastHoverIndex == -1)
            {
                return;
            }
        
            // As on the left, a failing tick is dropped silently.
            try
            {
                MarkGalleryFolderTile((AlbumItem)ServiceHolder050.Invoke(ServiceHolder075.Invoke(rightPanel), lastHoverIndex));
        
                ImageEntry entry = FindEntry(ref galleryFolderEntries, TextAccessor.Invoke(TagAccessor.Invoke(ServiceHolder050.Invoke(ServiceHolder075.Invoke(rightPanel), lastHoverIndex))));
                // The selection is also cleared when FirstIndex equals LastIndex.
                if (ServiceHolder115.Call(entry.Name, "") || entry.FirstIndex == entry.LastIndex)
                {
                    ClearRightSelection(null, null);
                    return;
                }
                Image image = PickRandomImage(entry);
                if (autoScroll)
                {
                    // The same rule as the left tick, with autoScroll in place of isLoaded and
                    // PickRandomImage drawing each candidate.
                    while (ProtectedHolder108.Invoke(image) < InstanceHolder053.Invoke(image))
                    {
                        image = PickRandomImage(entry);
                    }
                }
                else
                {
                    while (ProtectedHolder108.Invoke(image) > InstanceHolder053.Invoke(image))
                    {
                        image = PickRandomImage(entry);
                    }
                }
                ((AlbumItem)ServiceHolder050.Invoke(ServiceHolder075.Invoke(rightPanel), lastHoverIndex)).SetImage(ResizeImage(ref image, ClientHeightGetter.Invoke((AlbumItem)ServiceHolder050.Invoke(ServiceHolder075.Invoke(rightPanel), lastHoverIndex)), ScaleToImageAspect(ref image, ClientHeightGetter.Invoke((AlbumItem)ServiceHolder050.Invoke(ServiceHolder075.Invoke(rightPanel), lastHoverIndex)))));
                ChildOrder.Invoke((AlbumItem)ServiceHolder050.Invoke(ServiceHolder075.Invoke(rightPanel), lastHoverIndex), ComputeAlbumItemWidth((AlbumItem)ServiceHolder050.Invoke(ServiceHolder075.Invoke(rightPanel), lastHoverIndex)));
                ((AlbumItem)ServiceHolder050.Invoke(ServiceHolder075.Invoke(rightPanel), lastHoverIndex)).SetImagePath(TextAccessor.Invoke(InstanceHolder133.Invoke(image)));
                ApplyToSecondaryPanel(entry, false);
            }
            catch
            {
            }
        }


        /// <summary>
        /// True for null as well as for any string ServiceHolder115 matches against "".
        /// </summary>
        private bool IsBlankPath(string path)
        {
            return path == null || ServiceHolder115.Call(path, "");
        }
    }
}
