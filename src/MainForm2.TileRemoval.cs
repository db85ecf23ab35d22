/*
 * Removes path-tagged controls from three panels of the form: title tiles in leftPanel and folder
 * entries in rightPanel whose tag starts with the given path, and a thumbnail in thumbnailPanel
 * whose tag equals it. Each method walks its panel's Controls by index and skips hidden or
 * untagged controls. For each match it releases the image, clears the Tag and tooltip, then
 * disposes the control. Tiles and entries that carry the child keyed by string 7460 first reset
 * currentSelection and clear dependent panels.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.PowerPacks;
using System.Text;
using System.Windows.Forms;
#pragma warning disable 109

namespace App
{
	public sealed partial class MainForm2 : Form
	{
		/// <summary>
		/// Removes every visible, tagged leftPanel tile whose tag, after EnsureTrailingSeparator,
		/// begins with the path after the same call, compared ordinally and ignoring case.
		/// </summary>
		private void RemoveTitleTile(string path)
		{
			int index = 0;
			// The count is read again on every pass, so the bound follows the collection as
			// matching tiles are disposed.
			while (index < CollectionCount.Invoke(ControlControls.Invoke(this.leftPanel)))
			{
				ApplicationDoEvents.Invoke();
				if (ControlVisible.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(this.leftPanel), index)))
				{
					if (ControlTag.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(this.leftPanel), index)) != null)
					{
						if (StringStartsWith.Invoke(EnsureTrailingSeparator(ConversionsToString.Invoke(ControlTag.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(this.leftPanel), index)))), EnsureTrailingSeparator(path), StringComparison.OrdinalIgnoreCase))
						{
							PageControl tile = (PageControl)ControlCollectionItem.Invoke(ControlControls.Invoke(this.leftPanel), index);

							// A tile holding the child keyed by string 7460 triggers the reset of
							// currentSelection, the clearing of the gallery folder and picture
							// panels and the leave handler. It then loses the children keyed by
							// 7460, 7469 and 7476.
							if (tile.HasOverlay(ResourceLookup.GetString(7460)))
							{
								this.currentSelection = default(ImageEntry);
								ClearGalleryFolderPanel(true);
								ClearPicturePanel(true);
								OnLeftPanelLeave(this.leftPanel, null);
								ControlCollectionRemoveByKey.Invoke(ControlControls.Invoke(tile), ResourceLookup.GetString(7460));
								ControlCollectionRemoveByKey.Invoke(ControlControls.Invoke(tile), ResourceLookup.GetString(7469));
								ControlCollectionRemoveByKey.Invoke(ControlControls.Invoke(tile), ResourceLookup.GetString(7476));
							}
							// The image is disposed and then detached, so the tile keeps no
							// reference to a disposed image.
							if (tile.GetImage() != null)
							{
								DisposableDispose.Invoke(tile.GetImage());
								tile.SetImage(null);
							}
							SetControlTag.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(this.leftPanel), index), null);
							ToolTipSetToolTip.Invoke(this.HoverTips, ControlCollectionItem.Invoke(ControlControls.Invoke(this.leftPanel), index), "");
							SetControlTag.Invoke(tile, null);
							DisposableDispose.Invoke(tile);
							// The splitter handler runs once per removed tile, with a null event
							// argument.
							OnSplitterMoved(this.splitContainer, null);
							// The next tile has moved into this slot, so it is tested next.
							--index;
						}
					}
				}
				++index;
			}
			// The panel is refreshed once at the end, even when nothing was removed.
			ControlRefresh.Invoke(this.leftPanel);
		}

		/// <summary>
		/// With firstMatchOnly false, every visible, tagged entry whose normalized tag starts with
		/// the normalized path is removed. With true, only the first entry whose normalized tag
		/// equals it is removed and the loop ends.
		/// </summary>
		private void RemoveFolderEntry(string path, bool firstMatchOnly)
		{
			int index = 0;
			while (index < CollectionCount.Invoke(ControlControls.Invoke(this.rightPanel)))
			{
				ApplicationDoEvents.Invoke();
				if (ControlVisible.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(this.rightPanel), index)))
				{
					if (ControlTag.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(this.rightPanel), index)) != null)
					{
						// firstMatchOnly selects StringEquals and stops after the first removal;
						// otherwise StringStartsWith is used and every entry in the panel is
						// checked.
						if ((!firstMatchOnly && StringStartsWith.Invoke(EnsureTrailingSeparator(ConversionsToString.Invoke(ControlTag.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(this.rightPanel), index)))), EnsureTrailingSeparator(path), StringComparison.OrdinalIgnoreCase)) || (firstMatchOnly && StringEquals.Invoke(EnsureTrailingSeparator(ConversionsToString.Invoke(ControlTag.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(this.rightPanel), index)))), EnsureTrailingSeparator(path), StringComparison.OrdinalIgnoreCase)))
						{
							EntryControl entry = (EntryControl)ControlCollectionItem.Invoke(ControlControls.Invoke(this.rightPanel), index);

							// This mirrors the tile case, except the thumbnail panel's leave
							// handler runs and the gallery folder panel is left untouched.
							if (entry.HasOverlay(ResourceLookup.GetString(7460)))
							{
								this.currentSelection = default(ImageEntry);
								ClearPicturePanel(true);
								OnThumbnailPanelLeave(this.thumbnailPanel, null);
								ControlCollectionRemoveByKey.Invoke(ControlControls.Invoke(entry), ResourceLookup.GetString(7460));
								ControlCollectionRemoveByKey.Invoke(ControlControls.Invoke(entry), ResourceLookup.GetString(7469));
								ControlCollectionRemoveByKey.Invoke(ControlControls.Invoke(entry), ResourceLookup.GetString(7476));
							}
							if (entry.GetImage() != null)
							{
								DisposableDispose.Invoke(entry.GetImage());
								entry.SetImage(null);
							}
							SetControlTag.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(this.rightPanel), index), null);
							ToolTipSetToolTip.Invoke(this.HoverTips, ControlCollectionItem.Invoke(ControlControls.Invoke(this.rightPanel), index), "");
							SetControlTag.Invoke(entry, null);
							DisposableDispose.Invoke(entry);

							if (firstMatchOnly) break; // Done with everything
							// As in RemoveTitleTile, stepping back makes the following ++index
							// revisit this slot.
							--index;
						}
					}
				}
				++index;
			}
			ControlRefresh.Invoke(this.rightPanel);
			// Arrow state is updated after every call, whether or not an entry was removed.
			UpdateRightArrows();
		}

		/// <summary>
		/// Removes at most the first visible thumbnail whose tag equals path, ignoring case, with
		/// no trailing-separator normalization on either side.
		/// </summary>
		private void RemoveThumbnail(string path)
		{
			int index = 0;
			while (index < CollectionCount.Invoke(ControlControls.Invoke(this.thumbnailPanel)))
			{
				ApplicationDoEvents.Invoke();
				if (ControlVisible.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(this.thumbnailPanel), index)))
				{
					if (ControlTag.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(this.thumbnailPanel), index)) != null)
					{
						if (StringEquals.Invoke(ConversionsToString.Invoke(ControlTag.Invoke(ControlCollectionItem.Invoke(ControlControls.Invoke(this.thumbnailPanel), index))), path, StringComparison.OrdinalIgnoreCase))
						{
							PictureBox picture = (PictureBox)ControlCollectionItem.Invoke(ControlControls.Invoke(this.thumbnailPanel), index);

							if (PictureBoxImage.Invoke(picture) != null)
							{
								DisposableDispose.Invoke(PictureBoxImage.Invoke(picture));
								SetPictureBoxImage.Invoke(picture, null);
							}

							SetControlTag.Invoke(picture, null);
							// Any exception from clearing the picture's child controls is
							// swallowed, so the tooltip reset and disposal still run.
							try { ControlCollectionClear.Invoke(ControlControls.Invoke(picture)); } catch { }

							ToolTipSetToolTip.Invoke(this.HoverTips, picture, "");
							DisposableDispose.Invoke(picture);
							// No step-back of the index is needed because the loop ends here.
							break; // Only once at most!
						}
					}
				}
				++index;
			}
			ControlRefresh.Invoke(this.thumbnailPanel);
		}
	}
}
