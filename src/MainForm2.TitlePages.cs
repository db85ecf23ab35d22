/*
 * Fills the left panel with pages of up to 100 title tiles drawn from a list of image entries, and
 * picks a square thumbnail size from settings. ShowTitlePage filters the entries by the selected
 * folder prefix and an optional search text, and counts the matches to find the page window. It
 * loads one image per tile and labels tiles whose names match the catalog's title or scan records.
 * It then sets the previous and next buttons and a status count. It pumps window messages
 * throughout, so a newer call can start while an older one is still running; the shared
 * titlePageTicks stamp lets the older call notice this and stop.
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
		/// selection names the folder entry and can also serve as search text; direction chooses
		/// backward, forward, or a fresh first page. Pages hold 100 matches each, counted by
		/// position across entries2.
		/// </summary>
		private void ShowTitlePage(string selection, string direction)
		{
			if (this.isGalleryFolderLoading)
			{
				this.isGalleryFolderLoading = false;
			}
			List<CatalogScanner.ScanRecord> titleMatches = new List<CatalogScanner.ScanRecord>();
			List<CatalogScanner.ScanRecord> scanMatches = new List<CatalogScanner.ScanRecord>();
			DateTime now = DateTime.Now;
			// Stamping the shared tick value marks this call as the newest, so any earlier call
			// still in its loop sees startTicks < titlePageTicks, stops, and leaves the buttons
			// alone.
			this.titlePageTicks = now.Ticks;
			long startTicks = this.titlePageTicks;
			this.ClearTitlePanel(false);
			this.ClearGalleryFolderPanel(true);
			this.ClearPicturePanel(true);
			this.OnLeftPanelLeave(this.leftPanel, null);
			this.OnRightPanelLeave(this.rightPanel, null);
			this.OnThumbnailPanelLeave(this.thumbnailPanel, null);
			int shown = 0;
			int offset = 0;
			string searchText = "";
			// A titles panel 25 pixels wide or narrower is expanded first so the tiles have room.
			if (SplitterPanelWidth.Invoke(SplitContainerPanel1.Invoke(this.splitContainer)) <= 25)
			{
				this.ToggleCollapsedPanel(this.collapseTitlesButton, null);
			}
			MainForm2.ImageEntry current = this.FindEntry(ref this.entries, selection);
			if (selection != "")
			{
				// Selection becomes a name filter unless its second and third characters equal a
				// resource marker; selections shorter than three characters are always used as the
				// filter.
				if (selection.Length < 3 || selection.Substring(1, 2) != ResourceLookup.GetString(19592))
				{
					searchText = selection;
				}
			}
			// Only available records whose code, with a trailing separator, starts with the
			// current entry's name are kept, which shortens the per-tile label searches below.
			foreach (CatalogScanner.ScanRecord record in CatalogScanner.TitleRecords)
			{
				ApplicationDoEvents.Invoke();
				if (record.IsAvailable)
				{
					if (this.EnsureTrailingSeparator(record.Code).StartsWith(current.Name, StringComparison.OrdinalIgnoreCase))
					{
						titleMatches.Add(record);
					}
				}
			}
			foreach (CatalogScanner.ScanRecord record in CatalogScanner.ScanRecords)
			{
				ApplicationDoEvents.Invoke();
				if (record.IsAvailable)
				{
					if (this.EnsureTrailingSeparator(record.Code).StartsWith(current.Name, StringComparison.OrdinalIgnoreCase))
					{
						scanMatches.Add(record);
					}
				}
			}
			if (direction == ResourceLookup.GetString(11438))
			{
				this.titlePage--;
			}
			else
			{
				if (direction == ResourceLookup.GetString(11480))
				{
					this.titlePage++;
					// Read removedTitleCount before it is reset below. A forward page then starts that
					// many matches early: for page 1 with removedTitleCount 3, it starts at position 97.
					offset = this.removedTitleCount;
				}
				else
				{
					this.titlePage = 0;
					if (SettingsRandomizeTitles.Invoke(SettingsDefault.Invoke()))
					{
						// Only a fresh first page reshuffles, so paging back and forth keeps the
						// same order.
						this.entries2 = this.RandomizeOrder<MainForm2.ImageEntry>(ref this.entries2);
					}
				}
			}
			this.removedTitleCount = 0;
			this.FocusLeftPanel(this.leftPanel, null);
			SetControlVisible.Invoke(this.titlesBusyPicture, true);
			this.isTitleLoading = true;
			int position = -1;
			bool superseded = false;
			for (int i = 0; i < this.entries2.Count; i++)
			{
				ApplicationDoEvents.Invoke();
				if (startTicks < this.titlePageTicks)
				{
					superseded = true;
					break;
				}
				if (this.cancelRequested || !this.isTitleLoading)
				{
					break;
				}
				if (current.Name != "")
				{
					MainForm2.ImageEntry candidate = this.entries2[i];
					if (!this.EnsureTrailingSeparator(candidate.Name).StartsWith(this.EnsureTrailingSeparator(current.Name), StringComparison.OrdinalIgnoreCase))
					{
						continue;
					}
				}
				if (searchText != "")
				{
					MainForm2.ImageEntry match = this.entries2[i];
					if (match.Name.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) == -1)
					{
						continue;
					}
				}
				// position is the zero-based index of this entry among all matches.
				position++;
				// Entries before the page start are only counted. Once 100 tiles are shown, later
				// matches are still counted toward the totals but get no tile.
				if (position >= this.titlePage * 100 - offset)
				{
					if (shown < 100)
					{
						try
						{
							// Tiles are built on first use; leftPanel.Controls[shown] is then the
							// next free tile.
							if (this.leftPanel.Controls.Count == 0)
							{
								this.BuildTitleTiles();
							}
							Image image = null;
							if (SettingsShowRandomImage.Invoke(SettingsDefault.Invoke()))
							{
								List<MainForm2.ImageEntry> repeated;
								this.FindRepeatedEntries(out repeated, this.entries2[i]);
								// In this mode, an entry with fewer than two repeated entries gets
								// no tile, though it has already been counted in position.
								if (repeated.Count <= 1)
								{
									continue;
								}
								Random random = new Random();
								int attempts = 0;
								// The loop redraws while the image is taller than it is wide, up
								// to 3 retries, or 5 when there are at least five candidates; the
								// last draw is kept even if it is still portrait.
								int maxAttempts = (repeated.Count >= 5) ? 5 : 3;
								for (;;)
								{
									int index = random.Next(repeated.Count);
									image = this.LoadImageFrom(repeated[index]);
									if (!(ImageWidth.Invoke(image) < ImageHeight.Invoke(image) && attempts < maxAttempts))
									{
										break;
									}
									// The rejected image is replaced by the next draw.
									image.Dispose();
									attempts++;
								}
							}
							else
							{
								image = this.LoadImageFrom(this.entries2[i]);
							}
							if (image == null)
							{
								continue;
							}
							((PageControl)this.leftPanel.Controls[shown]).SetImage(this.ResizeImage(ref image, ControlHeight.Invoke((PageControl)this.leftPanel.Controls[shown]), this.ScaleToImageAspect(ref image, ControlHeight.Invoke((PageControl)this.leftPanel.Controls[shown]))));
							((PageControl)this.leftPanel.Controls[shown]).SetImagePath(ConversionsToString.Invoke(ImageTag.Invoke(image)));
							Control control = this.leftPanel.Controls[shown];
							MainForm2.ImageEntry namedEntry = this.entries2[i];
							SetControlTag.Invoke(control, namedEntry.Name);
							PageControl pageControl = (PageControl)this.leftPanel.Controls[shown];
							MainForm2.ImageEntry titledEntry = this.entries2[i];
							string entryName = titledEntry.Name;
							MainForm2.ImageEntry separatorEntry = this.entries2[i];
							// Tile text is the part of the name after the last backslash, so a\b\c
							// gives c; a name with no backslash is used whole.
							SetControlText.Invoke(pageControl, entryName.Substring(StringLastIndexOf.Invoke(separatorEntry.Name, '\\') + 1));
							SetControlWidth.Invoke((PageControl)this.leftPanel.Controls[shown], this.ComputeTileWidth((PageControl)this.leftPanel.Controls[shown]));
							ControlShow.Invoke((PageControl)this.leftPanel.Controls[shown]);
							shown++;
							// Both lists are checked, and each stops at its first case-insensitive
							// code match; shown - 1 is the tile just filled.
							foreach (CatalogScanner.ScanRecord titleRecord in titleMatches)
							{
								ApplicationDoEvents.Invoke();
								string code = titleRecord.Code;
								MainForm2.ImageEntry titleEntry = this.entries2[i];
								if (StringEquals.Invoke(code, titleEntry.Name, StringComparison.OrdinalIgnoreCase))
								{
									this.ShowTitleLabel((PageControl)this.leftPanel.Controls[shown - 1], titleRecord.Path);
									break;
								}
							}
							foreach (CatalogScanner.ScanRecord scanRecord in scanMatches)
							{
								ApplicationDoEvents.Invoke();
								string code = scanRecord.Code;
								MainForm2.ImageEntry scanEntry = this.entries2[i];
								if (StringEquals.Invoke(code, scanEntry.Name, StringComparison.OrdinalIgnoreCase))
								{
									this.ShowTitleLabel((PageControl)this.leftPanel.Controls[shown - 1], ResourceLookup.GetString(19270));
									break;
								}
							}
						}
						catch
						{
						}
					}
					// Relayout runs for every match from the page start onward, including matches
					// beyond the 100 shown.
					this.OnSplitterMoved(this.splitContainer, null);
				}
			}
			if (!superseded)
			{
				// After a full pass this turns the last index into a count: 250 matches end with
				// position 249, which becomes 250.
				position++;
				// A page with fewer than 100 tiles is the last page, so the next button is hidden.
				if (shown < 100)
				{
					SetControlEnabled.Invoke(this.NextLeftButton, false);
					SetControlVisible.Invoke(this.NextLeftButton, false);
				}
				else
				{
					SetControlEnabled.Invoke(this.NextLeftButton, true);
					SetControlVisible.Invoke(this.NextLeftButton, true);
					SetControlTag.Invoke(this.NextLeftButton, selection);
					// The range ends at the next page's end or at the total. Page 0 with 250
					// matches reads 100, 200, 250; with 150 matches it reads 100, 150, 150.
					this.HoverTips.SetToolTip(this.NextLeftButton, string.Concat(new string[]
					{
						ResourceLookup.GetString(22589),
						((this.titlePage + 1) * 100).ToString(),
						ResourceLookup.GetString(10344),
						(((this.titlePage + 2) * 100 < position) ? ((this.titlePage + 2) * 100) : ((this.titlePage + 1) * 100 + position - (this.titlePage + 1) * 100)).ToString(),
						ResourceLookup.GetString(22606),
						position.ToString()
					}));
				}
				if (this.titlePage > 0)
				{
					SetControlEnabled.Invoke(this.PrevLeftButton, true);
					SetControlVisible.Invoke(this.PrevLeftButton, true);
					SetControlTag.Invoke(this.PrevLeftButton, selection);
					this.HoverTips.SetToolTip(this.PrevLeftButton, string.Concat(new string[]
					{
						ResourceLookup.GetString(22589),
						((this.titlePage - 1) * 100).ToString(),
						ResourceLookup.GetString(10344),
						(this.titlePage * 100).ToString(),
						ResourceLookup.GetString(22606),
						position.ToString()
					}));
				}
				else
				{
					SetControlEnabled.Invoke(this.PrevLeftButton, false);
					SetControlVisible.Invoke(this.PrevLeftButton, false);
				}
				if (!this.cancelRequested && this.isTitleLoading)
				{
					// The status count appears only when the pass was not cancelled or stopped.
					this.SetStatusMessage(string.Concat(ResourceLookup.GetString(22473), position.ToString(), ResourceLookup.GetString(22615)), NewPictureBox.Invoke());
				}
			}
			// These steps run even for a superseded call, so the busy indicator and loading flag
			// are cleared whenever a call returns.
			SetControlVisible.Invoke(this.titlesBusyPicture, false);
			this.isTitleLoading = false;
			this.UpdateLeftArrows();
		}

		/// <summary>
		/// Maps TN_Size values 1 to 4 to fixed squares of 130, 217, 260 and 303. Any other value
		/// scales 434 by the resolution setting as a percentage: 50 gives 21700 / 100 = 217. Any
		/// exception returns the default 0×0 size.
		/// </summary>
		private Size GetThumbnailSize()
		{
			Size result = default(Size);
			try
			{
				int sizeSetting = SettingsTN_Size.Invoke(SettingsDefault.Invoke());
				if (sizeSetting != 1)
				{
					if (sizeSetting != 2)
					{
						if (sizeSetting != 3)
						{
							if (sizeSetting != 4)
							{
								// The byte cast keeps only the low eight bits of the setting, so
								// the scale stays within 0 to 255 percent.
								result = new Size((int)((byte)SettingsResolution.Invoke(SettingsDefault.Invoke())) * 434 / 100, (int)((byte)SettingsResolution.Invoke(SettingsDefault.Invoke())) * 434 / 100);
							}
							else
							{
								result = new Size(303, 303);
							}
						}
						else
						{
							result = new Size(260, 260);
						}
					}
					else
					{
						result = new Size(217, 217);
					}
				}
				else
				{
					result = new Size(130, 130);
				}
			}
			catch
			{
			}
			return result;
		}
	}
}
