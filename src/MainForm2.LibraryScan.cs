namespace App
{
	public sealed partial class MainForm2 : System.Windows.Forms.Form
	{
		#region Methods 

		//Group consecutive files of the same folder within the range of the given entry.

		private void FindRepeatedEntries(out System.Collections.Generic.List<MainForm2.ImageEntry> groups,
													   MainForm2.ImageEntry entry)
		{
			string lastParent = "";
			int groupStart = 0;
			groups = NewImageEntryList.Invoke();
			for (int index = entry.FirstIndex; index <= entry.LastIndex; index++)
			{
				ApplicationDoEvents.Invoke();
				if (cancelRequested) break;
				// LastIndex may run past the list. Groups always close at the last index, so stopping
				// here loses no group.
				if (index >= ListCount.Invoke(filePaths)) return;
				if (!StringCompareNotEqual.Invoke
						(StringSubstring.Invoke
							(ListItem.Invoke(
							filePaths, index), 1, 2), ResourceLookup.GetString(19592)))
				{
					string parent = GetParentFolder(
						ListItem.Invoke(filePaths, index));
					// Both paths get a trailing separator, so whole folder names are compared.
					if (StringStartsWith.Invoke(EnsureTrailingSeparator(parent),
						EnsureTrailingSeparator(entry.Name),
						System.StringComparison.OrdinalIgnoreCase))
					{
						if (!StringEquals.Invoke(parent, lastParent,
							System.StringComparison.OrdinalIgnoreCase))
						{
							// A change of parent folder starts a new group at that index.
							groupStart = index;
							lastParent = GetParentFolder(
								ListItem.Invoke(filePaths, index));
						}
						// The last file in the list always closes its group. Any other file keeps
						// the group open while the next file has the same parent folder. For
						// example, folders A, A, B, B, B at indexes 0–4 give (A, 0, 1) and (B, 2,
						// 4).
						if (index != ListCount.Invoke(filePaths) - 1)
						{
							if (StringEquals.Invoke(
								GetParentFolder(
								ListItem.Invoke(filePaths, index + 1)), parent,
								System.StringComparison.OrdinalIgnoreCase)) continue;
						}
						MainForm2.ImageEntry group =
							new MainForm2.ImageEntry();
						group.Name = parent;
						group.FirstIndex = groupStart;
						group.LastIndex = index;
						ListAdd.Invoke(groups, group);
					}
				}
			}
		}

		//Map a path onto the entry whose folder it starts with.

		private string FindEntryPath(string path)
		{
			try
			{
				foreach (CatalogScanner.DriveEntry favorite in CatalogScanner.LibraryFolders)
				{
					if (StringStartsWith.Invoke(EnsureTrailingSeparator(path),
						EnsureTrailingSeparator(favorite.Code), System.StringComparison.OrdinalIgnoreCase))
					{
						path = StringReplace.Invoke(path, favorite.Code, "");
						if (StringContains.Invoke(path, ResourceLookup.GetString(1586)))
						{
							path = StringSubstring.Invoke(path, 0, StringIndexOf.Invoke(path, '\\'));
						}
						return StringConcat.Invoke(favorite.Code, path);
					}
				}
				// An empty result means the path lies under no favourite entry; an exception also
				// gives "". GetParentFolder relies on this.
				return "";
			}
			catch
			{
				return "";
			}
		}

		private string GetRelativePath(string path)
		{
			if (SettingsTitlesOnlyView.Invoke(SettingsDefault.Invoke()))
			{
				return FindEntryPath(path);
			}
			string titleFolder;
			try
			{
				titleFolder = StringConcat.Invoke(FindEntryPath(path), ResourceLookup.GetString(1586));
				path = StringSubstring.Invoke(path, 0, StringLastIndexOf.Invoke(path, '\\') + 1);
				if (StringEquals.Invoke(path, titleFolder, System.StringComparison.OrdinalIgnoreCase))
				{
					return StringTrim.Invoke(path, new char[]{'\\'});
				}
				return StringSubstring.Invoke(path, 0,
					StringIndexOf.Invoke(path, ResourceLookup.GetString(1586), StringLength.Invoke(titleFolder)));
			}
			catch
			{
				return "";
			}
		}

		//Get the parent folder of a path that lies under an entry.

		private string GetParentFolder(string path)
		{
			if (IsBlankPath(FindEntryPath(path)))
			{
				return "";
			}
			try
			{
				return StringSubstring.Invoke(path, 0, StringLastIndexOf.Invoke(path, '\\'));
			}
			catch
			{
			}
			return "";
		}

		//Collect the files of all drive entries.

		private void StartScan()
		{
			if (ListCount.Invoke(CatalogScanner.LibraryFolders) == 0)
			{
				SetStatusMessage(ResourceLookup.GetString(20143), errorIcon);
				// Unlike the no-drive case below, this return leaves scanAborted unchanged.
				return;
			}

			bool hasDrive = false;
			foreach (CatalogScanner.DriveEntry favorite in CatalogScanner.LibraryFolders)
			{
				if (favorite.IsAvailable)
				{
					hasDrive = true;
					break;
				}
			}
			if (!hasDrive)
			{
				SetStatusMessage(ResourceLookup.GetString(20194), errorIcon);
				scanAborted = true;
				return;
			}
			// filePaths is cleared before every scan. skipFolders collects the tag entries' drive codes and
			// is passed down as the set of folders to skip.
			ListClear.Invoke(filePaths); System.Collections.Generic.List<string> skipFolders = NewStringList.Invoke();
			bool interrupted = false;
			try
			{
				SetStatusMessage(ResourceLookup.GetString(20267), busyIcon);
				for (int tagIndex = 0;
					tagIndex < ListCount.Invoke(CatalogScanner.ExcludedFolders); tagIndex++)
				{
					CatalogScanner.DriveEntry tagEntry = ListItem.Invoke(
						CatalogScanner.ExcludedFolders, tagIndex);
					if (tagEntry.IsAvailable)
					{
						ListAdd.Invoke(skipFolders,
							StringToLower.Invoke(CatalogScanner.ExcludedFolders[tagIndex].Code));
					}
				}
				try
				{
					// A failed sort is ignored, and the scan goes on with skipFolders unsorted.
					ListSort.Invoke(skipFolders, new MainForm2.PathComparer());
				}
				catch
				{
				}
				foreach (CatalogScanner.DriveEntry favorite in CatalogScanner.LibraryFolders)
				{
					ApplicationDoEvents.Invoke();
					if (cancelRequested || scanAborted)
					{
						interrupted = true;
						break;
					}
					if (true == favorite.IsAvailable)
					{
						if (DirectoryExists.Invoke(favorite.Code))
						{
							ScanDirectoryRecursive(favorite.Code, ref skipFolders);
						}
					}
				}
				// The final sort runs only when the favourites loop ended without seeing a flag.
				if (!interrupted)
				{
					SetStatusMessage(ResourceLookup.GetString(20332), busyIcon);
					try
					{
						ListSort.Invoke(filePaths,
							new MainForm2.PathComparer());
					}
					catch
					{
					}
				}
			}
			catch (System.Exception ce)
			{
				SetStatusMessage(
					StringConcat.Invoke(ResourceLookup.GetString(20395), StringFormat.Invoke(
						ResourceLookup.GetString(19679), ListCount.Invoke(filePaths)),
					ResourceLookup.GetString(20462)), errorIcon);
				// Any exception marks the scan as aborted. The status shows how many files were
				// collected up to that point.
				scanAborted = true;
				return;
			}

			// The flags are read again here because a cancel or abort inside
			// ScanDirectoryRecursive returns without setting interrupted.
			if (cancelRequested || scanAborted)
			{
				indexOutdated = false; pathsNeedSorting = false;
				SetStatusMessage(ResourceLookup.GetString(19597), errorIcon);
			}

			else
			{
				SetStatusMessage(
						StringConcat.Invoke(ResourceLookup.GetString(20489), StringFormat.Invoke(
						ResourceLookup.GetString(19679), ListCount.Invoke(filePaths)),
						ResourceLookup.GetString(20462)), doneIcon);
			}

			/*When the limit is enabled and 50,000 files were reached,
			show a message and close.*/

			if (CatalogScanner.EnableScanning)
			{
				if (ListCount.Invoke(filePaths) >= 50000)
				{
					MessageBoxShow.Invoke(StringConcat.Invoke(ResourceLookup.GetString(19668),
						StringFormat.Invoke(ResourceLookup.GetString(19679), 50000), ResourceLookup.GetString(19694)),
						ResourceLookup.GetString(20078), System.Windows.Forms.MessageBoxButtons.OK);
					ControlBringToFront.Invoke(this);
				}
			}
		}

		//Recursively collect matching files from a folder and its
		//subfolders, skipping folders that are already listed.

		private void ScanDirectoryRecursive(string folder, ref System.Collections.Generic.List<string> skipFolders)
		{
			// Any other exception ends this folder's scan silently. Files already added stay in
			// filePaths.
			try
			{
				string[] subfolders = DirectoryGetDirectories.Invoke(folder);
				// Subfolders are visited in PathComparer order, and a folder's own files are added
				// before its subfolders are scanned.
				System.Array.Sort<string>(subfolders, new MainForm2.PathComparer());
				foreach (string subfolder in subfolders)
				{
					ApplicationDoEvents.Invoke();
					if (cancelRequested || scanAborted ||
						(CatalogScanner.EnableScanning &&
						ListCount.Invoke(filePaths) >= 50000)) return;
					SetStatusMessage(StringConcat.Invoke(ResourceLookup.GetString(20558), folder,
						ResourceLookup.GetString(20595)), busyIcon);
					System.IO.DirectoryInfo info = NewDirectoryInfo.Invoke(subfolder);
					// A folder is scanned unless it has the System, Hidden or Temporary flag;
					// other flags, such as read-only, do not matter. A folder whose key is already
					// in skipFolders, the tag-entry list built in StartScan, is skipped along with its
					// subfolders.
					if ((FileSystemInfoAttributes.Invoke(info) & System.IO.FileAttributes.Directory) == System.IO.FileAttributes.Directory &&
						(FileSystemInfoAttributes.Invoke(info) & System.IO.FileAttributes.System) != System.IO.FileAttributes.System &&
						(FileSystemInfoAttributes.Invoke(info) & System.IO.FileAttributes.Hidden) != System.IO.FileAttributes.Hidden &&
						(FileSystemInfoAttributes.Invoke(info) & System.IO.FileAttributes.Temporary) != System.IO.FileAttributes.Temporary &&
						!ListContains.Invoke(skipFolders,
						StringConcat.Invoke(StringToLower.Invoke(subfolder), ResourceLookup.GetString(1586))))
					{
						// A subfolder whose files cannot be listed is skipped, and its siblings are
						// still scanned.
						string[] files;
						try
						{
							files = DirectoryGetFiles.Invoke(subfolder);
						}
						catch
						{
							continue;
						}
						foreach (string file in files)
						{
							ApplicationDoEvents.Invoke();
							// The 50,000 cap applies only while EnableScanning is set. Because it
							// is checked before each add, filePaths never grows past 50,000 here.
							if (cancelRequested || scanAborted ||
								(CatalogScanner.EnableScanning &&
								ListCount.Invoke(filePaths) >= 50000)) return;
							// Files for which IsPictureFile returns true are the ones added to
							// filePaths.
							if (IsPictureFile(file))
							{
								ListAdd.Invoke(filePaths, file);
							}
						}
						ScanDirectoryRecursive(subfolder, ref skipFolders);
					}
				}
			}
			catch
			{
			}
		}

		private bool IsPictureFile(string path)
		{
			if (StringEndsWith.Invoke(path, ResourceLookup.GetString(20602), System.StringComparison.OrdinalIgnoreCase) ||
				StringEndsWith.Invoke(path, ResourceLookup.GetString(20611), System.StringComparison.OrdinalIgnoreCase) ||
				StringEndsWith.Invoke(path, ResourceLookup.GetString(20622), System.StringComparison.OrdinalIgnoreCase) ||
				StringEndsWith.Invoke(path, ResourceLookup.GetString(20631), System.StringComparison.OrdinalIgnoreCase) ||
				StringEndsWith.Invoke(path, ResourceLookup.GetString(1810), System.StringComparison.OrdinalIgnoreCase) ||
				StringEndsWith.Invoke(path, ResourceLookup.GetString(20640), System.StringComparison.OrdinalIgnoreCase) ||
				StringEndsWith.Invoke(path, ResourceLookup.GetString(20649), System.StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
			return false;
		}
		#endregion Methods
	}
}
