/*
 * Rebuilds the grouped entry lists from filePaths by splitting the flat path list into runs of
 * consecutive paths that share a title path and, outside the titles-only view, a gallery folder.
 * Each path is first rewritten through the drive table in CatalogScanner. It is then grouped by
 * comparing it with the next path, so a run closes when the next path's key differs. Cancel or
 * stop flags set while Application.DoEvents pumps messages end the loop and discard every list,
 * including filePaths. Both result lists are sorted with EntryComparer at the end.
 */
using System;
using System.Windows.Forms;

namespace App
{
	public sealed partial class MainForm2 : Form
	{
		private void RebuildLists()
		{
			entries.Clear();
			entries2.Clear();
			galleryFolderEntries.Clear();
			string lastFolder = "";
			string driveCode = "";
			string currentTitle = "";
			string currentGalleryFolder = "";
			int titleStart = 0;
			int galleryFolderStart = 0;
			SetStatusMessage(ResourceLookup.GetString(19513), busyIcon);
			try
			{
				int index = 0;
				while (index < filePaths.Count)
				{
					// Pumps UI messages on each pass, which is what lets cancelRequested and the
					// stop flags change while the loop runs.
					Application.DoEvents();
					if (cancelRequested)
					{
						break;
					}
					if (listBuildingStopped || scanAborted)
					{
						break;
					}
					// Remaps the current and next path first, so the look-ahead checks below
					// compare filePaths[index + 1] in its final form.
					for (int i = index; i <= index + 1; i++)
					{
						// Stops at the end of the list, because the last path has no next path to
						// remap.
						if (i == filePaths.Count || cancelRequested || listBuildingStopped || scanAborted)
						{
							break;
						}
						if (filePaths[i] != "")
						{
							if (filePaths[i].Substring(1, 2) != ResourceLookup.GetString(19592))
							{
								// The drive lookup runs only when the folder changes. With no
								// match, driveCode stays empty and the path is kept.
								if (!string.Equals(lastFolder, filePaths[i].Substring(0, filePaths[i].LastIndexOf('\\')), StringComparison.OrdinalIgnoreCase))
								{
									lastFolder = filePaths[i].Substring(0, filePaths[i].LastIndexOf('\\'));
									driveCode = "";
									foreach (CatalogScanner.DriveEntry current in CatalogScanner.DriveEntries)
									{
										if (string.Equals(current.Name, lastFolder, StringComparison.OrdinalIgnoreCase))
										{
											driveCode = current.Code;
											break;
										}
									}
								}
								if (driveCode != "")
								{
									filePaths[i] = driveCode.Substring(0, driveCode.Length - 1) + filePaths[i].Substring(filePaths[i].LastIndexOf('\\'));
								}
							}
						}
					}
					string titlePath = FindEntryPath(filePaths[index]);
					if (!string.Equals(titlePath, currentTitle, StringComparison.OrdinalIgnoreCase))
					{
						// Marks where the current folder run starts. Paths 0–2 in one folder give
						// FirstIndex 0 and LastIndex 2.
						titleStart = index;
						currentTitle = FindEntryPath(filePaths[index]);
					}
					// In the titles-only view, title runs go to entries2 and no gallery folder
					// runs are built. Otherwise, folder runs fill entries2 and titles fill
					// entries.
					if (SettingsNotTitlesOnlyView.Invoke())
					{
						string galleryFolderPath = GetRelativePath(filePaths[index]);
						if (!string.Equals(galleryFolderPath, currentGalleryFolder, StringComparison.OrdinalIgnoreCase))
						{
							galleryFolderStart = index;
							currentGalleryFolder = GetRelativePath(filePaths[index]);
						}
						// Runs only group adjacent paths. Keys A, A, B, A give three entries,
						// (0,1), (2,2) and (3,3), not one entry for A.
						if (index == filePaths.Count - 1 || !string.Equals(GetRelativePath(filePaths[index + 1]), galleryFolderPath, StringComparison.OrdinalIgnoreCase))
						{
							ImageEntry galleryFolderEntry = default(ImageEntry);
							galleryFolderEntry.Name = galleryFolderPath;
							galleryFolderEntry.FirstIndex = galleryFolderStart;
							galleryFolderEntry.LastIndex = index;
							entries2.Add(galleryFolderEntry);
							MergeSection(galleryFolderEntry);
						}
					}
					if (index == filePaths.Count - 1 || !string.Equals(FindEntryPath(filePaths[index + 1]), titlePath, StringComparison.OrdinalIgnoreCase))
					{
						ImageEntry titleEntry = default(ImageEntry);
						titleEntry.Name = titlePath;
						titleEntry.FirstIndex = titleStart;
						titleEntry.LastIndex = index;
						if (!SettingsNotTitlesOnlyView.Invoke())
						{
							entries2.Add(titleEntry);
						}
						else
						{
							entries.Add(titleEntry);
						}
					}
					index++;
				}
			}
			catch
			{
				// An exception marks the build as aborted, so the step below discards the lists.
				listBuildingStopped = false;
				scanAborted = true;
			}
			// If any flag is still set, the partial lists and the source paths are discarded
			// before sorting.
			if (cancelRequested || listBuildingStopped || scanAborted)
			{
				filePaths.Clear();
				entries.Clear();
				entries2.Clear();
				galleryFolderEntries.Clear();
				SetStatusMessage(ResourceLookup.GetString(19597), errorIcon);
			}
			try
			{
				// A sort failure is swallowed, and the list keeps its built order.
				entries.Sort(new EntryComparer());
			}
			catch
			{
			}
			try
			{
				entries2.Sort(new EntryComparer());
			}
			catch
			{
			}
			// Export is enabled on every exit, even after an aborted or cancelled build.
			ExportMenuItem.Enabled = true;
		}
	}
}
