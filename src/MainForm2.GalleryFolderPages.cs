/*
 * Shows one page of up to 100 album tiles in the right panel, either opening an album from a menu
 * item or title tile, or moving between pages from the arrow buttons. Opening an album resolves
 * its entry, checks that the folder exists, fills galleryFolderEntries and resets
 * galleryFolderPageStart to 0, while arrow clicks only shift that start. The page loop then loads
 * one image per entry into tiles, labels tiles that match catalog records, and sets up the
 * previous and next buttons with range tooltips. Because the loops pump messages with DoEvents,
 * overlapping calls share galleryFolderPageTicks and isGalleryFolderLoading so that a newer call
 * can stop an older one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace App
{
	public sealed partial class MainForm2 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Handles clicks from album menu items, album tiles, tile labels and the page buttons. A
		/// label lies on the tile that is really meant.
		/// </summary>
		private void ShowGalleryFolderPage(object sender, EventArgs e)
		{
			if (sender is Label) {
				sender = ((Label)sender).Parent;
			}
			if (isPictureLoading) {
				isPictureLoading = false;
			}
			// Catalog records under the album's folder are collected once into these lists, so
			// each tile later searches only this short list for an exact Code match instead of all
			// records.
			List<CatalogScanner.ScanRecord> titleMatches = new List<CatalogScanner.ScanRecord>();
			List<CatalogScanner.ScanRecord> scanMatches = new List<CatalogScanner.ScanRecord>();
			long startTicks;
			// Every call stamps galleryFolderPageTicks and keeps its own copy. A click handled during one of
			// the DoEvents calls restamps the field, and the older loop then sees that it has been
			// superseded.
			galleryFolderPageTicks = DateTime.Now.Ticks;
			startTicks = galleryFolderPageTicks;
			int shownCount = 0;
			bool superseded = false;
			ClearGalleryFolderPanel(false);
			FocusLeftPanel(leftPanel, null);
			string albumPath = string.Empty;
			PrevRightButton.Enabled = false;
			PrevRightButton.Visible = false;
			NextRightButton.Enabled = false;
			NextRightButton.Visible = false;
			// A menu item or tile opens an album at page 0; any other sender is cast to Button
			// below and handled as a page arrow, told apart by its control name.
			if (sender is PageControl || sender is ToolStripMenuItem) {
				albumPath = sender is PageControl ? Conversions.ToString(ControlTag.Invoke((PageControl)sender)) : Conversions.ToString(((ToolStripMenuItem)sender).Tag);
				SetStatusMessage(albumPath.Substring(albumPath.LastIndexOf('\\') + 1), NewPictureBox.Invoke());
				if (sender is ToolStripMenuItem) {
					// Picking from the menu first collapses the titles panel whenever that panel
					// is wider than 25.
					if (SplitterPanelWidth.Invoke(SplitContainerPanel1.Invoke(splitContainer)) > 25) {
						ToggleCollapsedPanel(collapseTitlesButton, null);
					}
					ClearMenuChecks();
					SetMenuItemChecked(false, Conversions.ToString(((ToolStripMenuItem)sender).Tag));
					PageControl page = new PageControl();
					int index = 0;
					// If no tile matches the menu item, SelectTitleTile receives the new empty
					// PageControl.
					while (index < leftPanel.Controls.Count) {
						Application.DoEvents();
						if (string.Equals(ControlText.Invoke(leftPanel.Controls[index]), ToolStripItemText.Invoke((ToolStripMenuItem)sender), StringComparison.OrdinalIgnoreCase)) {
							page = (PageControl)leftPanel.Controls[index];
							break;
						}
						index++;
					}
					SelectTitleTile(page);
				} else if (sender is PageControl) {
					ClearMenuChecks();
					SetMenuItemChecked(SettingsTitlesOnlyView.Invoke(SettingsDefault.Invoke()), Conversions.ToString(ControlTag.Invoke((PageControl)sender)));
				}
				ImageEntry entry = FindEntry(ref entries2, albumPath);
				// A blank name, or a FirstIndex above LastIndex, gets the same status message as an
				// album with no entries.
				if (IsBlankPath(entry.Name) || entry.FirstIndex > entry.LastIndex) {
					SetStatusMessage(ResourceLookup.GetString(22838), NewPictureBox.Invoke());
					return;
				}
				if (!DirectoryExists.Invoke(entry.Name)) {
					SetStatusMessage(string.Concat(ResourceLookup.GetString(22891), entry.Name.Substring(entry.Name.LastIndexOf('\\') + 1), ResourceLookup.GetString(22908)), errorIcon);
					return;
				}
				SetStatusMessage(ResourceLookup.GetString(22965), busyIcon);
				galleryFoldersBusyPicture.Visible = true;
				// galleryFolderEntries is the list the page loop walks, and it stays set after
				// this call, so later arrow clicks page through the same entries without looking
				// the album up again.
				FindRepeatedEntries(out galleryFolderEntries, entry);
				if (galleryFolderEntries.Count == 0) {
					SetStatusMessage(ResourceLookup.GetString(22838), NewPictureBox.Invoke());
					return;
				}
				// Shuffling happens only when an album is opened, so the shuffled order stays the
				// same while paging.
				if (SettingsRandomizeGalleries.Invoke(SettingsDefault.Invoke())) {
					galleryFolderEntries = RandomizeOrder<ImageEntry>(ref galleryFolderEntries);
				}
				SetStatusMessage(string.Concat(entry.Name.Substring(entry.Name.LastIndexOf('\\') + 1), ResourceLookup.GetString(23022), string.Format(ResourceLookup.GetString(19679), galleryFolderEntries.Count), ResourceLookup.GetString(23027)), NewPictureBox.Invoke());
				galleryFolderPageStart = 0;
			}
			else {
				if (StringCompareEqual.Invoke(ControlName.Invoke((Button)sender), ResourceLookup.GetString(11589))) {
					galleryFolderPageStart -= 100;
				}
				if (StringCompareEqual.Invoke(ControlName.Invoke((Button)sender), ResourceLookup.GetString(11631))) {
					// Next page steps forward by 100 minus removedGalleryFolderCount. For example, 200 with
					// 3 deleted gives 297.
					galleryFolderPageStart += 100 - removedGalleryFolderCount;
				}
			}
			// The removed count is used by the Next step just above and is reset on every call,
			// including album switches.
			removedGalleryFolderCount = 0;
			// The start can drop below zero after a shortened Next step. For example, start 97 (0
			// plus 100 minus 3 removed) followed by Prev gives -3, which becomes 0.
			if (galleryFolderPageStart < 0) {
				galleryFolderPageStart = 0;
			}
			if (galleryFolderEntries.Count > 0) {
				ImageEntry first = galleryFolderEntries[0];
				// The album folder comes from the first entry, and a record is kept only if it is
				// available and its Code starts with that path, ignoring case.
				albumPath = GetRelativePath(first.Name);
				foreach (CatalogScanner.ScanRecord record in CatalogScanner.TitleRecords) {
					Application.DoEvents();
					if (record.IsAvailable) {
						if (StringStartsWith.Invoke(EnsureTrailingSeparator(record.Code), EnsureTrailingSeparator(albumPath), StringComparison.OrdinalIgnoreCase)) {
							titleMatches.Add(record);
						}
					}
				}
				foreach (CatalogScanner.ScanRecord record in CatalogScanner.ScanRecords) {
					Application.DoEvents();
					if (record.IsAvailable) {
						if (StringStartsWith.Invoke(EnsureTrailingSeparator(record.Code), EnsureTrailingSeparator(albumPath), StringComparison.OrdinalIgnoreCase)) {
							scanMatches.Add(record);
						}
					}
				}
			}
			// galleryFolderPageEnd is an exclusive end. With galleryFolderPageStart 200 and 250 entries, the page covers
			// 200 to 249.
			galleryFolderPageEnd = galleryFolderPageStart + 100;
			if (galleryFolderPageEnd > galleryFolderEntries.Count) {
				galleryFolderPageEnd = galleryFolderEntries.Count;
			}
			isGalleryFolderLoading = true;
			// A nested call clears isGalleryFolderLoading when it finishes, which also stops this loop.
			for (int position = galleryFolderPageStart; position < galleryFolderPageEnd; position++) {
				Application.DoEvents();
				// A newer call runs to completion inside one of this loop's DoEvents calls, so
				// when control returns here, its later stamp marks this call as superseded.
				if (startTicks < galleryFolderPageTicks) {
					superseded = true;
					break;
				}
				if (shownCount == 100 || cancelRequested || !isGalleryFolderLoading) {
					break;
				}
				if (position >= filePaths.Count) {
					break;
				}
				try {
					if (rightPanel.Controls.Count == 0) {
						BuildGalleryFolderTiles();
					}
					// With the random-image setting on, PickRandomImage chooses the picture;
					// otherwise LoadImageFrom loads it.
					Image image = SettingsShowRandomImage.Invoke(SettingsDefault.Invoke()) ? PickRandomImage(galleryFolderEntries[position]) : LoadImageFrom(galleryFolderEntries[position]);
					if (SettingsShowRandomImage.Invoke(SettingsDefault.Invoke())) {
						// Up to three more picks replace a portrait picture, one whose width is
						// less than its height. If every pick is portrait, the last one is kept.
						int attempts = 0;
						while (image != null && ImageWidth.Invoke(image) < ImageHeight.Invoke(image) && attempts < 3) {
							image.Dispose();
							image = PickRandomImage(galleryFolderEntries[position]);
							attempts++;
						}
					}
					// An entry with no image takes no tile. Raising galleryFolderPageEnd by one
					// while entries remain pulls in the next entry, so a page from 0 with one
					// failed entry runs to 101.
					if (image == null) {
						if (galleryFolderPageEnd < galleryFolderEntries.Count) {
							galleryFolderPageEnd++;
						}
						continue;
					}
					// shownCount, not position, indexes the tiles, so skipped entries leave no
					// gaps, and the loop stops once 100 tiles are filled.
					EntryControl item = (EntryControl)rightPanel.Controls[shownCount];
					item.SetImage(ResizeImage(ref image, ControlHeight.Invoke(item), ScaleToImageAspect(ref image, ControlHeight.Invoke(item))));
					item.SetImagePath(Conversions.ToString(image.Tag));
					item.Tag = galleryFolderEntries[position].Name;
					string path = galleryFolderEntries[position].Name;
					SetControlText.Invoke(item, path.Substring(path.LastIndexOf('\\') + 1));
					SetControlWidth.Invoke(item, ComputeAlbumItemWidth(item));
					ControlShow.Invoke(item);
					shownCount++;
					// A matching record from the title list labels the tile with its Path, and one
					// from the scan list adds a fixed label instead. Each search stops at its
					// first match.
					foreach (CatalogScanner.ScanRecord record in titleMatches) {
						Application.DoEvents();
						if (string.Equals(record.Code, galleryFolderEntries[position].Name, StringComparison.OrdinalIgnoreCase)) {
							ShowGalleryFolderLabel(item, record.Path);
							break;
						}
					}
					foreach (CatalogScanner.ScanRecord record in scanMatches) {
						Application.DoEvents();
						if (string.Equals(record.Code, galleryFolderEntries[position].Name, StringComparison.OrdinalIgnoreCase)) {
							ShowGalleryFolderLabel(item, ResourceLookup.GetString(19270));
							break;
						}
					}
				}
				catch {
				}
			}
			// A superseded call leaves the arrow buttons to the newer call, which has already set
			// them.
			if (!superseded) {
				if (galleryFolderPageStart > 0) {
					// The previous button is placed 50 above the panel's bottom edge while the
					// horizontal scrollbar is visible, and 32 above it otherwise.
					if (ScrollPropertiesVisible.Invoke(ScrollableControlHorizontalScroll.Invoke(rightPanel))) {
						SetControlTop.Invoke(PrevRightButton, ControlHeight.Invoke(rightPanel) - 50);
					} else {
						SetControlTop.Invoke(PrevRightButton, ControlHeight.Invoke(rightPanel) - 32);
					}
					PrevRightButton.Enabled = true;
					PrevRightButton.Visible = true;
					// The tooltip shows the previous range. At galleryFolderPageStart 100 that is 0 to 100 of
					// the total.
					HoverTips.SetToolTip(PrevRightButton, ResourceLookup.GetString(23054) + Conversions.ToString((galleryFolderPageStart - 100 >= 0 ? galleryFolderPageStart - 100 : 0)) + ResourceLookup.GetString(10344) + Conversions.ToString(galleryFolderPageStart) + ResourceLookup.GetString(22606) + Conversions.ToString(galleryFolderEntries.Count));
				} else {
					PrevRightButton.Enabled = false;
					PrevRightButton.Visible = false;
				}
				// Next is offered only when entries remain past galleryFolderPageEnd and the loop was
				// neither cancelled nor cut off by a nested call.
				if (galleryFolderEntries.Count > galleryFolderPageEnd && !cancelRequested && isGalleryFolderLoading) {
					NextRightButton.Enabled = true;
					NextRightButton.Visible = true;
					// The next tooltip runs from galleryFolderPageEnd to 100 past it, capped at
					// the total. With end 100 and 250 entries, it reads 100 to 200 of 250.
					HoverTips.SetToolTip(NextRightButton, ResourceLookup.GetString(23054) + Conversions.ToString(galleryFolderPageEnd) + ResourceLookup.GetString(10344) + Conversions.ToString((galleryFolderPageEnd + 100 < galleryFolderEntries.Count ? galleryFolderPageEnd + 100 : galleryFolderEntries.Count)) + ResourceLookup.GetString(22606) + Conversions.ToString(galleryFolderEntries.Count));
				} else {
					NextRightButton.Enabled = false;
					NextRightButton.Visible = false;
				}
			}
			// The busy picture and the loading flag are reset after the page loop whether or not
			// the call was superseded, and only then does UpdateRightArrows run.
			galleryFoldersBusyPicture.Visible = false;
			isGalleryFolderLoading = false;
			UpdateRightArrows();
		}
	}
}
