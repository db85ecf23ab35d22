/*
 * Finds the tile for an ImageEntry in the left or right panel and refreshes it. Each method scans
 * its panel's child controls in order, using the first visible control whose Tag equals the
 * entry's Name, ignoring case. When loadImage is set it loads an image, either for the entry or
 * randomly chosen, scales it to the control's height and resizes the control. It then replaces
 * overlays keyed by resource strings with caption labels and wires a double-click handler. The
 * right-panel version always finishes with UpdateRightArrows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic.PowerPacks;

namespace App
{
    public sealed partial class MainForm2 : Form
    {
        /// <summary>
        /// Updates only the first matching left-panel tile, then returns; if nothing matches,
        /// nothing changes.
        /// </summary>
        void ApplyToPrimaryPanel(ImageEntry entry, bool loadImage)
        {
            for (var index = 0; index < leftPanel.Controls.Count; index++)
            {
                // Called on every pass of the scan, before the visibility check, so it runs once
                // per child control examined.
                ApplicationDoEvents.Invoke();
                if (ControlVisible.Invoke(leftPanel.Controls[index]))
                {
                    if (string.Equals(Convert.ToString(leftPanel.Controls[index].Tag), entry.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        // The matched control must be a PageMenuOwner; any other type throws
                        // InvalidCastException here.
                        var tile = (PageMenuOwner)leftPanel.Controls[index];
                        if (loadImage)
                        {
                            Image image = null;
                            if (SettingsShowRandomImage.Invoke(SettingsDefault.Invoke()))
                            {
                                List<ImageEntry> repeated;
                                FindRepeatedEntries(out repeated, entry);
                                // With at most one repeated entry, the method returns at once, so
                                // overlays and the double-click handler are left untouched for
                                // this tile.
                                if (repeated.Count <= 1)
                                {
                                    return;
                                }
                                var random = new Random();
                                var attempts = 0;
                                // Keeps picking while the loaded image is taller than wide. The
                                // post-increment allows checks at attempts 0, 1 and 2, so at most
                                // four images load. The loop stops early on a null image or one
                                // that is at least as wide as tall.
                                do
                                {
                                    var pick = random.Next(repeated.Count);
                                    image = LoadImageFrom(repeated[pick]);
                                }
                                while (image != null && ImageWidth.Invoke(image) < ImageHeight.Invoke(image) && attempts++ < 3);
                            }
                            else
                            {
                                image = LoadImageFrom(entry);
                            }
                            // Returning here also skips the overlay and handler steps below.
                            if (image == null)
                            {
                                return;
                            }
                            // The target height is the tile's height, and the target width comes
                            // from ScaleToImageAspect at that height. The tile width is then
                            // recomputed from the new image.
                            tile.SetImage(ResizeImage(ref image, ControlHeight.Invoke(tile), ScaleToImageAspect(ref image, ControlHeight.Invoke(tile))));
                            tile.SetImagePath(Convert.ToString(ImageTag.Invoke(image)));
                            SetControlWidth.Invoke(tile, ComputeTileWidth(tile));
                        }
                        if (tile.GetItems() != null)
                        {
                            if (tile.HasOverlay(ResourceLookup.GetString(7469)))
                            {
                                // The caption is read from the overlay's Tag before RemoveOverlay,
                                // because the overlay can no longer be fetched afterwards.
                                var caption = Convert.ToString(tile.GetOverlay(ResourceLookup.GetString(7469)).Tag);
                                tile.RemoveOverlay(ResourceLookup.GetString(7469));
                                ShowTitleLabel(tile, caption);
                            }
                        }
                        if (tile.GetItems() != null)
                        {
                            if (tile.HasOverlay(ResourceLookup.GetString(7476)))
                            {
                                var caption = Convert.ToString(tile.GetOverlay(ResourceLookup.GetString(7476)).Tag);
                                tile.RemoveOverlay(ResourceLookup.GetString(7476));
                                ShowTitleLabel(tile, caption);
                            }
                        }
                        if (tile.GetItems() != null)
                        {
                            if (tile.HasOverlay(ResourceLookup.GetString(7460)))
                            {
                                // The overlay keyed by 7460 is not removed; the tile is only
                                // selected.
                                SelectTitleTile(tile);
                            }
                        }
                        // Only the matched tile gets ClearLeftSelection; the return ends the scan
                        // after the first match.
                        AddDoubleClickHandler.Invoke(tile.ClickTarget, new EventHandler(ClearLeftSelection));
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Does the same as the left-panel method for CaptionLabel items. It uses break instead of
        /// return, so UpdateRightArrows runs after every call.
        /// </summary>
        void ApplyToSecondaryPanel(ImageEntry entry, bool loadImage)
        {
            for (var index = 0; index < rightPanel.Controls.Count; index++)
            {
                ApplicationDoEvents.Invoke();
                if (ControlVisible.Invoke(rightPanel.Controls[index]))
                {
                    if (string.Equals(Convert.ToString(rightPanel.Controls[index].Tag), entry.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        var item = (CaptionLabel)rightPanel.Controls[index];
                        if (loadImage)
                        {
                            // Random mode goes through PickRandomImage here rather than the
                            // repeated-entry loop used for the left panel.
                            var image = SettingsShowRandomImage.Invoke(SettingsDefault.Invoke()) ? PickRandomImage(entry) : LoadImageFrom(entry);
                            if (image == null)
                            {
                                // A null image ends the scan, but UpdateRightArrows below still
                                // runs.
                                break;
                            }
                            item.SetImage(ResizeImage(ref image, ControlHeight.Invoke(item), ScaleToImageAspect(ref image, ControlHeight.Invoke(item))));
                            item.SetImagePath(Convert.ToString(ImageTag.Invoke(image)));
                            SetControlWidth.Invoke(item, ComputeAlbumItemWidth(item));
                        }
                        // Unlike the left panel, the first two overlay checks depend on the item
                        // having child controls, not on GetItems.
                        if (rightPanel.Controls[index].Controls.Count != 0)
                        {
                            if (item.HasOverlay(ResourceLookup.GetString(7469)))
                            {
                                var caption = Convert.ToString(item.GetOverlay(ResourceLookup.GetString(7469)).Tag);
                                item.RemoveOverlay(ResourceLookup.GetString(7469));
                                ShowGalleryFolderLabel(item, caption);
                            }
                        }
                        if (rightPanel.Controls[index].Controls.Count != 0)
                        {
                            if (item.HasOverlay(ResourceLookup.GetString(7476)))
                            {
                                var caption = Convert.ToString(item.GetOverlay(ResourceLookup.GetString(7476)).Tag);
                                item.RemoveOverlay(ResourceLookup.GetString(7476));
                                ShowGalleryFolderLabel(item, caption);
                            }
                        }
                        if (item.GetItems() != null)
                        {
                            if (item.HasOverlay(ResourceLookup.GetString(7460)))
                            {
                                SelectGalleryFolderTile(item);
                            }
                        }
                        AddDoubleClickHandler.Invoke(item.ClickTarget, new EventHandler(ClearRightSelection));
                        break;
                    }
                }
            }
            // Runs whether a match was found, an image failed to load, or the panel was empty.
            UpdateRightArrows();
        }
    }
}
