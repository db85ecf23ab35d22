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
		private void RemoveTitleTile(string path)
		{
			int index = 0;
			// The count is read again on every pass because removals shrink the collection while
			// the loop runs.
			while (index < CountReader2.Invoke(ServiceHolder075.Invoke(this.leftPanel)))
			{
				InstanceHolder097.Run();
				if (InternalHolder39.Invoke(ServiceHolder050.Invoke(ServiceHolder075.Invoke(this.leftPanel), index)))
				{
					if (TagAccessor.Invoke(ServiceHolder050.Invoke(ServiceHolder075.Invoke(this.leftPanel), index)) != null)
					{
						// Both paths go through EnsureTrailingSeparator before the
						// case-insensitive ordinal comparison, so they are normalized the same way
						// on each side.
						if (InstanceHolder095.Invoke(EnsureTrailingSeparator(TextAccessor.Invoke(TagAccessor.Invoke(ServiceHolder050.Invoke(ServiceHolder075.Invoke(this.leftPanel), index)))), EnsureTrailingSeparator(path), StringComparison.OrdinalIgnoreCase))
						{
							PageControl tile = (PageControl)ServiceHolder050.Invoke(ServiceHolder075.Invoke(this.leftPanel), index);

							if (tile.HasOverlay(ResourceLookup.GetString(7460)))
							{
								// The selection is reset before the panels are repopulated, so the
								// populate calls run with no current selection.
								this.currentSelection = default(ImageEntry);
								ClearGalleryFolderPanel(true);
								ClearPicturePanel(true);
								OnLeftPanelLeave(this.leftPanel, null);
								ControlTagWriter.Invoke(ServiceHolder075.Invoke(tile), ResourceLookup.GetString(7460));
								ControlTagWriter.Invoke(ServiceHolder075.Invoke(tile), ResourceLookup.GetString(7469));
								ControlTagWriter.Invoke(ServiceHolder075.Invoke(tile), ResourceLookup.GetString(7476));
							}
							if (tile.GetImage() != null)
							{
								// The bitmap is disposed first and the reference is cleared
								// afterwards, so the tile never holds a disposed image.
								BitmapDisposer.Invoke(tile.GetImage());
								tile.SetImage(null);
							}
							LabelNameSetter.Invoke(ServiceHolder050.Invoke(ServiceHolder075.Invoke(this.leftPanel), index), null);
							// Binding an empty string drops this control's text from HoverTips
							// before the control is removed.
							ToolTipBinder.Invoke(this.HoverTips, ServiceHolder050.Invoke(ServiceHolder075.Invoke(this.leftPanel), index), "");
							LabelNameSetter.Invoke(tile, null);
							ControlRemover.Invoke(tile);
							OnSplitterMoved(this.splitContainer, null);
							// The next tile has moved into this slot, so it is tested next.
							--index;
						}
					}
				}
				++index;
			}
			// This runs once per call, whether or not anything was removed.
			ProtectedHolder80.Invoke(this.leftPanel);
		}

		private void RemoveFolderEntry(string path, bool firstMatchOnly)
		{
			int index = 0;
			while (index < CountReader2.Invoke(ServiceHolder075.Invoke(this.rightPanel)))
			{
				InstanceHolder097.Run();
				if (InternalHolder39.Invoke(ServiceHolder050.Invoke(ServiceHolder075.Invoke(this.rightPanel), index)))
				{
					if (TagAccessor.Invoke(ServiceHolder050.Invoke(ServiceHolder075.Invoke(this.rightPanel), index)) != null)
					{
						// firstMatchOnly selects StringMatcher and stops after the first removal;
						// otherwise InstanceHolder095 is used and every entry in the panel is
						// checked.
						if ((!firstMatchOnly && InstanceHolder095.Invoke(EnsureTrailingSeparator(TextAccessor.Invoke(TagAccessor.Invoke(ServiceHolder050.Invoke(ServiceHolder075.Invoke(this.rightPanel), index)))), EnsureTrailingSeparator(path), StringComparison.OrdinalIgnoreCase)) || (firstMatchOnly && StringMatcher.Invoke(EnsureTrailingSeparator(TextAccessor.Invoke(TagAccessor.Invoke(ServiceHolder050.Invoke(ServiceHolder075.Invoke(this.rightPanel), index)))), EnsureTrailingSeparator(path), StringComparison.OrdinalIgnoreCase)))
						{
							EntryControl entry = (EntryControl)ServiceHolder050.Invoke(ServiceHolder075.Invoke(this.rightPanel), index);

							if (entry.HasOverlay(ResourceLookup.GetString(7460)))
							{
								this.currentSelection = default(ImageEntry);
								ClearPicturePanel(true);
								OnThumbnailPanelLeave(this.thumbnailPanel, null);
								ControlTagWriter.Invoke(ServiceHolder075.Invoke(entry), ResourceLookup.GetString(7460));
								ControlTagWriter.Invoke(ServiceHolder075.Invoke(entry), ResourceLookup.GetString(7469));
								ControlTagWriter.Invoke(ServiceHolder075.Invoke(entry), ResourceLookup.GetString(7476));
							}
							if (entry.GetImage() != null)
							{
								BitmapDisposer.Invoke(entry.GetImage());
								entry.SetImage(null);
							}
							LabelNameSetter.Invoke(ServiceHolder050.Invoke(ServiceHolder075.Invoke(this.rightPanel), index), null);
							ToolTipBinder.Invoke(this.HoverTips, ServiceHolder050.Invoke(ServiceHolder075.Invoke(this.rightPanel), index), "");
							LabelNameSetter.Invoke(entry, null);
							ControlRemover.Invoke(entry);

							if (firstMatchOnly) break; // Done with everything
							--index;
						}
					}
				}
				++index;
			}
			ProtectedHolder80.Invoke(this.rightPanel);
			UpdateRightArrows();
		}

		private void RemoveThumbnail(string path)
		{
			int index = 0;
			while (index < CountReader2.Invoke(ServiceHolder075.Invoke(this.thumbnailPanel)))
			{
				InstanceHolder097.Run();
				if (InternalHolder39.Invoke(ServiceHolder050.Invoke(ServiceHolder075.Invoke(this.thumbnailPanel), index)))
				{
					if (TagAccessor.Invoke(ServiceHolder050.Invoke(ServiceHolder075.Invoke(this.thumbnailPanel), index)) != null)
					{
						if (StringMatcher.Invoke(TextAccessor.Invoke(TagAccessor.Invoke(ServiceHolder050.Invoke(ServiceHolder075.Invoke(this.thumbnailPanel), index))), path, StringComparison.OrdinalIgnoreCase))
						{
							PictureBox picture = (PictureBox)ServiceHolder050.Invoke(ServiceHolder075.Invoke(this.thumbnailPanel), index);

							if (ProtectedHolder131.Invoke(picture) != null)
							{
								BitmapDisposer.Invoke(ProtectedHolder131.Invoke(picture));
								ProtectedHolder116.Invoke(picture, null);
							}

							LabelNameSetter.Invoke(picture, null);
							// Any exception here is swallowed, so the tooltip and the removal
							// below still run.
							try { ControlsAction.Invoke(ServiceHolder075.Invoke(picture)); } catch { }

							ToolTipBinder.Invoke(this.HoverTips, picture, "");
							ControlRemover.Invoke(picture);
							// Only one thumbnail is removed per call, even if several match.
							break; // Only once at most!
						}
					}
				}
				++index;
			}
			ProtectedHolder80.Invoke(this.thumbnailPanel);
		}
	}
}
