/*
 * Handles menu path renames, help and web links, startup loading, folder sorting, tile widths and
 * a separate image window. At startup a background worker stores the drive list in
 * CatalogScanner.Drives. The completion handler then fills filePaths from the saved index, or from
 * a fresh scan. SortSelectedFolder sorts the part of filePaths owned by one folder entry and
 * leaves the rest in place. The separate window holds a copy of an image from rightPanel, and a
 * mouse handler shows the window again when it is hidden.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Microsoft.VisualBasic.FileIO;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace App
{
	public sealed partial class MainForm2 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Searches the first top-level item whose Text is one of the two names, down to three
		/// levels deep. The first dropdown item whose Tag equals oldPath, ignoring case, gets
		/// newPath as its Tag and its last path segment as its tooltip. The search stops at the
		/// first second-level item that has no children.
		/// </summary>
		private void RenameMenuItemPath(string oldPath, string newPath)
		{
			int menuIndex = 0;
			while (menuIndex < mainMenu.Items.Count)
			{
				// Only the first matching top-level item is searched, because the method returns
				// right after handling it.
				if (mainMenu.Items[menuIndex].Text == "ToolStripMenuItem" || mainMenu.Items[menuIndex].Text == "ToolStripMenuHighlight")
				{
					System.Windows.Forms.ToolStripMenuItem topItem = (System.Windows.Forms.ToolStripMenuItem) mainMenu.Items[menuIndex];
					if (!topItem.HasDropDownItems)
					{
						return;
					}
					bool found = false;
					int itemIndex = 0;
					while (itemIndex < topItem.DropDownItems.Count)
					{
						if (found)
						{
							return;
						}
						if (string.Compare(Convert.ToString(topItem.DropDownItems[itemIndex].Tag), oldPath, StringComparison.OrdinalIgnoreCase) == 0)
						{
							topItem.DropDownItems[itemIndex].Tag = newPath;
							// For example, "C:\Pics\Cats" gives "Cats". A path with no backslash
							// gives -1 + 1 = 0, so the whole path is used.
							topItem.DropDownItems[itemIndex].ToolTipText = newPath.Substring(newPath.LastIndexOf('\\') + 1);
							return;
						}
						System.Windows.Forms.ToolStripMenuItem subItem = (System.Windows.Forms.ToolStripMenuItem) topItem.DropDownItems[itemIndex];
						if (!subItem.HasDropDownItems)
						{
							return;
						}
						int subIndex = 0;
						while (subIndex < subItem.DropDownItems.Count)
						{
							// DoEvents lets the UI keep handling messages during a long menu walk.
							Application.DoEvents();
							if (found)
							{
								break;
							}
							if (string.Compare(Convert.ToString(subItem.DropDownItems[subIndex].Tag), oldPath, StringComparison.OrdinalIgnoreCase) == 0)
							{
								subItem.DropDownItems[subIndex].Tag = newPath;
								subItem.DropDownItems[subIndex].ToolTipText = newPath.Substring(newPath.LastIndexOf('\\') + 1);
								// The break ends this loop. On the next pass of the outer loop,
								// the found check returns.
								found = true;
								break;
							}
							System.Windows.Forms.ToolStripMenuItem nestedItem = (System.Windows.Forms.ToolStripMenuItem) subItem.DropDownItems[subIndex];
							if (nestedItem.HasDropDownItems)
							{
								int nestedIndex = 0;
								while (nestedIndex < nestedItem.DropDownItems.Count)
								{
									Application.DoEvents();
									if (string.Compare(Convert.ToString(nestedItem.DropDownItems[nestedIndex].Tag), oldPath, StringComparison.OrdinalIgnoreCase) == 0)
									{
										nestedItem.DropDownItems[nestedIndex].Tag = newPath;
										nestedItem.DropDownItems[nestedIndex].ToolTipText = newPath.Substring(newPath.LastIndexOf('\\') + 1);
										// This break only leaves the nested loop. The found check
										// at the top of the middle loop then ends that loop too.
										found = true;
										break;
									}
									nestedIndex += 1;
								}
							}
							subIndex += 1;
						}
						itemIndex += 1;
					}
					return;
				}
				menuIndex += 1;
			}
		}

		/// <summary>
		/// Opens Help.mht from the program folder with its default handler. Any failure shows the
		/// expected path to the user.
		/// </summary>
		private void OpenHelpFile(object sender, System.EventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start(Path.Combine(Application.StartupPath, "Help.mht"));
			}
			catch
			{
				MessageBox.Show("Help file could not be found at " + Path.Combine(Application.StartupPath, "Help.mht"));
			}
		}

		/// <summary>
		/// Opens the project page in the default browser. Failures are ignored.
		/// </summary>
		private void OpenProjectPage(object sender, System.EventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start(@"http://www.school.example/compsci/vbnet/Projects/PictureCollection.htm");
			}
			catch
			{
			}
		}

		private void OpenGroupPage(object sender, System.EventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start(@"http://groups.yahoo.com/group/Sample-Programming/");
			}
			catch
			{
			}
		}

		/// <summary>
		/// Runs on the worker thread and only stores the drive list. If GetDrives throws, the error
		/// is swallowed and Drives keeps its previous value.
		/// </summary>
		private void ReadDrivesInBackground(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			try
			{
				CatalogScanner.Drives = System.IO.DriveInfo.GetDrives();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Runs once loadWorker has read the drives: loads the library and excluded folders, then
		/// the saved index (or, without one, a fresh scan), and builds the lists and menus from
		/// them. A scan's listing is new, so it is written to the index on exit.
		/// </summary>
		private void OnLoadWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			CatalogScanner.ScanDrives();
			CatalogScanner.LoadLibraryFolders();
			CatalogScanner.LoadExcludedFolders();
			string indexPath = SettingsDefault.Invoke().DatabasePath + ResourceLookup.GetString(2303);
			if (File.Exists(indexPath))
			{
				// The index text is split on a resource-defined separator, and empty entries are
				// dropped. The paths are appended to filePaths before LoadListing runs.
				filePaths.AddRange(File.ReadAllText(indexPath).Split(new string[] { ResourceLookup.GetString(1807) }, StringSplitOptions.RemoveEmptyEntries));
				LoadListing();
			}
			else
			{
				indexOutdated = true;
				StartScan();
				RebuildLists();
			}
			RebuildLibraryMenu();
			RefreshGalleryMenus(true);
			CatalogScanner.LoadTitles();
			LoadFolder(SettingsDefault.Invoke().GraphicsLocation);
			// The batch rename form opens only after the lists, menus and titles are built.
			if (SettingsDefault.Invoke().FirstTimeRun)
			{
				ShowBatchRenameForm(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Appends a backslash if there is none, so "C:\Pics" becomes "C:\Pics\". Without it, a
		/// prefix test at the sort step would also match "C:\Pics2\...".
		/// </summary>
		private string EnsureTrailingSeparator(string path)
		{
			if (path.EndsWith(@"\"))
			{
				return path;
			}
			return path + @"\";
		}

		/// <summary>
		/// Sorts only the slice of filePaths that belongs to the selected folder's entry. Indices
		/// outside that slice stay the same, so other entries' ranges remain valid.
		/// </summary>
		private void SortSelectedFolder(object sender, System.EventArgs e)
		{
			string selectedPath = Convert.ToString(galleryFolderContextMenu.Tag);
			if (IsBlankPath(selectedPath))
			{
				SetStatusMessage("Picture Collection Root Directory.  Cannot show names.", NewPictureBox.Invoke());
				return;
			}
			System.IO.DirectoryInfo info = new System.IO.DirectoryInfo(selectedPath);
			// When the tag names a file rather than a directory, its parent folder is sorted
			// instead.
			if ((info.Attributes & System.IO.FileAttributes.Directory) != System.IO.FileAttributes.Directory)
			{
				selectedPath = GetParentFolder(selectedPath);
			}
			MainForm2.ImageEntry entry = FindEntry(ref galleryFolderEntries, selectedPath);
			System.Collections.Generic.List<MainForm2.ImageEntry> repeatedEntries;
			// If the folder is not found among galleryFolderEntries, it is looked up among the entries
			// repeated for its relative path.
			if (IsBlankPath(entry.Name))
			{
				FindRepeatedEntries(out repeatedEntries, FindEntry(ref entries2, GetRelativePath(selectedPath)));
				entry = FindEntry(ref repeatedEntries, selectedPath);
				if (IsBlankPath(entry.Name))
				{
					SetStatusMessage("Cannot Show Directory Names.", NewPictureBox.Invoke());
					return;
				}
			}
			System.Collections.Generic.List<string> sectionPaths = new System.Collections.Generic.List<string>();
			try
			{
				// The section spans FirstIndex to LastIndex inclusive. For example, FirstIndex 10 and
				// LastIndex 14 give a count of 5. The copy is taken before removal, so a bad range
				// returns with filePaths unchanged.
				sectionPaths = filePaths.GetRange(entry.FirstIndex, entry.LastIndex - entry.FirstIndex + 1);
			}
			catch
			{
				return;
			}
			try
			{
				// If removal fails, the method returns before anything is inserted.
				filePaths.RemoveRange(entry.FirstIndex, entry.LastIndex - entry.FirstIndex + 1);
			}
			catch
			{
				return;
			}
			// Putting the sorted copy back at FirstIndex gives the slice the same position and
			// length it had before.
			sectionPaths.Sort(new MainForm2.PathComparer());
			filePaths.InsertRange(entry.FirstIndex, sectionPaths);
			ApplyToSecondaryPanel(entry, true);
			int controlIndex = 0;
			// If any visible thumbnail lies under the sorted folder, the panel is cleared and the
			// folder is opened again through a temporary AlbumItem. The new order then shows. Only
			// the first match counts.
			while (controlIndex < thumbnailPanel.Controls.Count)
			{
				Application.DoEvents();
				if (ControlVisible.Invoke(thumbnailPanel.Controls[controlIndex]))
				{
					if (Convert.ToString(thumbnailPanel.Controls[controlIndex].Tag).StartsWith(EnsureTrailingSeparator(selectedPath), StringComparison.OrdinalIgnoreCase))
					{
						ClearPicturePanel(false);
						AlbumItem item = new AlbumItem();
						SetControlTag.Invoke(item, selectedPath);
						HandleNavigate(item, null);
						return;
					}
				}
				controlIndex += 1;
			}
		}

		/// <summary>
		/// The width fits the image's aspect ratio to the space above the caption, plus the side
		/// margin. For example, an 800x600 image with Height 150, CaptionHeight 30 and SideMargin
		/// 10 gives 120 * 1.333 = 160, then 170. With no image the tile is square.
		/// </summary>
		private int ComputeTileWidth(FileTile tile)
		{
			if (tile.GetImage() != null)
			{
				double ratio = (double) tile.GetImage().Width / (double) tile.GetImage().Height;
				return (int) ((tile.Height - tile.CaptionHeight) * ratio) + tile.SideMargin;
			}
			return tile.Height;
		}

		/// <summary>
		/// Uses the same formula as ComputeTileWidth, applied to an AlbumItem.
		/// </summary>
		private int ComputeAlbumItemWidth(AlbumItem item)
		{
			if (item.GetImage() != null)
			{
				double ratio = (double) item.GetImage().Width / (double) item.GetImage().Height;
				return (int) ((item.Height - item.CaptionHeight) * ratio) + item.SideMargin;
			}
			return item.Height;
		}

		/// <summary>
		/// There is no caption or margin here. For example, a 1600x900 image at Height 90 gives a
		/// width of 160.
		/// </summary>
		private int ComputePictureWidth(System.Windows.Forms.PictureBox picture)
		{
			if (picture.Image != null)
			{
				double ratio = (double) picture.Image.Width / (double) picture.Image.Height;
				return (int) (picture.Height * ratio);
			}
			return picture.Height;
		}

		/// <summary>
		/// Finds the first rightPanel control whose Tag equals the context menu's path, ignoring
		/// case, and casts it to AlbumItem. A clone is taken, so the window's image is a separate
		/// copy from the panel item's.
		/// </summary>
		private void ShowInSeparateWindow(object sender, System.EventArgs e)
		{
			if (galleryFolderContextMenu.Tag is string)
			{
				int index = 0;
				while (index < rightPanel.Controls.Count)
				{
					Application.DoEvents();
					if (rightPanel.Controls[index].Tag != null)
					{
						if (string.Compare(Convert.ToString(rightPanel.Controls[index].Tag), Convert.ToString(galleryFolderContextMenu.Tag), StringComparison.OrdinalIgnoreCase) == 0)
						{
							currentPath = Convert.ToString(galleryFolderContextMenu.Tag);
							mergeWindow = new CursorAvoidForm();
							mergeWindow.Picture.Image = (System.Drawing.Image) ((AlbumItem) rightPanel.Controls[index]).GetImage().Clone();
							SetControlSize.Invoke(mergeWindow.Picture, ControlSize.Invoke((AlbumItem) rightPanel.Controls[index]));
							SetStatusMessage("Now Viewing The Image In A Separate Window.  Right Click To Remove. ", NewPictureBox.Invoke());
							ControlFocus.Invoke(rightPanel);
							return;
						}
					}
					index += 1;
				}
			}
		}

		/// <summary>
		/// Shows the window again only when it exists, is hidden, and this form holds focus. Errors
		/// are ignored.
		/// </summary>
		private void ReshowSeparateWindow(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if (mergeWindow != null)
				{
					if (!ControlVisible.Invoke(mergeWindow))
					{
						if (FormContainsFocus.Invoke(this))
						{
							ControlShow.Invoke(mergeWindow);
						}
					}
				}
			}
			catch
			{
			}
		}
	}
}
