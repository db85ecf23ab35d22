namespace App
{
	public sealed partial class MainForm2 : System.Windows.Forms.Form
	{
		#region Methods 

		//Group consecutive files of the same folder within the range of the given entry.

		private void FindRepeatedEntries(out System.Collections.Generic.List<MainForm2.ImageEntry> d,
													   MainForm2.ImageEntry e)
		{
			string f = "";
			int g = 0;
			d = EntryListFactory.Call();
			for (int h = e.PageNumber; h <= e.Offset; h++)
			{
				InstanceHolder097.Call();
				if (cancelRequested) break;
				// Offset may run past the list. Groups always close at the last index, so stopping
				// here loses no group.
				if (h >= ListCounter.Invoke(filePaths)) return;
				if (!StringChecker.Call
						(ProtectedHolder20.Invoke
							(ServiceHolder029.Invoke(
							filePaths, h), 1, 2), ResourceLookup.GetString(19592)))
				{
					string i = GetParentFolder(
						ServiceHolder029.Invoke(filePaths, h));
					// Both paths get a trailing separator, so whole folder names are compared.
					if (InstanceHolder095.Invoke(EnsureTrailingSeparator(i),
						EnsureTrailingSeparator(e.Name),
						System.StringComparison.OrdinalIgnoreCase))
					{
						if (!StringMatcher.Invoke(i, f,
							System.StringComparison.OrdinalIgnoreCase))
						{
							// A change of parent folder starts a new group at index h.
							g = h;
							f = GetParentFolder(
								ServiceHolder029.Invoke(filePaths, h));
						}
						// The last file in the list always closes its group. Any other file keeps
						// the group open while the next file has the same parent folder. For
						// example, folders A, A, B, B, B at indexes 0–4 give (A, 0, 1) and (B, 2,
						// 4).
						if (h != ListCounter.Invoke(filePaths) - 1)
						{
							if (StringMatcher.Invoke(
								GetParentFolder(
								ServiceHolder029.Invoke(filePaths, h + 1)), i,
								System.StringComparison.OrdinalIgnoreCase)) continue;
						}
						MainForm2.ImageEntry j =
							new MainForm2.ImageEntry();
						j.Name = i;
						j.PageNumber = g;
						j.Offset = h;
						ListAdder.Invoke(d, j);
					}
				}
			}
		}

		//Map a path onto the entry whose folder it starts with.

		private string FindEntryPath(string d)
		{
			try
			{
				foreach (CatalogScanner.DriveEntry e in CatalogScanner.FavoriteEntries)
				{
					if (InstanceHolder095.Invoke(EnsureTrailingSeparator(d),
						EnsureTrailingSeparator(e.Code), System.StringComparison.OrdinalIgnoreCase))
					{
						d = StringRemover.Invoke(d, e.Code, "");
						if (ServiceHolder043.Invoke(d, ResourceLookup.GetString(1586)))
						{
							d = ProtectedHolder20.Invoke(d, 0, ProtectedHolder141.Invoke(d, '\\'));
						}
						return ServiceHolder117.Call(e.Code, d);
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

		private string GetRelativePath(string d)
		{
			if (BooleanNegator.Invoke(AppHost.Call()))
			{
				return FindEntryPath(d);
			}
			string e;
			try
			{
				e = ServiceHolder117.Call(FindEntryPath(d), ResourceLookup.GetString(1586));
				d = ProtectedHolder20.Invoke(d, 0, ServiceHolder051.Invoke(d, '\\') + 1);
				if (StringMatcher.Invoke(d, e, System.StringComparison.OrdinalIgnoreCase))
				{
					return InstanceHolder024.Invoke(d, new char[]{'\\'});
				}
				return ProtectedHolder20.Invoke(d, 0,
					IndexFinder.Invoke(d, ResourceLookup.GetString(1586), StringLength.Invoke(e)));
			}
			catch
			{
				return "";
			}
		}

		//Get the parent folder of a path that lies under an entry.

		private string GetParentFolder(string d)
		{
			if (IsBlankPath(FindEntryPath(d)))
			{
				return "";
			}
			try
			{
				return ProtectedHolder20.Invoke(d, 0, ServiceHolder051.Invoke(d, '\\'));
			}
			catch
			{
			}
			return "";
		}

		//Collect the files of all drive entries.

		private void StartScan()
		{
			if (ServiceHolder001.Invoke(CatalogScanner.FavoriteEntries) == 0)
			{
				SetStatusMessage(ResourceLookup.GetString(20143), errorIcon);
				// Unlike the no-drive case below, this return leaves ParseAborted unchanged.
				return;
			}

			bool d = false;
			foreach (CatalogScanner.DriveEntry e in CatalogScanner.FavoriteEntries)
			{
				if (e.IsDrive)
				{
					d = true;
					break;
				}
			}
			if (!d)
			{
				SetStatusMessage(ResourceLookup.GetString(20194), errorIcon);
				ParseAborted = true;
				return;
			}
			// filePaths is cleared before every scan. f collects the tag entries' drive codes and
			// is passed down as the set of folders to skip.
			ListFinalizer.Invoke(filePaths); System.Collections.Generic.List<string> f = InternalHolder64.Call();
			bool interrupted = false;
			try
			{
				SetStatusMessage(ResourceLookup.GetString(20267), LoadingIcon);
				for (int g = 0;
					g < ServiceHolder001.Invoke(CatalogScanner.TagEntries); g++)
				{
					CatalogScanner.DriveEntry v = ShortcutAccessor.Invoke(
						CatalogScanner.TagEntries, g);
					if (v.IsDrive)
					{
						ItemAdder.Invoke(f,
							ServiceHolder116.Invoke(CatalogScanner.TagEntries[g].Code));
					}
				}
				try
				{
					// A failed sort is ignored, and the scan goes on with f unsorted.
					ListSorter.Invoke(f, new MainForm2.PathComparer());
				}
				catch
				{
				}
				foreach (CatalogScanner.DriveEntry h in CatalogScanner.FavoriteEntries)
				{
					InstanceHolder097.Call();
					if (cancelRequested || ParseAborted)
					{
						interrupted = true;
						break;
					}
					if (true == h.IsDrive)
					{
						if (InternalHolder36.Call(h.Code))
						{
							ScanDirectoryRecursive(h.Code, ref f);
						}
					}
				}
				// The final sort runs only when the favourites loop ended without seeing a flag.
				if (!interrupted)
				{
					SetStatusMessage(ResourceLookup.GetString(20332), LoadingIcon);
					try
					{
						ListSorter.Invoke(filePaths,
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
					InstanceHolder109.Call(ResourceLookup.GetString(20395), FormatHelper.Call(
						ResourceLookup.GetString(19679), ListCounter.Invoke(filePaths)),
					ResourceLookup.GetString(20462)), errorIcon);
				// Any exception marks the scan as aborted. The status shows how many files were
				// collected up to that point.
				ParseAborted = true;
				return;
			}

			// The flags are read again here because a cancel or abort inside
			// ScanDirectoryRecursive returns without setting interrupted.
			if (cancelRequested || ParseAborted)
			{
				isLoaded2 = false; hasRecentItems = false;
				SetStatusMessage(ResourceLookup.GetString(19597), errorIcon);
			}

			else
			{
				SetStatusMessage(
						InstanceHolder109.Call(ResourceLookup.GetString(20489), FormatHelper.Call(
						ResourceLookup.GetString(19679), ListCounter.Invoke(filePaths)),
						ResourceLookup.GetString(20462)), doneIcon);
			}

			/*When the limit is enabled and 50,000 files were reached,
			show a message and close.*/

			if (CatalogScanner.EnableScanning)
			{
				if (ListCounter.Invoke(filePaths) >= 50000)
				{
					ServiceHolder069.Call(InstanceHolder109.Call(ResourceLookup.GetString(19668),
						FormatHelper.Call(ResourceLookup.GetString(19679), 50000), ResourceLookup.GetString(19694)),
						ResourceLookup.GetString(20078), System.Windows.Forms.MessageBoxButtons.OK);
					ServiceHolder090.Call(this);
				}
			}
		}

		//Recursively collect matching files from a folder and its
		//subfolders, skipping folders that are already listed.

		private void ScanDirectoryRecursive(string d, ref System.Collections.Generic.List<string> e)
		{
			// Any other exception ends this folder's scan silently. Files already added stay in
			// filePaths.
			try
			{
				string[] f = ServiceHolder013.Call(d);
				// Subfolders are visited in PathComparer order, and a folder's own files are added
				// before its subfolders are scanned.
				System.Array.Sort<string>(f, new MainForm2.PathComparer());
				foreach (string g in f)
				{
					InstanceHolder097.Call();
					if (cancelRequested || ParseAborted ||
						(CatalogScanner.EnableScanning &&
						ListCounter.Invoke(filePaths) >= 50000)) return;
					SetStatusMessage(InstanceHolder109.Call(ResourceLookup.GetString(20558), d,
						ResourceLookup.GetString(20595)), LoadingIcon);
					System.IO.DirectoryInfo h = DirectoryInfoFactory.Call(g);
					// A folder is scanned unless it has the System, Hidden or Temporary flag;
					// other flags, such as read-only, do not matter. A folder whose key is already
					// in e, the tag-entry list built in StartScan, is skipped along with its
					// subfolders.
					if ((InstanceHolder012.Invoke(h) & System.IO.FileAttributes.Directory) == System.IO.FileAttributes.Directory &&
						(InstanceHolder012.Invoke(h) & System.IO.FileAttributes.System) != System.IO.FileAttributes.System &&
						(InstanceHolder012.Invoke(h) & System.IO.FileAttributes.Hidden) != System.IO.FileAttributes.Hidden &&
						(InstanceHolder012.Invoke(h) & System.IO.FileAttributes.Temporary) != System.IO.FileAttributes.Temporary &&
						!ListChecker.Invoke(e,
						ServiceHolder117.Call(ServiceHolder116.Invoke(g), ResourceLookup.GetString(1586))))
					{
						// A subfolder whose files cannot be listed is skipped, and its siblings are
						// still scanned.
						string[] files;
						try
						{
							files = FileLister.Call(g);
						}
						catch
						{
							continue;
						}
						foreach (string i in files)
						{
							InstanceHolder097.Call();
							// The 50,000 cap applies only while EnableScanning is set. Because it
							// is checked before each add, filePaths never grows past 50,000 here.
							if (cancelRequested || ParseAborted ||
								(CatalogScanner.EnableScanning &&
								ListCounter.Invoke(filePaths) >= 50000)) return;
							// Files for which IsExcludedFile returns true are the ones added to
							// filePaths.
							if (IsExcludedFile(i))
							{
								ItemAdder.Invoke(filePaths, i);
							}
						}
						ScanDirectoryRecursive(g, ref e);
					}
				}
			}
			catch
			{
			}
		}

		private bool IsExcludedFile(string d)
		{
			if (ProtectedHolder47.Invoke(d, ResourceLookup.GetString(20602), System.StringComparison.OrdinalIgnoreCase) ||
				ProtectedHolder47.Invoke(d, ResourceLookup.GetString(20611), System.StringComparison.OrdinalIgnoreCase) ||
				ProtectedHolder47.Invoke(d, ResourceLookup.GetString(20622), System.StringComparison.OrdinalIgnoreCase) ||
				ProtectedHolder47.Invoke(d, ResourceLookup.GetString(20631), System.StringComparison.OrdinalIgnoreCase) ||
				ProtectedHolder47.Invoke(d, ResourceLookup.GetString(1810), System.StringComparison.OrdinalIgnoreCase) ||
				ProtectedHolder47.Invoke(d, ResourceLookup.GetString(20640), System.StringComparison.OrdinalIgnoreCase) ||
				ProtectedHolder47.Invoke(d, ResourceLookup.GetString(20649), System.StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
			return false;
		}
		#endregion Methods
	}
}
