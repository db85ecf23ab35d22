/*
 * Moves or copies a gallery folder or a single picture into a folder the user picks, then updates
 * the in-memory page model to match the result on disk. The handler reads the source path from the
 * context menu's Tag and checks the target against it. It picks a destination name that is not
 * taken and runs the disk operation. Only after that succeeds does it shift ranges in entries2,
 * splice filePaths, set indexOutdated and rebuild galleryFolderEntries through
 * FindRepeatedEntries. Thumbnails, scan and title records, history menus and the panels are then
 * rewritten from the old path to the new one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;

namespace App
{
	public sealed partial class MainForm2 : Form
	{
		/// <summary>
		/// Serves both the move and the copy menu item. Each branch compares the sender's Name with
		/// folderMoveToMenuItem and folderCopyToMenuItem to choose what to do, so a sender that
		/// matches neither still gets a destination name but no transfer.
		/// </summary>
		private void OnFolderTransferClick(object sender, EventArgs e)
		{
			// Stays true on every path except the same-folder rejection. After any other early
			// return or exception, the finally block therefore clears isMoving and isCopying and
			// re-enables the six menu items.
			bool restoreMenus = true;
			try
			{
				// When nothing was chosen before, the dialog opens at the collection root found
				// from the context menu's path. Later calls start from the last selected path.
				if (folderBrowser.SelectedPath == "")
				{
					folderBrowser.SelectedPath = FindCollectionRoot(galleryFolderContextMenu.Tag.ToString());
				}
				// Shows the final segment of SelectedPath, split on a backslash. A path with no
				// backslash shows whole, because LastIndexOf returns -1 and Substring then starts
				// at 0.
				folderBrowser.Description = string.Concat(ResourceLookup.GetString(23633), folderBrowser.SelectedPath.Substring(folderBrowser.SelectedPath.LastIndexOf('\\') + 1));
				if (folderBrowser.ShowDialog() != DialogResult.Cancel)
				{
					if (folderBrowser.SelectedPath != "")
					{
						// From here on, paths are joined and split with this resource separator.
						// The same-folder test and the status texts still cut on a literal
						// backslash.
						string separator = ResourceLookup.GetString(1586);
						string sourcePath = galleryFolderContextMenu.Tag.ToString();
						DirectoryInfo sourceInfo = new DirectoryInfo(sourcePath);
						// A path counts as a folder when its attributes include Directory, also
						// alongside read-only, hidden or others. Every other value takes the file
						// branch.
						bool isFile = !((sourceInfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory);
						string targetFolder = folderBrowser.SelectedPath;
						string destination = "";
						// Rejects a transfer into the folder that already holds the source by
						// comparing the source's parent, cut at the last backslash, with the
						// target, ignoring case. The menus have not been disabled yet at this
						// point, so restoreMenus is cleared and the finally block leaves them
						// alone.
						if (string.Equals(sourcePath.Substring(0, sourcePath.LastIndexOf('\\')), targetFolder, StringComparison.OrdinalIgnoreCase))
						{
							SetStatusMessage(string.Concat(ResourceLookup.GetString(23684), isFile ? ResourceLookup.GetString(23730) : ResourceLookup.GetString(23717), ResourceLookup.GetString(23739)), errorIcon);
							restoreMenus = false;
							return;
						}
						isTitleLoading = false;
						isGalleryFolderLoading = false;
						isPictureLoading = false;
						// When IsInCollection returns false, the disk operation still runs but
						// the page lists are not touched.
						bool skipEntries = !IsInCollection(sourcePath, targetFolder);
						titleDeleteMenuItem.Enabled = false;
						titleMoveToMenuItem.Enabled = false;
						titleCopyToMenuItem.Enabled = false;
						folderDeleteMenuItem.Enabled = false;
						folderMoveToMenuItem.Enabled = false;
						folderCopyToMenuItem.Enabled = false;
						ImageEntry sourceEntry = FindEntry(ref entries2, GetRelativePath(sourcePath));
						ImageEntry targetEntry = default(ImageEntry);
						if (!skipEntries)
						{
							// The target is tried first in one form, relative for a file and full
							// for a folder, and then in the other. If both lookups miss,
							// skipEntries is set, so only the disk changes.
							targetEntry = FindEntry(ref entries2, isFile ? GetRelativePath(targetFolder) : targetFolder);
							if (IsBlankPath(targetEntry.Name))
							{
								targetEntry = FindEntry(ref entries2, isFile ? targetFolder : GetRelativePath(targetFolder));
							}
							if (IsBlankPath(targetEntry.Name))
							{
								skipEntries = true;
							}
						}
						// The section comes from galleryFolderEntries, or else from the repeated
						// entries of the source. If neither has it, the method returns before
						// anything on disk changes.
						ImageEntry section = FindEntry(ref galleryFolderEntries, isFile ? GetParentFolder(sourcePath) : sourcePath);
						if (IsBlankPath(section.Name))
						{
							List<ImageEntry> repeated;
							FindRepeatedEntries(out repeated, sourceEntry);
							section = FindEntry(ref repeated, isFile ? GetParentFolder(sourcePath) : sourcePath);
							if (IsBlankPath(section.Name))
							{
								return;
							}
						}
						if (!isFile)
						{
							// folderPath is the child of sourceEntry's folder that contains the
							// source, and it is what gets moved or copied. Example: with
							// sourceEntry.Name X and sourcePath X, sep, B, sep, C, the Replace
							// leaves B, sep, C. That contains the separator, so folderPath becomes
							// X, sep, B. A remainder with no separator keeps sourcePath itself.
							string folderPath = sourcePath.Replace(EnsureTrailingSeparator(sourceEntry.Name), "");
							if (folderPath.Contains(separator))
							{
								folderPath = string.Concat(sourceEntry.Name, separator, folderPath.Substring(0, folderPath.IndexOf(separator)));
							}
							else
							{
								folderPath = sourcePath;
							}
							string folderName = folderPath.Substring(folderPath.LastIndexOf(separator) + 1);
							// The folder keeps its own name when the target has nothing by that
							// name. Otherwise a numbered name is built below.
							if (!Directory.Exists(string.Concat(targetFolder, separator, folderName)))
							{
								destination = string.Concat(targetFolder, separator, folderName);
							}
							else
							{
								// The number is seeded from the last plain subfolder of the target
								// in PathComparer order, not from the source folder's name.
								List<string> subFolders = new List<string>();
								subFolders.AddRange(Directory.GetDirectories(targetFolder));
								subFolders.Sort(new PathComparer());
								// Walks back from the end of the sorted list, dropping entries
								// until a folder that is neither system nor hidden. That entry's
								// name seeds the numbering. If none qualifies, chars is empty and
								// digits falls back to the resource default.
								for (int index = subFolders.Count - 1; index >= 0; index--)
								{
									DirectoryInfo info = new DirectoryInfo(subFolders[index]);
									if ((info.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
									{
										if ((info.Attributes & FileAttributes.System) != FileAttributes.System)
										{
											if ((info.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden)
											{
												break;
											}
										}
									}
									subFolders.RemoveAt(index);
								}
								char[] chars = subFolders.Count > 0 ? subFolders[subFolders.Count - 1].ToCharArray() : new char[0];
								string digits = "";
								string prefix = "";
								bool inPrefix = false;
								// Reads the chosen path from its end. A single trailing backslash
								// is skipped, and any other backslash ends the scan. Trailing
								// digits go into digits, and from the first non-digit onward every
								// char goes into prefix. Example: a last folder named Shots07
								// gives prefix Shots and digits 07.
								for (int index = chars.Length - 1; index >= 0; index--)
								{
									if (chars[index] == '\\')
									{
										if (index != chars.Length - 1)
										{
											break;
										}
									}
									else if (inPrefix || !char.IsDigit(chars[index]))
									{
										prefix = chars[index] + prefix;
										inPrefix = true;
									}
									else
									{
										digits = chars[index] + digits;
									}
								}
								if (IsBlankPath(digits))
								{
									digits = ResourceLookup.GetString(23782);
								}
								// width is fixed at the seed's length, so the number stays
								// zero-padded as it grows. Example: with Shots07 and Shots08
								// present, the loop tests 07, then 08, then 09, and settles on
								// Shots09. Once the number outgrows width, PadLeft adds nothing,
								// so 99 becomes 100.
								int width = digits.Length;
								while (Directory.Exists(string.Concat(targetFolder, separator, prefix, digits.PadLeft(width, '0'))))
								{
									Application.DoEvents();
									// decimal keeps counting digit runs longer than an int could
									// hold.
									decimal number = decimal.Parse(digits) + 1;
									digits = number.ToString();
									digits = digits.PadLeft(width, '0');
								}
								destination = string.Concat(targetFolder, separator, prefix, digits);
							}
							try
							{
								// The destination is created before the transfer. If creation
								// fails, the handler reports it using the move or copy wording and
								// returns with nothing moved.
								Directory.CreateDirectory(destination);
							}
							catch
							{
								// The sender's name decides the operation: folderMoveToMenuItem moves
								// and folderCopyToMenuItem copies. The handler must be raised by a
								// ToolStripMenuItem or the cast throws.
								string action = ((ToolStripMenuItem)sender).Name == folderMoveToMenuItem.Name ? ResourceLookup.GetString(23796) : ResourceLookup.GetString(23787);
								SetStatusMessage(string.Concat(ResourceLookup.GetString(23805), action, ResourceLookup.GetString(23826)), errorIcon);
								return;
							}
							if (((ToolStripMenuItem)sender).Name == folderMoveToMenuItem.Name)
							{
								SetStatusMessage(ResourceLookup.GetString(23901), busyIcon);
								isMoving = true;
								// Captured before sections are removed and galleryFolderEntries is
								// rebuilt, so the primary panel can still be refreshed when the
								// moved section was first.
								bool wasFirstSection = galleryFolderEntries.Count > 0 && string.Equals(section.Name, galleryFolderEntries[0].Name);
								try
								{
									// UIOption.AllDialogs lets the VisualBasic FileSystem show its
									// own progress and error dialogs. A cancel or a failure lands
									// in the catch, which returns before any list is touched.
									FileSystem.MoveDirectory(folderPath, destination, UIOption.AllDialogs);
								}
								catch
								{
									isMoving = false;
									SetStatusMessage(ResourceLookup.GetString(23960), errorIcon);
									return;
								}
								// Only once the folder has moved are its sections removed, the index
								// stepping back so the section that moves into its place is tested too.
								for (int index = 0; index < galleryFolderEntries.Count; index++)
								{
									// Both paths get a trailing separator before StartsWith, so a
									// sibling folder such as B2 is not taken for a child of B.
									if (EnsureTrailingSeparator(galleryFolderEntries[index].Name).StartsWith(EnsureTrailingSeparator(folderPath), StringComparison.OrdinalIgnoreCase))
									{
										galleryFolderEntries.RemoveAt(index);
										index--;
									}
								}
								removedGalleryFolderCount++;
								galleryFolderPageEnd--;
								if (!skipEntries)
								{
									// Direction is judged from the target's and the source's first
									// indices. The splice below always edits the later range
									// first, so the earlier range's indices stay valid.
									bool movingForward = targetEntry.FirstIndex > sourceEntry.FirstIndex;
									int sectionLength = section.LastIndex - section.FirstIndex + 1;
									List<string> movedPaths = new List<string>();
									for (int index = section.FirstIndex; index <= section.LastIndex; index++)
									{
										Application.DoEvents();
										if (index >= filePaths.Count)
										{
											break;
										}
										// movedPaths collects the section's paths, rewritten from
										// folderPath to destination, plus the target's current
										// paths. Sorting merges them into one block that replaces
										// the target's range. The loop stops at the end of
										// filePaths if the section runs past it. If the target
										// range does not fit, GetRange throws and the catch leaves
										// that range out.
										movedPaths.Add(filePaths[index].Replace(folderPath, destination));
									}
									try
									{
										movedPaths.AddRange(filePaths.GetRange(targetEntry.FirstIndex, targetEntry.LastIndex - targetEntry.FirstIndex + 1));
									}
									catch
									{
									}
									movedPaths.Sort(new PathComparer());
									// Forward example: with section 10 to 12 (length 3) and target
									// 20 to 24, the target's five paths are replaced by eight at
									// index 20. Removing 10 to 12 then leaves the block at 17 to
									// 24.
									if (movingForward)
									{
										try
										{
											filePaths.RemoveRange(targetEntry.FirstIndex, targetEntry.LastIndex - targetEntry.FirstIndex + 1);
											filePaths.InsertRange(targetEntry.FirstIndex, movedPaths);
											filePaths.RemoveRange(section.FirstIndex, sectionLength);
										}
										catch
										{
										}
										indexOutdated = true;
									}
									else
									{
										// Backward example: with section 20 to 22 and target 5 to
										// 9, removing 20 to 22 leaves 5 to 9 in place. The eight
										// merged paths then replace them as 5 to 12.
										try
										{
											filePaths.RemoveRange(section.FirstIndex, sectionLength);
											filePaths.RemoveRange(targetEntry.FirstIndex, targetEntry.LastIndex - targetEntry.FirstIndex + 1);
											filePaths.InsertRange(targetEntry.FirstIndex, movedPaths);
										}
										catch
										{
										}
										indexOutdated = true;
									}
									if (!IsBlankPath(targetEntry.Name))
									{
										// Shifts the ranges to match the splice. Going forward,
										// the target's FirstIndex drops by sectionLength (to 17 in
										// the example, LastIndex still 24), the source's LastIndex
										// drops, and entries whose first index lies strictly
										// between the two move down. Going backward mirrors this:
										// the target's LastIndex rises to 12, the source's
										// FirstIndex rises, and the in-between entries move up.
										// targetEntry and sourceEntry are reloaded from the list
										// so later steps see the new ranges.
										for (int index = 0; index < entries2.Count; index++)
										{
											Application.DoEvents();
											bool between = false;
											if (movingForward)
											{
												if (entries2[index].FirstIndex > sourceEntry.FirstIndex && entries2[index].FirstIndex < targetEntry.FirstIndex)
												{
													between = true;
												}
											}
											else if (entries2[index].FirstIndex < sourceEntry.FirstIndex && entries2[index].FirstIndex > targetEntry.FirstIndex)
											{
												between = true;
											}
											ImageEntry entry = entries2[index];
											if (string.Equals(entry.Name, targetEntry.Name, StringComparison.OrdinalIgnoreCase))
											{
												if (movingForward)
												{
													entry.FirstIndex = entry.FirstIndex - sectionLength;
												}
												else
												{
													entry.LastIndex = entry.LastIndex + sectionLength;
												}
												entries2[index] = entry;
												targetEntry = entries2[index];
											}
											else if (string.Equals(entry.Name, sourceEntry.Name, StringComparison.OrdinalIgnoreCase))
											{
												if (movingForward)
												{
													entry.LastIndex = entry.LastIndex - sectionLength;
												}
												else
												{
													entry.FirstIndex = entry.FirstIndex + sectionLength;
												}
												entries2[index] = entry;
												sourceEntry = entries2[index];
											}
											else if (between)
											{
												if (movingForward)
												{
													entry.FirstIndex = entry.FirstIndex - sectionLength;
													entry.LastIndex = entry.LastIndex - sectionLength;
												}
												else
												{
													entry.FirstIndex = entry.FirstIndex + sectionLength;
													entry.LastIndex = entry.LastIndex + sectionLength;
												}
												entries2[index] = entry;
											}
										}
										// galleryFolderEntries is rebuilt from the shifted entries
										// before thumbnails and panels use it.
										FindRepeatedEntries(out galleryFolderEntries, sourceEntry);
										// Only visible thumbnails are updated. Each one whose Tag
										// lies under folderPath gets the destination prefix, and
										// its tooltip is reset to the new path.
										for (int index = 0; index < thumbnailPanel.Controls.Count; index++)
										{
											Application.DoEvents();
											Control thumbnail = thumbnailPanel.Controls[index];
											if (thumbnail.Visible)
											{
												if (thumbnail.Tag != null)
												{
													if (thumbnail.Tag.ToString().StartsWith(EnsureTrailingSeparator(folderPath), StringComparison.OrdinalIgnoreCase))
													{
														thumbnail.Tag = thumbnail.Tag.ToString().Replace(folderPath, destination);
														HoverTips.SetToolTip(thumbnail, thumbnail.Tag.ToString());
													}
												}
											}
										}
										for (int index = 0; index < CatalogScanner.ScanRecords.Count; index++)
										{
											Application.DoEvents();
											if (EnsureTrailingSeparator(CatalogScanner.ScanRecords[index].Code).StartsWith(EnsureTrailingSeparator(folderPath), StringComparison.OrdinalIgnoreCase))
											{
												CatalogScanner.ScanRecord record = CatalogScanner.ScanRecords[index];
												record.Code = record.Code.Replace(folderPath, destination);
												// The updated record is inserted after the old one
												// and the old one is then removed, which leaves it
												// at the same index. The loop then goes on with the
												// next record. RenameMenuEntries runs once for each
												// record that matches.
												CatalogScanner.ScanRecords.Insert(index + 1, record);
												CatalogScanner.ScanRecords.RemoveAt(index);
												RenameMenuEntries(folderPath, destination);
											}
										}
										for (int index = 0; index < CatalogScanner.TitleRecords.Count; index++)
										{
											Application.DoEvents();
											if (EnsureTrailingSeparator(CatalogScanner.TitleRecords[index].Code).StartsWith(EnsureTrailingSeparator(folderPath), StringComparison.OrdinalIgnoreCase))
											{
												CatalogScanner.ScanRecord record = CatalogScanner.TitleRecords[index];
												record.Code = record.Code.Replace(folderPath, destination);
												// Title records get the same prefix rewrite,
												// replaced in place.
												CatalogScanner.TitleRecords[index] = record;
											}
										}
										// Back and forward history items get the same rewrite on
										// their Tag, so navigation points at the moved folder.
										// Every item's Tag is read through ToString, so each item
										// needs a Tag.
										for (int index = 0; index < historyBackMenu.Items.Count; index++)
										{
											if (EnsureTrailingSeparator(historyBackMenu.Items[index].Tag.ToString()).StartsWith(EnsureTrailingSeparator(folderPath), StringComparison.OrdinalIgnoreCase))
											{
												historyBackMenu.Items[index].Tag = historyBackMenu.Items[index].Tag.ToString().Replace(folderPath, destination);
											}
										}
										for (int index = 0; index < historyForwardMenu.Items.Count; index++)
										{
											if (EnsureTrailingSeparator(historyForwardMenu.Items[index].Tag.ToString()).StartsWith(EnsureTrailingSeparator(folderPath), StringComparison.OrdinalIgnoreCase))
											{
												historyForwardMenu.Items[index].Tag = historyForwardMenu.Items[index].Tag.ToString().Replace(folderPath, destination);
											}
										}
									}
								}
								// RemoveFolderEntry runs whether or not any entries were shifted.
								// The primary panel is redrawn from sourceEntry only when the
								// moved section had been first in the old galleryFolderEntries.
								RemoveFolderEntry(folderPath, false);
								if (wasFirstSection)
								{
									ApplyToPrimaryPanel(sourceEntry, true);
								}
								isMoving = false;
								UpdateRightArrows();
								// The done message names the source's last segment, split on a
								// backslash, followed by the target folder.
								SetStatusMessage(string.Concat(ResourceLookup.GetString(24003), sourcePath.Substring(sourcePath.LastIndexOf('\\') + 1), ResourceLookup.GetString(24044), targetFolder), doneIcon);
							}
							else if (((ToolStripMenuItem)sender).Name == folderCopyToMenuItem.Name)
							{
								SetStatusMessage(ResourceLookup.GetString(24053), busyIcon);
								isCopying = true;
								try
								{
									// Uses the same dialog behaviour as the move. A failure clears
									// isCopying and returns with filePaths untouched.
									FileSystem.CopyDirectory(folderPath, destination, UIOption.AllDialogs);
								}
								catch
								{
									isCopying = false;
									SetStatusMessage(ResourceLookup.GetString(24114), errorIcon);
									return;
								}
								if (!skipEntries)
								{
									if (!IsBlankPath(targetEntry.Name))
									{
										// A copy leaves the source range in place, so only the
										// target grows. Its range is replaced by the merged,
										// sorted block and its LastIndex rises by sectionLength.
										// Example: with section 10 to 12 and target 20 to 24, the
										// target becomes 20 to 27, and every entry whose
										// FirstIndex is above 20 shifts up by 3.
										int sectionLength = section.LastIndex - section.FirstIndex + 1;
										List<string> copiedPaths = new List<string>();
										for (int index = section.FirstIndex; index <= section.LastIndex; index++)
										{
											Application.DoEvents();
											if (index >= filePaths.Count)
											{
												break;
											}
											copiedPaths.Add(filePaths[index].Replace(folderPath, destination));
										}
										try
										{
											copiedPaths.AddRange(filePaths.GetRange(targetEntry.FirstIndex, targetEntry.LastIndex - targetEntry.FirstIndex + 1));
										}
										catch
										{
										}
										copiedPaths.Sort(new PathComparer());
										try
										{
											filePaths.RemoveRange(targetEntry.FirstIndex, targetEntry.LastIndex - targetEntry.FirstIndex + 1);
											filePaths.InsertRange(targetEntry.FirstIndex, copiedPaths);
										}
										catch
										{
										}
										indexOutdated = true;
										for (int index = 0; index < entries2.Count; index++)
										{
											Application.DoEvents();
											ImageEntry entry = entries2[index];
											if (string.Equals(entry.Name, targetEntry.Name, StringComparison.OrdinalIgnoreCase))
											{
												entry.LastIndex = entry.LastIndex + sectionLength;
												entries2[index] = entry;
												targetEntry = entries2[index];
											}
											else if (entry.FirstIndex > targetEntry.FirstIndex)
											{
												entry.FirstIndex = entry.FirstIndex + sectionLength;
												entry.LastIndex = entry.LastIndex + sectionLength;
												entries2[index] = entry;
											}
										}
										FindRepeatedEntries(out galleryFolderEntries, sourceEntry);
									}
								}
								isCopying = false;
								SetStatusMessage(string.Concat(ResourceLookup.GetString(24157), sourcePath.Substring(sourcePath.LastIndexOf('\\') + 1), ResourceLookup.GetString(24044), targetFolder), doneIcon);
							}
							// After either folder branch, the primary panel is redrawn from
							// targetEntry. That entry holds the grown range when the entries were
							// updated, and the looked-up or default value otherwise.
							ApplyToPrimaryPanel(targetEntry, true);
						}
						else
						{
							// A file keeps its own name when the target has no file by that name.
							string fileName = sourcePath.Substring(sourcePath.LastIndexOf(separator) + 1);
							if (!File.Exists(string.Concat(targetFolder, separator, fileName)))
							{
								destination = string.Concat(targetFolder, separator, fileName);
							}
							else
							{
								// On a name clash, the number starts at the count of files already
								// in the target plus one and rises until the formatted name is
								// free. Example: a target holding 12 files tries 13 first, then
								// 14, and so on. The extension is everything from the last
								// occurrence of a resource string in the source path.
								int number = Directory.GetFiles(targetFolder).Length + 1;
								string extension = sourcePath.Substring(sourcePath.LastIndexOf(ResourceLookup.GetString(2804)));
								while (File.Exists(string.Concat(targetFolder, separator, string.Format(ResourceLookup.GetString(24200), number), extension)))
								{
									Application.DoEvents();
									number++;
								}
								destination = string.Concat(targetFolder, separator, string.Format(ResourceLookup.GetString(24200), number), extension);
							}
							if (((ToolStripMenuItem)sender).Name == folderMoveToMenuItem.Name)
							{
								try
								{
									// If the move fails, the handler reports it and returns before
									// the thumbnail or any list changes.
									File.Move(sourcePath, destination);
								}
								catch
								{
									SetStatusMessage(ResourceLookup.GetString(24215), errorIcon);
									return;
								}
								// The thumbnail is removed and the counter raised as soon as the
								// disk move succeeds. Both happen even when a later check returns
								// early.
								RemoveThumbnail(sourcePath);
								removedPictureCount++;
								if (!skipEntries)
								{
									int insertIndex = -1;
									int removeIndex = -1;
									bool inTarget = false;
									bool atTarget = false;
									// Looks for the source file's position only inside the
									// section's range, using a case-insensitive compare.
									// removeIndex stays -1 when the path is not there.
									for (int index = section.FirstIndex; index <= section.LastIndex; index++)
									{
										Application.DoEvents();
										if (index >= filePaths.Count)
										{
											break;
										}
										if (string.Equals(sourcePath, filePaths[index], StringComparison.OrdinalIgnoreCase))
										{
											removeIndex = index;
											break;
										}
									}
									// Scanning backwards from the target's last page finds the
									// last contiguous run of paths in targetFolder. insertIndex
									// becomes the first index of that run, or FirstIndex if the
									// run reaches it, and stays -1 if no path matches.
									for (int index = targetEntry.LastIndex; index >= targetEntry.FirstIndex; index--)
									{
										Application.DoEvents();
										// If the target's LastIndex already lies past the end of
										// filePaths, the first iteration breaks, insertIndex stays
										// -1, and the handler returns at the check below.
										if (index >= filePaths.Count)
										{
											break;
										}
										// There are two kinds of match. atTarget needs the target
										// entry to be targetFolder itself and the path's parent to
										// equal it. inTarget accepts any path under targetFolder.
										// The first miss after either run has started ends the
										// scan. Example: target 20 to 25, with 23 to 25 under
										// targetFolder and 22 outside, gives insertIndex 23.
										if (string.Equals(GetParentFolder(filePaths[index]), targetEntry.Name, StringComparison.OrdinalIgnoreCase) && string.Equals(targetEntry.Name, targetFolder, StringComparison.OrdinalIgnoreCase))
										{
											atTarget = true;
										}
										else if (atTarget)
										{
											insertIndex = index + 1;
											break;
										}
										if (filePaths[index].StartsWith(EnsureTrailingSeparator(targetFolder), StringComparison.OrdinalIgnoreCase))
										{
											inTarget = true;
										}
										else if (inTarget)
										{
											insertIndex = index + 1;
											break;
										}
										if (index == targetEntry.FirstIndex)
										{
											if (atTarget || inTarget)
											{
												insertIndex = index;
											}
										}
									}
									// Stopping here leaves the file moved on disk and its
									// thumbnail gone, while filePaths and entries2 stay as they
									// were. SetStatusMessage is given an empty message.
									if (IsBlankPath(targetEntry.Name) || insertIndex == -1 || removeIndex == -1)
									{
										SetStatusMessage("", new PictureBox());
										return;
									}
									// Here the direction compares positions in filePaths, unlike
									// the folder branch. The between test still uses the entries'
									// first indices, and every shift is one place.
									bool movingForward = insertIndex > removeIndex;
									for (int index = 0; index < entries2.Count; index++)
									{
										Application.DoEvents();
										bool between = false;
										if (movingForward)
										{
											if (entries2[index].FirstIndex > sourceEntry.FirstIndex && entries2[index].FirstIndex < targetEntry.FirstIndex)
											{
												between = true;
											}
										}
										else if (entries2[index].FirstIndex < sourceEntry.FirstIndex && entries2[index].FirstIndex > targetEntry.FirstIndex)
										{
											between = true;
										}
										ImageEntry entry = entries2[index];
										if (string.Equals(entry.Name, targetEntry.Name, StringComparison.OrdinalIgnoreCase))
										{
											if (movingForward)
											{
												entry.FirstIndex = entry.FirstIndex - 1;
											}
											else
											{
												entry.LastIndex = entry.LastIndex + 1;
											}
											entries2[index] = entry;
										}
										else if (string.Equals(entry.Name, sourceEntry.Name, StringComparison.OrdinalIgnoreCase))
										{
											if (movingForward)
											{
												entry.LastIndex = entry.LastIndex - 1;
											}
											else
											{
												entry.FirstIndex = entry.FirstIndex + 1;
											}
											entries2[index] = entry;
											sourceEntry = entries2[index];
										}
										else if (between)
										{
											if (movingForward)
											{
												entry.FirstIndex = entry.FirstIndex - 1;
												entry.LastIndex = entry.LastIndex - 1;
											}
											else
											{
												entry.FirstIndex = entry.FirstIndex + 1;
												entry.LastIndex = entry.LastIndex + 1;
											}
											entries2[index] = entry;
										}
									}
									// Going forward, the insert comes first. removeIndex lies
									// before insertIndex, so the insert does not move it, and the
									// removal then pulls the new path back one place, matching the
									// target's FirstIndex drop. Going backward, the removal comes
									// first. insertIndex is at or before removeIndex, so the
									// removal leaves it valid.
									if (movingForward)
									{
										if (insertIndex != -1)
										{
											filePaths.Insert(insertIndex, destination);
										}
										if (removeIndex != -1)
										{
											try
											{
												filePaths.RemoveAt(removeIndex);
											}
											catch
											{
											}
										}
									}
									else
									{
										if (removeIndex != -1)
										{
											try
											{
												filePaths.RemoveAt(removeIndex);
											}
											catch
											{
											}
										}
										if (insertIndex != -1)
										{
											filePaths.Insert(insertIndex, destination);
										}
									}
									indexOutdated = true;
									FindRepeatedEntries(out galleryFolderEntries, sourceEntry);
									for (int index = 0; index < CatalogScanner.TitleRecords.Count; index++)
									{
										Application.DoEvents();
										// Only the first title record whose Code equals the old
										// path exactly is changed.
										if (string.Equals(CatalogScanner.TitleRecords[index].Code, sourcePath, StringComparison.OrdinalIgnoreCase))
										{
											CatalogScanner.ScanRecord record = CatalogScanner.TitleRecords[index];
											record.Code = destination;
											CatalogScanner.TitleRecords[index] = record;
											break;
										}
									}
									bool refreshPrimary = false;
									// Redraws the secondary panel for the source section and for
									// the target folder wherever they appear in the rebuilt
									// galleryFolderEntries. If either sits at index 0, the primary
									// panel is redrawn once after the loop.
									for (int index = 0; index < galleryFolderEntries.Count; index++)
									{
										if (string.Equals(section.Name, galleryFolderEntries[index].Name, StringComparison.OrdinalIgnoreCase))
										{
											ApplyToSecondaryPanel(galleryFolderEntries[index], true);
											if (index == 0)
											{
												refreshPrimary = true;
											}
										}
										if (string.Equals(targetFolder, galleryFolderEntries[index].Name, StringComparison.OrdinalIgnoreCase))
										{
											ApplyToSecondaryPanel(galleryFolderEntries[index], true);
											if (index == 0)
											{
												refreshPrimary = true;
											}
										}
									}
									if (refreshPrimary)
									{
										ApplyToPrimaryPanel(sourceEntry, true);
									}
								}
								SetStatusMessage("", new PictureBox());
							}
							else if (((ToolStripMenuItem)sender).Name == folderCopyToMenuItem.Name)
							{
								try
								{
									// Copies without overwrite. The destination was chosen above
									// so that no file exists there. On failure the handler reports
									// it and returns.
									File.Copy(sourcePath, destination);
								}
								catch
								{
									SetStatusMessage(ResourceLookup.GetString(24256), errorIcon);
									return;
								}
								if (!skipEntries)
								{
									// Uses the same insertion-point scan as a move. A copy removes
									// nothing, so only insertIndex is needed.
									int insertIndex = -1;
									bool inTarget = false;
									bool atTarget = false;
									for (int index = targetEntry.LastIndex; index >= targetEntry.FirstIndex; index--)
									{
										Application.DoEvents();
										if (index >= filePaths.Count)
										{
											break;
										}
										if (string.Equals(GetParentFolder(filePaths[index]), targetEntry.Name, StringComparison.OrdinalIgnoreCase) && string.Equals(targetEntry.Name, targetFolder, StringComparison.OrdinalIgnoreCase))
										{
											atTarget = true;
										}
										else if (atTarget)
										{
											insertIndex = index + 1;
											break;
										}
										if (filePaths[index].StartsWith(EnsureTrailingSeparator(targetFolder), StringComparison.OrdinalIgnoreCase))
										{
											inTarget = true;
										}
										else if (inTarget)
										{
											insertIndex = index + 1;
											break;
										}
										if (index == targetEntry.FirstIndex)
										{
											if (atTarget || inTarget)
											{
												insertIndex = index;
											}
										}
									}
									if (IsBlankPath(targetEntry.Name) || insertIndex == -1)
									{
										SetStatusMessage("", new PictureBox());
										return;
									}
									// The target's LastIndex grows by one, and every entry
									// starting after the target's FirstIndex moves up one.
									// sourceEntry is reloaded by name so it carries its shifted
									// range into FindRepeatedEntries. Example: with target 20 to
									// 24 and insertIndex 22, the target becomes 20 to 25 once the
									// new path is inserted at 22.
									for (int index = 0; index < entries2.Count; index++)
									{
										Application.DoEvents();
										ImageEntry entry = entries2[index];
										if (string.Equals(entry.Name, targetEntry.Name, StringComparison.OrdinalIgnoreCase))
										{
											entry.LastIndex = entry.LastIndex + 1;
											entries2[index] = entry;
										}
										else if (entry.FirstIndex > targetEntry.FirstIndex)
										{
											entry.FirstIndex = entry.FirstIndex + 1;
											entry.LastIndex = entry.LastIndex + 1;
											entries2[index] = entry;
										}
										if (string.Equals(sourceEntry.Name, entries2[index].Name, StringComparison.OrdinalIgnoreCase))
										{
											sourceEntry = entries2[index];
										}
									}
									filePaths.Insert(insertIndex, destination);
									indexOutdated = true;
									FindRepeatedEntries(out galleryFolderEntries, sourceEntry);
									// Only the first galleryFolderEntries item named targetFolder
									// is used. Its secondary panel is redrawn, and the primary
									// panel too when it is the first item.
									for (int index = 0; index < galleryFolderEntries.Count; index++)
									{
										if (string.Equals(targetFolder, galleryFolderEntries[index].Name, StringComparison.OrdinalIgnoreCase))
										{
											ApplyToSecondaryPanel(galleryFolderEntries[index], true);
											if (index != 0)
											{
												break;
											}
											ApplyToPrimaryPanel(sourceEntry, true);
											break;
										}
									}
								}
								SetStatusMessage("", new PictureBox());
							}
						}
					}
				}
			}
			finally
			{
				// Skipped only for the same-folder rejection, when the menus were never disabled.
				if (restoreMenus)
				{
					isMoving = false;
					isCopying = false;
					titleDeleteMenuItem.Enabled = true;
					titleMoveToMenuItem.Enabled = true;
					titleCopyToMenuItem.Enabled = true;
					folderDeleteMenuItem.Enabled = true;
					folderMoveToMenuItem.Enabled = true;
					folderCopyToMenuItem.Enabled = true;
				}
			}
		}
	}
}
