/*
 * Keeps the thumbnail strip in step with the form's size. On resize, every visible picture box is
 * refitted to the panel height, its labels are realigned and the paging buttons are moved, while
 * lastLoadTicks is restamped and the idle timer is stopped. RefreshThumbnails, which runs once
 * ResumeRefresh turns that timer back on, reloads each box's image from the path in its Tag at the
 * new height, and it quits when a newer stamp appears. Other handlers open the selected gallery
 * item and test whether a path falls under a library folder.
 */
namespace App;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

public sealed partial class MainForm2 : Form
{
	private void OnFormResize(object sender, EventArgs e)
	{
		// Stamping the time here makes any RefreshThumbnails pass still running stop, and stopping
		// the timer keeps a new pass from starting mid-resize.
		lastLoadTicks = DateTime.Now.Ticks;
		idleTimer.Enabled = false;
		// Layout is suspended so the many size changes reflow once, and the empty catch lets
		// ResumeLayout below still run if resizing a box throws.
		thumbnailPanel.SuspendLayout();
		try
		{
			for (int i = 0; i < thumbnailPanel.Controls.Count; i++)
			{
				if (thumbnailPanel.Controls[i] is PictureBox picture && picture.Visible)
				{
					picture.Height = thumbnailPanel.Height - 25;
					// The width is computed after the height is set, so it follows the new height.
					picture.Width = ComputePictureWidth(picture);
					for (int j = 0; j < picture.Controls.Count; j++)
					{
						CatalogScanner.AlignToImageBottomRight(picture, (Label)picture.Controls[j], 3);
					}
				}
			}
		}
		catch
		{
		}
		thumbnailPanel.ResumeLayout();
		picturesLabel.Location = new Point(thumbnailPanel.Width / 2 - picturesLabel.Width / 2, thumbnailPanel.Height / 2 - picturesLabel.Height / 2);
		// Button offsets depend on which scroll bars are showing, so each scroll bar changes where
		// the buttons sit.
		if (nextButton.Visible)
		{
			if (thumbnailPanel.VerticalScroll.Visible)
			{
				nextButton.Left = thumbnailPanel.Width - nextButton.Width - 17;
			}
			else
			{
				nextButton.Left = thumbnailPanel.Width - nextButton.Width;
			}
			if (thumbnailPanel.HorizontalScroll.Visible)
			{
				nextButton.Top = Height - 110;
			}
			else
			{
				nextButton.Top = Height - 94;
			}
		}
		if (backButton.Visible)
		{
			if (thumbnailPanel.HorizontalScroll.Visible)
			{
				backButton.Top = Height - 110;
			}
			else
			{
				backButton.Top = Height - 94;
			}
		}
	}

	private void ResumeRefresh(object sender, EventArgs e)
	{
		idleTimer.Enabled = true;
	}

	private void RefreshThumbnails(object sender, EventArgs e)
	{
		try
		{
			idleTimer.Enabled = false;
			lastLoadTicks = DateTime.Now.Ticks;
			long startTicks = lastLoadTicks;
			for (int i = 0; i < thumbnailPanel.Controls.Count; i++)
			{
				Application.DoEvents();
				// DoEvents lets a resize run mid-loop; OnFormResize then stamps a newer
				// lastLoadTicks, so this stale pass stops instead of loading images at outdated
				// sizes.
				if (startTicks < lastLoadTicks)
				{
					return;
				}
				if (thumbnailPanel.Controls[i] is PictureBox picture && picture.Visible && picture.Tag != null)
				{
					Image image;
					CatalogScanner.TryLoadImage(out image, picture.Tag.ToString());
					// The box's previous picture and the full-size one read here are used no more.
					Image previous = picture.Image;
					picture.Image = ResizeImage(ref image, picture.Height, ScaleToImageAspect(ref image, picture.Height));
					previous?.Dispose();
					image.Dispose();
				}
			}
		}
		catch
		{
		}
	}

	private void OpenSelectedPicture(object sender, EventArgs e)
	{
		if (galleryFolderContextMenu.Tag is string)
		{
			string path = galleryFolderContextMenu.Tag.ToString();
			DirectoryInfo info = new DirectoryInfo(path);
			// For a folder, its catalog entry, when found (a non-empty Name), is replaced by the
			// path FindNextPath returns, so the opened item is that path rather than the folder.
			if ((info.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
			{
				ImageEntry entry = FindEntry(ref galleryFolderEntries, path);
				if (!string.Equals(entry.Name, ""))
				{
					path = FindNextPath(entry);
				}
			}
			if (File.Exists(path))
			{
				try
				{
					// If Process.Start throws, a status message is shown and the right panel is
					// not focused.
					Process.Start(path);
				}
				catch
				{
					SetStatusMessage(ResourceLookup.GetString(23493), errorIcon);
					return;
				}
				FocusRightPanel(rightPanel, null);
				return;
			}
			SetStatusMessage(ResourceLookup.GetString(23316), errorIcon);
		}
	}

	private string FindCollectionRoot(string path)
	{
		// The first library folder in list order whose prefix matches wins.
		foreach (CatalogScanner.DriveEntry entry in CatalogScanner.LibraryFolders)
		{
			// Unlike IsInCollection, this match is case-sensitive; an empty string means no
			// favourite contains the path.
			if (path.StartsWith(EnsureTrailingSeparator(entry.Code)))
			{
				return entry.Code;
			}
		}
		return "";
	}

	private bool IsInCollection(string sourcePath, string targetPath)
	{
		bool result = false;
		foreach (CatalogScanner.DriveEntry entry in CatalogScanner.LibraryFolders)
		{
			if (EnsureTrailingSeparator(targetPath).StartsWith(EnsureTrailingSeparator(entry.Code), StringComparison.OrdinalIgnoreCase))
			{
				result = true;
			}
		}
		// Exclusions are checked after libraries, so a path under both, such as C:\Pics\Old with
		// library C:\Pics and exclusion C:\Pics\Old, gives false.
		foreach (CatalogScanner.DriveEntry entry in CatalogScanner.ExcludedFolders)
		{
			if (EnsureTrailingSeparator(targetPath).StartsWith(EnsureTrailingSeparator(entry.Code), StringComparison.OrdinalIgnoreCase))
			{
				result = false;
			}
		}
		return result;
	}
}
