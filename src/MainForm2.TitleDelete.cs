/*
 * Removes one title, chosen from the title tile's context menu, from disk and from the in-memory
 * lists and menus that refer to it. After a Yes answer the file goes to the recycle bin. Its entry
 * is then dropped from entries2, the later entries' page ranges are shifted down, and its scan and
 * title records and its history menu items are removed. Its pages are cut from filePaths, and its
 * name is taken out of the Selected Item or Back menu. isDeleting and the wait cursor mark the
 * work in progress, and FindEntry and FindEntryContaining look entries up by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;
namespace App
{
	public sealed partial class MainForm2: Form
	{
		private void OnTitleDeleteClick(object sender, EventArgs e)
		{
			// The menu's Tag holds the path the title is looked up by; it is also the key for the
			// scan and title records below, while the history menus are matched against
			// entry.Name.
			string tagPath = Convert.ToString(titleContextMenu.Tag);
			// FindEntry matches the trimmed path ignoring case and returns a blank entry, not
			// null, when no title has that name.
			ImageEntry entry = FindEntry(ref entries2, tagPath);
			// For C:\a\b\c.jpg this yields c.jpg; a name without a backslash is kept whole,
			// because LastIndexOf gives -1 and the substring starts at 0.
			string leafName = entry.Name.Substring(entry.Name.LastIndexOf('\\') + 1);
			// This is the parent folder name. For C:\a\b\c.jpg, leafName is c.jpg and parentName
			// is b. It is matched against the Selected Item submenu below.
			string parentName = entry.Name.Replace("\\" + leafName, "").Substring(entry.Name.Replace("\\" + leafName, "").LastIndexOf('\\') + 1);
			// Button2 is the default, so pressing Enter answers No and keeps the file.
			if (MessageBox.Show(string.Concat("Do you want to delete two files with the same name?", leafName, " The bigger file will be deleted."), "Delete big file?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
			{
				ControlBringToFront.Invoke(this);
				return;
			}
			SetStatusMessage("Big File " + leafName + "will be deleted.", busyIcon);
			// isDeleting stays true until one of the two exits below resets it, together with the
			// wait cursor.
			isDeleting = true;
			leftPanel.Cursor = Cursors.WaitCursor;
			// A file already gone from disk is not treated as an error: the entry is still removed
			// from the lists and menus.
			if (File.Exists(entry.Name))
			{
				try
				{
					// AllDialogs lets the shell show its own dialogs; a cancelled dialog or a
					// failed delete throws, and the catch then returns before any list or menu is
					// touched.
					FileSystem.DeleteFile(entry.Name, UIOption.AllDialogs, RecycleOption.SendToRecycleBin);
				}
				catch
				{
					leftPanel.Cursor = Cursors.Default;
					isDeleting = false;
					SetStatusMessage("Failed to delete " + entry.Name + ".", errorIcon);
					return;
				}
			}
			RemoveTitleTile(entry.Name);
			for (var index = 0; index <= entries2.Count - 1; index++)
			{
				Application.DoEvents();
				ImageEntry candidate = entries2[index];
				// Only entries that start after the deleted one are shifted; the deleted entry
				// keeps its range, so the span subtracted stays the same for the whole loop.
				if (candidate.FirstIndex > entry.FirstIndex)
				{
					{
						var shifted = entries2[index];
						// Later entries move down by the deleted entry's span, FirstIndex through
						// LastIndex inclusive. With FirstIndex 10 and LastIndex 14 the span is 5, so an
						// entry at page 20 becomes page 15.
						shifted.FirstIndex -= entry.LastIndex - entry.FirstIndex + 1;
						shifted.LastIndex -= entry.LastIndex - entry.FirstIndex + 1;
						entries2[index] = shifted;
					}
				}
				ImageEntry current = entries2[index];
				// Every entry with the deleted name is removed, ignoring case, not just the first
				// one.
				if (string.Equals(current.Name, entry.Name, StringComparison.OrdinalIgnoreCase))
				{
					entries2.RemoveAt(index);
					// Step back after removing so the element that slid into slot index is still
					// visited.
					index--;
				}
			}
			for (var index = 0; index <= CatalogScanner.ScanRecords.Count - 1; index++)
			{
				Application.DoEvents();
				CatalogScanner.ScanRecord record = CatalogScanner.ScanRecords[index];
				// Both sides get a trailing separator, so C:\lib\T1 and C:\lib\T1\ count as the
				// same path.
				if (string.Equals(EnsureTrailingSeparator(record.Code), EnsureTrailingSeparator(tagPath), StringComparison.OrdinalIgnoreCase))
				{
					CatalogScanner.ScanRecord matchRecord = CatalogScanner.ScanRecords[index];
					string code = matchRecord.Code;
					CatalogScanner.ScanRecord pathRecord = CatalogScanner.ScanRecords[index];
					// This runs before RemoveAt, while record index still holds the values passed.
					RemoveMenuItem(code, pathRecord.Path);
					CatalogScanner.ScanRecords.RemoveAt(index);
					index--;
				}
			}
			try
			{
				// The same span is cut from filePaths, so its indices stay in step with the
				// shifted FirstIndex values.
				filePaths.RemoveRange(entry.FirstIndex, entry.LastIndex - entry.FirstIndex + 1);
			}
			catch
			{
			}
			// indexOutdated asks for the listing to be written again at exit.
			indexOutdated = true;
			removedTitleCount++;
			for (var index = 0; index <= CatalogScanner.TitleRecords.Count - 1; index++)
			{
				Application.DoEvents();
				CatalogScanner.ScanRecord record = CatalogScanner.TitleRecords[index];
				if (string.Equals(EnsureTrailingSeparator(record.Code), EnsureTrailingSeparator(tagPath), StringComparison.OrdinalIgnoreCase))
				{
					CatalogScanner.TitleRecords.RemoveAt(index);
					index--;
				}
			}
			for (var index = 0; index <= historyBackMenu.Items.Count - 1; index++)
			{
				// History items are matched on entry.Name rather than tagPath, again with a
				// trailing separator added to both sides.
				if (string.Equals(EnsureTrailingSeparator(Convert.ToString(historyBackMenu.Items[index].Tag)), EnsureTrailingSeparator(entry.Name), StringComparison.OrdinalIgnoreCase))
				{
					historyBackMenu.Items.RemoveAt(index);
					index--;
				}
			}
			for (var index = 0; index <= historyForwardMenu.Items.Count - 1; index++)
			{
				if (string.Equals(EnsureTrailingSeparator(Convert.ToString(historyForwardMenu.Items[index].Tag)), EnsureTrailingSeparator(entry.Name), StringComparison.OrdinalIgnoreCase))
				{
					historyForwardMenu.Items.RemoveAt(index);
					index--;
				}
			}
			UpdateRemoveButtons();
			// Unless SettingsTitlesOnlyView returns true, the name is looked for in the Selected
			// Item menu under the submenu named parentName; otherwise the Back menu is searched,
			// with no parent level.
			if (!SettingsTitlesOnlyView.Invoke(SettingsDefault.Invoke()))
			{
				for (var menuIndex = 0; menuIndex <= mainMenu.Items.Count - 1; menuIndex++)
				{
					// Menu texts are compared exactly, ampersand included; a menu with another
					// text is not found and nothing is removed from it.
					if (mainMenu.Items[menuIndex].Text == "&Selected Item")
					{
						ToolStripMenuItem itemMenu;
						itemMenu = (ToolStripMenuItem)mainMenu.Items[menuIndex];
						if (itemMenu.HasDropDownItems)
						{
							for (var folderIndex = 0; folderIndex <= itemMenu.DropDownItems.Count - 1; folderIndex++)
							{
								if (string.Equals(itemMenu.DropDownItems[folderIndex].Text, parentName, StringComparison.OrdinalIgnoreCase))
								{
									ToolStripMenuItem parentMenu;
									parentMenu = (ToolStripMenuItem)itemMenu.DropDownItems[folderIndex];
									if (parentMenu.HasDropDownItems)
									{
										bool removed = false;
										// removed ends the outer scan once the name is taken from a
										// nested submenu. A direct match ends it with break.
										for (var childIndex = 0; childIndex <= parentMenu.DropDownItems.Count - 1 && !removed; childIndex++)
										{
											Application.DoEvents();
											if (string.Equals(parentMenu.DropDownItems[childIndex].Text, leafName, StringComparison.OrdinalIgnoreCase))
											{
												parentMenu.DropDownItems.RemoveAt(childIndex);
												break;
											}
											ToolStripMenuItem childMenu;
											childMenu = (ToolStripMenuItem)parentMenu.DropDownItems[childIndex];
											if (childMenu.HasDropDownItems)
											{
												for (var grandchildIndex = 0; grandchildIndex <= childMenu.DropDownItems.Count - 1; grandchildIndex++)
												{
													Application.DoEvents();
													if (string.Equals(childMenu.DropDownItems[grandchildIndex].Text, leafName, StringComparison.OrdinalIgnoreCase))
													{
														childMenu.DropDownItems.RemoveAt(grandchildIndex);
														removed = true;
														break;
													}
												}
											}
										}
									}
									// Only the first submenu whose text equals parentName is
									// searched, whether or not the leaf was found in it.
									break;
								}
							}
						}
						break;
					}
				}
			}
			else
			{
				for (var menuIndex = 0; menuIndex <= mainMenu.Items.Count - 1; menuIndex++)
				{
					if (mainMenu.Items[menuIndex].Text == "&Back")
					{
						ToolStripMenuItem backMenu;
						backMenu = (ToolStripMenuItem)mainMenu.Items[menuIndex];
						if (backMenu.HasDropDownItems)
						{
							bool removed = false;
							// As in the Selected Item branch, a direct child match stops the loop
							// with break and a grandchild match through removed, so at most one
							// item is taken out.
							for (var childIndex = 0; childIndex <= backMenu.DropDownItems.Count - 1 && !removed; childIndex++)
							{
								Application.DoEvents();
								if (string.Equals(backMenu.DropDownItems[childIndex].Text, leafName, StringComparison.OrdinalIgnoreCase))
								{
									backMenu.DropDownItems.RemoveAt(childIndex);
									break;
								}
								ToolStripMenuItem childMenu;
								childMenu = (ToolStripMenuItem)backMenu.DropDownItems[childIndex];
								if (childMenu.HasDropDownItems)
								{
									for (var grandchildIndex = 0; grandchildIndex <= childMenu.DropDownItems.Count - 1; grandchildIndex++)
									{
										Application.DoEvents();
										if (string.Equals(childMenu.DropDownItems[grandchildIndex].Text, leafName, StringComparison.OrdinalIgnoreCase))
										{
											childMenu.DropDownItems.RemoveAt(grandchildIndex);
											removed = true;
											break;
										}
									}
								}
							}
						}
						break;
					}
				}
			}
			// Reached whether or not a menu item matched; the earlier failure path resets the same
			// state on its own.
			leftPanel.Cursor = Cursors.Default;
			isDeleting = false;
			SetStatusMessage("Big File " + leafName + " has been deleted.", doneIcon);
		}
		/// <summary>
		/// Returns the first entry whose Name equals the trimmed name, ignoring case, or a new
		/// entry with an empty Name when none matches; the list is only read.
		/// </summary>
		private ImageEntry FindEntry(ref List<ImageEntry> list, string name)
		{
			name = name.Trim();
			ImageEntry blank = new ImageEntry() {Name =  ""};
			for (var index = 0; index <= list.Count - 1; index++)
			{
				Application.DoEvents();
				ImageEntry entry = list[index];
				if (string.Equals(entry.Name, name, StringComparison.OrdinalIgnoreCase))
				{
					return list[index];
				}
			}
			return blank;
		}
		/// <summary>
		/// Returns the first entry whose name contains the given name, compared case-sensitively.
		/// </summary>
		private ImageEntry FindEntryContaining(ref List<ImageEntry> list, string name)
		{
			// Trimming and the blank result work as in FindEntry; only the match test differs.
			name = name.Trim();
			ImageEntry blank = new ImageEntry() {Name =  ""};
			for (var index = 0; index <= list.Count - 1; index++)
			{
				Application.DoEvents();
				ImageEntry entry = list[index];
				if (entry.Name.Contains(name))
				{
					return list[index];
				}
			}
			return blank;
		}
	}
}
