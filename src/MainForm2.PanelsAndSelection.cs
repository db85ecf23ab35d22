/*
 * Tears down and rebuilds the state of three scrolling panels: title tiles in leftPanel, album
 * items in rightPanel and picture boxes in thumbnailPanel. Each Clear method resets its loading
 * flag, disposes tile images and tiles from the end of the panel while honouring cancelRequested,
 * then resets scrolling, label visibility and navigation buttons. A left click on a title tile
 * selects it, clears the left selection and opens the gallery folder page. The Mark methods move a
 * single marker overlay to the chosen tile.
 */
using System.Drawing;
using System.Windows.Forms;

namespace App {
	public sealed partial class MainForm2 : Form {

		/// <summary>
		/// The loading flag is cleared before the teardown, so it is already false even if
		/// cancelRequested stops the loop early.
		/// </summary>
		private void ClearTitlePanel(bool showLabel) {
			isTitleLoading = false;
			leftPanel.SuspendLayout();
			for (var index = leftPanel.Controls.Count - 1; index >= 0; index--) {
				// DoEvents lets pending clicks run mid-loop, so cancelRequested can be set and
				// stop the teardown, leaving the tiles not yet reached in place. Disposing a tile
				// takes it out of the panel, so the loop runs from the end.
				Application.DoEvents();
				if (cancelRequested) break;
				// Only FileTile controls are removed. Any other control in leftPanel stays in
				// place.
				if (leftPanel.Controls[index] is FileTile) {
					((FileTile) leftPanel.Controls[index]).RemoveOverlay(ResourceLookup.GetString(7460));
					((FileTile) leftPanel.Controls[index]).RemoveOverlay(ResourceLookup.GetString(7469));
					((FileTile) leftPanel.Controls[index]).RemoveOverlay(ResourceLookup.GetString(7476));
					// A tile may have no image, so GetImage is checked before its image is
					// disposed and the reference cleared.
					if (((FileTile) leftPanel.Controls[index]).GetImage() != null) {
						((FileTile) leftPanel.Controls[index]).GetImage().Dispose();
						((FileTile) leftPanel.Controls[index]).SetImage(null);
					}
					((FileTile) leftPanel.Controls[index]).Dispose();
				}
			}
			// Layout resumes and scrolling returns to the top even after a cancelled teardown.
			leftPanel.ResumeLayout();
			leftPanel.AutoScrollPosition = new Point(0, 0);
			// The splitter handler is called directly with null event args to re-run its layout
			// work.
			OnSplitterMoved(splitContainer, null);
			if (showLabel) titlesLabel.Visible = true;
			else titlesLabel.Visible = false;
			PrevLeftButton.Enabled = false;
			PrevLeftButton.Visible = false;
			NextLeftButton.Enabled = false;
			NextLeftButton.Visible = false;
		}

		private void ClearGalleryFolderPanel(bool showLabel) {
			isGalleryFolderLoading = false;
			rightPanel.SuspendLayout();
			// This is the same reverse, cancellable teardown as the title panel, but the splitter
			// handler is not called afterwards.
			for (var index = rightPanel.Controls.Count - 1; index >= 0; index--) {
				Application.DoEvents();
				if (cancelRequested) break;
				if (rightPanel.Controls[index] is AlbumItem) {
					((AlbumItem) rightPanel.Controls[index]).RemoveOverlay(ResourceLookup.GetString(7460));
					((AlbumItem) rightPanel.Controls[index]).RemoveOverlay(ResourceLookup.GetString(7469));
					((AlbumItem) rightPanel.Controls[index]).RemoveOverlay(ResourceLookup.GetString(7476));
					if (((AlbumItem) rightPanel.Controls[index]).GetImage() != null) {
						((AlbumItem) rightPanel.Controls[index]).GetImage().Dispose();
						((AlbumItem) rightPanel.Controls[index]).SetImage(null);
					}
					((AlbumItem) rightPanel.Controls[index]).Dispose();
				}
			}
			rightPanel.ResumeLayout();
			rightPanel.AutoScrollPosition = new Point(0, 0);
			if (showLabel) galleryFoldersLabel.Visible = true;
			else galleryFoldersLabel.Visible = false;
			PrevRightButton.Enabled = false;
			PrevRightButton.Visible = false;
			NextRightButton.Enabled = false;
			NextRightButton.Visible = false;
		}

		private void ClearPicturePanel(bool showLabel) {
			isPictureLoading = false;
			// A current selection with a name is added to the recent-file menu before its pictures
			// are cleared.
			if (currentSelection.Name != null) {
				AddRecentFileMenuItem(currentSelection, true);
			}
			thumbnailPanel.SuspendLayout();
			for (var index = thumbnailPanel.Controls.Count - 1; index >= 0; index--) {
				Application.DoEvents();
				if (cancelRequested) break;
				if (thumbnailPanel.Controls[index] is PictureBox) {
					// Child controls are removed from each picture box before its image and the
					// box are disposed.
					if (thumbnailPanel.Controls[index].Controls != null) {
						thumbnailPanel.Controls[index].Controls.Clear();
					}
					if (((PictureBox) thumbnailPanel.Controls[index]).Image != null) {
						((PictureBox) thumbnailPanel.Controls[index]).Image.Dispose();
						((PictureBox) thumbnailPanel.Controls[index]).Image = null;
					}
					((PictureBox) thumbnailPanel.Controls[index]).Dispose();
				}
			}
			thumbnailPanel.ResumeLayout();
			// The horizontal range is zeroed and its bar hidden, leaving only vertical scrolling.
			// The status message is reset with a new, empty PictureBox.
			thumbnailPanel.HorizontalScroll.Maximum = 0;
			SetStatusMessage("", new PictureBox());
			thumbnailPanel.HorizontalScroll.Visible = false;
			thumbnailPanel.VerticalScroll.Visible = true;
			thumbnailPanel.AutoScrollPosition = new Point(0, 0);
			if (showLabel) picturesLabel.Visible = true;
			else picturesLabel.Visible = false;
			backButton.Enabled = false;
			backButton.Visible = false;
			nextButton.Enabled = false;
			nextButton.Visible = false;
		}

		/// <summary>
		/// On a right click the sender's Tag is stored on the context menu, which opens at the
		/// cursor, and nothing is selected. The sender may be a FileTile or a ToolStripMenuItem.
		/// Any other button casts the sender to FileTile.
		/// </summary>
		void OnTitleTileMouseClick(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Right) {
				titleContextMenu.Tag = sender is FileTile ? ((FileTile) sender).Tag.ToString() : ((ToolStripMenuItem) sender).Tag.ToString();
				titleContextMenu.Show(Cursor.Position.X, Cursor.Position.Y);
				return;
			}
			SelectTitleTile((FileTile) sender);
			ClearLeftSelection(null, null);
			ShowGalleryFolderPage(sender, null);
		}

		private void MarkTitleTile(FileTile tile) {
			if (tile.GetImage() == null) return;
			tile.Select();
			// Every control in leftPanel is cast to FileTile, so the panel must hold only tiles.
			// This removes the previous marker wherever it was.
			for (var index = 0; index < leftPanel.Controls.Count; index++) {
				((FileTile) leftPanel.Controls[index]).RemoveOverlay(ResourceLookup.GetString(7483));
			}
			var marker = new Label();
			// Any failure here, such as cyclingMarkPicture having no image, is swallowed and the tile
			// stays unmarked.
			try {
				marker.Name = ResourceLookup.GetString(7483);
				marker.BackColor = Color.Transparent;
				marker.Image = cyclingMarkPicture.Image;
				marker.AutoSize = false;
				// With AutoSize off, the label is sized to the marker image.
				marker.Size = cyclingMarkPicture.Image.Size;
				HoverTips.SetToolTip(marker, ResourceLookup.GetString(22630));
				tile.AddOverlay(marker);
			} catch {}
		}

		/// <summary>
		/// This mirrors MarkTitleTile for rightPanel, whose controls must all be AlbumItem.
		/// Failures while building the marker are likewise swallowed.
		/// </summary>
		private void MarkGalleryFolderTile(AlbumItem item) {
			if (item.GetImage() == null) return;
			item.Select();
			for (var index = 0; index < rightPanel.Controls.Count; index++) {
				((AlbumItem) rightPanel.Controls[index]).RemoveOverlay(ResourceLookup.GetString(7483));
			}
			var marker = new Label();
			try {
				marker.Name = ResourceLookup.GetString(7483);
				marker.BackColor = Color.Transparent;
				marker.Image = cyclingMarkPicture.Image;
				marker.AutoSize = false;
				marker.Size = cyclingMarkPicture.Image.Size;
				HoverTips.SetToolTip(marker, ResourceLookup.GetString(22630));
				item.AddOverlay(marker);
			} catch {}
		}
	}
}
